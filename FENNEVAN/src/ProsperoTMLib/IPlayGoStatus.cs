using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about the PlayGo status of an executable.
  /// </summary>
  [TypeIdentifier, Guid("EAA53890-6636-45A8-A1AD-E6C89F426444")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IPlayGoStatus
    {
    /// <summary>
    /// Get the mask of supported languages.
    /// </summary>
    [DispId (1)]
     UInt64 LanguageMask { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get the mask of supported scenarios.
    /// </summary>
    [DispId (2)]
     UInt64 ScenarioMask { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)]get; }
 
    /// <summary>
    /// Get an array of values indicating PlayGo status for each language.
    /// </summary>
    [DispId (3)]
     Array Status { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)]get; }
 
    /// <summary>
    /// Get an array of values indicating ToDo status for each language and scenario.
    /// </summary>
    [DispId (4)]
     Array ToDoList { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)]get; }
 
    }
  }
