/*
 * Holds the catalogue of counters and groups parsed from a device's counter-definitions blob,
 * exposed as observable collections and as a lookup by internal name. Load rebuilds everything in
 * one pass: it reads counters, then groups, then moves counters that share a designation into
 * synthetic child groups, and finally marks as internal-only every group with no visible counter
 * beneath it. Groups are created on first mention through a shared id map, so a counter may refer
 * to a group before that group's own record has been read.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace XboxCollector
{
  public class CounterDefinitions : ISysMonCounterGroupOwner
  {
    public Dictionary<string, SysMonCounter> CountersByName;
    public bool IsCounterCollectionEnabled;
    readonly ObservableCollection<SysMonCounter> _counters = new ObservableCollection<SysMonCounter>();
    readonly ObservableCollection<SysMonCounterGroup> _groups = new ObservableCollection<SysMonCounterGroup>();

    /// <summary>
    /// Returns the group for an id, creating and registering an empty one on first use; later
    /// records with the same id fill in that same instance.
    /// </summary>
    private SysMonCounterGroup GetOrCreateGroup(uint id, Dictionary<uint, SysMonCounterGroup> groupsById)
    {
      if (!groupsById.TryGetValue(id, out SysMonCounterGroup group))
      {
        group = new SysMonCounterGroup(this)
        {
          Id = id
        };
        groupsById[id] = group;
      }
      return group;
    }

    /// <summary>
    /// Scans upward from id to the first id missing from the map, and throws if the count wraps
    /// past uint.MaxValue to 0. The returned id is not added to the map, so callers must step past
    /// it themselves.
    /// </summary>
    private uint FindFreeGroupId(uint id, Dictionary<uint, SysMonCounterGroup> groupsById)
    {
      while (groupsById.ContainsKey(id))
      {
        ++id;
        if (id == 0U)
          throw new InvalidOperationException();
      }
      return id;
    }

    public void Load(byte[] blob)
    {
      // Load replaces any earlier contents instead of merging with them.
      this.Groups.Clear();
      this.Counters.Clear();
      BlobParser parser = new BlobParser(blob);
      Dictionary<uint, SysMonCounterGroup> groupsById = new Dictionary<uint, SysMonCounterGroup>();
      Dictionary<DesignationKey, List<SysMonCounter>> designations = new Dictionary<DesignationKey, List<SysMonCounter>>();
      // Counter records come first. Each is read in this exact order: id, group id, four int flags
      // (nonzero means true), minimum and maximum floats, then six Unicode strings.
      int counterCount = parser.ParseStruct<int>();
      for (int index = 0; index < counterCount; ++index)
      {
        SysMonCounter counter = new SysMonCounter()
        {
          Id = parser.ParseStruct<uint>(),
          Group = this.GetOrCreateGroup(parser.ParseStruct<uint>(), groupsById),
          IsDefault = parser.ParseStruct<int>() != 0,
          IsDynamic = parser.ParseStruct<int>() != 0,
          IsUserVisible = parser.ParseStruct<int>() != 0,
          IsInternalOnly = parser.ParseStruct<int>() != 0,
          DefinedMinimum = parser.ParseStruct<float>(),
          DefinedMaximum = parser.ParseStruct<float>(),
          InternalName = parser.ParseUnicodeString(),
          Name = parser.ParseUnicodeString(),
          Designation = parser.ParseUnicodeString(),
          Description = parser.ParseUnicodeString(),
          DisplayFormat = parser.ParseUnicodeString(),
          Units = parser.ParseUnicodeString()
        };
        // Counters with a designation are bucketed by group id plus display name, so counters
        // sharing a name within one group land in the same bucket.
        if (counter.HasDesignation)
        {
          DesignationKey key = new DesignationKey();
          key.GroupId = counter.Group.Id;
          key.Name = counter.Name;
          List<SysMonCounter> list;
          if (!designations.TryGetValue(key, out list))
            list = designations[key] = new List<SysMonCounter>();
          list.Add(counter);
        }
        this.Counters.Add(counter);
      }
      // Group records follow: id, parent id (uint.MaxValue means no parent), name and description.
      // A group that only counters refer to, and that is never listed here, is not added to
      // Groups.
      int groupCount = parser.ParseStruct<int>();
      for (int index = 0; index < groupCount; ++index)
      {
        SysMonCounterGroup group = this.GetOrCreateGroup(parser.ParseStruct<uint>(), groupsById);
        uint parentId = parser.ParseStruct<uint>();
        if (parentId != uint.MaxValue)
          group.Parent = this.GetOrCreateGroup(parentId, groupsById);
        group.Name = parser.ParseUnicodeString();
        group.Description = parser.ParseUnicodeString();
        this.Groups.Add(group);
      }
      // Synthetic designation groups take ids counting up from 42000 and skip any id the device
      // used; for example, if 42000 is taken, the first one gets 42001.
      uint nextGroupId = FindFreeGroupId(42000U, groupsById);
      foreach (KeyValuePair<DesignationKey, List<SysMonCounter>> entry in designations)
      {
        SysMonCounter first = entry.Value.FirstOrDefault();
        if (first != null)
        {
          // Each bucket becomes a child of its first counter's original group, and every counter
          // in the bucket is moved into the new group.
          SysMonCounterGroup designationGroup = new SysMonCounterGroup(this){
            Name = entry.Key.Name,
            Parent = first.Group,
            IsDesignationGroup = true,
            Id = nextGroupId
          };
          nextGroupId = FindFreeGroupId(nextGroupId + 1U, groupsById);
          foreach (SysMonCounter member in entry.Value)
            member.Group = designationGroup;
          this.Groups.Add(designationGroup);
        }
      }
      // Every group starts internal-only. The next loop clears the flag along the ancestor chain
      // of each non-internal counter, so only groups with no visible counter below them stay
      // internal-only.
      foreach (SysMonCounterGroup group in this.Groups)
        group.IsInternalOnly = true;
      Dictionary<string, SysMonCounter> byName = new Dictionary<string, SysMonCounter>();
      foreach (SysMonCounter counter in this.Counters)
      {
        if (!counter.IsInternalOnly)
        {
          for (SysMonCounterGroup group = counter.Group; group != null; group = group.Parent)
            group.IsInternalOnly = false;
        }
        // If two counters share an internal name, the one read last is kept.
        byName[counter.InternalName] = counter;
      }
      this.SetCountersByName(byName);
    }
    private void SetCountersByName(Dictionary<string, SysMonCounter> countersByName)
    {
      CountersByName = countersByName;
    }

    /// <summary>
    /// Left empty, so a change in expansion state triggers nothing here.
    /// </summary>
    public void NotifyExpansionStateChanged()
    {
    }
    
    public ObservableCollection<SysMonCounter> Counters
    {
      get { return _counters; }
    }

    public ObservableCollection<SysMonCounterGroup> Groups
    {
      get { return _groups; }
    }

    private class DesignationKey : IEquatable<DesignationKey>
    {
      public string Name { get; set; }

      public uint GroupId { get; set; }

      public bool Equals(DesignationKey other)
      {
        return other != null && this.Name == other.Name && this.GroupId == other.GroupId;
      }
      public override bool Equals(object obj)
      {
        return this.Equals(obj as DesignationKey);
      }
      public override int GetHashCode()
      {
        // Shift binds tighter than XOR, so the group id's hash is shifted left 8 bits before being
        // mixed with the name's hash; Name must be set for hashing to work.
        return this.Name.GetHashCode() ^ this.GroupId.GetHashCode() << 8;
      }
    }
  }
}
