using System;
using System.Linq;
using System.Runtime.InteropServices;
using ProsperoTMLib;
namespace FENNEVAN
{
    static class API
    {
        static TMAPI s_Instance;
        /// <summary>
        /// Later calls return the same instance without repeating the compatibility check.
        /// </summary>
        public static void Instance(out TMAPI tm)
        {
            if (s_Instance is null)
            {
                Guid clsid = new Guid("44627EBE-5149-4589-BD54-BC6FC2AF3703");
                // Where COM has no class for the CLSID, the loaded class that carries it as its [Guid] serves.
                tm = (TMAPI)Activator.CreateInstance(Marshal.GetTypeFromCLSID(clsid)
                    ?? typeof(API).Assembly.GetTypes().First(t => t.IsClass && t.GUID == clsid));
                // Kept only once it has passed the check, so a failed check is repeated next time.
                tm.CheckCompatibility(eCompileTimeVersion.COMPILE_TIME_VERSION);
                s_Instance = tm;
            }
            tm = s_Instance;
        }
    }
}
