using System;
using System.Collections.Generic;

namespace FENNEVAN
{
    //
    // A thin wrapper around an instance of ProgressBar that allows the client to create 
    // child progress bars at parts of the task and signal their completion.
    //
    internal class FractionalProgressBar
    {
        private readonly ProgressBar _progressBar = null;
        private readonly float _end   = 1.0f;
        private readonly float _start = 0.0f;

        //
        // Constructor for the first progress bar - not a partial
        public FractionalProgressBar(ProgressBarOptions progressBarOptions)
        {
            _progressBar = new ProgressBar(progressBarOptions);
        }

        //
        // Constructor for partial progress bars - only update a fractional part  
        private FractionalProgressBar(ProgressBar progressBar, float start, float end)
        {
            _progressBar = progressBar;
            _start = start;
            // Clamping to 1 keeps float rounding in the last child from pushing the bar past 100
            // and making SetProgress throw.
            _end   = Math.Min(1.0f,end);  // we checked that 1-ended must be last subdivision but if we do run off the end, suppress the error
        }

        //
        // Method to complete the progress bar - can be called during progress
        public void SetComplete()
        {
            // Completion sets the shared bar to this part's end, so with parts 0-0.5 and 0.5-1 the
            // first child shows 50.
            _progressBar.SetProgress(100.0f * _end);
        }

        //
        // Method to create partial progress bars
        public Queue<FractionalProgressBar> AddChildren(int n)
        {
            Queue<FractionalProgressBar> childBars = new Queue<FractionalProgressBar>(n);
            // For example, a range of 0.5 to 1 split into n = 2 gives children 0.5-0.75 and
            // 0.75-1; n = 0 divides by zero.
            float size = (_end - _start) / n;
            for (int i = 0; i < n; i += 1)
            {
                float ichildStart = _start + i * size;
                // Each child draws on the same underlying ProgressBar, so a child completed out of
                // order has no visible effect, because the bar never moves backward.
                childBars.Enqueue(new FractionalProgressBar(_progressBar, ichildStart, ichildStart + size));
            }
            return childBars;
        }

        public void DisplayProgressToConsole()
        {
            _progressBar.DisplayProgressToConsole();
        }
    }
}
