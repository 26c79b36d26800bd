using ProsperoTMLib;

namespace FENNEVAN
{
    // Wraps a console target with ObservableProcessState state retrieval for use with
    // the console input hook
    internal class ConsoleInputOpts : ConsoleInputOptions
    {
        private readonly ObservableProcessState _processState;
        public ConsoleInputOpts(ObservableProcessState processState)
        {
            _processState = processState;
        }
        /// <summary>
        /// Throws if read before the main process id has been set.
        /// </summary>
        public override uint MainProcessId { get => _processState.CurrentProcessState.MainProcessId.Value; }
    }
}
