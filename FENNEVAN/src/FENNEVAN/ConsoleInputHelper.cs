/*
 * Forwards local keystrokes or redirected text to a process's console on the target through TMAPI.
 * ProcessConsoleInput polls the keyboard, translates keys in ReadKeyStrokes and passes each batch
 * to SendConsoleInput. SendConsoleInput cuts the batch into chunks no larger than the channel's
 * send size. Each chunk goes out through SendConsoleInputWithRetry, which registers a
 * BufferReadyHandler for console events before sending. If the target reports a full buffer, it
 * blocks until that process's buffer is reported ready and sends once more. When stdin is not a
 * keyboard, the redirected stream is sent line by line instead.
 */
using ProsperoTMLib;
using System;
using System.Runtime.InteropServices;

namespace FENNEVAN
{
    /// <summary>
    /// Receives console events and signals a waiting sender when one process's input buffer becomes
    /// ready. It subscribes on construction and unsubscribes on dispose.
    /// </summary>
    class BufferReadyHandler : IEventConsole, IDisposable
    {
        private bool disposedValue = false;
        /// <summary>
        /// Auto-reset: a Set that comes before WaitReady stays signalled until the wait, and each
        /// wait consumes one signal.
        /// </summary>
        private readonly System.Threading.AutoResetEvent _ready = new System.Threading.AutoResetEvent(false);
        private readonly uint _pid;
        private readonly IConsole _console;

        public BufferReadyHandler(IConsole console, uint pid)
        {
            _pid = pid;

            _console = console;
            // Subscribing here, before any send, means a ready event arriving between a failed
            // send and the wait is still caught.
            _console.AdviseConsoleEvents(this);
        }

        public void OnConsoleEvent(IConsoleEvent pargEvent)
        {
            if (pargEvent is IInputBufferReadyEvent readyEvent)
            {
                // Ready events for other processes on the same console are ignored.
                if (readyEvent.ProcessId == _pid)
                {
                    _ready.Set();
                }
            }
            else if (pargEvent is IConsoleStreamDisconnectEvent)
            {
                // treat control-C event as not-ready event.
                _ready.Set();
            }
        }

        /// <summary>
        /// Blocks with no timeout until a ready or disconnect event arrives, so the result is
        /// always true.
        /// </summary>
        public bool WaitReady()
        {
            return _ready.WaitOne();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    // Unsubscribing is tried even from the finalizer, and any failure is ignored
                    // so it cannot escape Dispose or the finalizer.
                    _console.UnadviseConsoleEvents(this);
                }
                catch { }
                if (disposing)
                {
                    // The wait handle is disposed only on an explicit Dispose, not from the
                    // finalizer.
                    _ready.Dispose();
                }
                disposedValue = true;
            }
        }

        ~BufferReadyHandler()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    static class ConsoleInputHelper
    {
        /// <summary>
        /// Sends one chunk. If the target rejects it because the input buffer is full, it waits for
        /// a ready event and tries exactly once more. A second full-buffer error, or any other COM
        /// error, propagates to the caller.
        /// </summary>
        private static void SendConsoleInputWithRetry(
            string text,
            IConsole console,
            eConsoleOutputChannel channel,
            uint pid)
        {
            // The handler exists before the first send so a ready event cannot be missed between
            // the failure and the wait.
            using (var handler = new BufferReadyHandler(console, pid))
            {
                try
                {
                    console.SendConsoleInput(channel, pid, text);
                    // On success the using block still disposes the handler, which unsubscribes
                    // it.
                    return;
                }
                catch (COMException ex) when (ex.HResult == (int)eErrorCode.TMAPI_ERROR_BUFFER_FULL)
                {
                    // Blocks without timeout; a disconnect event on the console also releases it.
                    handler.WaitReady();
                }

                console.SendConsoleInput(channel, pid, text);
            }
        }

        public static void SendConsoleInput(string text, IConsole console, eConsoleOutputChannel channel, uint pid)
        {
            // The console is queried through IConsole2 for the largest input string the channel
            // accepts per send.
            uint consoleInputSendSize = (console as IConsole2).GetConsoleInputSendSize(channel);

            // Cuts off full-size chunks while one remains. With a size of 4, "abcdefghij" goes as
            // "abcd" and "efgh", then "ij" after the loop. An exact multiple leaves an empty
            // remainder, which is not sent.
            while (text.Length >= consoleInputSendSize)
            {
                string value = text.Substring(0, (int)consoleInputSendSize);
                text = text.Substring((int)consoleInputSendSize);
                SendConsoleInputWithRetry(value, console, channel, pid);
            }
            if (!string.IsNullOrEmpty(text))
            {
                SendConsoleInputWithRetry(text, console, channel, pid);
            }
        }
        /// <summary>
        /// Drains every key already buffered, without blocking, into the text the target console
        /// expects. Returns an empty string when no key was waiting.
        /// </summary>
        private static string ReadKeyStrokes(bool echo)
        {
            string nextConsoleInputString = string.Empty;

            while (Console.KeyAvailable)
            {
                /**
                 * Gets the next character or function key pressed by the user. 
                 * The pressed key is optionally displayed in the console window.
                 * 
                 * True: To hide the pressed key or False to display the pressed key.
                 */
                ConsoleKeyInfo key = Console.ReadKey(intercept: !echo);
                // KeyChar is zero for keys that produce no character, such as arrows and function
                // keys; of those, only the four arrows are kept.
                if (key.KeyChar != 0)
                {
                    if (key.Key == ConsoleKey.Enter)
                    {
                        nextConsoleInputString += "\n";
                        if (echo)
                        {
                            Console.WriteLine();
                        }
                    }
                    else if (key.Key == ConsoleKey.Backspace)
                    {
                        // With echo on, a space and a backspace are written locally to blank the
                        // echoed position, and the target gets a single backspace. With echo off,
                        // the target gets backspace, space, backspace.
                        if (echo)
                        {
                            nextConsoleInputString += "\b";
                            System.Console.Write(" \b");
                        }
                        else
                        {
                            nextConsoleInputString += "\b \b";
                        }
                    }
                    else
                    {
                        nextConsoleInputString += key.KeyChar;
                    }
                }
                else
                {
                    // Arrow keys become the ANSI cursor sequences ESC [ A, B, C and D for up,
                    // down, right and left.
                    if (key.Key == ConsoleKey.UpArrow)
                    {
                        nextConsoleInputString += "\u001b[A";
                    }
                    else if (key.Key == ConsoleKey.DownArrow)
                    {
                        nextConsoleInputString += "\u001b[B";
                    }
                    else if (key.Key == ConsoleKey.RightArrow)
                    {
                        nextConsoleInputString += "\u001b[C";
                    }
                    else if (key.Key == ConsoleKey.LeftArrow)
                    {
                        nextConsoleInputString += "\u001b[D";
                    }
                }
            }
            return nextConsoleInputString;
        }

        /// <summary>
        /// Sends each line with "\n" appended until the reader is exhausted; input "a\r\nb" yields
        /// "a\n" then "b\n".
        /// </summary>
        public static void SendTextReaderInputToConsole(System.IO.TextReader input, ConsoleInputOptions inputOpts)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                SendConsoleInput(line + "\n", inputOpts.Console, inputOpts.Channel, inputOpts.MainProcessId);
            }
        }
        /// <summary>
        /// Polls the keyboard until the token is cancelled, sending whatever keys arrived since the
        /// last poll.
        /// </summary>
        public static void ProcessConsoleInput(ConsoleInputOptions options, System.Threading.CancellationToken token)
        {
            try
            {
                while (true)
                {
                    // Cancellation is only checked between polls, so a return can lag by one pause
                    // plus any send in progress.
                    if (token.IsCancellationRequested) return;
                    string nextConsoleInputString = ReadKeyStrokes(options.Echo);
                    if (string.IsNullOrEmpty(nextConsoleInputString))
                    {
                        // A thread joining itself never completes, so this acts as a 50 ms sleep.
                        System.Threading.Thread.CurrentThread.Join(50);
                        continue;
                    }
                    SendConsoleInput(nextConsoleInputString, options.Console, options.Channel, options.MainProcessId);
                }
            }
            catch (InvalidOperationException) // Stdin redirected from file or pipe - Utilize redirected content
            {
                // Console.KeyAvailable throws InvalidOperationException when stdin is redirected.
                // The redirected stream is then sent line by line, and that path ignores the
                // token.
                SendTextReaderInputToConsole(System.Console.In, options);
            }
        }
    }
}
