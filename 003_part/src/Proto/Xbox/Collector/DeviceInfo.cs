using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Proto.Xbox.Collector
{
    public sealed class DeviceInfo : IMessage<DeviceInfo>, IMessage, IEquatable<DeviceInfo>, IDeepCloneable<DeviceInfo>, IBufferMessage
    {
        private static readonly MessageParser<DeviceInfo> _parser = new MessageParser<DeviceInfo>(() => new DeviceInfo());
        private UnknownFieldSet _unknownFields;

        public const int HostNameFieldNumber = 1;
        public const int SystemIpFieldNumber = 2;
        public const int SystemTypeFieldNumber = 3;
        public const int ConSoleModeFieldNumber = 4;
        public const int RecoveryVersionFieldNumber = 5;
        public const int CPUInfoFieldNumber = 6;
        public const int GPUInfoFieldNumber = 7;
        public const int MemoryInfoFieldNumber = 8;

        private string hostName_ = "";
        private string systemIp_ = "";
        private string systemType_ = "";
        private string conSoleMode_ = "";
        private string recoveryVersion_ = "";
        private string cPUInfo_ = "";
        private string gPUInfo_ = "";
        private string memoryInfo_ = "";

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<DeviceInfo> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return XboxReflection.Descriptor.MessageTypes[4]; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public DeviceInfo()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public DeviceInfo(DeviceInfo other) : this()
        {
            hostName_ = other.hostName_;
            systemIp_ = other.systemIp_;
            systemType_ = other.systemType_;
            conSoleMode_ = other.conSoleMode_;
            recoveryVersion_ = other.recoveryVersion_;
            cPUInfo_ = other.cPUInfo_;
            gPUInfo_ = other.gPUInfo_;
            memoryInfo_ = other.memoryInfo_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public DeviceInfo Clone()
        {
            return new DeviceInfo(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string HostName
        {
            get { return hostName_; }
            set { hostName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string SystemIp
        {
            get { return systemIp_; }
            set { systemIp_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string SystemType
        {
            get { return systemType_; }
            set { systemType_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string ConSoleMode
        {
            get { return conSoleMode_; }
            set { conSoleMode_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string RecoveryVersion
        {
            get { return recoveryVersion_; }
            set { recoveryVersion_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string CPUInfo
        {
            get { return cPUInfo_; }
            set { cPUInfo_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string GPUInfo
        {
            get { return gPUInfo_; }
            set { gPUInfo_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string MemoryInfo
        {
            get { return memoryInfo_; }
            set { memoryInfo_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as DeviceInfo);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(DeviceInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (HostName != other.HostName) return false;
            if (SystemIp != other.SystemIp) return false;
            if (SystemType != other.SystemType) return false;
            if (ConSoleMode != other.ConSoleMode) return false;
            if (RecoveryVersion != other.RecoveryVersion) return false;
            if (CPUInfo != other.CPUInfo) return false;
            if (GPUInfo != other.GPUInfo) return false;
            if (MemoryInfo != other.MemoryInfo) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (HostName.Length != 0) hash ^= HostName.GetHashCode();
            if (SystemIp.Length != 0) hash ^= SystemIp.GetHashCode();
            if (SystemType.Length != 0) hash ^= SystemType.GetHashCode();
            if (ConSoleMode.Length != 0) hash ^= ConSoleMode.GetHashCode();
            if (RecoveryVersion.Length != 0) hash ^= RecoveryVersion.GetHashCode();
            if (CPUInfo.Length != 0) hash ^= CPUInfo.GetHashCode();
            if (GPUInfo.Length != 0) hash ^= GPUInfo.GetHashCode();
            if (MemoryInfo.Length != 0) hash ^= MemoryInfo.GetHashCode();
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
            if (HostName.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(HostName);
            }
            if (SystemIp.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(SystemIp);
            }
            if (SystemType.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(SystemType);
            }
            if (ConSoleMode.Length != 0)
            {
                output.WriteRawTag(34);
                output.WriteString(ConSoleMode);
            }
            if (RecoveryVersion.Length != 0)
            {
                output.WriteRawTag(42);
                output.WriteString(RecoveryVersion);
            }
            if (CPUInfo.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteString(CPUInfo);
            }
            if (GPUInfo.Length != 0)
            {
                output.WriteRawTag(58);
                output.WriteString(GPUInfo);
            }
            if (MemoryInfo.Length != 0)
            {
                output.WriteRawTag(66);
                output.WriteString(MemoryInfo);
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
            if (HostName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(HostName);
            if (SystemIp.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SystemIp);
            if (SystemType.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SystemType);
            if (ConSoleMode.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ConSoleMode);
            if (RecoveryVersion.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RecoveryVersion);
            if (CPUInfo.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(CPUInfo);
            if (GPUInfo.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(GPUInfo);
            if (MemoryInfo.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(MemoryInfo);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(DeviceInfo other)
        {
            if (other == null)
            {
                return;
            }
            if (other.HostName.Length != 0) HostName = other.HostName;
            if (other.SystemIp.Length != 0) SystemIp = other.SystemIp;
            if (other.SystemType.Length != 0) SystemType = other.SystemType;
            if (other.ConSoleMode.Length != 0) ConSoleMode = other.ConSoleMode;
            if (other.RecoveryVersion.Length != 0) RecoveryVersion = other.RecoveryVersion;
            if (other.CPUInfo.Length != 0) CPUInfo = other.CPUInfo;
            if (other.GPUInfo.Length != 0) GPUInfo = other.GPUInfo;
            if (other.MemoryInfo.Length != 0) MemoryInfo = other.MemoryInfo;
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
                    case 10:
                        HostName = input.ReadString();
                        break;
                    case 18:
                        SystemIp = input.ReadString();
                        break;
                    case 26:
                        SystemType = input.ReadString();
                        break;
                    case 34:
                        ConSoleMode = input.ReadString();
                        break;
                    case 42:
                        RecoveryVersion = input.ReadString();
                        break;
                    case 50:
                        CPUInfo = input.ReadString();
                        break;
                    case 58:
                        GPUInfo = input.ReadString();
                        break;
                    case 66:
                        MemoryInfo = input.ReadString();
                        break;
                }
            }
        }
    }
}
