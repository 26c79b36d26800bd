/*
 * Resolves command-line target arguments to targets known to the target manager. Optional resolves
 * zero or one argument to a single target. TargetList expands any number of host or name patterns,
 * drops duplicate handles and returns a collection allocated by the manager. '*' and '@' mean
 * every target in TargetList, while Optional rejects them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProsperoTMLib;

namespace FENNEVAN
{
    class TargetListHelper
    {
        /// <summary>
        /// No arguments means the default target, returned as the manager gives it; one argument is
        /// looked up by Select and must match; more than one argument throws.
        /// </summary>
        public static ITarget Optional(ITMAPI tm, List<string> args)
        {
            ITargetCollection targets = tm.Targets;
            if (targets.Count == 0)
                throw new ApplicationException("Empty target list, please use the 'add' command");
            ITarget ret = null;
            switch (args.Count)
            {
                case 0:
                    ret = tm.DefaultTarget;
                    break;
                case 1:
                    if (args[0] == "*" || args[0] == "@")
                        throw new ApplicationException("This command does not support '*'");
                    ret = Select(tm, args[0]);
                    if (ret == null)
                        throw new ApplicationException("No target found called '" + args[0] + "'");
                    break;
                default:
                    throw new ApplicationException("Invalid number of arguments");
            }
            return ret;
        }


        /// <summary>
        /// A host match wins over a name match, and only the first match of each lookup is used;
        /// any exception from the lookups is swallowed and reported as null, the same as no match.
        /// </summary>
        public static ITarget Select(ITMAPI tm, string id)
        {
            try
            {
                var matching = tm.GetTargetsByHost(id);
                if (matching.Count > 0)
                {
                    return matching[0];
                }
                matching = tm.GetTargetsByName(id);
                if (matching.Count > 0)
                {
                    return matching[0];
                }
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// A target matching by both host and name appears twice in the result, and TargetList_
        /// removes such duplicates.
        /// </summary>
        private static IEnumerable<ITarget> SelectMatching(ITMAPI tm, string pattern)
        {
            var a = tm.GetTargetsByHost(pattern).Cast<ITarget>();
            var b = tm.GetTargetsByName(pattern).Cast<ITarget>();
            return a.Concat(b);
        }

        public static ITargetCollection TargetList(ITMAPI tm, List<string> args)
        {
            List<ITarget> target_list = TargetList_(tm, args);
            // contruct and return ITargetCollection from List
            ITargetCollection list = tm.AllocateTargetCollection();
            foreach (ITarget tgt in target_list) list.Add(tgt);
            return list;
        }
        /// <summary>
        /// With '*' or '@' anywhere in the arguments, all targets are returned and the other
        /// arguments are ignored; otherwise every argument must match at least one target or the
        /// whole call throws.
        /// </summary>
        private static List<ITarget> TargetList_(ITMAPI tm, List<string> args)
        {
            List<ITarget> list = new List<ITarget>();
            bool addDefaultTarget = args.Count == 0;
            if (args.Contains("*") || args.Contains("@"))
            {
                list.AddRange(tm.Targets.Cast<ITarget>());
                if (list.Count == 0)
                    throw new ApplicationException("Empty target list, please use the 'add' command");
                return list;
            }
            // First expand the arguments
            foreach (string str in args)
            {
                var matching = SelectMatching(tm, str);
                if (matching.Count() == 0 && str != "*")
                {
                    throw new ApplicationException("Invalid Target: " + str);
                }
                list.AddRange(matching);
            }
            // Then remove any doubled up target handles from the list
            List<ITarget> list2 = new List<ITarget>();
            // Duplicates are detected by Handle. A target flagged Default is skipped here and
            // re-added once at the end from tm.DefaultTarget, so the default always comes last:
            // for matches T1, D (the default), T1, the result is T1, D.
            foreach (ITarget tgt in list)
            {
                if (tgt.Default)
                {
                    addDefaultTarget = true;
                }
                else if (-1 == list2.FindIndex((ITarget t) => t.Handle == tgt.Handle))
                {
                    list2.Add(tgt);
                }
            }
            if (addDefaultTarget)
            {
                ITarget defaultTgt = tm.DefaultTarget;
                // With no arguments and no default target the list stays empty, and the check
                // below throws.
                if (defaultTgt != null)
                {
                    list2.Add(defaultTgt);
                }
            }
            if (list2.Count == 0)
                throw new ApplicationException("No matching Targets found");
            return list2;
        }
    }
}
