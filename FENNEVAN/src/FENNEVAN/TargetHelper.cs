/*
 * Checks a target's state, either throwing or answering before a command uses the target.
 */
using System;
using ProsperoTMLib;

namespace FENNEVAN
{
    static class TargetHelper
    {
        public static void TestDebugAgentAvailable(ITarget tgt)
        {
            eDisplayPowerState displayPowerState = tgt.PowerState.DisplayPowerState;
            if (displayPowerState != eDisplayPowerState.DISPLAY_POWER_STATE_ON)
            {
                throw new ApplicationException("Target '" + tgt.HostName + "' is not powered on!");
            }
        }

        /// <summary>
        /// Stale attributes force a boot-parameter query to the target; otherwise the answer comes
        /// from the 2 bit of HwAttributes without that query.
        /// </summary>
        public static bool IsTargetInAssistMode(ITarget target)
        {
            ITargetAttributes attributes = target.Attributes;
            if (attributes.Stale)
            {
                IBootParameters bootParameters;
                return target.GetBootParameters(out bootParameters).ReleaseCheckMode == eReleaseCheckMode.RELEASE_CHECK_MODE_ASSIST_MODE;
            }
            else
                return (attributes.HwAttributes & 2UL) != 0UL;

        }

    }
}
