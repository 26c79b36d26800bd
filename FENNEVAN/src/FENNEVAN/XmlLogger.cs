/*
 * Writes a single XML document to a stream: a log root element opened on construction, then
 * records for spawns, exits and console output. The closing tag is written on Dispose. Each record
 * method takes a lock, writes one element and flushes, and the stream flushes on every write, so
 * the file keeps pace with the log. The argument and options records are serialized without that
 * lock.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ProsperoTMLib;

namespace FENNEVAN
{
    class XmlLogger : IDisposable
    {
        private readonly System.Xml.XmlWriter _xmlSink = null;
        /// <summary>
        /// Makes record writers called from different threads wait for each other, so their
        /// elements never interleave.
        /// </summary>
        private readonly object _guard = new object();

        // To detect redundant calls
        private bool _disposedValue = false;

        public XmlLogger(System.IO.StreamWriter fs)
        {
            // AutoFlush passes each flush of the XmlWriter straight through to the file.
            fs.AutoFlush = true;
            _xmlSink = XmlWriter.Create(fs);

            // The root stays open until Dispose, so the file is not well-formed XML before then.
            _xmlSink.WriteStartElement("log");
        }

        /// <summary>
        /// Writes args as a CommandLine element holding one string element per argument.
        /// </summary>
        public void LogArgs(string[] args)
        {
            XmlSerializerNamespaces emptyNamespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd declarations.
            emptyNamespaces.Add(string.Empty, string.Empty);

            XmlSerializer argsSerializer = new XmlSerializer(typeof(string[]), new XmlRootAttribute("CommandLine"));
            argsSerializer.Serialize(_xmlSink, args, emptyNamespaces);
        }
        /// <summary>
        /// Serializes the whole Options object under its default root element, also without
        /// namespace declarations.
        /// </summary>
        public void LogOptions(Options options)
        {
            XmlSerializerNamespaces emptyNamespaces = new XmlSerializerNamespaces();
            emptyNamespaces.Add(string.Empty, string.Empty);
            XmlSerializer optionsSerializer = new XmlSerializer(typeof(Options));
            optionsSerializer.Serialize(_xmlSink, options, emptyNamespaces);
        }
        /// <summary>
        /// XmlWriter rejects characters that are not legal in XML, so each one is replaced with
        /// U+FFFD instead of failing the write. A character beyond U+FFFF is a surrogate pair,
        /// kept whole; a lone surrogate is replaced.
        /// </summary>
        private static string Sanitize(string text)
        {
            var outChars = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // IsXmlChar rejects surrogate halves, so both halves of a pair fall through to the
                // branch below.
                if (System.Xml.XmlConvert.IsXmlChar(c))
                {
                    outChars.Append(c);
                }
                else if (char.IsSurrogatePair(text, i))
                {
                    // The low half is appended too and skipped by advancing i, so a character
                    // stored as two chars is copied intact.
                    outChars.Append(c).Append(text[++i]);
                }
                else
                {
                    outChars.Append('\uFFFD');
                }
            }
            return outChars.ToString();
        }

        /// <summary>
        /// Only the text field is sanitized; the other fields are written as given.
        /// </summary>
        public void LogConsoleOutput(IConsoleOutputEvent outputEvent)
        {
            lock (_guard)
            {
                _xmlSink.WriteStartElement("console");
                _xmlSink.WriteElementString("channel", outputEvent.Channel.ToString());
                _xmlSink.WriteElementString("pid", outputEvent.ProcessId.ToString());
                _xmlSink.WriteElementString("tid", outputEvent.ThreadId.ToString());
                _xmlSink.WriteElementString("processName", outputEvent.ProcessName);
                _xmlSink.WriteElementString("threadName", outputEvent.ThreadName);
                _xmlSink.WriteElementString("processTime", outputEvent.ProcessTime.ToString());
                _xmlSink.WriteElementString("timestamp", outputEvent.Timestamp.ToString());
                _xmlSink.WriteElementString("text", Sanitize(outputEvent.Text));
                _xmlSink.WriteEndElement();
                // Flushing inside the lock puts each complete record on disk before another record
                // can begin.
                _xmlSink.Flush();
            }
        }
        public void LogSpawn(uint pid, int appId)
        {
            lock (_guard)
            {
                _xmlSink.WriteStartElement("Spawn");
                _xmlSink.WriteElementString("pid", pid.ToString());
                _xmlSink.WriteElementString("appId", appId.ToString());
                _xmlSink.WriteEndElement();
                _xmlSink.Flush();
            }
        }
        public void LogExitSpawn(uint pid, uint newPid)
        {
            lock (_guard)
            {
                _xmlSink.WriteStartElement("ExitSpawn");
                _xmlSink.WriteElementString("pid", pid.ToString());
                _xmlSink.WriteElementString("newPid", newPid.ToString());
                _xmlSink.WriteEndElement();
                _xmlSink.Flush();
            }
        }

        /// <summary>
        /// exit_code and exit_reason are bare elements directly under the root.
        /// </summary>
        public void LogExitCode(uint exitCode)
        {
            lock (_guard)
            {
                _xmlSink.WriteElementString("exit_code", exitCode.ToString());
                _xmlSink.Flush();
            }
        }

        public void LogExitReason(ExitReason Reason)
        {
            lock (_guard)
            {
                _xmlSink.WriteElementString("exit_reason", Reason.ToString());
                _xmlSink.Flush();
            }
        }
        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing. Only an explicit Dispose closes the root and the writer,
            // since no finalizer is declared.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Closing the root here is what makes the file well-formed; it is written
                    // without taking _guard.
                    _xmlSink.WriteEndElement();
                    _xmlSink.Dispose();
                }

                _disposedValue = true;
            }
        }
        /// <summary>
        /// There is no finalizer, so nothing needs suppressing.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
    }
}
