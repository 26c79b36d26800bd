using System;
using System.IO;

#nullable enable

namespace FENNEVAN
{
    //
    // Class that draws a progress bar on par with CLI windows ones
    internal class ProgressBarOptions
    {
        public string  Header   { get; set; } = string.Empty;
        public bool DisplayToConsole { get; set; } = true;
    }
    internal class ProgressBar
    {
        public static bool NoProgressDisplay = false;

        private object _guard = new object(); // mutex guard against parallel access to progress bar and other state

        /// <summary>
        /// Output is buffered until the console switch so that a run which finishes quickly can
        /// throw the bar away unseen.
        /// </summary>
        private TextWriter _output = new StringWriter() ; // stringwriter used to stream the output before we know we want it to go to the console 
        private float? _percentage = null;
        private bool _switchToConsoleOutput = false;

        public ProgressBar (ProgressBarOptions options)
        {
            if (!string.IsNullOrEmpty(options.Header))
            {
                _output.WriteLine();
                _output.WriteLine(options.Header);
            }
            _output.WriteLine();
            // The scale is 50 characters wide for 0-100, so each '=' stands for 2%.
            _output.WriteLine( "0        20        40        60        80       100" );
            _output.WriteLine( "|____.____|____.____|____.____|____.____|____.____|" );
            // The leading '=' stands for 0% so that 100% ends exactly under the final '|'.
            _output.Write(     "=" );
            _switchToConsoleOutput = options.DisplayToConsole;
        }

        //
        // Switch from _output to the console.  This is normally done when we a task has succeeded without needing progress
        // to mean we can suppress large build like (e.g.) missing SCERT warnings
        //
        public void DisplayProgressToConsole()
        {
            lock (_guard)
            {
                _switchToConsoleOutput = true;
            }
        }

        //
        // Update the percentage complete if it has changed
        //
        public void SetProgress( float progress ) // progress [0,100]
        {
            if (progress > 100.0f)
            {
                // Only the upper bound is checked; negative values are ignored by the
                // no-going-back test below.
                throw new ArgumentException("Progress values must be in the range [0,100]");
            }

            lock (_guard)
            {
                // Progress never goes backward, and repeated values draw nothing; a null
                // _percentage never blocks the first update.
                if (_percentage >= progress ) return;

                // The switch happens only once, and never after Abandon has set the output to
                // TextWriter.Null or when NoProgressDisplay is set.
                if (_switchToConsoleOutput && _output != Console.Error && _output != TextWriter.Null && !NoProgressDisplay)
                {
                    Console.Error.Write(_output.ToString());  // flush stringwriter to console and redirect subsequent output to the real console
                    _output = Console.Error;
                    _switchToConsoleOutput = false;
                }

                int newCharsRequired = ProgressToChars(progress) - ProgressToChars(_percentage);

                _output.Write(new string('=', newCharsRequired));

                _percentage = progress;

                // The newline is written only when progress equals 100 exactly, so 99.9 leaves the
                // line open.
                if (_percentage == 100.0f)
                {
                    _output.WriteLine();
                }
            }
        }

        //
        // Non-displayed way to announce we are abandoning the progress bar without it appearing to fail
        public void Abandon( bool addLine = false )
        {
            lock (_guard)
            {
                if (addLine) _output.WriteLine();
                _output = TextWriter.Null;
            }
        }

        //
        // Progress [0,100] -> [0,50]
        // 
        private static int ProgressToChars( float? progress )
        {
            float dprogress = progress ?? 0.0f;
            int iprogress = (int)Math.Round( dprogress );
            // Rounds up to half-characters; for example, 1% gives 1 character and 100% gives 50.
            return (iprogress + 1)/2;
        }

        public bool IsCompleted ()
        {
            return _percentage == 100.0f;
        }
    }
}
