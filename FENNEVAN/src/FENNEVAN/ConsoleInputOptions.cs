/*
 * Holds the console, channel, target process id and echo setting that ConsoleInputHelper uses to
 * send input.
 */
using ProsperoTMLib;
using System;

namespace FENNEVAN
{
    class ConsoleInputOptions
    {
        public virtual uint MainProcessId { get; } = 0;
        public IConsole Console { get; set; }
        public eConsoleOutputChannel Channel { get; set; }
        public bool Echo { get; set; }
    }
}
