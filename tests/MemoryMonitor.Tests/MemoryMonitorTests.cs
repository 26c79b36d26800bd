/*
 * Runs the monitor through dotnet with PROSPERO_DEVKIT naming a temp file whose text lists a
 * target, processes and their memory regions, then checks exit codes, stderr and stdout lines.
 * Start writes that file before launching, so the child sees it from its first read, and Finish
 * drains both streams before waiting for exit. The sampling test rewrites the file while the
 * process runs, so the monitor has to keep reading it to notice that the game's memory has gone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace MemoryMonitor.Tests
{
    /// <summary>Runs the built memory monitor as a process against a devkit file the test writes.</summary>
    public class MemoryMonitorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp file, which
        /// Dispose deletes.
        /// </summary>
        readonly string _devkit = Path.GetTempFileName();

        /// <summary>
        /// The expected sample of 3072 is 2048 KiB of direct memory plus 1024 KiB of flexible
        /// memory. The stack region and the SceShellCore region add nothing.
        /// </summary>
        const string Eboot =
            "target 127.0.0.1\n" +
            "process 7 SceShellCore\n" +
            "region MEMORY_FLAG_DIRECT 0x100000000 0x100400000 0\n" +
            "process 0x64 eboot.bin\n" +
            // 2 MiB of direct memory, and a direct region from 0x50000000000 that is left out
            "region MEMORY_FLAG_DIRECT 0x200000000 0x200200000 0\n" +
            "region MEMORY_FLAG_DIRECT 0x50000000000 0x50000400000 0\n" +
            // flexible memory counts its resident 1 MiB + 1023 bytes, whose remainder is dropped
            "region MEMORY_FLAG_FLEXIBLE 0x300000000 0x300800000 1049599\n" +
            "region MEMORY_FLAG_STACK 0x400000000 0x400100000 0x100000\n";

        public void Dispose() => File.Delete(_devkit);

        Process Start(string devkit, params string[] args)
        {
            File.WriteAllText(_devkit, devkit);
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "FENNEVAN.dll"));
            foreach (string arg in args) info.ArgumentList.Add(arg);
            info.Environment["PROSPERO_DEVKIT"] = _devkit;
            return Process.Start(info);
        }

        static (int code, string output, string error) Finish(Process process)
        {
            // ReadToEnd returns only once the child closes its streams, so the wait after it
            // mostly confirms the exit. The 30 second cap makes a hung monitor fail the test
            // instead of blocking it.
            string output = process.StandardOutput.ReadToEnd(), error = process.StandardError.ReadToEnd();
            Assert.True(process.WaitForExit(30000));
            return (process.ExitCode, output, error);
        }

        [Fact]
        public void WithoutAnAddressTheTargetIsUnknown()
        {
            var (code, output, error) = Finish(Start(Eboot));
            Assert.Equal(255, code);
            Assert.Equal("[ERROR]: Unknown target PS5 device", error.Trim());
            Assert.Empty(output);
        }

        [Fact]
        public void SamplesTheGameMemoryUntilItReadsZero()
        {
            Process process = Start(Eboot, "-ip", "127.0.0.1");
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // before is read after launch, so the 1000 ms of slack below covers a monitor
            // timestamp taken slightly earlier than this one.
            var line = Regex.Match(process.StandardOutput.ReadLine(), @"^timestamp:(\d+),memory:(\d+)$");
            Assert.True(line.Success);
            Assert.InRange(long.Parse(line.Groups[1].Value), before - 1000, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            Assert.Equal("3072", line.Groups[2].Value);
            Assert.Matches(@"^timestamp:\d+,memory:3072$", process.StandardOutput.ReadLine());

            // The game's regions go away: its memory reads zero and sampling ends.
            File.WriteAllText(_devkit, Eboot.Substring(0, Eboot.IndexOf("region MEMORY_FLAG_DIRECT 0x2", StringComparison.Ordinal)));
            // The shortened file still lists eboot.bin but none of its regions. The monitor must
            // answer that with exit code 0 and empty stderr.
            var (code, _, error) = Finish(process);
            Assert.Equal(0, code);
            Assert.Empty(error);
        }

        [Fact]
        public void WithoutAGameNothingIsSampled()
        {
            var (code, output, _) = Finish(Start(Eboot.Replace("eboot.bin", "other.elf"), "-ip", "127.0.0.1"));
            Assert.Equal(0, code);
            Assert.Empty(output);
        }

        [Fact]
        public void ATargetInUseRefusesTheOwnerConnection()
        {
            var (code, output, error) = Finish(Start(Eboot.Replace("127.0.0.1", "127.0.0.1 in-use"), "-ip", "127.0.0.1"));
            Assert.Equal(246, code);
            Assert.StartsWith("[ERROR]: Target in use - ", error);
            Assert.Empty(output);
        }
    }
}
