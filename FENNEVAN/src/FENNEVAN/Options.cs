/*
 * Turns the prospero-run command line into a settings object and checks the combination of
 * settings before a launch uses it. Parse walks the argument list from front to back and splits
 * each switch into a name and a value at the first colon. It then sets properties declared here or
 * inherited from SpawnOptions. The /elf, /app and /launchOptions options stop option parsing and
 * pass the remaining tokens to CommandLine as arguments for the launched program. After the loop,
 * Parse calls Validate, which throws ApplicationException for conflicting or incomplete
 * combinations. Help prints the usage text, the option table and the exit codes; the caller is
 * told to show it through PrintHelp.
 */
using ProsperoTMLib;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace FENNEVAN
{
    /// <summary>
    /// Settings such as ElfPath, CommandLine, LaunchOptions, Workspace, MirrorMode and StorageType
    /// come from the SpawnOptions base. This class adds the runner-only settings and the parsing.
    /// </summary>
    public class Options : SpawnOptions
    {
        /// <summary>
        /// Derived rather than stored: it is true unless /noprogress set SuppressProgress.
        /// </summary>
        public bool DisplayProgress { get { return !SuppressProgress; } }

        /// <summary>Prints a single option and description, with nice indenting and wrapping</summary>
        /// <param name="o">Stream to write text into</param>
        /// <param name="option">Option name</param>
        /// <param name="description">Description of the option, will wrap to a newline if needed</param>
        static private void PrintOption(TextWriter o, string option, string description)
        {
            // Two spaces of indent plus a 42-column pad put every description at column 44.
            // PadRight never truncates, so an option name longer than 42 characters pushes its
            // description further right. The description is passed to ConsoleOutputHelper.Wrap
            // with the value 44.
            o.WriteLine("  " + option.PadRight(42) + ConsoleOutputHelper.Wrap(description, 44));
        }

        /// <summary>Prints the help text</summary>
        /// <param name="o">Stream to write text into</param>
        public void Help(TextWriter o)
        {
            // Reads the version of the running assembly, so the help text shows the build that is
            // actually executing.
            Assembly version = System.Reflection.Assembly.GetExecutingAssembly();

            o.WriteLine("NWG CONFIDENTIAL");
            o.WriteLine("Copyright (C) 2025 Northwind Game Works Inc.  All Rights Reserved.");
            o.WriteLine();
            o.WriteLine("prospero-run <options> /elf <elf> <arg1> <arg2> ...");
            o.WriteLine("version: " + version.GetName().Version);
            o.WriteLine();
            PrintOption(o, "/?, /help", "Displays this help message.");
            PrintOption(o, "/target:<ip_addr>", "Target to use.  The default target will be used if no target specified.");
            PrintOption(o, "/elf", "Indicates that the rest of the command line is the name of the ELF to run and any arguments to be passed to it.");
            PrintOption(o, "/app", "Indicates that the rest of the command line is the title ID of the application to run and any arguments to pass to it.");
            PrintOption(o, "/launchOptions:<file>", "Specify an options file to use for ELF launch. This option cannot be used with the /elfPathFormat, /workingDirectory, /workspace, /gp5File, /mappingFile, /saveDataRootDirectory, /slv, /flexibleMemory, /nodebug, /mirrorMode, /storage, /elf or /app options.");
            PrintOption(o, "/elfPathFormat:{local|workspace|package}", "Indicates whether the path to the ELF is, a local Windows path (default), or a path in the Workspace specified by /workspace, or a path in the installed package.");
            PrintOption(o, "/executableOverlay:<path>", "If /executableOverlay is specified, all executable loads by the process (e.g. sceSystemServiceLoadExec(), sceKernelLoadStartModule()) will be redirected to the specified host path instead of /app0/.");
            PrintOption(o, "/workingDirectory:<path>", "Specify the working directory for the ELF. If this is an empty string or not specified, the ELF load directory will be used.  Otherwise this must be a local Windows path.");
            PrintOption(o, "/workspace:<storage_name>", "Mount a Standalone Workspace for the lifetime of this process.");
            PrintOption(o, "/workspaceOverlay:<workspace_name>", "Overlays files from the Standalone Workspace <workspace_name> when running an installed application. Overlaying files in \"/app0/sce_sys\" is not supported. This option may only be specified when launching an installed application with \"/app\".");
            PrintOption(o, "/mirrorMode:{whole-file|on-demand}", "Use whole-file (default) to have APR resolve or sceKernelOpen() block until whole file is transferred. Use on-demand to allow APR resolve or sceKernelOpen() to unblock immediately and transfer data as required by the game.");
            PrintOption(o, "/storage:{internal|m2}", "If /workspace or /workspaceOverlay are specified, /storage will be selected automatically unless a workspace with the given name exists on both the console(\"internal\") storage and the M.2 SSD storage, in which case /storage must be explicitly specified.");
            PrintOption(o, "/gp5File:<file>", "Specify a GP5 File to define the layout of the working directory (/app0/). This argument cannot be specified if '/workingDirectory' is specified.");
            PrintOption(o, "/contentConfig:<label>", "Use the specified content config label in the GP5 file.");
            PrintOption(o, "/mappingFile:<file>", "Specify a mapping file to use.");
            PrintOption(o, "/saveDataRootDirectory:<path>", "Specify a directory to use as an override for the save data root.");
            PrintOption(o, "/input:<file>", "Send the contents of <file> to the application, defaults to STDIN.");
            PrintOption(o, "/timeout:<seconds>", "Maximum number of seconds to wait for the ELF to exit.");
            PrintOption(o, "/exitOnText:<msg>", "Check the ELF process output for the specified message and exit if seen. Multiple messages can be specified.");
            PrintOption(o, "/console:<filter>", "Console output filter.  Use \"all\" for all channels, \"process\" (default) for the same output as PS5 Debugger, \"main\" for just the main process, excluding any sub-processes.");
            PrintOption(o, "/kill", "Kill the ELF if it generates an exception. Killing the ELF can reduce the time TM Server waits for TTY to flush.");
            PrintOption(o, "/nokill", "Do not send the Ctrl^C event to the ELF.");
            PrintOption(o, "/debug", "Load the ELF with full debugging enabled.");
            PrintOption(o, "/show:<filter>", "Include the given objects in the dumped output.  <filter> may be any of \"ALL\", \"BASIC\", \"MODULES\", \"THREADS\", \"FILES\", \"VIRTUALMEMORY\".  Multiple /show can be provided.");
            PrintOption(o, "/slv:{warn|abort}", "Enable System Library Verification. If \"warn\" is specified SLV will generate TTY messages.  If \"abort\" is specified problems will generate an exception.");
            PrintOption(o, "/noprogress", "Do not show ELF loading progress.");
            PrintOption(o, "/log:<file>", "Path of a log file for diagnostic messages.");
            PrintOption(o, "/flexibleMemory:<size in MiB>", "Override flexible memory size.");
            PrintOption(o, "/extendedDirectMemory:<size in MiB>", "Override extended direct memory size.");
            PrintOption(o, "/overrideParam:<file>", "If \"/overrideParam:<file>\" is specified, supported sce_sys/param.json parameters for the application launch are loaded from the param.json file on the host PC, rather than the installed package.");
            o.WriteLine();
            o.WriteLine("Everything after the ELF to run is treated as arguments to be passed to the ELF.");
            o.WriteLine("If /app is used and no ELF is specified then everything after the title");
            o.WriteLine("ID is treated as arguments to be passed to the application.");
            o.WriteLine();
            o.WriteLine("Example:  prospero-run /target:192.168.0.101 /elf hello_world.elf arg1 arg2");
            o.WriteLine("Example:  prospero-run /elf hello_world.elf arg1 arg2");
            o.WriteLine("Example:  prospero-run /app ABCD12345 arg1 arg2");
            o.WriteLine("Example:  prospero-run /app ABCD12345 /elf hello_world.elf arg1 arg2");
            o.WriteLine();
            o.WriteLine("Returns:");
            // Each exit code is printed as the byte value of an Errors member, so the table
            // follows that enum rather than fixed numbers. Only the reserved range is written
            // literally.
            o.WriteLine(" {0}     - Load failed but may succeed after a reboot", (byte)Errors.AppLoadFatal);
            o.WriteLine(" {0}     - Load failed", (byte)Errors.ElfLoadFailure);
            o.WriteLine(" {0}     - Exit text seen", (byte)Errors.ExitedText);
            o.WriteLine(" {0}     - Timeout", (byte)Errors.Timeout);
            o.WriteLine(" {0}     - Process killed", (byte)Errors.ProcessKilled);
            o.WriteLine(" {0}     - Process stopped", (byte)Errors.ProcessStopped);
            o.WriteLine(" {0}     - Target in use", (byte)Errors.TargetInUse);
            o.WriteLine(" 247-254 - Reserved for future use");
            o.WriteLine(" {0}     - Some other error occurred", (byte)Errors.Internal);
            o.WriteLine(" Otherwise returns the exit code of the ELF");
            o.WriteLine();
        }

        /// <summary>Variable indicating whether or not the help text should be displayed</summary>
        public bool PrintHelp { get; set; } = false;

        /// <summary>Title ID</summary>
        public string TitleId { get; set; } = string.Empty;

        /// <summary>Host path that executable loads by the process are redirected to</summary>
        public string ExecutableOverlay { get; set; } = string.Empty;

        /// <summary>Standalone Workspace to overlay the application</summary>
        public string WorkspaceOverlay { get; set; } = string.Empty;

        /// <summary>Target name</summary>
        public List<string> Targets { get; set; } = new List<string>();

        /// <summary>Path of a log file for diagnostic messages</summary>
        public string LogFile { get; set; } = string.Empty;

        /// <summary>Maximum time to wait for the ELF to exit</summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromMilliseconds(-1.0);

        /// <summary>Check the ELF process output for the specified message and exit if seen</summary>
        public List<string> ExitOnText { get; set; } = new List<string>();

        /// <summary>Console output mode</summary>
        public ConsoleOutputMode ConsoleOutputMode { get; set; } = ConsoleOutputMode.Process;

        /// <summary>Whether or not to print loading progress</summary>
        public bool SuppressProgress { get; set; } = false;

        /// <summary>Whether or not to initialize debugging</summary>
        public bool Debug { get; set; } = false;

        /// <summary>Kill the ELF after fatal exceptions</summary>
        public bool KillOnException { get; set; } = false;

        /// <summary>Do not send the CTRL^C event to the ELF</summary>
        public bool NoKill { get; set; } = false;

        /// <summary>Classes to include in core dumps</summary>
        public List<string> Show = new List<string>();

        /// <summary>Classes to exclude from core dumps</summary>
        public List<string> NoDump = new List<string>();

        /// <summary>Input stream to pass to the stdin of the new process.</summary>
        public TextReader? Input { get; set; } = null;

        /// <summary>Parses the command line to populate this object</summary>
        /// <param name="args">Command line arguments</param>
        public void Parse(List<string> args)
        {
            // An empty command line is treated as a request for help. It returns before Validate,
            // which would otherwise fail with a missing executable.
            if (args.Count == 0)
            {
                this.PrintHelp = true;
                return;
            }

            // Each pass takes one token off the front of args. The /elf, /app and /launchOptions
            // cases can take further tokens and may clear the list, which ends the loop.
            while (args.Count != 0)
            {
                string first = args.PopFront();

                // Only the first colon separates name from value, so /exitOnText:a:b stores the
                // text "a:b".
                int idx = first.IndexOf(':');

                // Both '-' and '/' are accepted as the switch prefix. A bare word where a switch
                // is expected, such as an ELF argument placed before /elf, is rejected here.
                if (string.IsNullOrEmpty(first) || ((first[0] != '-') && (first[0] != '/')))
                    throw new ApplicationException("Command line argument incorrectly formatted, use /help for help text: " + first);

                string f;
                string value = string.Empty;

                // With no colon, everything after the prefix is the name and value stays empty, so
                // "/debug" gives f = "debug".
                if (idx == -1)
                {
                    f = first.Substring(1);
                }
                else
                {
                    // With a colon at idx, the name is the text between the prefix and the colon.
                    // For example, "/timeout:30" has idx 8, so f = "timeout" and value = "30".
                    f = first.Substring(1, idx - 1);
                    value = first.Substring(idx + 1);
                }

                // An ApplicationException thrown by a case passes straight through. Only the three
                // parse-related exception types below are caught and rewrapped with the option
                // name and value.
                try
                {
                    // Option names match case-insensitively. Values are lower-cased only where
                    // they choose from a fixed set; otherwise they are stored exactly as typed.
                    switch (f.ToLower())
                    {
                        case "?":
                        case "help":
                            this.PrintHelp = true;
                            // Help stops parsing at once: later tokens are ignored and Validate
                            // does not run, so /help succeeds even next to invalid options.
                            return;
                        case "kill":
                            CheckOptionValueIsEmpty(f, value);
                            this.KillOnException = true;
                            break;
                        case "nokill":
                            CheckOptionValueIsEmpty(f, value);
                            this.NoKill = true;
                            break;
                        case "show":
                            CheckOptionValueNonEmpty(f, value);
                            // Show and NoDump each collect one entry per occurrence. Show values
                            // are not checked anywhere here, while NoDump values are checked in
                            // Validate.
                            this.Show.Add(value);
                            break;
                        case "nodump":
                            CheckOptionValueNonEmpty(f, value);
                            this.NoDump.Add(value);
                            break;
                        case "target":
                            CheckOptionValueNonEmpty(f, value);
                            // Every /target is appended, even a repeat of the same value, and
                            // Validate then rejects any count above one.
                            this.Targets.Add(value);
                            break;
                        case "launchoptions":
                            CheckOptionValueNonEmpty(f, value);
                            this.LaunchOptions = value;
                            // Everything after /launchOptions is copied into CommandLine without
                            // parsing, so switches placed after it reach the launched program
                            // instead of this parser.
                            CommandLine = new List<string>(args);
                            args.Clear();
                            break;
                        case "elf":
                            CheckOptionValueIsEmpty(f, value);
                            // An /elf with nothing after it fails at once, rather than leaving
                            // ElfPath empty for Validate to catch.
                            if (args.Count == 0)
                                throw new ApplicationException("No ELF specified");
                            // The token after /elf is taken as the path without any check on its
                            // form, and every token after that becomes an argument for the
                            // program.
                            this.ElfPath = args.PopFront();
                            CommandLine = new List<string>(args);
                            args.Clear();
                            break;
                        case "app":
                            CheckOptionValueIsEmpty(f, value);
                            if (args.Count == 0)
                                throw new ApplicationException("No Title specified");
                            // Title IDs are upper-cased, so "abcd12345" and "ABCD12345" select the
                            // same application.
                            this.TitleId = args.PopFront().ToUpper();
                            this.CommandLine = new List<string>();
                            if (args.Count != 0)
                            {
                                // If the next token is /elf or -elf, the remaining tokens stay in
                                // args and the next loop pass handles /elf, which sets ElfPath and
                                // replaces CommandLine. For "/app ABCD12345 /elf hello_world.elf
                                // a1" the result is TitleId ABCD12345, ElfPath hello_world.elf and
                                // CommandLine [a1]. Otherwise everything left becomes arguments
                                // for the application.
                                if ((args.First().ToLower() != "/elf") && (args.First().ToLower() != "-elf"))
                                {
                                    CommandLine.AddRange(args);
                                    args.Clear();
                                }
                            }
                            break;
                        case "elfpathformat":
                            CheckOptionValueNonEmpty(f, value);
                            // Maps the three accepted words onto eFileSystemDevice values.
                            // Validate cross-checks the workspace and package choices against
                            // /app.
                            switch (value.ToLower())
                            {
                                case "local":
                                    ElfPathFormat = eFileSystemDevice.FILE_SYSTEM_DEVICE_HOST;
                                    break;
                                case "workspace":
                                    ElfPathFormat = eFileSystemDevice.FILE_SYSTEM_DEVICE_QUALIFIED_PATH;
                                    break;
                                case "package":
                                    ElfPathFormat = eFileSystemDevice.FILE_SYSTEM_DEVICE_PACKAGE;
                                    break;
                                default:
                                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value);
                            }
                            break;
                        case "executableoverlay":
                            CheckOptionValueNonEmpty(f, value);
                            this.ExecutableOverlay = value;
                            break;
                        case "workspaceoverlay":
                            CheckOptionValueNonEmpty(f, value);
                            this.WorkspaceOverlay = value;
                            break;
                        case "log":
                            CheckOptionValueNonEmpty(f, value);
                            this.LogFile = value;
                            break;
                        case "timeout":
                            CheckOptionValueNonEmpty(f, value);
                            // If int.Parse fails, it raises FormatException or OverflowException,
                            // which the catch clauses rewrap. A negative count is rejected, so a
                            // span set here is always zero or more whole seconds. The only
                            // negative span is the property default of -1 ms, which equals .NET's
                            // Timeout.InfiniteTimeSpan. For example, "/timeout:30" gives a
                            // 30-second span.
                            int seconds = int.Parse(value);
                            if (seconds < 0)
                            {
                                throw new ApplicationException("Negative timeout value specified:" + value);
                            }
                            this.Timeout = new TimeSpan(0, 0, seconds);
                            break;
                        case "exitontext":
                            CheckOptionValueNonEmpty(f, value);
                            // Each occurrence adds one string, kept whole; repeated /exitOnText
                            // options build up a list.
                            this.ExitOnText.Add(value);
                            break;
                        case "console":
                            CheckOptionValueNonEmpty(f, value);
                            switch (value.ToLower())
                            {
                                case "all":
                                    // "main" maps to ConsoleOutputMode.MainProcess, and the
                                    // property starts at Process when /console is absent.
                                    this.ConsoleOutputMode = ConsoleOutputMode.All;
                                    break;
                                case "process":
                                    this.ConsoleOutputMode = ConsoleOutputMode.Process;
                                    break;
                                case "main":
                                    this.ConsoleOutputMode = ConsoleOutputMode.MainProcess;
                                    break;
                                default:
                                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value);
                            }
                            break;
                        case "debug":
                            CheckOptionValueIsEmpty(f, value);
                            this.Debug = true;
                            break;
                        case "slv":
                            CheckOptionValueNonEmpty(f, value);
                            switch (value.ToLower())
                            {
                                case "abort":
                                    // The enum is written with its namespace so that it names the
                                    // enum type rather than the property of the same name.
                                    this.SystemLibraryVerification = FENNEVAN.SystemLibraryVerification.Abort;
                                    break;
                                case "warn":
                                    this.SystemLibraryVerification = FENNEVAN.SystemLibraryVerification.Warn;
                                    break;
                                default:
                                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value);
                            }
                            break;
                        case "noprogress":
                            CheckOptionValueIsEmpty(f, value);
                            this.SuppressProgress = true;
                            break;
                        case "input":
                            // /input has no emptiness check: "/input" or "/input:" selects
                            // Console.In. A file name opens a StreamReader immediately, so a
                            // missing file throws during parsing. That exception is not one of the
                            // caught types, so it propagates unchanged.
                            if (String.IsNullOrEmpty(value))
                            {
                                this.Input = Console.In;
                            }
                            else
                            {
                                this.Input = new StreamReader(value);
                            }
                            break;
                        case "workingdirectory":
                            CheckOptionValueNonEmpty(f, value);
                            this.WorkingDirectory = value;
                            break;
                        case "workspace":
                            CheckOptionValueNonEmpty(f, value);
                            this.Workspace = value;
                            break;
                        case "storage":
                            CheckOptionValueNonEmpty(f, value);
                            switch (value.ToLower())
                            {
                                case "internal":
                                    // Validate rejects any StorageType other than auto unless
                                    // /workspace or /workspaceOverlay is also given.
                                    this.StorageType = eStorageType.STORAGE_TYPE_INTERNAL;
                                    break;
                                case "m2":
                                    this.StorageType = eStorageType.STORAGE_TYPE_EXTERNAL_M2;
                                    break;
                                default:
                                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value);
                            }
                            break;
                        case "mappingfile":
                            CheckOptionValueNonEmpty(f, value);
                            this.MappingFile = value;
                            break;
                        case "gp5file":
                            CheckOptionValueNonEmpty(f, value);
                            this.GP5File = value;
                            break;
                        case "contentconfig":
                            CheckOptionValueNonEmpty(f, value);
                            this.ContentConfigLabel = value;
                            break;
                        case "savedatarootdirectory":
                            CheckOptionValueNonEmpty(f, value);
                            this.SaveDataRootDirectory = value;
                            break;
                        case "mirrormode":
                            CheckOptionValueNonEmpty(f, value);
                            switch (value.ToLower())
                            {
                                case "whole-file":
                                    // Validate refuses on-demand mirroring when /app is used.
                                    this.MirrorMode = MirrorModes.WholeFile;
                                    break;
                                case "on-demand":
                                    this.MirrorMode = MirrorModes.OnDemand;
                                    break;
                                default:
                                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value);
                            }
                            break;
                        case "flexiblememory":
                            // Neither memory option checks for an empty value. The text goes to
                            // ToUInt64, and any FormatException, OverflowException or
                            // ArgumentOutOfRangeException it raises becomes an
                            // ApplicationException below.
                            this.FlexibleMemorySizeMiB = value.ToUInt64();
                            break;
                        case "extendeddirectmemory":
                            this.ExtendedDirectMemorySize = value.ToUInt64();
                            break;
                        case "overrideparam":
                            // Accepted even when the value is empty. Validate tests it with
                            // IsNullOrEmpty, so an empty value counts as unset.
                            this.OverrideParam = value;
                            break;
                        default:
                            // Unknown names end parsing with this error. That includes the empty
                            // name produced by a token such as "/:x".
                            throw new ApplicationException("Unrecognized command-line option: " + f);
                    }
                }
                catch (FormatException ex)
                {
                    // Rewraps a number-format failure with the option name and raw value, keeping
                    // the original exception as InnerException.
                    throw new ApplicationException("Unexpected value passed to option \"" + f + "\":" + value, ex);
                }
                catch (OverflowException ex)
                {
                    // Overflow and out-of-range errors get the same message. For example,
                    // "/timeout:99999999999" is larger than an int and lands here.
                    throw new ApplicationException(f + " value out of range:" + value, ex);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    throw new ApplicationException(f + " value out of range:" + value, ex);
                }

            }

            // Validate runs once, after every token has been used, so rules that involve several
            // options see the final values whatever their order on the command line.
            Validate();
        }

        /// <summary>Performs sanity checking on the command line arguments.</summary>
        public void Validate()
        {
            // Validate is public and reads only the current property values, so it can also check
            // an object that was filled in some way other than Parse.
            if (!string.IsNullOrEmpty(LaunchOptions))
            {
                if (!string.IsNullOrEmpty(ElfPath) || !string.IsNullOrEmpty(TitleId))
                    throw new ApplicationException("/launchOptions can not be used with /elf or /app");
            }

            // At least one launch source is required: an ELF path, a title ID or a launch options
            // file.
            if (string.IsNullOrEmpty(ElfPath) && string.IsNullOrEmpty(TitleId) && string.IsNullOrEmpty(LaunchOptions))
                throw new ApplicationException("Missing executable to launch");

            // Repeated /target values are kept in a list, so two targets fail here even when they
            // are identical.
            if (Targets.Count > 1)
                throw new ApplicationException("Too many targets specified");

            if (KillOnException && !Debug)
                throw new ApplicationException("/kill requires /debug");

            // A title ID means an installed application, so workspace ELF paths, /workspace and
            // on-demand mirroring are refused. The error message points to /workspaceOverlay as
            // the way to add workspace files to an application.
            if (!string.IsNullOrEmpty(TitleId))
            {
                if (ElfPathFormat == eFileSystemDevice.FILE_SYSTEM_DEVICE_QUALIFIED_PATH)
                    throw new ApplicationException("Workspaces can not be used with Applications");
                if (!string.IsNullOrEmpty(Workspace))
                    throw new ApplicationException("/workspace can not be used with Applications. Consider using /workspaceOverlay.");
                if (MirrorMode == MirrorModes.OnDemand)
                    throw new ApplicationException("On-demand mirroring mode can not be used with Applications");
            }
            else
            {
                // Without a title ID, the application-only options are refused: executable
                // overlay, param override, workspace overlay and package ELF paths.
                if (!string.IsNullOrEmpty(ExecutableOverlay))
                    throw new ApplicationException("Executable overlay can only be used with an application");
                if (!string.IsNullOrEmpty(OverrideParam))
                    throw new ApplicationException("You can only override the params.json file when loading an application");
                if (!string.IsNullOrEmpty(WorkspaceOverlay))
                    throw new ApplicationException("Workspace overlay can only be used with an application");
                if (ElfPathFormat == eFileSystemDevice.FILE_SYSTEM_DEVICE_PACKAGE)
                    throw new ApplicationException("ELF files in packages can only be used with an application");
            }

            // StorageType is compared with null first, so a StorageType that is unset or set to
            // STORAGE_TYPE_AUTO never triggers this rule.
            if (StorageType != null && StorageType != eStorageType.STORAGE_TYPE_AUTO && string.IsNullOrEmpty(Workspace) && string.IsNullOrEmpty(WorkspaceOverlay))
                throw new ApplicationException("/storage can not be used without a workspace or workspace overlay");

            if (!string.IsNullOrEmpty(ContentConfigLabel) && string.IsNullOrEmpty(GP5File))
                throw new ApplicationException("/contentConfig requires /gp5File");

            // /show and /nodump cannot be combined, but either one may be given any number of
            // times on its own.
            if (Show.Count != 0 && NoDump.Count != 0)
                throw new ApplicationException("/show and /nodump are incompatible arguments");

            if (NoDump.Any())
            {
                // Lower-cases each /nodump value and removes the four allowed class names. Except
                // also drops duplicates, so "/nodump:Threads /nodump:heap /nodump:heap" reports
                // only "heap". ALL and BASIC, which the help text offers for /show, are not
                // allowed here.
                var extra = NoDump.Select(x => x.ToLower()).Except(new[] { "modules", "threads", "files", "virtualmemory" });
                if (extra.Any())
                    throw new ApplicationException("Invalid /nodump option(s): " + string.Join(",", extra));
            }
        }

        /// <summary>
        /// Used by options that need a value: "/target" and "/target:" both arrive here with an
        /// empty value and fail.
        /// </summary>
        private static void CheckOptionValueNonEmpty(string opt, string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ApplicationException("Unexpected value passed to option \"" + opt + "\":" + value);
        }

        /// <summary>
        /// Used by flag options: "/debug:yes" fails because flags take no value, and the message
        /// shows the offending text.
        /// </summary>
        private static void CheckOptionValueIsEmpty(string opt, string value)
        {
            if (!string.IsNullOrEmpty(value))
                throw new ApplicationException("Unexpected value passed to option \"" + opt + "\":" + value);
        }
    }
}
