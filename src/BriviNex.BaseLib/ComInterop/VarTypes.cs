using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.ComInterop
{
// COM specification: Section 2.2.2.3.1, VARENUM Constants

/// <summary>
/// Contains pre-defined constants of VarType internal values.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)] // For the purpose of C++ "#using", needs to be visible within an assembly that uses it.
[Description("Contains pre-defined constants of VarType internal values.")]
[Guid("1EF418B3-D92F-4B99-BE91-4111FA38B5DB")]
[Designable]
[DisplayName2("VARTYPE-s")]
public enum VarTypes
{
    /// <summary>
    /// VT_EMPTY. Indicates that a VARIANT has not been specified a value yet. The VariantUtilities class
    /// utility class will refuse to pass VARIANTs of this type as a method <see langword="out"/> parameter.
    /// </summary>
    [Description("VT_EMPTY. Indicates that a value was not specified.")]
    Empty = 0,

    /// <summary>
    /// No type specified (the same as <see cref="Empty"/>).
    /// </summary>
    None = Empty,

    /// <summary>
    /// VT_NULL. Similar to .NET's null value.
    /// </summary>
    [Description("VT_NULL. Indicates a null value, similar to a null value in SQL.")]
    Null = 1,

    /// <summary>
    /// VT_I2. 2-byte signed integer.
    /// </summary>
    [Description("VT_I2. Indicates a short integer.")]
    I2 = 2,

    /// <summary>
    /// VT_I4. 4-byte signed integer.
    /// </summary>
    [Description("VT_I4. Indicates a long integer.")]
    I4 = 3,

    /// <summary>
    /// VT_R4. 4-byte floating-point number.
    /// </summary>
    [Description("VT_R4. Indicates a float value.")]
    R4 = 4,

    /// <summary>
    /// VT_R8. 8-byte floating-point number.
    /// </summary>
    [Description("VT_R8. Indicates a double> value.")]
    R8 = 5,

    /// <summary>
    /// VT_CY.  A currency value, a 64 bit integer. The decimal point is assumed to be positioned four decimal
    /// places from the right.
    /// </summary>
    [Description("VT_CY. Indicates a currency value.")]
    Cy = 6,

    /// <summary>
    /// VT_DATE. Date, stored as a floating point number. Midnight of 30 Dec 1899 is 0.0
    /// </summary>
    [Description("VT_DATE. Indicates a DATE value.")]
    Date = 7,

    /// <summary>
    /// VT_BSTR. String owned by the VARIANT.
    /// </summary>
    [Description("VT_BSTR. Indicates a BSTR string.")]
    BStr = 8,

    /// <summary>
    /// VT_DISPATCH. COM object based on IDispatch.
    /// </summary>
    [Description("VT_DISPATCH. Indicates an IDispatch pointer.")]
    Dispatch = 9,

    /// <summary>
    /// VT_ERROR. SCODE.
    /// </summary>
    [Description("VT_ERROR. Indicates an SCODE.")]
    Error = 10,

    /// <summary>
    /// VT_BOOL. Boolean value (True/False) stored as a 2-byte integer.
    /// </summary>
    [Description("VT_BOOL. Indicates a Boolean value.")]
    Bool = 11,

    /// <summary>
    /// VT_VARIANT. Used only with other constants to indicate that VARIANT is passed by reference.
    /// There should be no need to use this constant. It has some meaning <c>VarTypeInfo</c> of .NET library.
    /// </summary>
    [Description("VT_VARIANT. Indicates a VARIANT far pointer.")]
    Variant = 12,

    /// <summary>
    /// VT_UNKNOWN. COM object based on IUnknown.
    /// </summary>
    [Description("VT_UNKNOWN. Indicates an IUnknown pointer.")]
    Unknown = 13,

    /// <summary>
    /// VT_DECIMAL. Currently data-less, individual VARIANTs with the type decimal have the decimal embedded
    /// within it., VarEnum.VT_ARRAY - Mask, VarEnum.VT_BYREF - Mask.
    /// Describes decimal values.
    /// </summary>
    [Description("VT_DECIMAL. Indicates a decimal value.")]
    Decimal = 14,

    /// <summary>
    /// VT_I1. Embedded as a byte value.
    /// Describes char values.
    /// </summary>
    [Description("VT_I1. Indicates a char value.")]
    I1 = 16,

    /// <summary>
    /// VT_UI1. Embedded as a byte value.
    /// Describes a byte in the range of 0 - 255.
    /// </summary>
    [Description("VT_UI1. Indicates a byte.")]
    UI1 = 17,

    /// <summary>
    /// VT_UI2. Embedded as an UINT16.
    /// Describes an unsigned short in the range of 0 - 65,535.
    /// </summary>
    [Description("VT_UI2. Indicates an unsigned short.")]
    UI2 = 18,

    /// <summary>
    /// VT_UI4. Embedded as an UINT32.
    /// Describes an unsigned DWORD in the range of 0 - 4,294,967,295.
    /// </summary>
    [Description("VT_UI4. Indicates an unsigned long.")]
    UI4 = 19,

    /// <summary>
    /// VT_I8. Embedded within the variant data part of a VARIANT. 8 bytes long.
    /// Describes an 64-bit signed integer.
    /// </summary>
    [Description("VT_I8. Indicates a 64-bit integer.")]
    I8 = 20,

    /// <summary>
    /// VT_UI8. Embedded within the variant data part of a VARIANT.
    /// Describes an 64-bit unsigned integer.
    /// </summary>
    [Description("VT_UI8. Indicates an 64-bit unsigned integer.")]
    UI8 = 21,

    /// <summary>
    /// VT_INT. Embedded as an Int32.
    /// Describes integers.
    /// </summary>
    [Description("VT_INT. Indicates an integer value.")]
    Int = 22,

    /// <summary>
    /// VT_UINT. Embedded as a UInt32.
    /// Describes unsigned integers.
    /// </summary>
    [Description("VT_UINT. Indicates an unsigned integer value.")]
    UInt = 23,

    /// <summary>
    /// VT_VOID. C-Style void.
    /// </summary>
    [Description("VT_VOID. Indicates a C style void.")]
    Void = 24,

    /// <summary>
    /// VT_HRESULT. Standard return type.
    /// </summary>
    [Description("VT_HRESULT. Indicates an HRESULT.")]
    HResult = 25,

    /// <summary>
    /// VT_PTR.
    /// </summary>
    [Description("VT_PTR. Indicates a pointer type.")]
    Ptr = 26,

    /// <summary>
    /// VT_SAFEARRAY. Describes a SAFEARRAY.  This is not valid in VARIANT because it is a valid transmission type only.
    /// </summary>
    [Description("VT_SAFEARRAY. Indicates a SAFEARRAY. Not valid in a VARIANT.")]
    SafeArray = 27,

    /// <summary>
    /// VT_CARRAY. C-Style array.
    /// </summary>
    [Description("VT_CARRAY. Indicates a C style array.")]
    CArray = 28,

    /// <summary>
    /// VT_USERDEFINED. User-defined type.
    /// </summary>
    [Description("VT_USERDEFINED. Indicates a user defined type.")]
    UserDefined = 29,

    /// <summary>
    /// VT_LPSTR. Pointer to a null-terminated string.
    /// </summary>
    [Description("VT_LPSTR. Indicates a null-terminated string.")]
    LPStr = 30,

    /// <summary>
    /// VT_LPWSTR. OleChar string, a wide string terminated by a null.
    /// </summary>
    [Description("VT_LPWSTR. Indicates a wide string terminated by a null.")]
    LPWStr = 31,

    /// <summary>
    /// VT_RECORD. User-defined type.
    /// </summary>
    [Description("VT_RECORD. Indicates a user defined type.")]
    Record = 36,

    /// <summary>
    /// VT_INT_PTR.
    /// </summary>
    [Description("VT_INT_PTR.")]
    IntPtr = 37,

    /// <summary>
    /// VT_UINT_PTR.
    /// </summary>
    [Description("VT_UINT_PTR.")]
    UIntPtr = 38,

    /// <summary>
    /// VT_FILETIME. MSDN says "Not supported".
    /// </summary>
    [Description("VT_FILETIME. Indicates a FILETIME value.")]
    FileTime = 64,

    /// <summary>
    /// VT_BLOB. Length prefixed bytes.
    /// </summary>
    [Description("VT_BLOB. Indicates length prefixed bytes.")]
    Blob = 65,

    /// <summary>
    /// VT_STREAM. Name of the stream follows.
    /// </summary>
    [Description("VT_STREAM. Indicates that the name of a stream follows.")]
    Stream = 66,

    /// <summary>
    /// VT_STORAGE. Name of the storage follows.
    /// </summary>
    [Description("VT_STORAGE. Indicates that the name of a storage follows.")]
    Storage = 67,

    /// <summary>
    /// VT_STREAMED_OBJECT. Stream contains an object.
    /// </summary>
    [Description("VT_STREAMED_OBJECT. Indicates that a stream contains an object.")]
    StreamedObject = 68,

    /// <summary>
    /// VT_STORED_OBJECT. Storage contains an object.
    /// </summary>
    [Description("VT_STORED_OBJECT. Indicates that a storage contains an object.")]
    StoredObject = 69,

    /// <summary>
    /// VT_BLOB_OBJECT. Blob contains an object.
    /// </summary>
    [Description("VT_BLOB_OBJECT. Indicates that a blob contains an object.")]
    BlobObject = 70,

    /// <summary>
    /// VT_CF. Clipboard format.
    /// </summary>
    [Description("VT_CF. Indicates the clipboard format.")]
    Cf = 71,

    /// <summary>
    /// VT_CLSID, class ID.
    /// </summary>
    [Description("VT_CLSID. Indicates a class ID.")]
    Clsid = 72,

    /// <summary>
    /// VT_VERSIONED_STREAM, versioned stream.
    /// </summary>
    [Description("VT_VERSIONED_STREAM.")]
    VersionedStream = 73,

    /// <summary>
    /// VT_BSTR_BLOB.
    /// </summary>
    [Description("VT_BSTR_BLOB.")]
    BStrBlob = 0xfff,

    /// <summary>
    /// VT_VECTOR | VT_UI1, counted array of bytes.
    /// </summary>
    [Description("VT_VECTOR. Indicates a simple, counted array.")]
    [Obsolete("There should be no need to use this constant.")]
    Vector = 0x1000,

    /// <summary>
    /// VT_ARRAY, array of safearrays.
    /// </summary>
    [Description("VT_ARRAY. Indicates a SAFEARRAY pointer.")]
    // MSDN (2010): should use safearray as alternative.
    [Obsolete("If possible, use ArrayOfXXXX constants to denote the array types.")]
    Array = 0x2000,

    /// <summary>
    /// VT_BYREF. Reference to a value (usually used in a VARIANT)
    /// </summary>
    [Description("VT_BYREF. Indicates that a value is a reference.")]
    [Obsolete("There should be no need to use this constant.")]
    ByRef = 0x4000,

    /// <summary>
    /// VT_RESERVED.
    /// </summary>
    [Description("VT_RESERVED.")]
    [Obsolete("There should be no need to use this constant.")]
    Reserved = 0x8000,

    /// <summary>
    /// VT_ILLEGAL.
    /// </summary>
    [Description("VT_ILLEGAL.")]
    [Obsolete("There should be no need to use this constant.")]
    Illegal = 0xffff,

    /// <summary>
    /// VT_ILLEGALMASKED.
    /// </summary>
    [Description("VT_ILLEGALMASKED.")]
    [Obsolete("There should be no need to use this constant.")]
    IllegalMasked = 0xFFF,

    /// <summary>
    /// The VT_TYPEMASK.
    /// </summary>
    [Description("VT_TYPEMASK.")]
    [Obsolete("There should be no need to use this constant.")]
    TypeMask = 0xFFF,


    // --- Constructed types (that would be in enum of this name, if allowed) ---

    #region Constructed types

    // Some of this taken from .NET OleVariant source.

    /// <summary>
    /// VT_ARRAY | VT_I2.
    /// </summary>
    [Description("VT_ARRAY | VT_I2. Indicates an array of short integers.")]
    ArrayOfI2 = Array | I2,

    /// <summary>
    /// VT_ARRAY | VT_I4.
    /// </summary>
    [Description("VT_ARRAY | VT_I4. Indicates an array of long integers.")]
    ArrayOfI4 = Array | I4,

    /// <summary>
    /// VT_ARRAY | VT_R4.
    /// </summary>
    [Description("VT_ARRAY | VT_R4. Indicates an array of float values.")]
    ArrayOfR4 = Array | R4,

    /// <summary>
    /// VT_ARRAY | VT_R8.
    /// </summary>
    [Description("VT_ARRAY | VT_R8. Indicates an array of double values.")]
    ArrayOfR8 = Array | R8,

    /// <summary>
    /// VT_ARRAY | VT_CY.
    /// </summary>
    [Description("VT_ARRAY | VT_CY. Indicates an array of currency values.")]
    ArrayOfCy = Array | Cy,

    /// <summary>
    /// VT_ARRAY | VT_DATE.
    /// </summary>
    [Description("VT_ARRAY | VT_DATE. Indicates an array of DATE values.")]
    ArrayOfDate = Array | Date,

    /// <summary>
    /// VT_ARRAY | VT_BSTR.
    /// </summary>
    [Description("VT_ARRAY | VT_BSTR. Indicates an array of BSTR strings.")]
    ArrayOfBStr = Array | BStr,

    /// <summary>
    /// VT_ARRAY | VT_DISPATCH.
    /// </summary>
    [Description("VT_ARRAY | VT_DISPATCH. Indicates an array of IDispatch pointers.")]
    ArrayOfDispatch = Array | Dispatch,

    /// <summary>
    /// VT_ARRAY | VT_ERROR.
    /// </summary>
    [Description("VT_ARRAY | VT_ERROR. Indicates an array of SCODE-s.")]
    ArrayOfError = Array | Error,

    /// <summary>
    /// VT_ARRAY | VT_BOOL.
    /// </summary>
    [Description("VT_ARRAY | VT_BOOL. Indicates an array of Boolean values.")]
    ArrayOfBool = Array | Bool,

    /// <summary>
    /// VT_ARRAY | VT_VARIANT.
    /// </summary>
    [Description("VT_ARRAY | VT_VARIANT. Indicates an array of VARIANT far pointers.")]
    ArrayOfVariant = Array | Variant,

    /// <summary>
    /// VT_ARRAY | VT_UNKNOWN.
    /// </summary>
    [Description("VT_ARRAY | VT_UNKNOWN. Indicates an array of IUnknown pointers.")]
    ArrayOfUnknown = Array | Unknown,

    /// <summary>
    /// VT_ARRAY | VT_DECIMAL.
    /// </summary>
    [Description("VT_ARRAY | VT_DECIMAL. Indicates an array of decimal values.")]
    ArrayOfDecimal = Array | Decimal,

    /// <summary>
    /// VT_ARRAY | VT_RECORD.
    /// </summary>
    [Description("VT_ARRAY | VT_RECORD. Indicates an array of user defined types.")]
    ArrayOfRecord = Array | Record,

    /// <summary>
    /// VT_ARRAY | VT_I1.
    /// </summary>
    [Description("VT_ARRAY | VT_I1. Indicates an array of char values.")]
    ArrayOfI1 = Array | I1,

    /// <summary>
    /// VT_ARRAY | VT_UI1.
    /// </summary>
    [Description("VT_ARRAY | VT_UI1. Indicates an array of byte-s.")]
    ArrayOfUI1 = Array | UI1,

    /// <summary>
    /// VT_ARRAY | VT_UI2.
    /// </summary>
    [Description("VT_ARRAY | VT_UI2. Indicates an array of unsigned short-s.")]
    ArrayOfUI2 = Array | UI2,

    /// <summary>
    /// VT_ARRAY | VT_UI4.
    /// </summary>
    [Description("VT_ARRAY | VT_UI4. Indicates an array of unsigned long-s.")]
    ArrayOfUI4 = Array | UI4,

    /// <summary>
    /// VT_ARRAY | VT_INT.
    /// </summary>
    [Description("VT_ARRAY | VT_INT. Indicates an array of integer values.")]
    ArrayOfInt = Array | Int,

    /// <summary>
    /// VT_ARRAY | VT_UINT.
    /// </summary>
    [Description("VT_ARRAY | VT_UINT. Indicates an array of unsigned integer values.")]
    ArrayOfUInt = Array | UInt,
    #endregion
}

}
