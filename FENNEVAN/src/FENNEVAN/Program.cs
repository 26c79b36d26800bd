/*
 * Attaches to the target named by -ip and, once a second, prints the memory use of the process
 * named eboot.bin. It stops when that reading is zero or Ctrl+C is pressed. Main gets the shared
 * TMAPI instance, installs cancellation handlers and runs ThreadMain on a worker task whose result
 * becomes the exit code. Each exception type maps to its own exit code. ThreadMain takes an
 * owner-level connection to the first target matching the host, or to the default target. It then
 * calls Execute, which does the polling and printing.
 */
using ProsperoTMLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace FENNEVAN
{
    class Program
    {
        private static string targetIP = "";
        static void Main(string[] args)
        {
            ConsoleOutputHelper.TryConfigureANSIColorSupport();

            try
            {
                System.Console.TreatControlCAsInput = false;
            }
            catch { }
            // Arguments are read in pairs, so -ip is recognized only at an even index. "-ip HOST"
            // sets the address, "x -ip HOST" does not, and a later -ip overrides an earlier one.
            for (int i = 0; i < args.Length; i += 2)
            {
                string arg = args[i];
                if (arg == "-ip" && i + 1 < args.Length) {
                    targetIP = args[i + 1];
                }
            }
            // Without an address the process exits with the fatal code before TMAPI is touched.
            if (targetIP == "") {
                Console.Error.WriteLine("[ERROR]: Unknown target PS5 device");
                Environment.Exit((int)ExitCode.FATAL);
            }

            try
            {
                TMAPI tm;
                // On the first call this creates the shared TMAPI object and checks its
                // compatibility; later calls reuse it.
                API.Instance(out tm);
                using (CancellationTokenSource tokenSource = new CancellationTokenSource())
                {
                    CancellationToken token = tokenSource.Token;
                    // Ctrl+C cancels tokenSource instead of ending the process.
                    using (CtrlCHandler.StandardCtrlCHandler(tm, tokenSource))
                    using (new ServerShutdownHandler(tm, tokenSource))
                    using (Task<uint> mainThread = Task.Factory.StartNew(() => ThreadMain(tm, args,token)))
                    {
                        try
                        {
                            // The worker's return value becomes the process exit code; the process
                            // ends when Main returns, after the finally block and the usings.
                            mainThread.Wait();
                            // Result is read only after Wait has succeeded, so it cannot block or
                            // throw here.
                            System.Environment.ExitCode = (int)mainThread.Result;
                        }
                        catch (AggregateException aex)
                        {
                            // Rethrows the worker's own exception with its original stack so the
                            // catch clauses below can match it by type; an AggregateException
                            // would only reach the last clause.
                            ExceptionDispatchInfo.Capture(aex.InnerException).Throw();
                        }
                        finally
                        {
                            // After a cancelled run, CancelMyCommands is called before the
                            // handlers and the task are disposed.
                            if (token.IsCancellationRequested)
                            {
                                tm.CancelMyCommands();
                            }
                        }
                    }
                }
            }
            catch (ApplicationException apex)
            {
                // Environment.Exit ends the process at once with that clause's code, so nothing
                // after these clauses runs.
                Console.Error.WriteLine("[ERROR]: {0}", apex.Message);
                Environment.Exit((int)ExitCode.FATAL);
            }
            catch (System.IO.FileNotFoundException fnfe)
            {
                Console.Error.WriteLine("[ERROR]: {0}", fnfe.Message);
                Environment.Exit((int)ExitCode.FATAL);
            }
            catch (System.IO.DirectoryNotFoundException dnfe)
            {
                Console.Error.WriteLine("[ERROR]: {0}", dnfe.Message);
                Environment.Exit((int)ExitCode.FATAL);
            }
            catch (System.TimeoutException)
            {
                // Timeouts and text-triggered exits end without printing, each with its own code.
                Environment.Exit((int)ExitCode.TIMEOUT);
            }
            catch (ExitOnTextException)
            {
                Environment.Exit((int)ExitCode.EXIT_TEXT);
            }
            catch (LoadProcessException ex)
            {
                // Load failures print the wrapper's message and the COM error's message.
                // LOAD_FAILED_RETRY is kept apart from the LOAD_FAILED code used below.
                Console.Error.WriteLine("[ERROR]: {0} - {1}", ex.Message, ex.InnerException.Message);
                Environment.Exit((int)ExitCode.LOAD_FAILED_RETRY);
            }
            catch (FatalLoadProcessException ex)
            {
                Console.Error.WriteLine("[ERROR]: {0} - {1}", ex.Message, ex.InnerException.Message);
                Environment.Exit((int)ExitCode.LOAD_FAILED);
            }
            catch (ProcessKilledException)
            {
                Environment.Exit((int)ExitCode.PROCESS_KILLED);
            }
            catch (ProcessStopException)
            {
                Environment.Exit((int)ExitCode.PROCESS_STOP);
            }
            catch (TargetInUseException ex)
            {
                Console.Error.WriteLine("[ERROR]: {0} - {1}", ex.Message, ex.InnerException.Message);
                Environment.Exit((int)ExitCode.TARGET_IN_USE);
            }
            catch (ConnectionLostException cl)
            {
                Console.Error.WriteLine("[ERROR]: {0}", cl.Message);
                Environment.Exit((int)ExitCode.CONNECTION_LOST);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[ERROR]: {0}", ex.Message);
                // Only unexpected exceptions also print a stack trace.
                Console.Error.WriteLine(ex.StackTrace);
                Environment.Exit((int)ExitCode.FATAL);
            }
        }

        /// <summary>
        /// Unix time in milliseconds of the last printed sample. It starts at zero, so the first
        /// pass of Execute's loop always prints.
        /// </summary>
        static long start;
        /// <summary>
        /// Id of the eboot.bin process found by Execute; zero means none was found.
        /// </summary>
        static uint targetId = 0;
        /// <summary>
        /// Set by Execute's Ctrl+C handler and read by its polling loop on another thread.
        /// </summary>
        static bool stop = false;

        /// <summary>
        /// Runs on the worker task and returns Execute's exit code; the catch clauses below only
        /// rethrow.
        /// </summary>
        private static uint ThreadMain(TMAPI api, string[] args, CancellationToken token)
        {
            api.SetDebugAPILoggingLevel(eLoggingLevel.LOGGING_LEVEL_MAX);
            // When the host matches several targets the first is used; when it matches none, the
            // default target is used.
            ITargetCollection targets = api.GetTargetsByHost(targetIP);
            ITarget target = api.DefaultTarget;
            if(targets.Count > 0) {
                target = targets[0];
            }
            

            try
            {
                target.RequestConnection(eConnectionLevel.CONNECTION_LEVEL_OWNER, true);
            }
            catch (COMException ex) when (ex.HResult == (int)eErrorCode.TMAPI_ERROR_ANOTHER_HOST_HAS_OWNERSHIP)
            {
                // Another host owning the target becomes TargetInUseException, which Main turns
                // into the TARGET_IN_USE exit code.
                throw new TargetInUseException("Target in use", ex);
            }

            try
            {
                // Execute is given no logger and no options.
                return Execute(target, null, null, token);
            }
            catch (ProcessStopException)
            {
                throw;
            }
            catch (ProcessKilledException)
            {
                throw;
            }
            catch (ExitOnTextException)
            {
                throw;
            }
            catch (TimeoutException)
            {
                throw;
            }
        }

        /// <summary>
        /// Kills every process of the given application id and waits, with no practical timeout,
        /// for each kill to finish. Only the first ApplicationInfo returned is used.
        /// </summary>
        private static void TerminateAllProcesses(IDebugging debug, int appId)
        {
            var info = (ApplicationInfo[])debug.GetApplicationInfo(new int[] { appId });
            foreach (uint pid in info[0].ProcessIds)
            {
                debug.ProcessKill(pid).WaitComplete(uint.MaxValue);
            }
        }

        /// <summary>
        /// Totals direct mappings by address range, skipping any that start at or above
        /// 0x50000000000, and flexible mappings by resident size. Returns KiB. A mapping with both
        /// flags counts only as direct.
        /// </summary>
        static float GetMemoryUsage(IProcessInfo process, IDebugging debug)
        {
            ulong directMemory = 0;
            ulong flexMemory = 0;

            Array virtualMemoryInfos = debug.GetVirtualMemoryInfo(process.ProcessId);
            foreach (VirtualMemoryInfo mem in virtualMemoryInfos)
            {
                if ((mem.Flags & eMemoryFlags.MEMORY_FLAG_DIRECT) == eMemoryFlags.MEMORY_FLAG_DIRECT) {
                    if(mem.Start >= 0x50000000000) {
                        continue;
                    }
                    directMemory += (mem.End - mem.Start);
                }
                else if ((mem.Flags & eMemoryFlags.MEMORY_FLAG_FLEXIBLE) == eMemoryFlags.MEMORY_FLAG_FLEXIBLE)
                {
                    flexMemory += mem.ResidentSize;
                }
            }
            // The division is on integers, so a partial KiB is dropped before the float
            // conversion; 3,000,000 bytes gives 2929.
            return (float)((directMemory + flexMemory) / 1024);
        }

        /// <summary>
        /// Finds the eboot.bin process, then every 200 ms checks whether more than a second has
        /// passed. If so, it prints "timestamp:&lt;ms&gt;,memory:&lt;KiB&gt;". Returns 0 when the
        /// reading is zero or after Ctrl+C.
        /// </summary>
        private static uint Execute(ITarget target, XmlLogger logger, Options options, CancellationToken token)
        {

            IConsole console = target.GetConsoleInterface();
            IDebugging debug = target.GetDebuggingInterface();
            
            uint exitCode = 0;

        
            {
                // The list is fetched once and reused by the loop below, so a process started
                // later is not seen. With several eboot.bin processes, the last one in the list
                // wins.
                IProcessInfoCollection processes = debug.GetProcessList(null);
                for(uint i = 0; i < processes.Count; i++)
                {
                    IProcessInfo process = processes[i];
                    if(process.Name == "eboot.bin")
                    {
                        targetId = process.ProcessId;
                    }
                }

                // With no eboot.bin process, nothing is printed and 0 is returned.
                if(targetId == 0)
                {
                    return exitCode;
                }
                
                // On Ctrl+C both this handler and the standard one run. The standard one cancels
                // the token and keeps the process alive; this one sets stop and then sleeps a
                // second before returning.
                Console.CancelKeyPress += new ConsoleCancelEventHandler((object sender, ConsoleCancelEventArgs e) => {
                    stop = true;
                    Thread.Sleep(1000);
                });
                while (true)
                {
                    long Now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    long Elapsed = Now - start;

                    // Samples at most once per second: with start at 5000 and now at 5800, nothing
                    // is printed and the loop just sleeps.
                    if(Elapsed > 1000) 
                    {
                        IProcessInfo targetProcess = null;
                        float MemoryUsage = 0;
                        // The cached list is walked again on each sample to find the process
                        // object for targetId, whose memory is then read afresh.
                        for (uint i = 0; i < processes.Count; i++)
                        {
                            targetProcess = processes[i];
                            if(targetProcess.ProcessId == targetId)
                            {
                                MemoryUsage = GetMemoryUsage(targetProcess, debug);
                            }
                        }
                        // A zero reading ends the loop; this is also the result when no mapping
                        // qualifies.
                        if (MemoryUsage == 0)
                        {
                            break;
                        }
                        // Now is in Unix milliseconds and MemoryUsage in KiB, formatted with the
                        // current culture.
                        Console.WriteLine(String.Format("timestamp:{0},memory:{1}", Now, MemoryUsage));
                        start = Now;
                    }
                    
                    if (stop == true)
                    {
                        break;
                    }

                    // Between samples the loop wakes every 200 ms, so a set stop flag is seen
                    // within about that delay.
                    Thread.Sleep(200);
                }
                
                return exitCode;
            }
            
            
        }

        /// <summary>
        /// Sends input to the target console from the given reader if there is one, otherwise from
        /// the local keyboard until the token is cancelled. Any exception is reduced to a single
        /// error line.
        /// </summary>
        private static void ProcessInput(System.IO.TextReader input, ITarget target, ConsoleInputOpts inputOpts, CancellationToken token)
        {
            try
            {
                if (input is null)
                {
                    ConsoleInputHelper.ProcessConsoleInput(inputOpts, token);
                }
                else
                {
                    ConsoleInputHelper.SendTextReaderInputToConsole(input, inputOpts);
                }
            }
            catch
            {
                Console.Error.WriteLine("[ERROR]: Sending console input failed.");
            }
        }

        /// <summary>
        /// Spawns an application by title id with the given command line and spawn parameters. It
        /// then waits for the spawn to finish, either by polling once a second or through a
        /// progress bar.
        /// </summary>
        private static IApplicationSpawnContext LoadApplication(
            IDebugging debug,
            Options options,
            eProcessSpawnFlags spawnFlags,
            System.Threading.CancellationToken token)
        {
            try
            {
                IApplicationSpawnParameters spawnParameters = ((IDebugging11)debug).AllocateApplicationSpawnParameters();
                spawnParameters.MainElf = options.ElfPath;
                spawnParameters.ExecutableOverlay = options.ExecutableOverlay;
                spawnParameters.Flags = spawnFlags;
                if (options.ElfPathFormat.HasValue) spawnParameters.FileSystemDevice = options.ElfPathFormat.Value;
                // The option is in MiB and the parameter in bytes, so 512 becomes 536,870,912.
                if (options.FlexibleMemorySizeMiB.HasValue) spawnParameters.FlexibleMemorySize = options.FlexibleMemorySizeMiB.Value * 1024 * 1024;
                if (options.ExtendedDirectMemorySize.HasValue)
                    ((IApplicationSpawnParameters2)spawnParameters).ExtendedDirectMemorySize = options.ExtendedDirectMemorySize.Value;
                // The storage type is applied only together with a workspace overlay.
                if (!string.IsNullOrEmpty(options.WorkspaceOverlay))
                {
                    ((IApplicationSpawnParameters5)spawnParameters).WorkspaceOverlay = options.WorkspaceOverlay;
                    if (options.StorageType.HasValue)
                        ((IApplicationSpawnParameters5)spawnParameters).StorageType = options.StorageType.Value;
                }
                // The override path is made absolute against the current directory before it is
                // passed on.
                if (!string.IsNullOrEmpty(options.OverrideParam))
                {
                    ((IApplicationSpawnParameters5)spawnParameters).OverrideParam = Path.GetFullPath(options.OverrideParam);
                }
                // The title id is upper-cased before the spawn.
                IApplicationSpawnContext context =
                        ((IDebugging11)debug).ApplicationSpawnArgv3(options.TitleId.ToUpper(), options.CommandLine.ToArray(), spawnParameters);
                if (!options.DisplayProgress)
                {
                    // Without a progress bar the wait is polled each second, so cancellation
                    // throws OperationCanceledException between polls.
                    while (!context.WaitComplete(1000))
                    {
                        token.ThrowIfCancellationRequested();
                    }
                    return context;
                }
                MultiPhaseProgressBar.WaitComplete(context as IWaitableContext, token, null);
                return context;
            }
            catch (COMException ex)
            {
                switch (ex.HResult)
                {
                    case (int)eErrorCode.TMAPI_ERROR_INVALID_PARAMETER_VALUE:
                    case (int)eErrorCode.TMAPI_ERROR_FILE_DOES_NOT_EXIST:
                    case (int)eErrorCode.TMAPI_ERROR_IN_FILE_VALIDATION:
                    case (int)eErrorCode.TMAPI_ERROR_NO_USER_LOGGED_IN:
                    case (int)eErrorCode.TMAPI_ERROR_APPLICATION_MOUNTED:
                    case (int)eErrorCode.TMAPI_ERROR_INVALID_TITLEID:
                    case (int)eErrorCode.TMAPI_ERROR_FILE_TYPE:
                    case (int)eErrorCode.TMAPI_ERROR_NOT_ACTIVATED:
                    case (int)eErrorCode.TMAPI_ERROR_ASSIST_MODE:
                    case (int)eErrorCode.TMAPI_ERROR_SYSTEM_SOFTWARE_TOO_OLD:
                        // These codes become FatalLoadProcessException, which Main maps to
                        // LOAD_FAILED. Any other code maps to LOAD_FAILED_RETRY.
                        throw new FatalLoadProcessException("LoadApplicationSuspended failed", ex);
                    default:
                        throw new LoadProcessException("LoadApplicationSuspended failed", ex);
                }
            }
        }
        /// <summary>
        /// Works like LoadApplication but spawns through options.SpawnProcess, adding the
        /// full-debug flag when options.Debug is set. Its fatal list adds the invalid-workspace and
        /// parse-failure codes and drops the invalid-title-id code.
        /// </summary>
        private static IProcessSpawnContext LoadProcess(
            IDebugging debug,
            Options options,
            eProcessSpawnFlags loadOptions,
            System.Threading.CancellationToken token)
        {
            try
            {
                if (options.Debug)
                {
                    loadOptions |= eProcessSpawnFlags.PROCESS_SPAWN_FLAG_FULL_DEBUG_REQUIRED;
                }
                IProcessSpawnContext context = options.SpawnProcess(debug, loadOptions);
                if (!options.DisplayProgress)
                {
                    while (!context.WaitComplete(1000))
                    {
                        token.ThrowIfCancellationRequested();
                    }
                    return context;
                }
                MultiPhaseProgressBar.WaitComplete(context as IWaitableContext, token, null);
                return context;
            }
            catch (COMException ex)
            {
                switch (ex.HResult)
                {
                    case (int)eErrorCode.TMAPI_ERROR_INVALID_PARAMETER_VALUE:
                    case (int)eErrorCode.TMAPI_ERROR_FILE_DOES_NOT_EXIST:
                    case (int)eErrorCode.TMAPI_ERROR_IN_FILE_VALIDATION:
                    case (int)eErrorCode.TMAPI_ERROR_NO_USER_LOGGED_IN:
                    case (int)eErrorCode.TMAPI_ERROR_APPLICATION_MOUNTED:
                    case (int)eErrorCode.TMAPI_ERROR_FILE_TYPE:
                    case (int)eErrorCode.TMAPI_ERROR_NOT_ACTIVATED:
                    case (int)eErrorCode.TMAPI_ERROR_ASSIST_MODE:
                    case (int)eErrorCode.TMAPI_ERROR_SYSTEM_SOFTWARE_TOO_OLD:
                    case (int)eErrorCode.TMAPI_ERROR_INVALID_WORKSPACE:
                    case (int)eErrorCode.TMAPI_ERROR_GP5_PARSE_FAILURE:
                        throw new FatalLoadProcessException("LoadProcessSuspended failed", ex);
                    default:
                        throw new LoadProcessException("LoadProcessSuspended failed", ex);
                }
            }
        }

        /// <summary>
        /// Returns null when no log file is named. Otherwise it creates or overwrites the file and
        /// wraps it in an XmlLogger.
        /// </summary>
        private static XmlLogger InitializeLogFile(Options options)
        {
            if (string.IsNullOrEmpty(options.LogFile))
            {
                return null;
            }

            return new XmlLogger(File.CreateText(options.LogFile));
        }

        /// <summary>
        /// Turns the /show items to include into the list to exclude, comparing them upper-cased;
        /// ["threads","basic"] gives MODULES, FILES, VIRTUALMEMORY. An empty list or one containing
        /// ALL excludes nothing. An unknown item throws ApplicationException, even next to ALL.
        /// </summary>
        private static System.Collections.Generic.List<string> InvertShowFilter(System.Collections.Generic.List<string> include)
        {
            if (include.Count == 0)
            {
                return new System.Collections.Generic.List<string>();
            }

            var allValidOutputs = new System.Collections.Generic.List<string> { "MODULES", "THREADS", "FILES", "VIRTUALMEMORY", "BASIC" };
            include = include.ConvertAll(outputItems => outputItems.ToUpper());

            var invalidShowOptions = include.Except(allValidOutputs).Where(x => x != "ALL");
            if (invalidShowOptions.Count() != 0)
            {
                throw new ApplicationException("Invalid /show option(s): " + string.Join(",", invalidShowOptions));
            }

            if (include.Contains("ALL"))
            {
                return new System.Collections.Generic.List<string>();
            }

            return allValidOutputs.Except(include).ToList();
        }
    }
}
