/*
 * Tracks which process IDs belong to the running application and which of them is the main
 * process, including the period while a load-exec replaces the main process. ImmutableProcessState
 * is a snapshot: each transition returns a new instance and copies the ID set only when the set
 * changes. ObservableProcessState holds the current snapshot, swaps in the result of each
 * transition and then raises an event carrying the new snapshot. ContinueLoadExec needs a main
 * process ID, so Initialize must come before the Begin, Continue and End load-exec calls.
 */
using System;
using System.Collections.Generic;

namespace FENNEVAN
{
    class ImmutableProcessState
    {
        /// <summary>
        /// Zero until Initialize sets it; no other transition changes it.
        /// </summary>
        public int ApplicationId { get; private set; } = 0;

        /// <summary>
        /// Null until Initialize or WithMainProcessId supplies a value. ContinueLoadExec reads
        /// .Value and throws InvalidOperationException while it is null.
        /// </summary>
        public uint? MainProcessId
        {
            get => _mainProcessId;
            private set => _mainProcessId = value;
        }

        public IReadOnlyCollection<uint> ProcessIds { get => _processIds; }

        public bool LoadExecInProgress { get; private set; } = false;

        /// <summary>
        /// A set is only modified on a fresh copy, before that copy is handed to a new instance.
        /// Snapshots that share one set reference therefore never see each other's changes through
        /// these methods.
        /// </summary>
        private SortedSet<uint> _processIds = new SortedSet<uint>();
        private uint? _mainProcessId = null;

        public ImmutableProcessState Initialize(int appId, uint mainProcessId)
        {
            // Keeps any IDs already recorded and adds the main ID. SortedSet ignores duplicates,
            // so an ID that is already present leaves the count unchanged.
            var processIds = new SortedSet<uint>(_processIds);
            processIds.Add(mainProcessId);
            return new ImmutableProcessState
            {
                ApplicationId = appId,
                MainProcessId = mainProcessId,
                _processIds = processIds,
                LoadExecInProgress = LoadExecInProgress
            };
        }

        public ImmutableProcessState BeginLoadExec()
        {
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = MainProcessId,
                _processIds = _processIds,
                LoadExecInProgress = true
            };
        }

        public ImmutableProcessState ContinueLoadExec(uint newMainProcessId)
        {
            var processIds = new SortedSet<uint>(_processIds);
            // Swaps the old main ID for the new one. For example, IDs {5, 7} with main 5 become
            // IDs {7, 9} with main 9 after ContinueLoadExec(9). LoadExecInProgress is carried
            // over, so EndLoadExec is still needed to clear it.
            processIds.Remove(MainProcessId.Value);
            processIds.Add(newMainProcessId);
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = newMainProcessId,
                _processIds = processIds,
                LoadExecInProgress = LoadExecInProgress
            };
        }

        public ImmutableProcessState EndLoadExec()
        {
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = MainProcessId,
                _processIds = _processIds,
                LoadExecInProgress = false
            };
        }

        /// <summary>
        /// Changes only the main ID: the new ID is not added to ProcessIds and the old one stays in
        /// it.
        /// </summary>
        public ImmutableProcessState WithMainProcessId(uint mainProcessId)
        {
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = mainProcessId,
                _processIds = _processIds,
                LoadExecInProgress = LoadExecInProgress
            };
        }

        public ImmutableProcessState AddProcessId(uint processId)
        {
            var processIds = new SortedSet<uint>(_processIds);
            processIds.Add(processId);
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = MainProcessId,
                _processIds = processIds,
                LoadExecInProgress = LoadExecInProgress
            };
        }

        public ImmutableProcessState RemoveProcessId(uint processId)
        {
            var processIds = new SortedSet<uint>(_processIds);
            // Removing an absent ID does nothing. Removing the main ID leaves MainProcessId set
            // even though the set no longer holds it.
            processIds.Remove(processId);
            return new ImmutableProcessState
            {
                ApplicationId = ApplicationId,
                MainProcessId = MainProcessId,
                _processIds = processIds,
                LoadExecInProgress = LoadExecInProgress
            };
        }
    }

    class ProcessStateChangedArgs : EventArgs
    {
        public ImmutableProcessState ProcessState { get; private set; }

        public ProcessStateChangedArgs(ImmutableProcessState processState)
        {
            ProcessState = processState;
        }
    }

    class ProcessStateInitializedArgs : EventArgs
    {
        public ImmutableProcessState ProcessState { get; private set; }

        public ProcessStateInitializedArgs(ImmutableProcessState processState)
        {
            ProcessState = processState;
        }
    }

    class ObservableProcessState
    {
        public delegate void ProcessStateChanged(object sender, ProcessStateChangedArgs args);
        public delegate void ProcessStateInitialized(object sender, ProcessStateInitializedArgs args);

        public event ProcessStateChanged? OnProcessStateChanged;
        public event ProcessStateInitialized? OnProcessStateInitialized;

        private ImmutableProcessState _processState = new ImmutableProcessState();

        public void Initialize(int appId, uint mainProcessId)
        {
            _processState = _processState.Initialize(appId, mainProcessId);
            // The event fires after the field is replaced, so CurrentProcessState already returns
            // the snapshot carried in the arguments. Initialize raises only
            // OnProcessStateInitialized.
            OnProcessStateInitialized?.Invoke(this, new ProcessStateInitializedArgs(_processState));
        }

        public void AddProcessId(uint processId)
        {
            _processState = _processState.AddProcessId(processId);
            OnProcessStateChanged?.Invoke(this, new ProcessStateChangedArgs(_processState));
        }

        public void RemoveProcessId(uint processId)
        {
            _processState = _processState.RemoveProcessId(processId);
            OnProcessStateChanged?.Invoke(this, new ProcessStateChangedArgs(_processState));
        }

        public void BeginLoadExec()
        {
            _processState = _processState.BeginLoadExec();
            OnProcessStateChanged?.Invoke(this, new ProcessStateChangedArgs(_processState));
        }

        public void ContinueLoadExec(uint newMainProcessId)
        {
            _processState = _processState.ContinueLoadExec(newMainProcessId);
            OnProcessStateChanged?.Invoke(this, new ProcessStateChangedArgs(_processState));
        }

        public void EndLoadExec()
        {
            _processState = _processState.EndLoadExec();
            OnProcessStateChanged?.Invoke(this, new ProcessStateChangedArgs(_processState));
        }

        /// <summary>
        /// Returns the snapshot object itself. Because snapshots never change, a holder keeps a
        /// consistent view while later transitions replace the field.
        /// </summary>
        public ImmutableProcessState CurrentProcessState
        {
            get { return _processState; }
        }
    }
}
