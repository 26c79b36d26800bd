using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get a collection of name/value pairs.
  /// </summary>
  [TypeIdentifier, Guid("A331A22E-0D2C-4907-9231-A302404A43B7")]
  [DefaultMember ("Item")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INameValuePairCollection: IEnumerable
    {
    /// <summary>
    /// Get an enumerator object that can be used to list each INameValuePair object in the collection.
    /// </summary>
    [MethodImpl (MethodImplOptions.InternalCall), DispId (-4)]
     [return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
     new IEnumerator GetEnumerator ();
 
    }
  }
