using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about the state of the power reduction settings.
  /// </summary>
  [TypeIdentifier, Guid("805D2F37-ABA6-421C-9020-E7AC66218AC5")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IPowerState
    {
    /// <summary>
    /// Get the display power state.
    /// </summary>
    [DispId (2)]
     eDisplayPowerState DisplayPowerState { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)]get; }
 
    }
  }
