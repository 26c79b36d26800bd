/*
 * Turns the target manager's COM result objects into plain anonymous objects, dictionaries and
 * strings that a serializer can write out as a report. Almost every conversion is a ToObject
 * overload chosen by the static type of its argument, and composite records call the overloads for
 * their parts, so converting one process walks down through its threads, modules, files and memory
 * regions. Numbers become hex strings through ToHex or ToPaddedHex, and flag enums become text
 * through FlagsToString or the local *ToString helpers, which join their parts with "|". Sync
 * objects reached through thread wait lists go through ProcessObjects, which picks a converter by
 * run-time type and can drop entries through a name predicate such as JustMyObjects. No state is
 * kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using ProsperoTMLib;
using System.Runtime.InteropServices;

namespace FENNEVAN
{
	/// <summary>
	/// Turns the target manager's COM result objects into anonymous objects, dictionaries and
	/// strings for text reports. Most collection overloads return lazy LINQ sequences, so the
	/// source objects are read again each time a result is enumerated.
	/// </summary>
	internal class SerializationHelper
	{
		/// <summary>
		/// Adds two keys, so calling this twice on the same dictionary throws on the duplicate key.
		/// </summary>
		public static void AddVersionInfoToDictionary( ITMAPI tm, Dictionary<string, object> yaml )
		{
			tm.APIVersion(out uint major, out uint minor, out uint revision, out uint patch);
			yaml.Add( "APIVersion", $"{major}.{minor}.{revision}.{patch}" );
			// The same four locals are reused for the server version. This is only correct because
			// the interpolated API string was already built and stored in the dictionary before
			// this call overwrites them.
			tm.ServerVersion(out major, out minor, out revision, out patch);
			yaml.Add( "ServerVersion", $"{major}.{minor}.{revision}.{patch}" );
		}
		/// <summary>
		/// A name that appears twice, or a name already in yaml, makes Dictionary.Add throw.
		/// </summary>
		public static void AddToDictionary( INameValuePairCollection info, Dictionary<string, object> yaml )
		{
			// Entries are added in the collection's own enumeration order, and each value is
			// stored as its ValueString text rather than as a typed value.
			foreach ( INameValuePair nvp in info )
			{
				yaml.Add( nvp.Name, nvp.ValueString );
			}
		}

		/// <summary>
		/// ulong.MaxValue and uint.MaxValue are read here as "no value" and shown as "N/A"; any
		/// other value is printed as hex or decimal.
		/// </summary>
		private static object ToObject( ProcessMemoryInfo x )
		{
			// The 64-bit totals are written through ToHex, while the 32-bit page table counts use
			// plain decimal ToString. Each field is checked against the maximum of its own type,
			// so a page table count is compared with uint.MaxValue and not with ulong.MaxValue.
			return new
			{
				DirectMemoryTotal = x.DirectMemoryTotal != ulong.MaxValue ? x.DirectMemoryTotal.ToHex() : "N/A",
				FlexibleMemoryTotal = x.FlexibleMemoryTotal != ulong.MaxValue ? x.FlexibleMemoryTotal.ToHex() : "N/A",
				FlexibleMemoryAvailable = x.FlexibleMemoryAvailable != ulong.MaxValue ? x.FlexibleMemoryAvailable.ToHex() : "N/A",
				CpuPageTableTotal = x.CpuPageTableTotal != uint.MaxValue ? x.CpuPageTableTotal.ToString() : "N/A",
				CpuPageTableAvailable = x.CpuPageTableAvailable != uint.MaxValue ? x.CpuPageTableAvailable.ToString() : "N/A",
				GpuPageTableTotal = x.GpuPageTableTotal != uint.MaxValue ? x.GpuPageTableTotal.ToString() : "N/A",
				GpuPageTableAvailable = x.GpuPageTableAvailable != uint.MaxValue ? x.GpuPageTableAvailable.ToString() : "N/A",
				AmmPageTableTotal = x.AmmPageTableTotal != uint.MaxValue ? x.AmmPageTableTotal.ToString() : "N/A",
				AmmPageTableAvailable = x.AmmPageTableAvailable != uint.MaxValue ? x.AmmPageTableAvailable.ToString() : "N/A",
				AmmPageTableHighWatermark = x.AmmPageTableHighWatermark != uint.MaxValue ? x.AmmPageTableHighWatermark.ToString() : "N/A"
			};
		}

		/// <summary>
		/// The AMM and APR converters build the same field set and differ only in the ErrorName
		/// label, which is what lets a reader of the report tell the two kinds apart. Priority and
		/// SubmitId are copied unformatted, and Opcode uses the unpadded hex form.
		/// </summary>
		public static object ToObject( IAmmErrorInfo x )
		{
			return new
			{
				ErrorName = "AMM",
				Location = x.Location.ToPaddedHex(),
				x.Priority,
				x.SubmitId,
				Offset = x.Offset.ToPaddedHex(),
				ErrorCode = x.ErrorCode.ToPaddedHex(),
				ErrorInfo = x.ErrorInfo.ToPaddedHex(),
				Start = x.Start.ToPaddedHex(),
				Opcode = x.Opcode.ToHex(),
			};
		}

		/// <summary>
		/// Kept field for field in step with the AMM converter above, so both error kinds have the
		/// same layout in a report.
		/// </summary>
		public static object ToObject( IAprErrorInfo x )
		{
			return new
			{
				ErrorName = "APR",
				Location = x.Location.ToPaddedHex(),
				x.Priority,
				x.SubmitId,
				Offset = x.Offset.ToPaddedHex(),
				ErrorCode = x.ErrorCode.ToPaddedHex(),
				ErrorInfo = x.ErrorInfo.ToPaddedHex(),
				Start = x.Start.ToPaddedHex(),
				Opcode = x.Opcode.ToHex(),
			};
		}

		/// <summary>
		/// The error object is cast to the interface that matches its Type. NONE, or any Type not
		/// listed, gives a plain empty object rather than null.
		/// </summary>
		public static object ToObject( IAmprErrorInfo x )
		{
			// The cast that follows trusts Type. An object whose Type says AMM but which does not
			// implement IAmmErrorInfo makes the cast throw InvalidCastException, and that
			// exception is not caught here.
			switch ( x.Type )
			{
				case eAmprErrorInfoType.AMPR_ERROR_INFO_TYPE_AMM:
					return ToObject( (IAmmErrorInfo) x );

				case eAmprErrorInfoType.AMPR_ERROR_INFO_TYPE_APR:
					return ToObject( (IAprErrorInfo) x );

				// NONE only leaves the switch, so it ends up at the same empty object as an
				// unlisted Type.
				case eAmprErrorInfoType.AMPR_ERROR_INFO_TYPE_NONE:
					break;
			}

			// An empty object rather than null means the report still gets an entry, just one with
			// no fields.
			return new object();
		}

		public static object ToObject( IAmprErrorInfoCollection x )
		{
			// Each element of the COM collection is cast to IAmprErrorInfo and sent through the
			// Type dispatcher above, in collection order; an element that cannot be cast throws
			// when the sequence is enumerated.
			return x.Cast<IAmprErrorInfo>().Select( i => ToObject( i ) );
		}

		/// <summary>
		/// A nonzero Result returns an empty array. On success the first Argv entry is skipped, so
		/// only the arguments that follow it are returned.
		/// </summary>
		public static object ToObject( CommandLineArgsResponse x )
		{
			// Both branches return a string[], which the process converter depends on when it
			// casts this overload's object result back to string[].
			if ( x.Result != 0 /* PS5::TM::ResultSuccess */ )
			{
				return new string[] { };
			}
			// Argv is cast to string[] before skipping. For {"prog", "-a", "-b"} the result is
			// {"-a", "-b"}, and a one-entry Argv gives an empty array.
			return ( (string[]) x.Argv ).Skip( 1 ).ToArray();
		}

		/// <summary>
		/// With no filter every section is included, and every virtual memory region is kept.
		/// </summary>
		public static object ToObject( IProcessInfo x, IDebugging debug, UInt64 clockFreq, List<string> filter = null )
		{
			// Forwards to the full overload with a virtual memory filter that returns true for
			// every region, so the two overloads differ only in that one argument.
			return ToObject( x, debug, clockFreq, filter, virtualMemory => true );
		}

		/// <summary>
		/// The casts to IDebugging10 and IDebugging13 run before any try block, so a debug object
		/// that does not implement both interfaces makes the whole call throw, not just one section
		/// of it.
		/// </summary>
		public static object ToObject( IProcessInfo x, IDebugging debug, UInt64 clockFreq, List<string> filter, Func<VirtualMemoryInfo2, bool> virtualMemoryFilter )
		{
			// debug10 is used only for the VirtualMemory section and debug13 only for the command
			// line, yet both casts run before anything else in the method.
			IDebugging10 debug10 = (IDebugging10) debug;
			IDebugging13 debug13 = (IDebugging13) debug;

			string[] commandLineArgs = new string[] { };
			// Any failure leaves commandLineArgs as an empty array, so the report is still built
			// when the command line cannot be read.
			try
			{
				// A one-element pid array is sent, and element [0] of the response array is taken
				// as this process's answer. An empty response would throw
				// IndexOutOfRangeException, which the catch below swallows like any other error.
				commandLineArgs = (string[]) ToObject( ( (CommandLineArgsResponse[]) debug13.GetProcessCommandLines( new[] { x.ProcessId } ) )[0] );
			}
			catch
			{
			}

			object memoryStatus = null;
			// Any failure leaves memoryStatus null, and the report then carries a null
			// MemoryStatus entry instead of failing.
			try
			{
				// The cast to IDebugging7 is inside the try, so a debug object without that
				// interface only loses the memory section instead of failing the whole report.
				memoryStatus = ToObject( ( (IDebugging7) debug ).GetProcessMemoryInfo( x.ProcessId ) );
			}
			catch
			{
			}

			// LastRunPTC is divided by clockFreq to give seconds, and the cast to double keeps the
			// fraction: 3,000,000 ticks at 1,000,000 Hz gives "3 s", and 1,500,000 ticks gives
			// "1.5 s". A clockFreq of zero yields infinity or NaN rather than an exception.
			var runtimeSinceLastResume = $"{( (double) ( (IProcessInfo3) x ).LastRunPTC / clockFreq )} s";

			// Every key in this initializer is always present. The clock value is whole seconds
			// plus nanoseconds divided by 1e9, so 12 s and 500,000,000 ns give 12.5. The casts to
			// IProcessInfo2 and IProcessInfo3 are not guarded, so a process object lacking either
			// interface makes the call throw.
			var result = new Dictionary<string, object>
			{
				{ "Id", x.ProcessId.ToHex() },
				{ "Name", x.Name },
				{ "LoadPath", x.LoadPath },
				{ "ApplicationId", x.ApplicationId },
				{ "ParentPid", x.ParentProcessId.ToHex() },
				{ "CommandLineArgs", commandLineArgs },
				{ "Attributes", x.Attributes.FlagsToString<eProcessAttributes>() },

				{ "MainThreadId", x.MainThreadId.ToHex() },
				{ "EntryPoint", x.EntryPoint.ToPaddedHex() },
				{ "StopReason", ToObject( x.StopReason ) },
				{ "AffinityMask", x.AffinityMask.ToPaddedHex() },

				{ "AvailableHardwareBreakpoints", x.AvailableHardwareBreakpoints },
				{ "UsedHardwareBreakpoints", x.UsedHardwareBreakpoints },
				{ "AbiCompatibility", x.AbiCompatibility },

				// Summary
				{ "CurrentRealTimeClockSeconds", x.CurrentRealTimeClockSeconds + x.CurrentRealTimeClockNanosecs / 1e9 },
				{ "CurrentPTC", x.CurrentPTC.ToPaddedHex() },
				{ "RunTicksKernelMode", x.RunTicksKernelMode },
				{ "RunTicksUserMode", x.RunTicksUserMode },

				{ "AmprErrorInfo", ToObject( ( (IProcessInfo2) x ).AmprErrorInfo ) },
				{ "MemoryStatus", memoryStatus },
				{ "RuntimeSinceLastResume", runtimeSinceLastResume },
			};

			// Apply filter
			bool filterExists( string i ) => filter.Any( i2 => i2.EqualsIgnoreCase( i ) );

			// The local function above reads filter when it is called, not when it is declared, so
			// this null replacement must stay ahead of the first filterExists call or a null
			// filter would throw there.
			filter = filter ?? new List<string>();

			// Each named section is left out when the caller lists its name in filter, compared
			// without regard to case; an empty or null filter keeps every section.
			if ( !filterExists( "Modules" ) )
			{
				// The second argument is passed as null, and the converter returns a lazy
				// sequence, so each module is read from the COM object when the report is
				// enumerated, not here.
				result.Add( "Modules", ToObject( debug.GetModuleInfo( x.ProcessId, null ) ) );
			}

			if ( !filterExists( "Threads" ) )
			{
				// Threads are converted lazily through the IThreadInfoCollection overload; only
				// the unjoined thread list below is built right away.
				result.Add( "Threads", ToObject( debug.GetThreadInfo( x.ProcessId, null ) ) );

				// The unjoined threads call is not always supported (e.g. on a retail kernel)
				try
				{
					// The list is filled completely before it is added to the result, so an
					// exception partway through leaves no UnjoinedThreads key at all rather than a
					// partial list.
					List<object> unjoinedThreadObjects = new List<object>();

					// The IDebugging12 cast is inside the try, so a debug object without it simply
					// produces no unjoined thread section.
					IThreadInfoCollection unjoinedThreads = ( (IDebugging12) debug ).GetUnjoinedThreadInfo( x.ProcessId );
					foreach ( IThreadInfo threadInfo in unjoinedThreads )
					{
						// The fields mirror the IThreadInfo converter except that Id is not
						// included, so unjoined thread entries carry no thread id. The
						// IThreadInfo2 cast inside can throw, which the catch below also swallows.
						unjoinedThreadObjects.Add( new
						{
							threadInfo.Name,
							RBP = threadInfo.RBP.ToPaddedHex(),
							RIP = threadInfo.RIP.ToPaddedHex(),
							RSP = threadInfo.RSP.ToPaddedHex(),
							StopReason = ToObject( threadInfo.StopReason ),
							threadInfo.State,
							StackAddress = threadInfo.StackAddress.ToPaddedHex(),
							StackSize = threadInfo.StackSize.ToPaddedHex(),
							threadInfo.Priority,
							threadInfo.ExitCode,
							BranchTo = threadInfo.BranchTo.ToPaddedHex(),
							BranchFrom = threadInfo.BranchFrom.ToPaddedHex(),
							AffinityMask = threadInfo.AffinityMask.ToHex(),
							threadInfo.LastCPU,
							Flags = threadInfo.Flags.FlagsToString(),
							CurrentPTC = threadInfo.CurrentPTC.ToPaddedHex(),
							threadInfo.RunTicksKernelMode,
							threadInfo.RunTicksUserMode,
							threadInfo.ContextSwitchCount,
							ExtendedLastBranchRecordInfo = ( (IThreadInfo2) threadInfo ).ExtendedLastBranchRecordInfo.Cast<ulong>().Select( val => val.ToPaddedHex() ),
							WaitObjects = ProcessObjects( threadInfo.WaitObjects )
						} );
					}

					// Added only after every thread converted without error.
					result.Add( "UnjoinedThreads", unjoinedThreadObjects );
				}
				catch
				{
				}
			}

			if ( !filterExists( "Files" ) )
			{
				// The file collection is cast element by element to FileDescriptorInfo and
				// converted lazily, so a cast failure shows up when the report is written, not
				// here.
				result.Add( "Files", ToObject( debug.GetFileInfo( x.ProcessId, null ).Cast<FileDescriptorInfo>() ) );
			}

			if ( !filterExists( "VirtualMemory" ) )
			{
				// virtualMemoryFilter runs once per region, and only regions for which it returns
				// true are listed. The shorter overload passes a filter that always returns true,
				// so every region is kept.
				result.Add( "VirtualMemory", ToObject( debug10.GetVirtualMemoryInfo2( x.ProcessId ).Cast<VirtualMemoryInfo2>().Where( vm => virtualMemoryFilter( vm ) ) ) );
			}

			// The returned dictionary holds the fixed keys first and then whichever of Modules,
			// Threads, UnjoinedThreads, Files and VirtualMemory the filter allowed and the calls
			// produced.
			return result;
		}

		/// <summary>
		/// Maps each segment through the single-segment converter below; the sequence is lazy and
		/// rereads the source on every enumeration.
		/// </summary>
		public static object ToObject( IEnumerable<SegmentInfo> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( SegmentInfo x )
		{
			// Attributes are listed through FlagsToString for eSegmentAttributes, and base and
			// size use padded hex.
			return new
			{
				Attributes = x.Attributes.FlagsToString<eSegmentAttributes>(),
				BaseAddress = x.BaseAddress.ToPaddedHex(),
				SegmentSize = x.SegmentSize.ToPaddedHex(),
			};
		}

		/// <summary>
		/// Count() may enumerate x a second time, and First and Skip enumerate it again, so x must
		/// give the same items on every pass. The first item is reported as the current setting and
		/// every later item is listed as history.
		/// </summary>
		public static object ToObject( IEnumerable<WriteThrottlingInfo> x )
		{
			switch ( x.Count() )
			{
				// An empty sequence is returned as it is, so the report shows an empty list rather
				// than an object.
				case 0:
					return x;
				// With exactly one entry there is no History key, not an empty one.
				case 1:
					return new
					{
						CurrentSettings = FormatBandwidthLimit( x.First().BandwidthLimit ),
					};
				// History starts at the second entry, and each history item goes through the
				// WriteThrottlingInfo converter, which adds a formatted timestamp to the bandwidth
				// text.
				default:
					return new
					{
						CurrentSettings = FormatBandwidthLimit( x.First().BandwidthLimit ),
						History = x.Skip( 1 ).Select( i => ToObject( i ) ),
					};
			}
		}

		/// <summary>
		/// Zero means there is no limit. Any other value is divided by 1024*1024, so 2,097,152
		/// gives "2 MiB/s".
		/// </summary>
		private static string FormatBandwidthLimit( UInt64 bandwidthLimit )
		{
			if ( bandwidthLimit == 0 )
			{
				return "No Limit";
			}
			// For 524,288 the division gives 0.5, so the text is "0.5 MiB/s". The double is
			// formatted with the current culture, so the decimal separator can vary from one
			// machine to another.
			const UInt64 bitsPerMegabit = 1024 * 1024;
			return string.Format( "{0} MiB/s", (double) bandwidthLimit / bitsPerMegabit );
		}

		/// <summary>
		/// The microsecond value is multiplied by 10 because a TimeSpan tick is 100 ns; 1,000,000
		/// µs gives 10,000,000 ticks, which is one second, formatted "00:00:01".
		/// </summary>
		private static string FormatWriteThrottlingInfoTimestamp( UInt64 timestampUs )
		{
			// A local constant of 10 converts microseconds to 100 ns ticks. Debug.Assert runs only
			// in builds where DEBUG is defined.
			Int64 bandwidthControlGarlicClockConversionFactor = 10;
			Debug.Assert( bandwidthControlGarlicClockConversionFactor != 0 ); // Divide by zero somewhere

			// The product is computed in Int64; a timestamp above about 9.2e17 µs overflows, and
			// without a checked context it wraps silently.
			TimeSpan timestamp = TimeSpan.FromTicks( (long) timestampUs * bandwidthControlGarlicClockConversionFactor );
			// The hh format shows only the hours part of the TimeSpan, so whole days are dropped:
			// 25 hours is formatted as "01:00:00".
			var result = timestamp.ToString( @"hh\:mm\:ss" );

			// Indicate that the time is in the past
			if ( timestamp > TimeSpan.Zero )
			{
				// A zero timestamp gets no sign and stays "00:00:00", while 90,000,000 µs, which
				// is 90 s, gives "-00:01:30".
				result = "-" + result;
			}
			return result;
		}

		/// <summary>
		/// Pairs the bandwidth text with the timestamp text; both helpers are private and used only
		/// through this converter and the history list above.
		/// </summary>
		public static object ToObject( WriteThrottlingInfo x )
		{
			return new
			{
				BandwidthLimit = FormatBandwidthLimit( x.BandwidthLimit ),
				Timestamp = FormatWriteThrottlingInfoTimestamp( x.Timestamp ),
			};
		}

		/// <summary>
		/// Version and Id use unpadded hex, the two function addresses use padded hex, and the
		/// segment list is cast to SegmentInfo[] and converted lazily through the segment sequence
		/// overload.
		/// </summary>
		public static object ToObject( IModuleInfo x )
		{
			return new
			{
				Id = x.Id.ToHex(),
				x.Name,
				x.LoadPath,
				x.OriginalFilename,
				x.SdkVersionString,
				Version = x.Version.ToHex(),
				x.Type,
				InitFnAddress = x.InitFnAddress.ToPaddedHex(),
				FiniFnAddress = x.FiniFnAddress.ToPaddedHex(),
				x.ReferenceCount,
				x.Status,
				Flags = x.Flags.FlagsToString(),
				x.TlsIndex,
				x.NativePlatform,
				SegmentInfo = ToObject( (SegmentInfo[]) x.SegmentInfoList )
			};
		}

		/// <summary>
		/// Unlike most collection overloads this one is typed IEnumerable&lt;object&gt;, and it
		/// does no null check, so a null collection throws when Cast runs.
		/// </summary>
		public static IEnumerable<object> ToObject( IModuleInfoCollection x )
		{
			return x.Cast<IModuleInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IASanThreadInfo x )
		{
			// The cast to object makes this a reference comparison, so a COM wrapper or any
			// overloaded == operator cannot affect the null check. A null input gives null, which
			// later appears as a null field in the report.
			if ( (object) x == null ) return null;

			// Stack and Parent go through overloads that check for null themselves, so a thread
			// with no stack or no parent gives null fields instead of throwing.
			return new
			{
				Id = x.Id.ToHex(),
				x.Name,
				Stack = ToObject( x.Stack ),
				Parent = ToObject( x.Parent )
			};
		}

		/// <summary>
		/// Offset is copied as a raw number while the addresses and sizes around it are hex text.
		/// </summary>
		public static object ToObject( IASanChunkAccess x )
		{
			if ( (object) x == null ) return null;

			// AccessType and AllocationType are copied as their enum values, so the serializer
			// decides how they are written.
			return new
			{
				BadAddress = x.BadAddress.ToPaddedHex(),
				x.Offset,
				ChunkBegin = x.ChunkBegin.ToPaddedHex(),
				ChunkSize = x.ChunkSize.ToPaddedHex(),
				x.AccessType,
				x.AllocationType,
				UserRequestedAlignment = x.UserRequestedAlignment.ToPaddedHex(),
			};
		}

		public static object ToObject( IASanHeapAddress x )
		{
			if ( (object) x == null ) return null;

			// Every nested part uses a null-checking overload, so an address with no free thread
			// or free stack yields null fields for them.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				AllocationThread = ToObject( x.AllocationThread ),
				FreeThread = ToObject( x.FreeThread ),
				AllocationStack = ToObject( x.AllocationStack ),
				FreeStack = ToObject( x.FreeStack ),
				ChunkAccess = ToObject( x.ChunkAccess )
			};
		}

		public static IEnumerable<string> ToObject( IASanStackTrace x )
		{
			if ( (object) x == null ) return null;
			// Count is cast to int, so a count above int.MaxValue wraps to a negative number and
			// Enumerable.Range throws. The frames are produced lazily, each time the sequence is
			// enumerated.
			return Enumerable.Range( 0, (int) x.Count ).Select( i => x.GetItem( (ulong) i ).ToPaddedHex() );
		}

		/// <summary>
		/// The score is copied as it is, together with its description text.
		/// </summary>
		public static object ToObject( IASanScarinessScore x )
		{
			if ( (object) x == null ) return null;

			return new
			{
				x.Score,
				Description = x.Description,
			};
		}

		/// <summary>
		/// Every ASan error converter below starts with the same two fields, ScarinessScore_ with
		/// its trailing underscore and ThreadId in hex, followed by the fields for that error kind.
		/// </summary>
		public static object ToObject( IASanDoubleFreeError x )
		{
			if ( (object) x == null ) return null;

			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				SecondFreeStack = ToObject( x.SecondFreeStack ),
				AddressDescription = ToObject( x.AddressDescription ),
			};
		}

		public static object ToObject( IASanNewDeleteSizeMismatchError x )
		{
			if ( (object) x == null ) return null;

			// DeleteSize and DeleteAlignment are written in unpadded hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				FreeStack = ToObject( x.FreeStack ),
				AddressDescription = ToObject( x.AddressDescription ),
				DeleteSize = x.DeleteSize.ToHex(),
				DeleteAlignment = x.DeleteAlignment.ToHex(),
			};
		}

		public static object ToObject( IASanShadowAddress x )
		{
			if ( (object) x == null ) return null;

			// Kind is copied as its enum value.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				x.Kind,
			};
		}

		public static object ToObject( IASanStackVariable x )
		{
			if ( (object) x == null ) return null;

			// Size uses unpadded hex while Address uses padded hex.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				Size = x.Size.ToHex(),
				Name = x.Name,
			};
		}

		public static IEnumerable<object> ToObject( IASanStackVariableCollection x )
		{
			if ( (object) x == null ) return null;

			// Each element is cast to IASanStackVariable and converted lazily; an element that
			// cannot be cast throws only when the sequence is enumerated.
			return x.Cast<IASanStackVariable>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IASanStackAddress x )
		{
			if ( (object) x == null ) return null;

			// Thread and Variables use their own null-checking overloads, and the variable list
			// stays lazy.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				Thread = ToObject( x.Thread ),
				Offset = x.Offset.ToPaddedHex(),
				FramePc = x.FramePc.ToPaddedHex(),
				AccessSize = x.AccessSize.ToHex(),
				Variables = ToObject( x.Variables ),
			};
		}

		public static object ToObject( IASanGlobalVariable x )
		{
			if ( (object) x == null ) return null;

			// Without a source location the three source fields are left out of the object
			// entirely, not set to null, so the two shapes differ in their keys.
			if ( x.HasSourceLocation )
			{
				return new
				{
					Address = x.Address.ToPaddedHex(),
					Size = x.Size.ToHex(),
					SizeWithRedzone = x.SizeWithRedzone.ToHex(),
					Name = x.Name,
					ModuleName = x.ModuleName,
					HasDynamicInit = x.HasDynamicInit,
					SourceFileName = x.SourceFileName,
					SourceLine = x.SourceLine,
					SourceColumn = x.SourceColumn,
				};
			}
			else
			{
				// No source location
				return new
				{
					Address = x.Address.ToPaddedHex(),
					Size = x.Size.ToHex(),
					SizeWithRedzone = x.SizeWithRedzone.ToHex(),
					Name = x.Name,
					ModuleName = x.ModuleName,
					HasDynamicInit = x.HasDynamicInit,
				};
			}
		}

		public static IEnumerable<object> ToObject( IASanGlobalVariableCollection x )
		{
			if ( (object) x == null ) return null;

			// A lazy sequence of the global variable objects above, each keeping its own shape
			// depending on whether it has a source location.
			return x.Cast<IASanGlobalVariable>().Select( i => ToObject( i ) );
		}

		public static IEnumerable<object> ToObject( IASanStackTraceCollection x )
		{
			if ( (object) x == null ) return null;

			// Each stack trace is itself a lazy sequence of frames, so this gives a lazy sequence
			// of lazy sequences.
			return x.Cast<IASanStackTrace>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IASanGlobalAddress x )
		{
			if ( (object) x == null ) return null;

			// Globals and RegistrationSites stay lazy, and Size is copied raw while AccessSize is
			// hex text.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				Globals = ToObject( x.Globals ),
				RegistrationSites = ToObject( x.RegistrationSites ),
				AccessSize = x.AccessSize.ToHex(),
				Size = x.Size,
			};
		}

		public static object ToObject( IASanAddressDescription x )
		{
			if ( (object) x == null ) return null;

			// Each address type casts Description to its own shape; WILD holds a plain address,
			// shown as padded hex. A type not listed here gives only AddressType.
			switch ( x.AddressType )
			{
				case eASanAddressType.ASAN_ADDRESS_TYPE_WILD:
					// Description is unboxed as UInt64, so a WILD description boxed as any other
					// type throws InvalidCastException.
					return new { AddressType = x.AddressType, Description = ( (UInt64) x.Description ).ToPaddedHex() };

				case eASanAddressType.ASAN_ADDRESS_TYPE_SHADOW:
					// SHADOW, HEAP, STACK and GLOBAL each cast Description to the matching
					// interface, which throws when the object does not implement it.
					return new { AddressType = x.AddressType, Description = ToObject( (IASanShadowAddress) x.Description ) };

				case eASanAddressType.ASAN_ADDRESS_TYPE_HEAP:
					return new { AddressType = x.AddressType, Description = ToObject( (IASanHeapAddress) x.Description ) };

				case eASanAddressType.ASAN_ADDRESS_TYPE_STACK:
					return new { AddressType = x.AddressType, Description = ToObject( (IASanStackAddress) x.Description ) };

				case eASanAddressType.ASAN_ADDRESS_TYPE_GLOBAL:
					return new { AddressType = x.AddressType, Description = ToObject( (IASanGlobalAddress) x.Description ) };
			}

			// The fallback object has only AddressType, so the report shows the type with no
			// description field.
			return new { AddressType = x.AddressType };
		}

		public static object ToObject( IASanFreeNotMallocedError x )
		{
			if ( (object) x == null ) return null;

			// Same shape as the double-free converter but with FreeStack in place of
			// SecondFreeStack.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				FreeStack = ToObject( x.FreeStack ),
				AddressDescription = ToObject( x.AddressDescription )
			};
		}

		public static object ToObject( IASanAllocationTypeMismatchError x )
		{
			if ( (object) x == null ) return null;

			// The allocation and deallocation kinds are copied as their enum values after the
			// usual shared fields.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				FreeStack = ToObject( x.FreeStack ),
				AddressDescription = ToObject( x.AddressDescription ),
				x.AllocationType,
				x.DeallocationType
			};
		}

		public static object ToObject( IASanMallocUsableSizeNotOwnedError x )
		{
			if ( (object) x == null ) return null;

			// Uses Stack rather than FreeStack; the two not-owned errors here and below have
			// identical shapes.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				AddressDescription = ToObject( x.AddressDescription )
			};
		}

		public static object ToObject( IASanSanitizerGetAllocatedSizeNotOwnedError x )
		{
			if ( (object) x == null ) return null;

			// Laid out field for field like the malloc-usable-size converter above.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				AddressDescription = ToObject( x.AddressDescription )
			};
		}

		public static object ToObject( IASanParameterOverlapError x )
		{
			if ( (object) x == null ) return null;

			// Two address descriptions are converted on their own, and the two lengths and the
			// function are copied unformatted.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				x.Length1,
				x.Length2,
				AddressDescription1 = ToObject( x.AddressDescription1 ),
				AddressDescription2 = ToObject( x.AddressDescription2 ),
				x.Function
			};
		}

		public static object ToObject( IASanNegativeSizeParameterError x )
		{
			if ( (object) x == null ) return null;

			// Size is hex text after the shared fields and the address description.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				AddressDescription = ToObject( x.AddressDescription ),
				Size = x.Size.ToHex(),
			};
		}

		public static object ToObject( IASanBadParametersToAnnotateContiguousContainerError x )
		{
			if ( (object) x == null ) return null;

			// The four container bounds are written in padded hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				Begin = x.Begin.ToPaddedHex(),
				End = x.End.ToPaddedHex(),
				OldMid = x.OldMid.ToPaddedHex(),
				NewMid = x.NewMid.ToPaddedHex(),
			};
		}

		public static object ToObject( IASanInvalidPointerPairError x )
		{
			if ( (object) x == null ) return null;

			// Pc, Bp and Sp are padded hex, followed by both address descriptions and the stack.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Pc = x.Pc.ToPaddedHex(),
				Bp = x.Bp.ToPaddedHex(),
				Sp = x.Sp.ToPaddedHex(),
				AddressDescription1 = ToObject( x.AddressDescription1 ),
				AddressDescription2 = ToObject( x.AddressDescription2 ),
				Stack = ToObject( x.Stack ),
			};
		}

		public static object ToObject( IASanGenericError x )
		{
			if ( (object) x == null ) return null;

			// Only AccessSize among the sizes is hex; BugDescription, IsWrite and ShadowByteValue
			// are copied as they are.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				AddressDescription = ToObject( x.AddressDescription ),
				Pc = x.Pc.ToPaddedHex(),
				Bp = x.Bp.ToPaddedHex(),
				Sp = x.Sp.ToPaddedHex(),
				AccessSize = x.AccessSize.ToHex(),
				x.BugDescription,
				x.IsWrite,
				x.ShadowByteValue,
				Stack = ToObject( x.Stack ),
			};
		}

		public static object ToObject( IASanCallocOverflowError x )
		{
			if ( (object) x == null ) return null;

			// Count and Size are copied as raw numbers, not hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				x.Count,
				x.Size,
			};
		}

		public static object ToObject( IASanInvalidAllocationAlignmentError x )
		{
			if ( (object) x == null ) return null;

			// Alignment is unpadded hex text.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				Alignment = x.Alignment.ToHex(),
			};
		}

		public static object ToObject( IASanInvalidAlignedAllocationAlignmentError x )
		{
			if ( (object) x == null ) return null;

			// Size and Alignment are both unpadded hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				Size = x.Size.ToHex(),
				Alignment = x.Alignment.ToHex(),
			};
		}

		public static object ToObject( IASanInvalidPosixMemalignAlignmentError x )
		{
			if ( (object) x == null ) return null;

			// Same shape as the invalid-allocation-alignment converter above.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				Alignment = x.Alignment.ToHex(),
			};
		}

		public static object ToObject( IASanAllocationSizeTooBigError x )
		{
			if ( (object) x == null ) return null;

			// The three sizes are all unpadded hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				UserSize = x.UserSize.ToHex(),
				TotalSize = x.TotalSize.ToHex(),
				MaxSize = x.MaxSize.ToHex(),
			};
		}

		public static object ToObject( IASanOutOfMemoryError x )
		{
			if ( (object) x == null ) return null;

			// RequestedSize is unpadded hex.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				RequestedSize = x.RequestedSize.ToHex(),
			};
		}

		public static object ToObject( IASanBadParametersToAnnotateDoubleEndedContiguousContainerError x )
		{
			if ( (object) x == null ) return null;

			// The six container bounds use padded hex, in storage, old, new order.
			return new
			{
				ScarinessScore_ = ToObject( x.ScarinessScore ),
				ThreadId = x.ThreadId.ToHex(),
				Stack = ToObject( x.Stack ),
				StorageBegin = x.StorageBegin.ToPaddedHex(),
				StorageEnd = x.StorageEnd.ToPaddedHex(),
				OldContainerBegin = x.OldContainerBegin.ToPaddedHex(),
				OldContainerEnd = x.OldContainerEnd.ToPaddedHex(),
				NewContainerBegin = x.NewContainerBegin.ToPaddedHex(),
				NewContainerEnd = x.NewContainerEnd.ToPaddedHex(),
			};
		}

		public static object ToObject( IASanErrorDescription x )
		{
			if ( (object) x == null ) return null;

			// The plain fields are read into locals before the dynamic dispatch below, so these
			// COM reads happen even if that dispatch then throws.
			eASanError error = x.Error;
			string shadowOffset = x.ShadowOffset.ToPaddedHex();
			string shadowGranularity = x.ShadowGranularity.ToPaddedHex();

			// The description is passed through dynamic, so the ToObject overload is chosen at run
			// time from its actual type. A type with no matching overload throws a binder
			// exception.
			dynamic descriptionObj = x.Description;
			object description = ToObject( descriptionObj );

			return new
			{
				Error = error,
				ShadowOffset = shadowOffset,
				ShadowGranularity = shadowGranularity,
				Description = description
			};
		}

		public static IEnumerable<object> ToObject( ITSanStackTrace x )
		{
			// A null trace gives null rather than an empty list.
			if ( (object) x == null ) return null;
			var r = new List<object>();
			// The frames are copied into a list right away, unlike the ASan stack trace above,
			// which is read lazily through GetItem.
			for ( UInt64 i = 0; i < x.Count; ++i ) r.Add( x.GetItem( i ).ToPaddedHex() );
			// The list is returned as IEnumerable<object>, each element a padded hex frame
			// address.
			return r;
		}

		public static IEnumerable<object> ToObject( ITSanStackTraceCollection x )
		{
			if ( (object) x == null ) return null;

			// Each element is cast to ITSanStackTrace and converted lazily, and each inner list is
			// built when the outer sequence reaches it.
			return x.Cast<ITSanStackTrace>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanThreadInfo x )
		{
			if ( (object) x == null ) return null;

			// Type is written through ToString so the report holds the enum name as text.
			return new
			{
				Id = x.Id.ToHex(),
				x.Name,
				Parent = ToObject( x.Parent ),
				Stack = ToObject( x.Stack ),
				Type = x.Type.ToString(),
			};
		}

		public static IEnumerable<object> ToObject( ITSanThreadInfoCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy sequence of thread objects, each with its own parent, stack and type text.
			return x.Cast<ITSanThreadInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanMemoryLocation x )
		{
			if ( (object) x == null ) return null;

			// Size is unpadded hex, and Thread and Stack go through their null-checking overloads.
			return new
			{
				Address = x.Address.ToPaddedHex(),
				Size = x.Size.ToHex(),
				Stack = ToObject( x.Stack ),
				Thread = ToObject( x.Thread ),
				Type = x.Type.ToString(),
			};
		}

		public static IEnumerable<object> ToObject( ITSanMemoryLocationCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy; each location is converted only when the sequence is enumerated.
			return x.Cast<ITSanMemoryLocation>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanMemoryOperation x )
		{
			if ( (object) x == null ) return null;

			// IsAtomic and IsWrite are copied raw, and the mutex list stays lazy.
			return new
			{
				x.IsAtomic,
				x.IsWrite,
				Address = x.Address.ToPaddedHex(),
				Mutexes = ToObject( x.Mutexes ),
				Stack = ToObject( x.Stack ),
				Thread = ToObject( x.Thread ),
			};
		}

		public static IEnumerable<object> ToObject( ITSanMemoryOperationCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy sequence of memory operation objects in collection order.
			return x.Cast<ITSanMemoryOperation>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanMutex x )
		{
			if ( (object) x == null ) return null;

			// Id is copied raw while Address is padded hex.
			return new
			{
				x.Id,
				Address = x.Address.ToPaddedHex(),
				x.IsDestroyed,
				x.IsRWLock,
				Stack = ToObject( x.Stack ),
			};
		}

		public static IEnumerable<object> ToObject( ITSanMutexCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy; each mutex is read from the COM collection when enumerated.
			return x.Cast<ITSanMutex>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanMemoryOperationMutex x )
		{
			if ( (object) x == null ) return null;

			// Wraps one mutex with whether that operation held it for writing.
			return new
			{
				x.IsWrite,
				Mutex = ToObject( x.Mutex ),
			};
		}

		public static IEnumerable<object> ToObject( ITSanMemoryOperationMutexCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy sequence of operation and mutex pairs.
			return x.Cast<ITSanMemoryOperationMutex>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanDeadlockCycleEntry x )
		{
			if ( (object) x == null ) return null;

			// Each cycle entry reports the mutex being acquired and the one held, each with its
			// stack, plus the thread.
			return new
			{
				Acquiring = ToObject( x.Acquiring ),
				AcquiringStack = ToObject( x.AcquiringStack ),
				Held = ToObject( x.Held ),
				HeldStack = ToObject( x.HeldStack ),
				Thread = ToObject( x.Thread ),
			};
		}

		public static IEnumerable<object> ToObject( ITSanDeadlockCycleEntryCollection x )
		{
			if ( (object) x == null ) return null;

			// Lazy sequence of cycle entries in collection order.
			return x.Cast<ITSanDeadlockCycleEntry>().Select( i => ToObject( i ) );
		}

		public static object ToObject( ITSanErrorDescription x )
		{
			if ( (object) x == null ) return null;

			// DEADLOCK shows only its cycle; THREAD_LEAK adds Count to the common fields. Every
			// other error uses the common shape below.
			switch ( x.Error )
			{
				// The cast to ITSanDeadlockError is not guarded, so a description whose Error says
				// deadlock but lacks that interface throws.
				case eTSanError.TSAN_ERROR_DEADLOCK:
					{
						return new
						{
							x.Error,
							Cycle = ToObject( ( (ITSanDeadlockError) x ).Cycle ),
						};
					}
				// The cast to ITSanThreadLeakError is likewise not guarded.
				case eTSanError.TSAN_ERROR_THREAD_LEAK:
					{
						return new
						{
							x.Error,
							Count = ( (ITSanThreadLeakError) x ).Count,
							MemoryLocations = ToObject( x.MemoryLocations ),
							MemoryOperations = ToObject( x.MemoryOperations ),
							Mutexes = ToObject( x.Mutexes ),
							SleepStack = ToObject( x.SleepStack ),
							Stacks = ToObject( x.Stacks ),
							Threads = ToObject( x.Threads ),
						};
					}
			}

			// The common shape has the six shared collections and nothing specific to the error
			// kind.
			return new
			{
				x.Error,
				MemoryLocations = ToObject( x.MemoryLocations ),
				MemoryOperations = ToObject( x.MemoryOperations ),
				Mutexes = ToObject( x.Mutexes ),
				SleepStack = ToObject( x.SleepStack ),
				Stacks = ToObject( x.Stacks ),
				Threads = ToObject( x.Threads ),
			};
		}

		/// <summary>
		/// The IThreadInfo2 cast is not guarded. The branch records stay lazy, while WaitObjects
		/// goes through ProcessObjects with no filter, which builds a full list right away.
		/// </summary>
		public static object ToObject( IThreadInfo x )
		{
			return new
			{
				Id = x.Id.ToHex(),
				x.Name,
				RBP = x.RBP.ToPaddedHex(),
				RIP = x.RIP.ToPaddedHex(),
				RSP = x.RSP.ToPaddedHex(),
				StopReason = ToObject( x.StopReason ),
				x.State,
				StackAddress = x.StackAddress.ToPaddedHex(),
				StackSize = x.StackSize.ToPaddedHex(),
				x.Priority,
				x.ExitCode,
				BranchTo = x.BranchTo.ToPaddedHex(),
				BranchFrom = x.BranchFrom.ToPaddedHex(),
				AffinityMask = x.AffinityMask.ToHex(),
				x.LastCPU,
				Flags = x.Flags.FlagsToString(),
				CurrentPTC = x.CurrentPTC.ToPaddedHex(),
				RunTicksKernelMode = x.RunTicksKernelMode,
				RunTicksUserMode = x.RunTicksUserMode,
				ContextSwitchCount = x.ContextSwitchCount,
				ExtendedLastBranchRecordInfo = ( (IThreadInfo2) x ).ExtendedLastBranchRecordInfo.Cast<UInt64>().Select( val => val.ToPaddedHex() ),
				WaitObjects = ProcessObjects( x.WaitObjects )
			};
		}

		public static IEnumerable<object> ToObject( IThreadInfoCollection x )
		{
			// Lazy; this is the sequence that the process report stores under Threads.
			return x.Cast<IThreadInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( StopReason x )
		{
			string codeString;
			// Code is read against the enum for its category. An unknown category falls back to
			// padded hex, and a code with no enum member prints as a plain number.
			switch ( x.Category )
			{
				case eStopReasonCategory.STOP_REASON_CATEGORY_SIGNAL:
					// Code is first cast to int and then to the enum, so a code with no named
					// member, such as 999, prints as "999".
					codeString = ( (eSignalStopCode) (int) x.Code ).ToString();
					break;
				case eStopReasonCategory.STOP_REASON_CATEGORY_DEBUG:
					codeString = ( (eDebugStopCode) (int) x.Code ).ToString();
					break;
				case eStopReasonCategory.STOP_REASON_CATEGORY_SYSTEM:
					codeString = ( (eSystemStopCode) (int) x.Code ).ToString();
					break;
				default:
					// An unknown category keeps the code as padded hex, so it is not confused with
					// an enum member name.
					codeString = x.Code.ToPaddedHex();
					break;
			}
			// Category is written through ToString, giving its enum name, or its number when the
			// value has no name.
			return new
			{
				Category = x.Category.ToString(),
				Code = codeString
			};
		}

		public static object ToObject( IEnumerable<TitlePasscode> x )
		{
			// Lazy; each passcode is converted when enumerated.
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( TitlePasscode x )
		{
			// Copies the title id and the fingerprint as they are.
			return new
			{
				x.TitleId,
				x.Fingerprint
			};
		}

		public static object ToObject( IEnumerable<FileDescriptorInfo> x )
		{
			// Lazy sequence of file descriptor objects.
			return x.Select( i => ToObject( i ) );
		}

		/// <summary>
		/// The low two bits hold the access mode as one value, not as flags, so they are converted
		/// separately; the remaining bits are listed as flags. When no modifier bits are set, only
		/// the access mode is returned, as in "O_RDONLY"-style output without a trailing "|".
		/// </summary>
		public static string FileOpenFlagsToString( eFileOpenFlags flags )
		{
			const eFileOpenFlags accessMask = (eFileOpenFlags) 0x3;
			// ToString on the masked value gives the enum member name for that value, or its
			// number when no member has it.
			string accessMode = ( flags & accessMask ).ToString();
			// The inverse mask keeps every bit above the low two, so for a value with access bits
			// 2 and one higher bit, the result is the name for 2, a "|", and the flag text of the
			// higher bit.
			string modifierFlags = ( flags & ~accessMask ).FlagsToString();
			if ( String.IsNullOrEmpty( modifierFlags ) )
			{
				return accessMode;
			}
			else
			{
				return accessMode + "|" + modifierFlags;
			}
		}

		public static object ToObject( FileDescriptorInfo x )
		{
			// Attributes collapses to "Directory" or "File" from the single directory bit. Any
			// other attribute bits are not shown.
			return new
			{
				FileDescriptor = x.FileDescriptor.ToHex(),
				Attributes = ( x.Attributes.HasFlag( eFileInfoAttributes.FILE_INFO_ATTRIBUTE_DIRECTORY ) ) ? "Directory" : "File",
				Flag = FileOpenFlagsToString( x.Flag ),
				Mode = x.Mode.ToHex(),
				FilePosition = x.FilePosition.ToHex(),
				FileSize = x.FileSize.ToHex(),
				Path = x.Path
			};
		}

		public static object ToObject( IEnumerable<VirtualMemoryInfo> x )
		{
			// Lazy sequence over the first-generation memory region records.
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( VirtualMemoryInfo x )
		{
			return new
			{
				Start = x.Start.ToHex(),
				End = x.End.ToHex(),
				Offset = x.Offset.ToHex(),
				Protection = x.Protection.FlagsToString(),
				x.Type,
				Flags = x.Flags.FlagsToString(),
				ResidentSize = x.ResidentSize.ToHex(),
				x.Name,
				x.TwoMiBPageCount
			};
		}

		public static object ToObject( IEnumerable<ExternalVirtualMemoryInfo> x )
		{
			// Lazy; each external entry carries its owning process id.
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( ExternalVirtualMemoryInfo x )
		{
			return new
			{
				ProcessId = x.ProcessId.ToHex(),
				Info = ToObject( x.Info )
			};
		}

		public static object ToObject( IEnumerable<VirtualMemoryInfo2> x )
		{
			// This is the overload that the process report uses after its region filter.
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( VirtualMemoryInfo2 x )
		{
			// The two ids are written only when their Available flag is set, otherwise "N/A", so a
			// zero id is still shown when it is marked available.
			return new
			{
				Start = x.Start.ToHex(),
				End = x.End.ToHex(),
				Offset = x.Offset.ToHex(),
				Protection = x.Protection.FlagsToString(),
				x.Type,
				Flags = x.Flags.FlagsToString(),
				ResidentSize = x.ResidentSize.ToHex(),
				x.Name,
				x.TwoMiBPageCount,
				AmmGpuMaskId = x.AmmGpuMaskIdAvailable ? x.AmmGpuMaskId.ToHex() : "N/A",
				DmemSpaceId = x.DmemSpaceIdAvailable ? x.DmemSpaceId.ToHex() : "N/A"
			};
		}

		public static object ToObject( IEnumerable<ExternalVirtualMemoryInfo2> x )
		{
			// Lazy; the second-generation external records use the VirtualMemoryInfo2 converter
			// for Info.
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( ProcessDumpFrequencyInfo x )
		{
			return new
			{
				Gtsc = x.Gtsc.ToPaddedHex(),
				FreqCoreOs = x.FreqCoreOs,
				FreqCoreGame = x.FreqCoreGame,
				FreqGfxEffective = x.FreqGfxEffective,
				FreqGfxTarget = x.FreqGfxTarget
			};
		}

		public static object ToObject( IEnumerable<ProcessDumpFrequencyInfo> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( IProcessDumpAdditionalContentInfoCollection x )
		{
			// Lazy; each element is cast to IProcessDumpAdditionalContentInfo as it is reached.
			return x.Cast<IProcessDumpAdditionalContentInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IProcessDumpAdditionalContentInfo x )
		{
			return new
			{
				Flags = ProcessDumpAdditionalContentInfoFlagsToString( x.Flags ),
				ContentId = x.ContentId,
				ContentVersion = x.ContentVersion,
				PubtoolVersion = x.PubtoolVersion,
				InstalledSoftwareGuiVersion = x.InstalledSoftwareGuiVersion,
				MountpointInfo = x.MountpointInfo,
			};
		}

		public static string ProcessDumpAdditionalContentInfoFlagsToString( eProcessDumpAdditionalContentInfoFlags flags )
		{
			var flagStrings = new List<string>();
			// Only the two cases below under the mask produce text; any other install location
			// adds nothing, which gives an empty string.
			switch ( flags & eProcessDumpAdditionalContentInfoFlags.INSTALL_LOCATION_MASK )
			{
				case eProcessDumpAdditionalContentInfoFlags.INSTALL_LOCATION_INTERNAL_STORAGE:
					flagStrings.Add( "INSTALL_LOCATION_INTERNAL_STORAGE" );
					break;
				case eProcessDumpAdditionalContentInfoFlags.INSTALL_LOCATION_MASK:
					flagStrings.Add( "INSTALL_LOCATION_EXTERNAL_M2" );
					break;
			}
			// Join on an empty list gives "", so the Flags field is an empty string rather than
			// missing.
			return string.Join( "|", flagStrings );
		}

		public static object ToObject( ExternalVirtualMemoryInfo2 x )
		{
			// Same layout as the first-generation external record, but Info uses the
			// second-generation converter.
			return new
			{
				ProcessId = x.ProcessId.ToHex(),
				Info = ToObject( x.Info )
			};
		}

		/// <summary>
		/// Each waiter is unboxed as UInt64, so a waiter of any other boxed type throws
		/// InvalidCastException. The same rule holds for the other waiter lists in this file.
		/// </summary>
		public static object ToObject( IBarrierInfo x )
		{
			// Waiter lists are copied into a new list right away, unlike the lazy sequences used
			// elsewhere, so the COM Waiters collection is read once, here.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			// Every sync object converter nests its fields under a Kernel key, so each entry in a
			// wait list shows which kind of record it is.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					x.Count,
					Waiters = waiters
				}
			};
		}

		/// <summary>
		/// Private, so it is reached only through ProcessObjects.
		/// </summary>
		private static object ToObject( IConditionVariableInfo x )
		{
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IEventFlagInfo x )
		{
			// Bitmap is padded hex; RefCount and ProcessId follow the waiter list.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					Bitmap = x.Bitmap.ToPaddedHex(),
					Attributes = x.Attributes.FlagsToString(),
					Waiters = waiters,
					x.RefCount,
					ProcessId = x.ProcessId.ToHex(),
				}
			};
		}

		public static object ToObject( IEventQueueInfo x )
		{
			// Event queues have no waiter list, so only the four identity fields are written.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
				}
			};
		}

		public static object ToObject( IMutexInfo x )
		{
			// Owner is unpadded hex, and Ceiling and Count are copied raw.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					AttributeProtocol = x.AttributeProtocol.ToString(),
					AttributeType = x.AttributeType.ToString(),
					x.Ceiling,
					Owner = x.Owner.ToHex(),
					x.Count,
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IReadWriteLockInfo x )
		{
			// Read and write waiters are copied into two separate lists, read waiters first.
			List<object> readWaiters = new List<object>();
			foreach ( object waiter in x.ReadWaiters )
			{
				readWaiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			List<object> writeWaiters = new List<object>();
			foreach ( object waiter in x.WriteWaiters )
			{
				writeWaiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			// Attributes is copied as the raw value here, unlike the semaphore and event flag
			// converters, which use FlagsToString.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					x.Attributes,
					Owner = x.Owner.ToHex(),
					ReadWaiters = readWaiters,
					WriteWaiters = writeWaiters,
					x.ReadLocks
				}
			};
		}

		public static object ToObject( ISemaphoreInfo x )
		{
			// InitialValue and MaximumValue are copied raw next to the current Count.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					Type = x.Type.ToString(),
					x.Count,
					Attributes = x.Attributes.FlagsToString(),
					x.InitialValue,
					x.MaximumValue,
					Waiters = waiters,
					x.RefCount,
					ProcessId = x.ProcessId.ToHex(),
				}
			};
		}

		public static object ToObject( ISyncOnAddressInfo x )
		{
			// Only name, type, address and value are written; there is no KernelId, Id or waiter
			// list.
			return new
			{
				Kernel = new
				{
					x.Name,
					Type = x.Type.ToString(),
					Address = x.Address.ToPaddedHex(),
					Value = x.Value.ToPaddedHex(),
				}
			};
		}

		public static object ToObject( IUltConditionVariableInfo x )
		{
			// Uses the same UInt64 waiter rule as the kernel objects.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					MutexId = x.MutexId.ToHex(),
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IUltMutexInfo x )
		{
			// OwnerId and the pool id are unpadded hex, and RecursiveLockCount is copied raw.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					WaitQueueResourcePoolId = x.WaitQueueResourcePoolId.ToHex(),
					OwnerId = x.OwnerId.ToHex(),
					Attributes = x.Attributes.FlagsToString(),
					x.RecursiveLockCount,
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IUltQueueDataResourcePoolInfo x )
		{
			// No waiter list; the data and queue counts are copied raw.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					WaitQueueResourcePoolId = x.WaitQueueResourcePoolId.ToHex(),
					DataSize = x.DataSize.ToPaddedHex(),
					x.NumData,
					x.MaxNumData,
					x.NumQueueObjects,
					x.MaxNumQueueObjects
				}
			};
		}

		public static object ToObject( IUltQueueInfo x )
		{
			// DataSize is padded hex, and both pool ids are unpadded hex.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					WaitQueueResourcePoolId = x.WaitQueueResourcePoolId.ToHex(),
					QueueDataResourcePoolId = x.QueueDataResourcePoolId.ToHex(),
					DataSize = x.DataSize.ToPaddedHex(),
					x.NumData,
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IUltReadWriteLockInfo x )
		{
			// Waiters are unboxed as UInt64 and operations, below, as UInt32, so the two lists
			// have different element rules.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			List<object> operations = new List<object>();
			foreach ( object operation in x.Operations )
			{
				// Operations are unboxed as UInt32, not UInt64.
				operations.Add( ( (UInt32) operation ).ToHex() );
			}
			// LockStatus is written through ToString, and WriteOwner is unpadded hex.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					WaitQueueResourcePoolId = x.WaitQueueResourcePoolId.ToHex(),
					LockStatus = x.LockStatus.ToString(),
					x.NumLockingReaders,
					WriteOwner = x.WriteOwner.ToHex(),
					Operations = operations,
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IUltSemaphoreInfo x )
		{
			// NumCurrentResources is copied raw after the pool id.
			List<object> waiters = new List<object>();
			foreach ( object waiter in x.Waiters )
			{
				waiters.Add( ( (UInt64) waiter ).ToHex() );
			}
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					WaitQueueResourcePoolId = x.WaitQueueResourcePoolId.ToHex(),
					x.NumCurrentResources,
					Waiters = waiters
				}
			};
		}

		public static object ToObject( IUltWaitQueueResourcePoolInfo x )
		{
			// The four resource and sync object counts are copied raw.
			return new
			{
				Kernel = new
				{
					KernelId = x.KernelId.ToHex(),
					Id = x.Id.ToHex(),
					x.Name,
					x.NumResources,
					x.MaxNumResources,
					x.NumSyncObjects,
					x.MaxNumSyncObjects
				}
			};
		}

		public static object ToObject( IFiberInfo x )
		{
			// AddressContext and SizeContext appear in the report as Context and ContextSize.
			// Registers are padded hex, and EntryArg is unpadded hex.
			return new
			{
				Fiber = new
				{
					x.Name,
					FiberId = x.FiberId.ToHex(),
					WorkerThreadId = x.WorkerThreadId.ToHex(),
					UltId = x.UltId.ToHex(),
					Entry = x.Entry.ToPaddedHex(),
					EntryArg = x.EntryArg.ToHex(),
					Context = x.AddressContext.ToPaddedHex(),
					ContextSize = x.SizeContext,
					RSP = x.RSP.ToPaddedHex(),
					RBP = x.RBP.ToPaddedHex(),
					RBX = x.RBX.ToPaddedHex(),
					R12 = x.R12.ToPaddedHex(),
					R13 = x.R13.ToPaddedHex(),
					R14 = x.R14.ToPaddedHex(),
					R15 = x.R15.ToPaddedHex(),
					FpuControlWord = x.FpuControlWord.ToPaddedHex(),
					MXCSR = x.MXCSR.ToPaddedHex(),
					x.ExecutionOrder,
					State = x.State.ToString()
				}
			};
		}

		public static object ToObject( IUltRuntimeInfo x )
		{
			// Worker thread ids are unboxed as UInt32, so an id boxed as any other type throws
			// InvalidCastException.
			List<object> workerThreadIds = new List<object>();
			foreach ( object workerThreadId in x.WorkerThreadIds )
			{
				workerThreadIds.Add( ( (UInt32) workerThreadId ).ToHex() );
			}
			return new
			{
				UltRuntime = new
				{
					x.Name,
					Id = x.Id.ToHex(),
					x.MaxUserLevelThreads,
					OneShotThreadStackSize = x.OneShotThreadStackSize.ToHex(),
					WorkerThreadIds = workerThreadIds
				}
			};
		}

		public static object ToObject( IUltInfo x )
		{
			// The runtime and the thread list are both nested under Ult; the thread list stays
			// lazy.
			return new
			{
				Ult = new
				{
					Runtime = ToObject( x.Runtime ),
					UserLevelThreads = ToObject( x.UserLevelThreads )
				}
			};
		}

		public static object ToObject( IUserLevelThreadInfo x )
		{
			// FiberInfo is converted in place, so each thread's fiber, with its register set, sits
			// inside the thread object.
			return new
			{
				UltThread = new
				{
					x.Name,
					UltId = x.UltId.ToHex(),
					Attributes = x.Attributes.FlagsToString(),
					Entry = x.Entry.ToPaddedHex(),
					EntryArg = x.EntryArg.ToHex(),
					ExitStatus = x.ExitStatus.ToHex(),
					FiberInfo = ToObject( x.FiberInfo ),
					State = x.State.ToString()
				}
			};
		}

		public static IEnumerable<object> ToObject( IUserLevelThreadInfoCollection x )
		{
			// Lazy; each element is cast to IUserLevelThreadInfo when reached.
			return x.Cast<IUserLevelThreadInfo>().Select( i => ToObject( i ) );
		}

		private static object ToObject( IAioRequestInfo x )
		{
			// Descriptor, size and offset are all unpadded hex.
			return new
			{
				FileDescriptor = x.FileDescriptor.ToHex(),
				Size = x.Size.ToHex(),
				Offset = x.Offset.ToHex()
			};
		}

		private static IEnumerable<object> ToObject( IAioRequestInfoCollection x )
		{
			// Lazy sequence of request objects.
			return x.Cast<IAioRequestInfo>().Select( i => ToObject( i ) );
		}

		private static object ToObject( IAioSubmitInfo x )
		{
			// Status, Priority and Command are enum names, and the request list is lazy.
			return new
			{
				AioId = new
				{
					Id = x.Id.ToHex(),
					Status = x.Status.ToString(),
					Priority = x.Priority.ToString(),
					Command = x.Command.ToString(),
					Requests = ToObject( x.Requests )
				}
			};
		}

		private static object ToObject( IJobManagerInfo x )
		{
			// MemoryBlockAddress and ComputeQueueMask are padded hex, and the counts are copied
			// raw; the sequence list stays lazy.
			return new
			{
				JobManager = new
				{
					Id = x.Id.ToHex(),
					MemoryBlockAddress = x.MemoryBlockAddress.ToPaddedHex(),
					MemoryBlockSize = x.MemoryBlockSize.ToHex(),
					PersistentThreadCount = x.PersistentThreadCount,
					WorkerThreadCount = x.WorkerThreadCount,
					ThreadSuspendTimeout = x.ThreadSuspendTimeout,
					MaxSequenceCount = x.MaxSequenceCount,
					SequenceCount = x.SequenceCount,
					MaxUnifiedSequenceCount = x.MaxUnifiedSequenceCount,
					UnifiedSequenceCount = x.UnifiedSequenceCount,
					ComputeQueueMask = x.ComputeQueueMask.ToPaddedHex(),
					SequenceInfo = ToObject( x.SequenceInfo )
				}
			};
		}

		public static IEnumerable<object> ToObject( IJobManagerSequenceInfoCollection x )
		{
			// Lazy; each sequence brings its own section list.
			return x.Cast<IJobManagerSequenceInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IJobManagerSequenceInfo x )
		{
			// State is written as hex rather than as an enum name, while Priority and Type use
			// ToString.
			return new
			{
				SequenceInfo = new
				{
					Id = x.Id.ToHex(),
					Index = x.Index.ToString(),
					x.Name,
					Priority = x.Priority.ToString(),
					Type = x.Type.ToString(),
					State = x.State.ToHex(),
					SemaphoreId = x.SemaphoreId.ToHex(),
					ComputePipeId = x.ComputePipeId.ToHex(),
					ComputeQueueId = x.ComputeQueueId.ToHex(),
					VQueueId = x.VQueueId.ToHex(),
					InFlightJobCount = x.InFlightJobCount,
					InFlightDispatchCount = x.InFlightDispatchCount,
					InFlightBarrierCount = x.InFlightBarrierCount,
					InFlightWaitCount = x.InFlightWaitCount,
					MaxInFlightJobCount = x.MaxInFlightJobCount,
					MaxInFlightDispatchCount = x.MaxInFlightDispatchCount,
					MaxInFlightBarrierCount = x.MaxInFlightBarrierCount,
					MaxInFlightWaitCount = x.MaxInFlightWaitCount,
					SectionInfo = ToObject( x.SectionInfo )
				}
			};
		}

		public static IEnumerable<object> ToObject( IJobManagerSectionInfoCollection x )
		{
			// Lazy sequence over the sections of one job sequence.
			return x.Cast<IJobManagerSectionInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IJobManagerSectionInfo x )
		{
			var items = new List<object>();
			foreach ( var i in x.SectionItems )
			{
				// The switch is a type pattern on the run-time type, and items that match none of
				// the three cases are skipped without any output.
				dynamic obj = i;

				// A pattern switch on a dynamic value tests the run-time type of the object, and
				// the first case that matches wins.
				switch ( obj )
				{
					case IJobManagerDispatchInfo jmdi:
						items.Add( ToObject( jmdi ) );
						break;
					case IJobManagerBarrierInfo jmbi:
						items.Add( ToObject( jmbi ) );
						break;
					case IJobManagerWaitInfo jmwi:
						items.Add( ToObject( jmwi ) );
						break;
				}
			}

			// QueueItems keeps the order of SectionItems, minus the skipped items.
			return new
			{
				Section = new
				{
					x.Name,
					x.NumDispatches,
					SyncType = x.SyncType.ToString(),
					QueueItems = items
				}
			};
		}

		public static object ToObject( IJobManagerDispatchInfo x )
		{
			// Every field is read into a local before the dynamic dispatch, so all the COM reads
			// are done even when the AuxInfo conversion then throws.
			string name = x.Name;
			string type = x.Type.ToString();
			string state = x.State.ToString();
			string entry = x.Entry.ToPaddedHex();
			string entryArg = x.EntryArg.ToHex();
			UInt32 numReadyJobs = x.NumReadyJobs;
			UInt32 numRunningJobs = x.NumRunningJobs;
			UInt32 numCompletedJobs = x.NumCompletedJobs;
			string dispatchId = x.DispatchId.ToHex();
			string indirectArgs = x.IndirectArgs.ToPaddedHex();

			// Overload selection happens at run time here as well, so an AuxInfo whose type has no
			// ToObject overload throws at this point.
			dynamic auxInfoObj = x.AuxInfo;
			object auxInfo = ToObject( auxInfoObj );

			return new
			{
				DispatchItem = new
				{
					Name = name,
					Type = type,
					State = state,
					Entry = entry,
					EntryArg = entryArg,
					NumReadyJobs = numReadyJobs,
					NumRunningJobs = numRunningJobs,
					NumCompletedJobs = numCompletedJobs,
					DispatchId = dispatchId,
					IndirectArgs = indirectArgs,
					AuxInfo = auxInfo
				}
			};
		}

		public static object ToObject( IJobManagerComputeDispatchInfo x )
		{
			// The three thread group sizes are padded hex.
			return new
			{
				Compute = new
				{
					ThreadGroupX = x.ThreadGroupX.ToPaddedHex(),
					ThreadGroupY = x.ThreadGroupY.ToPaddedHex(),
					ThreadGroupZ = x.ThreadGroupZ.ToPaddedHex()
				}
			};
		}

		public static object ToObject( IJobManagerCpuDispatchInfo x )
		{
			// JobCount is copied raw.
			return new
			{
				Cpu = new
				{
					JobCount = x.JobCount
				}
			};
		}
		public static object ToObject( IJobManagerBarrierInfo b )
		{
			// A barrier produces only an empty object under Barrier, so the report records that a
			// barrier is there but nothing else.
			return new
			{
				Barrier = new { }
			};
		}
		public static object ToObject( IJobManagerWaitInfo x )
		{
			// CallerThreadId is unpadded hex.
			return new
			{
				Wait = new
				{
					CallerThreadId = x.CallerThreadId.ToHex()
				}
			};
		}

		/// <summary>
		/// Returns the Name for every sync and fiber type handled below, and an empty string
		/// otherwise. IUltInfo, IJobManagerInfo and IAioSubmitInfo fall into that empty case, so a
		/// name filter receives "" for them.
		/// </summary>
		private static string GetName( object obj )
		{
			switch ( obj )
			{
				// The cases are in the same order as the ProcessObjects switch, so the name
				// checked by the filter belongs to the same interface that is later used to
				// convert the object.
				case IBarrierInfo x:
					return x.Name;
				case IConditionVariableInfo x:
					return x.Name;
				case IEventFlagInfo x:
					return x.Name;
				case IEventQueueInfo x:
					return x.Name;
				case IMutexInfo x:
					return x.Name;
				case IReadWriteLockInfo x:
					return x.Name;
				case ISemaphoreInfo x:
					return x.Name;
				case ISyncOnAddressInfo x:
					return x.Name;
				case IUltConditionVariableInfo x:
					return x.Name;
				case IUltMutexInfo x:
					return x.Name;
				case IUltQueueDataResourcePoolInfo x:
					return x.Name;
				case IUltQueueInfo x:
					return x.Name;
				case IUltReadWriteLockInfo x:
					return x.Name;
				case IUltSemaphoreInfo x:
					return x.Name;
				case IUltWaitQueueResourcePoolInfo x:
					return x.Name;
				case IFiberInfo x:
					return x.Name;
			}

			// Also the result for a null element, since no type pattern matches null.
			return string.Empty;
		}

		/// <summary>
		/// includeFilter is called for every element before its type is checked, and an element of
		/// a type not listed in the switch is silently left out.
		/// </summary>
		public static List<object> ProcessObjects( Array arr, Predicate<string> includeFilter )
		{
			List<object> result = new List<object>();

			// The Array is walked in index order, and each element arrives as object, which is
			// what lets the pattern switches below test its interfaces.
			foreach ( var obj in arr )
			{
				// Check name against filter
				if ( !includeFilter( GetName( obj ) ) )
				{
					continue;
				}

				// Cases are tried top to bottom, so an object that implements more than one listed
				// interface is converted only by the first one that matches.
				switch ( obj )
				{
					case IBarrierInfo x:
						result.Add( ToObject( x ) );
						break;
					case IConditionVariableInfo x:
						result.Add( ToObject( x ) );
						break;
					case IEventFlagInfo x:
						result.Add( ToObject( x ) );
						break;
					case IEventQueueInfo x:
						result.Add( ToObject( x ) );
						break;
					case IMutexInfo x:
						result.Add( ToObject( x ) );
						break;
					case IReadWriteLockInfo x:
						result.Add( ToObject( x ) );
						break;
					case ISemaphoreInfo x:
						result.Add( ToObject( x ) );
						break;
					case ISyncOnAddressInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltConditionVariableInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltMutexInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltQueueDataResourcePoolInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltQueueInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltReadWriteLockInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltSemaphoreInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltWaitQueueResourcePoolInfo x:
						result.Add( ToObject( x ) );
						break;
					case IFiberInfo x:
						result.Add( ToObject( x ) );
						break;
					case IUltInfo x:
						result.Add( ToObject( x ) );
						break;
					case IJobManagerInfo x:
						result.Add( ToObject( x ) );
						break;
					case IAioSubmitInfo x:
						result.Add( ToObject( x ) );
						break;
				}
			}

			// The list has at most one entry per element of arr and keeps their order.
			return result;
		}

		/// <summary>
		/// Returns false for names treated as library or tool objects, so a caller can pass it to
		/// ProcessObjects to keep only the title's own objects. The checks are ordinal and case
		/// sensitive, and a null name throws.
		/// </summary>
		public static bool JustMyObjects(string name)
		{
			// If it looks like a sce library, skip it
			if (name.StartsWith("Sce") || name.StartsWith("sceSys"))
				return false;

			// False positives, skip these for now
			if (name == "AMPRRing")
				return false;
			// The prefix checks use String.StartsWith with its default comparison for the current
			// culture.
			if (name.StartsWith("ASan Queue Ring"))
				return false;

			// For title mat matlib
			if (name.StartsWith("sceMat"))
				return false;
			// Exact names are compared with ==, so a name with any extra character is kept.
			if (name == "MatDataBuffer" || name == "MatModuleListCS")
				return false;
			if (name == "MatBlockAllocatorCS")
				return false;

			// For title gnm
			if (name == "libSceGpuCapture")
				return false;
			// Both prefixes are tested in one condition; a name matching either is treated as tool
			// output.
			if (name.StartsWith("ClientCommsTrace") || name.StartsWith("ClientCommsCapture"))
				return false;

			// An empty name passes every check, so objects for which GetName returns "", such as
			// IUltInfo, IJobManagerInfo and IAioSubmitInfo, are always kept.
			return true;
		}

		public static List<object> ProcessObjects( Array arr )
		{
			// Keeps every object, whatever its name.
			return ProcessObjects( arr, _ => true );
		}

		public static string TitleInfoFlagsToString( eTitleInfoFlags titleInfoFlags )
		{
			var flagStrings = new List<string>();
			// The platform bits are read as a single value, not as separate flags; values not
			// listed add nothing.
			switch ( titleInfoFlags & eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_MASK )
			{
				case eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_PROSPERO:
					flagStrings.Add( "PLATFORM_PS5" );
					break;
				case eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_MASK:
					flagStrings.Add( "PLATFORM_PS4" );
					break;
			}
			// Only set when every bit of the mask is present, not when just some of them are.
			if ( ( titleInfoFlags & eTitleInfoFlags.TITLE_INFO_FLAG_EXTERNAL_DATA_MISSING_MASK ) == eTitleInfoFlags.TITLE_INFO_FLAG_EXTERNAL_DATA_MISSING_MASK )
			{
				flagStrings.Add( "EXTERNAL_DATA_MISSING" );
			}
			switch ( titleInfoFlags & eTitleInfoFlags.TITLE_INFO_FLAG_STORAGE_MASK )
			{
				case eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_PROSPERO:
					flagStrings.Add( "STORAGE_INTERNAL" );
					break;
				case eTitleInfoFlags.TITLE_INFO_FLAG_STORAGE_EXTERNAL_HDD:
					flagStrings.Add( "STORAGE_EXTERNAL_HDD" );
					break;
				case eTitleInfoFlags.TITLE_INFO_FLAG_STORAGE_EXTERNAL_M2:
					flagStrings.Add( "STORAGE_EXTERNAL_M2" );
					break;
			}
			// The parts are joined in a fixed order, platform, then missing data, then storage,
			// and an input that matches none of them gives "".
			return string.Join( "|", flagStrings );
		}

		public static object ToObject( TitleInfo x, string titleId )
		{
			// Package types not listed below keep "<unknown>" and a Patch of "N/A".
			string type = "<unknown>";
			string isPatch = "N/A";
			switch ( x.PackageType )
			{
				case ePackageType.PACKAGE_TYPE_ALL:
					type = "All";
					break;
				case ePackageType.PACKAGE_TYPE_PATCH:
					// Patch packages set isPatch to "Yes", main packages to "No"; the All type
					// leaves it at "N/A".
					type = "Application (Patched)";
					isPatch = "Yes";
					break;
				case ePackageType.PACKAGE_TYPE_MAIN:
					type = "Application";
					isPatch = "No";
					break;
				case ePackageType.PACKAGE_TYPE_ADDCONT_WITH_DATA:
					type = "Additional Content (with extra data)";
					// For additional content, the patch field is only answered "No" when no
					// platform bits are set; otherwise it stays "N/A".
					if ( (x.Flags & eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_MASK) == 0 )
					{
						isPatch = "No";
					}
					break;
				case ePackageType.PACKAGE_TYPE_ADDCONT_WITHOUT_DATA:
					type = "Additional Content (without extra data)";
					if ( (x.Flags & eTitleInfoFlags.TITLE_INFO_FLAG_PLATFORM_MASK) == 0 )
					{
						isPatch = "No";
					}
					break;
				// The additional content patch is always "Yes", with no check on platform bits.
				case ePackageType.PACKAGE_TYPE_ADDCONT_PATCH:
					type = "Additional Content (with extra data) (Patched)";
					isPatch = "Yes";
					break;
			}
			// Title comes from the titleId argument, not from the package record.
			return new
			{
				Title = titleId,
				Package = type,
				Name = x.PackageName,
				x.Version,
				Patch = isPatch,
				x.ContentId,
				Flags = TitleInfoFlagsToString( x.Flags ),
			};
		}

		public static object ToObject( PackageSlotInfo x )
		{
			// A slot with neither flag set reports "Empty".
			var status = "Empty";

			// Status starts as "Empty", and the two flags can combine to give "Used (Current)" or
			// "Empty (Current)".
			if ( (x.SlotFlags & eSlotFlags.SLOT_FLAG_SLOT_USED) != 0 )
				status = "Used";

			if ( (x.SlotFlags & eSlotFlags.SLOT_FLAG_CURRENT_SLOT) != 0 )
				status = $"{status} (Current)";

			// CopiedFromSlotId is filled only for link slots and is "N/A" otherwise; IsPatch is
			// "Yes" whenever the patch bit is set.
			return new
			{
				Id = x.SlotId,
				Status = status,
				Version = x.BuildInfo,
				InstalledDate = x.UpdateDate,
				IsPatch = (x.SlotFlags & eSlotFlags.SLOT_FLAG_PATCH_INSTALLED) == 0 ? "No" : "Yes",
				CopiedFromSlotId = (x.SlotFlags & eSlotFlags.SLOT_FLAG_IS_LINK_SLOT) != 0 ? x.SourceLinkSlotId.ToString() : "N/A"
			};
		}

		private static string TitleIdSaveDataDirFlagsToString( UInt32 saveDataDirFlags, bool includeValidation )
		{
			// Flags 3 give "PS4_TITLE|CORRUPT" with validation and only "PS4_TITLE" without it;
			// flags 0 give "PS5_TITLE|NORMAL" with validation.
			var flagStrings = new List<string>();
			// Bit 0 selects the platform name. Bit 1 is only reported when includeValidation is
			// true.
			if ( ( saveDataDirFlags & 1 ) == 0 )
			{
				flagStrings.Add( "PS5_TITLE" );
			}
			else
			{
				flagStrings.Add( "PS4_TITLE" );
			}

			if ( includeValidation )
			{
				if ( ( saveDataDirFlags & 2 ) == 0 )
				{
					flagStrings.Add( "NORMAL" );
				}
				else
				{
					flagStrings.Add( "CORRUPT" );
				}
			}

			return string.Join( "|", flagStrings );
		}

		public static object ToObject( TitleIdSaveDataDir x, bool includeValidation )
		{
			// The directory path and the title id are copied as they are.
			return new
			{
				x.TitleId,
				Flags = TitleIdSaveDataDirFlagsToString( x.Flags, includeValidation ),
				x.SaveDataDirectory
			};
		}

		public static object ToObject( IEnumerable<TitleIdSaveDataDir> x, bool includeValidation )
		{
			// The includeValidation choice is captured once and used for every entry.
			return x.Select( i => ToObject( i, includeValidation ) );
		}

		public static object ToObject( AmmCommandBuffer x )
		{
			// Start and BufferSize are unpadded hex.
			return new
			{
				Start = x.Start.ToHex(),
				BufferSize = x.BufferSize.ToHex(),
			};
		}

		public static object ToObject( IEnumerable<AmmCommandBuffer> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( AmmCommandBufferInfo x )
		{
			// Priority and Offset are copied raw, and the buffer array is cast to
			// AmmCommandBuffer[] and converted lazily.
			return new
			{
				Priority = x.Priority,
				Offset = x.Offset,
				AmmCommandBuffers = ToObject( (AmmCommandBuffer[]) x.AmmCommandBuffer )
			};
		}

		public static object ToObject( IEnumerable<AmmCommandBufferInfo> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( AprCommandBuffer x )
		{
			// Id is copied raw, unlike Start and BufferSize.
			return new
			{
				Id = x.Id,
				Start = x.Start.ToHex(),
				BufferSize = x.BufferSize.ToHex(),
			};
		}

		public static object ToObject( IEnumerable<AprCommandBuffer> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( AprCommandBufferInfo x )
		{
			// Same layout as the AMM command buffer info, using the APR buffer array.
			return new
			{
				Priority = x.Priority,
				Offset = x.Offset,
				AprCommandBuffers = ToObject( (AprCommandBuffer[]) x.AprCommandBuffer )
			};
		}

		public static object ToObject( IEnumerable<AprCommandBufferInfo> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		private static object ToObject( PlayGoChunkStatus x )
		{
			// Both values are copied raw.
			return new
			{
				ChunkId = x.ChunkId,
				CurrentLocus = x.CurrentLocus,
			};
		}

		private static object ToObject( IEnumerable<PlayGoChunkStatus> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		private static object ToObject( PlayGoToDo x )
		{
			// Both values are copied raw.
			return new
			{
				ChunkId = x.ChunkId,
				RequestedLocus = x.RequestedLocus,
			};
		}

		private static object ToObject( IEnumerable<PlayGoToDo> x )
		{
			return x.Select( i => ToObject( i ) );
		}

		public static object ToObject( IPlayGoStatus x )
		{
			// Both masks are unpadded hex, and the two arrays are cast to their struct array types
			// and converted lazily.
			return new
			{
				LanguageMask = x.LanguageMask.ToHex(),
				ScenarioMask = x.ScenarioMask.ToHex(),
				Status = ToObject( (PlayGoChunkStatus[]) x.Status ),
				ToDoList = ToObject( (PlayGoToDo[]) x.ToDoList ),
			};
		}

		public static string SaveDataTransactionMountToString( UInt32 flags )
		{
			// Only the low two bits are used. The value 3 and every higher bit are ignored, and 3
			// gives "<unknown>".
			switch ( flags & 0x3 )
			{
				case 0x0:
					return "NOT_MOUNTED";
				case 0x1:
					return "IN_TRANSACTION";
				case 0x2:
					return "NOT_IN_TRANSACTION";
				// The empty block and break lead to "<unknown>".
				case 0x3:
					{ }
					break;
			}
			return "<unknown>";
		}

		public static string ApplicationCategoryToString( eApplicationCategoryFlags category )
		{
			var flagStrings = new List<string>();
			// A category value not listed here adds nothing, so the result can be an empty string.
			switch ( category & eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_MINOR_CATEGORY_MASK )
			{
				case eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_MAJOR_BIG_APP:
					flagStrings.Add( "GAME" );
					break;
				case eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_MINOR_MEDIA_APP:
					flagStrings.Add( "MEDIA" );
					break;
				case eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_MINOR_UNSPECIFIED:
					break;
			}

			switch ( category & eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_DETAILED_CATEGORY_MASK )
			{
				case eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_MAJOR_BIG_APP:
					flagStrings.Add( "PS5" );
					break;
				case eApplicationCategoryFlags.APPLICATION_CATEGORY_FLAG_DETAILED_PS4:
					flagStrings.Add( "PS4" );
					break;
			}

			// Parts are joined in order, the category name first and the platform name second.
			return string.Join( "|", flagStrings );
		}

		public static object ToObject( IApplicationInfo x )
		{
			// Each process id is wrapped in its own object with a Pid key, and the title flags
			// reuse the same helper as TitleInfo.
			return new
			{
				Name = x.Name,
				x.TitleId,
				Id = x.Id.ToPaddedHex(),
				x.State,
				ProcessIds = x.ProcessIds.Cast<UInt32>().Select( pid => new { Pid = pid.ToPaddedHex() } ),
				Flags = TitleInfoFlagsToString( x.TitleInfoFlags ),
				Category = ApplicationCategoryToString( x.Category ),
				OperationMode = x.OperationMode.ToString(),
			};
		}

		public static object ToObject( IApplicationInfoCollection x )
		{
			// Lazy; each element is cast to IApplicationInfo when reached.
			return x.Cast<IApplicationInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( List<IApplicationInfo> x )
		{
			// Lazy over the List; adding to the list before the report is enumerated would change
			// what is written.
			return x.Select( i => ToObject( i ) );
		}

		public static string UserInfoFlagsToString( eUserInfoFlags x )
		{
			var flagStrings = new List<string>();
			// Exactly one of the two words is always returned, so the result is never empty.
			if ( ( x & eUserInfoFlags.USER_INFO_FLAG_LOGGED_IN ) == 0 )
			{
				flagStrings.Add( "NOT_LOGGED_IN" );
			}
			else
			{
				flagStrings.Add( "LOGGED_IN" );
			}
			return string.Join( "|", flagStrings );
		}

		/// <summary>
		/// The cast throws when the user object does not implement IUserInfo2.
		/// </summary>
		public static object ToObject( IUserInfo x )
		{
			IUserInfo2 userInfo2 = (IUserInfo2) x;

			// A Dictionary is used here because keys such as "PSN Status" contain spaces, which
			// anonymous type member names cannot.
			return new Dictionary<string, object>
			{
				{ "Name", x.Name },
				{ "Id", x.Id },
				{ "Status", UserInfoFlagsToString( x.Status ) },

				{ "PSN Status", userInfo2.PSNStatus.FlagsToString( "PSN_STATUS_" ) },
				{ "PSN Sign In ID", userInfo2.PSNSignInId },
				{ "PSN Online ID", userInfo2.PSNOnlineId },
				{ "PSN Account ID", userInfo2.PSNAccountId },
				{ "PSN NP Environment", userInfo2.PSNNPEnvironment },
			};
		}

		public static IEnumerable<object> ToObject( IUserInfoCollection x )
		{
			// Lazy; the IUserInfo2 cast inside each conversion runs only as the report is written.
			return x.Cast<IUserInfo>().Select( i => ToObject( i ) );
		}

		public static object ToObject( IConnectionInfo x, ITarget target )
		{
			// Collects the records for the ids still found, in the order of the id array.
			var applications = new List<IApplicationInfo>();

			// The as cast gives null when x is not IConnectionInfo2, and reading
			// LoadedApplications from it then throws a NullReferenceException.
			var loadedApplicationIds = (int[]) ( x as IConnectionInfo2 ).LoadedApplications;
			foreach ( var appId in loadedApplicationIds )
			{
				try
				{
					// The debugging interface is fetched again on every pass through the loop.
					IDebugging20 debug20 = (IDebugging20) target.GetDebuggingInterface();
					// One id is requested per call and element [0] of the reply is kept. A
					// COMException with any HResult other than the two below is not caught and
					// ends the whole call.
					applications.Add( debug20.GetApplicationInfo2( new[] { appId } )[0] );
				}
				catch ( COMException e ) when (e.HResult == (int) eErrorCode.TMAPI_ERROR_INVALID_APPLICATION_ID)
				{
					// The app does not exist anymore
					continue;
				}
				catch ( COMException e ) when (e.HResult == (int) eErrorCode.TMAPI_ERROR_SYSTEM_SOFTWARE_GUI_DOES_NOT_EXIST)
				{
					// Cannot access the application
					var appIdList = loadedApplicationIds.Cast<uint>().Select( id => new { Id = id.ToPaddedHex() } );
					// This early return drops every application already collected and reports only
					// the loaded id list.
					return new
					{
						Availability = x.Availability,
						ConnectionState = x.ConnectionState,
						CurrentOwner = x.CurrentOwner,
						Applications = appIdList
					};
				}
			}

			// The application list is converted lazily, so each record is read again when the
			// report is written.
			return new
			{
				Availability = x.Availability,
				ConnectionState = x.ConnectionState,
				CurrentOwner = x.CurrentOwner,
				Applications = ToObject( applications )
			};
		}

		public static object ToObject( IIPAddress x )
		{
			// A uint is treated as IPv4 and an array as IPv6 bytes; any other value gives
			// "<empty>". The uint is passed to IPAddress exactly as stored, with no byte-order
			// change, and a non-byte array makes the cast throw.
			switch ( x.Value )
			{
				case uint ipV4Address:
					// IPAddress(long) uses the value as stored, so the dotted form depends on the
					// byte order the value already has.
					return new IPAddress( ipV4Address ).ToString();
				case Array ipV6Address:
					return new IPAddress( (byte[]) ipV6Address ).ToString();
			}

			return "<empty>";
		}

		public static object ToObject( INetworkInterfaceAddresses x )
		{
			// Each of the four addresses goes through the IIPAddress converter, so a missing one
			// shows "<empty>".
			return new
			{
				BroadcastAddress = ToObject( x.BroadcastAddress ),
				DestinationAddress = ToObject( x.DestinationAddress ),
				LocalAddress = ToObject( x.LocalAddress ),
				NetmaskAddress = ToObject( x.NetmaskAddress )
			};
		}

		public static object ToObject( IPacketStatistics x )
		{
			// All eight counters are copied raw.
			return new
			{
				AllBytes = x.AllBytes,
				AllPackets = x.AllPackets,
				BroadcastBytes = x.BroadcastBytes,
				BroadcastPackets = x.BroadcastPackets,
				DroppedPackets = x.DroppedPackets,
				ErrorPackets = x.ErrorPackets,
				MulticastBytes = x.MulticastBytes,
				MulticastPackets = x.MulticastPackets
			};
		}

		public static object ToObject( IListPacketStatistics x )
		{
			// Transmit and receive statistics are converted separately, transmit first.
			return new
			{
				TxStatistics = ToObject( x.TxStatistics ),
				RxStatistics = ToObject( x.RxStatistics )
			};
		}

		public static object ToObject( INetworkInterfaceIPv6Addresses x )
		{
			// Flags become flag text, and PrefixLength is copied raw.
			return new
			{
				Flags = x.Flags.FlagsToString(),
				LocalAddress = ToObject( x.LocalAddress ),
				x.PrefixLength
			};
		}

		public static object ToObject( INetworkInterface x )
		{
			// All properties are read into locals before the object is built, and the locals give
			// the report its key names. Speeds are suffixed with "bits/sec" and TotalUseTimer with
			// "secs".
			var AutoIPAddresses = ToObject( x.AutoIPAddresses );
			var CurrentDownloadSpeed = $"{x.CurrentDownloadSpeed} bits/sec";
			var CurrentUploadSpeed = $"{x.CurrentUploadSpeed} bits/sec";
			var DestinationInterfaceIndex = x.DestinationInterfaceIndex;
			var DestinationInterfaceName = x.DestinationInterfaceName;
			var DriverStatistics = ToObject( x.DriverStatistics );
			var EmulatorStatistics = ToObject( x.EmulatorStatistics );
			var Flags = x.Flags.FlagsToString();
			var InterfaceAddresses = ToObject( x.InterfaceAddresses );
			var InterfaceIndex = x.InterfaceIndex;
			var InterfaceName = x.InterfaceName;
			var LinkLocalIPv6Addresses = ToObject( x.LinkLocalIPv6Addresses );
			var LinkStatus = x.LinkStatus;
			// The MAC address is cast to Array and formatted by StringUtils.
			var MacAddress = StringUtils.MacAddressToString( (Array) x.MacAddress );
			var MaximumDownloadSpeed = $"{x.MaximumDownloadSpeed} bits/sec";
			var MaximumUploadSpeed = $"{x.MaximumUploadSpeed} bits/sec";
			var MaxMTU = x.MaxMTU;
			var MTU = x.MTU;
			var NormalIPv6Addresses = ToObject( x.NormalIPv6Addresses );
			var TotalUseTimer = $"{x.TotalUseTimer} secs";
			var Type = x.Type;

			return new
			{
				AutoIPAddresses,
				CurrentDownloadSpeed,
				CurrentUploadSpeed,
				DestinationInterfaceIndex,
				DestinationInterfaceName,
				DriverStatistics,
				EmulatorStatistics,
				Flags,
				InterfaceAddresses,
				InterfaceIndex,
				InterfaceName,
				LinkLocalIPv6Addresses,
				LinkStatus,
				MacAddress,
				MaximumDownloadSpeed,
				MaximumUploadSpeed,
				MaxMTU,
				MTU,
				NormalIPv6Addresses,
				TotalUseTimer,
				Type,
			};
		}

		public static object ToObject( ISocketInfo x )
		{
			// The four ports are stored in network byte order and swapped to host order; on a
			// little-endian host a stored 0x5000 becomes 0x0050, which is 80. The casts through
			// short and back to ushort keep all sixteen bits.
			return new
			{
				x.Name,
				ProcessId = x.ProcessId.ToPaddedHex(),
				SocketId = x.SocketId.ToHex(),
				x.SocketType,
				x.Policy,
				x.Priority,
				x.RecvQueueLength,
				x.SendQueueLength,
				LocalAddress = ToObject( x.LocalAddress ),
				RemoteAddress = ToObject( x.RemoteAddress ),
				LocalPort = (ushort) IPAddress.NetworkToHostOrder( (short) x.LocalPort ),
				RemotePort = (ushort) IPAddress.NetworkToHostOrder( (short) x.RemotePort ),
				LocalVirtualPort = (ushort) IPAddress.NetworkToHostOrder( (short) x.LocalVirtualPort ),
				RemoteVirtualPort = (ushort) IPAddress.NetworkToHostOrder( (short) x.RemoteVirtualPort ),
				x.State,
				Flags = x.Flags.FlagsToString(),
				x.CurrentUploadSpeed,
				x.CurrentDownloadSpeed,
				x.MaximumUploadSpeed,
				x.MaximumDownloadSpeed,
				x.BandwidthControlledUploadSpeed,
				x.BandwidthControlledDownloadSpeed,
				x.RecvBufferSize,
				x.SendBufferSize,
				x.DroppedSendPackets,
				x.DroppedRecvPackets
			};
		}

		public static IEnumerable<object> ToObject( ISocketInfoCollection x )
		{
			// Lazy; each socket is converted when the report is enumerated.
			return x.Cast<ISocketInfo>().Select( i => ToObject( i ) );
		}

		private static object ToObject( MountReference x )
		{
			var processName = string.Empty;

			try
			{
				// The pid is looked up on the machine running this code. Only ArgumentException,
				// the error for no such process, is caught, and in that case the name is left
				// empty.
				processName = Process.GetProcessById( (int) x.pid ).ProcessName;
			}
			catch ( ArgumentException )
			{
			}

			// ProcessId is the raw pid, and ProcessName stays empty when the lookup failed.
			return new
			{
				ProcessName = processName,
				ProcessId = x.pid,
				NumReferences = x.NumReferences,
			};
		}

		public static object ToObject( IEnumerable<MountReference> x )
		{
			// Lazy, so the process lookup for each reference runs again every time the sequence is
			// enumerated.
			return x.Select( i => ToObject( i ) );
		}

		private static string WorkspaceStatusFlagsToString( UInt32 statusFlags )
		{
			// Flags 3 give "MOUNTED_BY_CURRENT_HOST|STORAGE_EXTERNAL_M2", and flags 0 give
			// "STORAGE_INTERNAL".
			var flagStrings = new List<string>();
			// Bit 0 adds the host flag. Bit 1 alone chooses the storage name, so exactly one
			// storage name is always added.
			if ( ( statusFlags & 1 ) == 1 )
			{
				flagStrings.Add( "MOUNTED_BY_CURRENT_HOST" );
			}
			switch ( statusFlags & 2 )
			{
				case 0:
					flagStrings.Add( "STORAGE_INTERNAL" );
					break;
				case 2:
					flagStrings.Add( "STORAGE_EXTERNAL_M2" );
					break;
			}
			return string.Join( "|", flagStrings );
		}

		/// <summary>
		/// featureNumber selects the field set. With 29 or above, the fields also depend on whether
		/// the workspace type is SYSTEM_MANAGED.
		/// </summary>
		public static object ToObject( IWorkspaceStatus x, uint? featureNumber = null )
		{
			// A null featureNumber, or one below 29, falls through to the older, larger field set
			// at the end.
			if ( featureNumber != null && featureNumber >= 29 )
			{
				// The system managed shape has DisplayName but no MinDataSize or MaxDataSize; the
				// other shape has those two sizes and no DisplayName.
				if ( x.Type == eWorkspaceType.WORKSPACE_TYPE_SYSTEM_MANAGED )
				{
					// TotalUsedSize is UsedSize plus GarbageSize before formatting, so 3 GiB used
					// and 1 GiB of garbage are shown as one 4 GiB total. The IWorkspaceStatus2
					// cast for UncompressedSize is not guarded in either newer shape.
					return new
					{
						x.Name,
						MountStatus = x.MountStatus.ToString(),
						x.FileCount,
						TotalUsedSize = StringUtils.FormatByteSize( x.UsedSize + x.GarbageSize ),
						UsedSize = StringUtils.FormatByteSize( x.UsedSize ),
						GarbageSize = StringUtils.FormatByteSize( x.GarbageSize ),
						Type = x.Type.ToString(),
						IsStriped = ( x.Type == eWorkspaceType.WORKSPACE_TYPE_DEDICATED ),
						Flags = WorkspaceStatusFlagsToString( x.Flags ),
						DisplayName = x.DisplayName,
						UncompressedSize = StringUtils.FormatByteSize( ( (IWorkspaceStatus2) x ).UncompressedSize ),
						MountReferences = ToObject( (MountReference[]) x.MountReferences ),
					};
				}
				else
				{
					return new
					{
						x.Name,
						MountStatus = x.MountStatus.ToString(),
						x.FileCount,
						MinDataSize = StringUtils.FormatByteSize( x.MinDataSize ),
						MaxDataSize = StringUtils.FormatByteSize( x.MaxDataSize ),
						TotalUsedSize = StringUtils.FormatByteSize( x.UsedSize + x.GarbageSize ),
						UsedSize = StringUtils.FormatByteSize( x.UsedSize ),
						GarbageSize = StringUtils.FormatByteSize( x.GarbageSize ),
						Type = x.Type.ToString(),
						IsStriped = ( x.Type == eWorkspaceType.WORKSPACE_TYPE_DEDICATED ),
						Flags = WorkspaceStatusFlagsToString( x.Flags ),
						UncompressedSize = StringUtils.FormatByteSize( ( (IWorkspaceStatus2) x ).UncompressedSize ),
						MountReferences = ToObject( (MountReference[]) x.MountReferences ),
					};
				}
			}
			// The older shape never touches IWorkspaceStatus2 and has no IsStriped or
			// UncompressedSize key.
			return new
			{
				Name = x.Name,
				MountStatus = x.MountStatus.ToString(),
				PackageSize = StringUtils.FormatByteSize( x.PackageSize ),
				FileCount = x.FileCount,
				Mode = x.Mode,
				TotalSize = StringUtils.FormatByteSize( x.TotalSize ),
				UsedSize = StringUtils.FormatByteSize( x.UsedSize ),
				MinDataSize = StringUtils.FormatByteSize( x.MinDataSize ),
				MaxDataSize = StringUtils.FormatByteSize( x.MaxDataSize ),
				GarbageSize = StringUtils.FormatByteSize( x.GarbageSize ),
				TotalMetadataSize = StringUtils.FormatByteSize( x.TotalMetadataSize ),
				UsedMetadataSize = StringUtils.FormatByteSize( x.UsedMetadataSize ),
				Type = x.Type.ToString(),
				Flags = WorkspaceStatusFlagsToString( x.Flags ),
				DisplayName = x.DisplayName,
				MountReferences = ToObject( (MountReference[]) x.MountReferences ),
			};
		}

		public static IEnumerable<object> ToObject( IWorkspaceStatusCollection x, uint? featureNumber = null )
		{
			// The same featureNumber is passed to every element, so all workspaces in one report
			// share a shape choice.
			return x.Cast<IWorkspaceStatus>().Select( i => ToObject( i, featureNumber ) );
		}

		public static object ToObject( IM2StorageStatus x )
		{
			// A null status gives null, unlike most non-ASan converters, which do not check for
			// null.
			if ( (object) x == null ) return null;

			// The three byte arrays are decoded as ASCII. TrimEnd with no arguments removes only
			// trailing white space.
			return new
			{
				TotalCapacity = StringUtils.FormatByteSize( x.TotalCapacity ),
				FreeSize = StringUtils.FormatByteSize( x.FreeSize ),
				PciVendorId = x.PciVendorId,
				PciSubVendorId = x.PciSubVendorId,
				SerialNumber = Encoding.ASCII.GetString( (byte[]) x.SerialNumber ).TrimEnd(),
				ModelNumber = Encoding.ASCII.GetString( (byte[]) x.ModelNumber ).TrimEnd(),
				FirmwareVersion = Encoding.ASCII.GetString( (byte[]) x.FirmwareVersion ).TrimEnd(),
			};
		}

		public static object ToObject( IProcessDumpUserStringInfo x )
		{
			// Both values are copied as they are.
			return new
			{
				UserString = x.UserString,
				Index = x.Index,
			};
		}

		public static IEnumerable<object> ToObject( IProcessDumpUserStringInfoCollection x )
		{
			// Lazy; each element is cast to IProcessDumpUserStringInfo when reached.
			return x.Cast<IProcessDumpUserStringInfo>().Select( i => ToObject( i ) );
		}

		internal static object ToObject( INATTraversalInfo natTraversalInfo )
		{
			var status = natTraversalInfo.Flags & eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_MASK;

			// Any status other than succeeded, including one still checking, returns only the
			// error text, and the detail fields are not read.
			if (status != eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_SUCCEEDED)
			{
				return new
				{
					Error = $"Stun failed. No NAT Traversal Information can be provided"
				};
			}

			// The member names here start in lower case, unlike the rest of the report. Every
			// field except the address and Delta is decoded from the same Flags value by a helper
			// below.
			return new 
			{
				status = NatTraversalStatusFlagsToStrings(natTraversalInfo.Flags),
				mappedAddress = ToObject(natTraversalInfo.MappedAddress),
				delta = natTraversalInfo.Delta,
				type = NatTraversalTypeFlagsToStrings(natTraversalInfo.Flags),
				mappingPolicy = NatTraversalMappingPolicyFlagsToStrings(natTraversalInfo.Flags),
				portPreservation = NatTraversalPortPreservationFlagsToString(natTraversalInfo.Flags)
			};
		}

		internal static string NatTraversalStatusFlagsToStrings(eNATTraversalFlags flags)
		{
			// Returns "" when the masked status matches none of the three cases.
			switch (flags & eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_MASK)
			{
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_CHECKING:
					return "Checking";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_SUCCEEDED:
					return "Succeeded";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_FAILED:
					return "Failed";
			}

			return string.Empty;
		}

		internal static string NatTraversalTypeFlagsToStrings(eNATTraversalFlags flags)
		{
			// Returns "" when the masked bits match none of the listed cases.
			switch (flags & eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_NAT_TYPE_MASK)
			{
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_CHECKING:
					return "Type 1";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_NAT_TYPE_2:
					return "Type 2";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_NAT_TYPE_3:
					return "Type 3";
			}

			return string.Empty;
		}

		internal static string NatTraversalMappingPolicyFlagsToStrings(eNATTraversalFlags flags)
		{
			// Returns "" when the masked bits match none of the listed cases.
			switch (flags & eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_MAPPING_POLICY_MASK)
			{
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_STUN_STATUS_CHECKING:
					return "Endpoint Independent";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_MAPPING_POLICY_ADDRESS_DEPENDENT:
					return "Address Dependent";
				case eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_MAPPING_POLICY_PORT_DEPENDENT:
					return "Address and Port Dependent";
			}

			return string.Empty;
		}

		internal static string NatTraversalPortPreservationFlagsToString(eNATTraversalFlags flags)
		{
			var preserved = flags & eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_PORT_PRESERVATION;
			// All bits of the mask must be set for the result to be "True".
			return (preserved == eNATTraversalFlags.NAT_TRAVERSAL_FLAGS_PORT_PRESERVATION)? "True": "False";
		}
	}
}
