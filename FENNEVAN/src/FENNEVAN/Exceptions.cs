/*
 * Exception types that signal how an ELF run ended or failed, so callers can tell outcomes apart
 * by catch type. Six of them are plain Exception subclasses with the usual four constructors,
 * which only forward to the base class. ProcessStopException is different: each of its
 * constructors also takes the stop event and the debugging interface and stores them in properties
 * that only the constructors assign. A handler can then inspect the stopped process through the
 * same objects that reported the stop. Every type is marked Serializable, and all are internal to
 * the assembly because none carries an access modifier.
 */
using System;
using System.Runtime.Serialization;

namespace FENNEVAN
{
    /// <summary>One of the exit texts was seen in the ELF process output</summary>
    [Serializable]
    class ExitOnTextException : Exception
    {
        public ExitOnTextException() { }

        public ExitOnTextException(string message)
            : base(message)
        { }

        public ExitOnTextException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Serialization constructor that restores the message and inner exception through the base
        /// class. These types add no fields of their own.
        /// </summary>
        protected ExitOnTextException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>ELF connection terminated early</summary>
    [Serializable]
    class ConnectionLostException : Exception
    {
        public ConnectionLostException() { }

        public ConnectionLostException(string message)
            : base(message)
        { }

        public ConnectionLostException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected ConnectionLostException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>Loading the ELF failed, and the target process is in an invalid state.</summary>
    [Serializable]
    class FatalLoadProcessException : Exception
    {
        public FatalLoadProcessException() { }

        public FatalLoadProcessException(string message)
            : base(message)
        { }

        public FatalLoadProcessException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected FatalLoadProcessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>Loading the ELF failed, and may be recovered from.</summary>
    [Serializable]
    class LoadProcessException : Exception
    {
        public LoadProcessException() { }

        public LoadProcessException(string message)
            : base(message)
        { }

        public LoadProcessException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected LoadProcessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>Target already in use</summary>
    [Serializable]
    class TargetInUseException : Exception
    {
        public TargetInUseException() { }

        public TargetInUseException(string message)
            : base(message)
        { }

        public TargetInUseException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected TargetInUseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>Process has been killed by user</summary>
    [Serializable]
    class ProcessKilledException : Exception
    {
        public ProcessKilledException() { }

        public ProcessKilledException(string message)
            : base(message)
        { }

        public ProcessKilledException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected ProcessKilledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>Process has stopped</summary>
    [Serializable]
    class ProcessStopException : Exception
    {
        /// <summary>
        /// Debugging interface passed in with the stop. Its setter is private, so it cannot change
        /// after construction.
        /// </summary>
        public ProsperoTMLib.IDebugging DebugInterface { get; private set; }
        /// <summary>
        /// Event that describes the stop. It is not checked for null, so a caller that passes null
        /// gets null back here.
        /// </summary>
        public ProsperoTMLib.IProcessStopEvent StopEvent { get; private set; }

        /// <summary>
        /// This form takes no message argument, so the base Exception supplies its default message
        /// text.
        /// </summary>
        public ProcessStopException(ProsperoTMLib.IProcessStopEvent stopEvent, ProsperoTMLib.IDebugging debug)
        {
            StopEvent = stopEvent;
            DebugInterface = debug;
        }

        public ProcessStopException(ProsperoTMLib.IProcessStopEvent stopEvent, ProsperoTMLib.IDebugging debug, string message)
            : base(message)
        {
            StopEvent = stopEvent;
            DebugInterface = debug;
        }

        public ProcessStopException(ProsperoTMLib.IProcessStopEvent stopEvent, ProsperoTMLib.IDebugging debug, string message, Exception innerException)
            : base(message, innerException)
        {
            StopEvent = stopEvent;
            DebugInterface = debug;
        }

        /// <summary>
        /// Unlike the other types here, this constructor takes the stop event and debugging
        /// interface ahead of the serialization arguments. It assigns them as given rather than
        /// reading them from info.
        /// </summary>
        protected ProcessStopException(ProsperoTMLib.IProcessStopEvent stopEvent, ProsperoTMLib.IDebugging debug, SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            StopEvent = stopEvent;
            DebugInterface = debug;
        }
    }
}
