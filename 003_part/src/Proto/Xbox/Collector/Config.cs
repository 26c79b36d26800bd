using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Proto.Xbox.Collector
{
    public sealed class Config : IMessage<Config>, IMessage, IEquatable<Config>, IDeepCloneable<Config>, IBufferMessage
    {
        private static readonly MessageParser<Config> _parser = new MessageParser<Config>(() => new Config());
        private UnknownFieldSet _unknownFields;

        public const int ScreenshotIntervalFieldNumber = 1;
        private uint screenshotInterval_;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<Config> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return XboxReflection.Descriptor.MessageTypes[5]; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Config()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Config(Config other) : this()
        {
            screenshotInterval_ = other.screenshotInterval_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Config Clone()
        {
            return new Config(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public uint ScreenshotInterval
        {
            get { return screenshotInterval_; }
            set { screenshotInterval_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as Config);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(Config other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (ScreenshotInterval != other.ScreenshotInterval) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (ScreenshotInterval != 0) hash ^= ScreenshotInterval.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (ScreenshotInterval != 0)
            {
                output.WriteRawTag(8);
                output.WriteUInt32(ScreenshotInterval);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (ScreenshotInterval != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(ScreenshotInterval);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(Config other)
        {
            if (other == null)
            {
                return;
            }
            if (other.ScreenshotInterval != 0)
            {
                ScreenshotInterval = other.ScreenshotInterval;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 8:
                        ScreenshotInterval = input.ReadUInt32();
                        break;
                }
            }
        }
    }
}
