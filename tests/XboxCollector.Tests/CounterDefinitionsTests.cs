/*
 * Builds a counter-definition blob by hand and loads it into CounterDefinitions to check the group
 * tree that Load derives from it. Blob writes a counter count, then for each counter its ids,
 * fixed integer and float fields and six Unicode strings. It then writes a group count, then for
 * each group its id, its parent and two strings. This field order must match what Load reads.
 */
using Microsoft.PIX.Requests;
using Xunit;

namespace XboxCollector.Tests;

public class CounterDefinitionsTests
{
    /// <summary>
    /// Designation defaults to empty and is still written into the blob as its third string.
    /// </summary>
    private record Counter(uint Id, uint Group, bool InternalOnly, string InternalName, string Name, string Designation = "");

    /// <summary>A counter-definition blob as the engine sends it: the counters, then the groups.</summary>
    private static byte[] Blob(Counter[] counters, (uint Id, uint Parent, string Name)[] groups)
    {
        var builder = new BlobBuilder(1024);
        builder.Append(counters.Length);
        foreach (Counter counter in counters)
        {
            builder.Append(counter.Id);
            builder.Append(counter.Group);
            builder.Append(1);
            builder.Append(1);
            builder.Append(1);
            builder.Append(counter.InternalOnly ? 1 : 0);
            builder.Append(0f);
            builder.Append(100f);
            foreach (string text in new[] { counter.InternalName, counter.Name, counter.Designation, counter.Name + " description", "0.0", "%" })
            {
                builder.AppendUnicodeString(text);
            }
        }
        builder.Append(groups.Length);
        foreach (var group in groups)
        {
            builder.Append(group.Id);
            // uint.MaxValue as the parent marks a root group, which Load leaves with a null
            // Parent.
            builder.Append(group.Parent);
            builder.AppendUnicodeString(group.Name);
            builder.AppendUnicodeString(group.Name + " description");
        }
        return builder.ToBlob();
    }

    [Fact]
    public void LoadBuildsTheGroupTree()
    {
        var definitions = new CounterDefinitions();
        definitions.Load(Blob(
            new[]
            {
                new Counter(1, 42000, false, "core0", "Core Utilization", "Core 0"),
                new Counter(2, 42000, false, "core1", "Core Utilization", "Core 1"),
                new Counter(3, 42001, false, "busy", "GPU Busy"),
                new Counter(4, 5, true, "queue", "Scheduler Queue"),
                new Counter(5, 42001, false, "busy", "GPU Busy Again"),
            },
            new (uint, uint, string)[] { (42000, uint.MaxValue, "Processor"), (42001, uint.MaxValue, "GPU"), (5, 42001, "Internal") }));

        var groups = definitions.Groups.ToDictionary(g => g.Id);
        // Groups keep blob order, and the new designation group comes last as 42002 because 42000
        // and 42001 are already taken.
        Assert.Equal(new uint[] { 42000, 42001, 5, 42002 }, definitions.Groups.Select(g => g.Id));
        Assert.Same(groups[42001], groups[5].Parent);
        Assert.Null(groups[42000].Parent);

        // The designated counters move into a new group under their own, numbered from 42000 past the taken ids.
        Assert.True(groups[42002].IsDesignationGroup);
        Assert.Equal("Core Utilization", groups[42002].Name);
        Assert.Same(groups[42000], groups[42002].Parent);
        Assert.All(definitions.Counters.Take(2), c => Assert.Same(groups[42002], c.Group));

        // A group stays internal only when every counter below it is.
        Assert.True(groups[5].IsInternalOnly);
        Assert.False(groups[42001].IsInternalOnly);
        Assert.False(groups[42000].IsInternalOnly);

        // The last counter with an internal name wins.
        Assert.Equal(4, definitions.CountersByName.Count);
        // Counters 3 and 5 both use the internal name busy, so five counters give four names and
        // counter 5 is kept.
        Assert.Equal(5u, definitions.CountersByName["busy"].Id);
    }
}
