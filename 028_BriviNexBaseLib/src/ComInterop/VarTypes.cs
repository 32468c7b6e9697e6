namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Constants of VarType internal values.
    /// </summary>
    /// <remarks>
    /// <para>
    /// These constants are to be used with the VarType COM object's InternalValue property,
    /// which is a COM VARTYPE-based type.
    /// </para>
    /// </remarks>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains pre-defined constants of VarType internal values.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.Runtime.InteropServices.Guid("1EF418B3-D92F-4B99-BE91-4111FA38B5DB")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Var")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
    public enum VarTypes
    {
        /// <summary>
        /// VT_EMPTY. Indicates that a value was not specified.
        /// </summary>
        [System.ComponentModel.Description("VT_EMPTY. Indicates that a value was not specified.")]
        Empty = 0,
        /// <summary>
        /// VT_NULL. Indicates a null value, similar to a null value in SQL.
        /// </summary>
        [System.ComponentModel.Description("VT_NULL. Indicates a null value, similar to a null value in SQL.")]
        Null = 1,
        /// <summary>
        /// VT_I2. Indicates a short integer.
        /// </summary>
        [System.ComponentModel.Description("VT_I2. Indicates a short integer.")]
        I2 = 2,
        /// <summary>
        /// VT_I4. Indicates a long integer.
        /// </summary>
        [System.ComponentModel.Description("VT_I4. Indicates a long integer.")]
        I4 = 3,
        /// <summary>
        /// VT_R4. Indicates a float value.
        /// </summary>
        [System.ComponentModel.Description("VT_R4. Indicates a float value.")]
        R4 = 4,
        /// <summary>
        /// VT_R8. Indicates a double> value.
        /// </summary>
        [System.ComponentModel.Description("VT_R8. Indicates a double> value.")]
        R8 = 5,
        /// <summary>
        /// VT_CY. Indicates a currency value.
        /// </summary>
        [System.ComponentModel.Description("VT_CY. Indicates a currency value.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
        Cy = 6,
        /// <summary>
        /// VT_DATE. Indicates a DATE value.
        /// </summary>
        [System.ComponentModel.Description("VT_DATE. Indicates a DATE value.")]
        Date = 7,
        /// <summary>
        /// VT_BSTR. Indicates a BSTR string.
        /// </summary>
        [System.ComponentModel.Description("VT_BSTR. Indicates a BSTR string.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        BStr = 8,
        /// <summary>
        /// VT_DISPATCH. Indicates an IDispatch pointer.
        /// </summary>
        [System.ComponentModel.Description("VT_DISPATCH. Indicates an IDispatch pointer.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_IDispatch")]
        Dispatch = 9,
        /// <summary>
        /// VT_ERROR. Indicates an SCODE.
        /// </summary>
        [System.ComponentModel.Description("VT_ERROR. Indicates an SCODE.")]
        Error = 10,
        /// <summary>
        /// VT_BOOL. Indicates a Boolean value.
        /// </summary>
        [System.ComponentModel.Description("VT_BOOL. Indicates a Boolean value.")]
        Bool = 11,
        /// <summary>
        /// VT_VARIANT. Indicates a VARIANT far pointer.
        /// </summary>
        [System.ComponentModel.Description("VT_VARIANT. Indicates a VARIANT far pointer.")]
        Variant = 12,
        /// <summary>
        /// VT_UNKNOWN. Indicates an IUnknown pointer.
        /// </summary>
        [System.ComponentModel.Description("VT_UNKNOWN. Indicates an IUnknown pointer.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_IUnknown")]
        Unknown = 13,
        /// <summary>
        /// VT_DECIMAL. Indicates a decimal value.
        /// </summary>
        [System.ComponentModel.Description("VT_DECIMAL. Indicates a decimal value.")]
        Decimal = 14,
        /// <summary>
        /// VT_I1. Indicates a char value.
        /// </summary>
        [System.ComponentModel.Description("VT_I1. Indicates a char value.")]
        I1 = 16,
        /// <summary>
        /// VT_UI1. Indicates a byte.
        /// </summary>
        [System.ComponentModel.Description("VT_UI1. Indicates a byte.")]
        UI1 = 17,
        /// <summary>
        /// VT_UI2. Indicates an unsigned short.
        /// </summary>
        [System.ComponentModel.Description("VT_UI2. Indicates an unsigned short.")]
        UI2 = 18,
        /// <summary>
        /// VT_UI4. Indicates an unsigned long.
        /// </summary>
        [System.ComponentModel.Description("VT_UI4. Indicates an unsigned long.")]
        UI4 = 19,
        /// <summary>
        /// VT_I8. Indicates a 64-bit integer.
        /// </summary>
        [System.ComponentModel.Description("VT_I8. Indicates a 64-bit integer.")]
        I8 = 20,
        /// <summary>
        /// VT_UI8. Indicates an 64-bit unsigned integer.
        /// </summary>
        [System.ComponentModel.Description("VT_UI8. Indicates an 64-bit unsigned integer.")]
        UI8 = 21,
        /// <summary>
        /// VT_INT. Indicates an integer value.
        /// </summary>
        [System.ComponentModel.Description("VT_INT. Indicates an integer value.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        Int = 22,
        /// <summary>
        /// VT_UINT. Indicates an unsigned integer value.
        /// </summary>
        [System.ComponentModel.Description("VT_UINT. Indicates an unsigned integer value.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        UInt = 23,
        /// <summary>
        /// VT_VOID. Indicates a C style void.
        /// </summary>
        [System.ComponentModel.Description("VT_VOID. Indicates a C style void.")]
        Void = 24,
        /// <summary>
        /// VT_HRESULT. Indicates an HRESULT.
        /// </summary>
        [System.ComponentModel.Description("VT_HRESULT. Indicates an HRESULT.")]
        HResult = 25,
        /// <summary>
        /// VT_PTR. Indicates a pointer type.
        /// </summary>
        [System.ComponentModel.Description("VT_PTR. Indicates a pointer type.")]
        Ptr = 26,
        /// <summary>
        /// VT_SAFEARRAY. Indicates a SAFEARRAY. Not valid in a VARIANT.
        /// </summary>
        [System.ComponentModel.Description("VT_SAFEARRAY. Indicates a SAFEARRAY. Not valid in a VARIANT.")]
        SafeArray = 27,
        /// <summary>
        /// VT_CARRAY. Indicates a C style array.
        /// </summary>
        [System.ComponentModel.Description("VT_CARRAY. Indicates a C style array.")]
        CArray = 28,
        /// <summary>
        /// VT_USERDEFINED. Indicates a user defined type.
        /// </summary>
        [System.ComponentModel.Description("VT_USERDEFINED. Indicates a user defined type.")]
        UserDefined = 29,
        /// <summary>
        /// VT_LPSTR. Indicates a null-terminated string.
        /// </summary>
        [System.ComponentModel.Description("VT_LPSTR. Indicates a null-terminated string.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        LPStr = 30,
        /// <summary>
        /// VT_LPWSTR. Indicates a wide string terminated by a null.
        /// </summary>
        [System.ComponentModel.Description("VT_LPWSTR. Indicates a wide string terminated by a null.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
        LPWStr = 31,
        /// <summary>
        /// VT_RECORD. Indicates a user defined type.
        /// </summary>
        [System.ComponentModel.Description("VT_RECORD. Indicates a user defined type.")]
        Record = 36,
        /// <summary>
        /// VT_INT_PTR.
        /// </summary>
        [System.ComponentModel.Description("VT_INT_PTR.")]
        IntPtr = 37,
        /// <summary>
        /// VT_UINT_PTR.
        /// </summary>
        [System.ComponentModel.Description("VT_UINT_PTR.")]
        UIntPtr = 38,

        /// <summary>
        /// VT_FILETIME. Indicates a FILETIME value.
        /// </summary>
        [System.ComponentModel.Description("VT_FILETIME. Indicates a FILETIME value.")]
        FileTime = 64,
        /// <summary>
        /// VT_BLOB. Indicates length prefixed bytes.
        /// </summary>
        [System.ComponentModel.Description("VT_BLOB. Indicates length prefixed bytes.")]
        Blob = 65,
        /// <summary>
        /// VT_STREAM. Indicates that the name of a stream follows.
        /// </summary>
        [System.ComponentModel.Description("VT_STREAM. Indicates that the name of a stream follows.")]
        Stream = 66,
        /// <summary>
        /// VT_STORAGE. Indicates that the name of a storage follows.
        /// </summary>
        [System.ComponentModel.Description("VT_STORAGE. Indicates that the name of a storage follows.")]
        Storage = 67,
        /// <summary>
        /// VT_STREAMED_OBJECT. Indicates that a stream contains an object.
        /// </summary>
        [System.ComponentModel.Description("VT_STREAMED_OBJECT. Indicates that a stream contains an object.")]
        StreamedObject = 68,
        /// <summary>
        /// VT_STORED_OBJECT. Indicates that a storage contains an object.
        /// </summary>
        [System.ComponentModel.Description("VT_STORED_OBJECT. Indicates that a storage contains an object.")]
        StoredObject = 69,
        /// <summary>
        /// VT_BLOB_OBJECT. Indicates that a blob contains an object.
        /// </summary>
        [System.ComponentModel.Description("VT_BLOB_OBJECT. Indicates that a blob contains an object.")]
        BlobObject = 70,
        /// <summary>
        /// VT_CF. Indicates the clipboard format.
        /// </summary>
        [System.ComponentModel.Description("VT_CF. Indicates the clipboard format.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        Cf = 71,
        /// <summary>
        /// VT_CLSID. Indicates a class ID.
        /// </summary>
        [System.ComponentModel.Description("VT_CLSID. Indicates a class ID.")]
        Clsid = 72,
        /// <summary>
        /// VT_VERSIONED_STREAM.
        /// </summary>
        [System.ComponentModel.Description("VT_VERSIONED_STREAM.")]
        VersionedStream = 73,
        /// <summary>
        /// VT_BSTR_BLOB.
        /// </summary>
        [System.ComponentModel.Description("VT_BSTR_BLOB.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        BStrBlob = 4095,

        /// <summary>
        /// VT_VECTOR. Indicates a simple, counted array.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This value implies one-dimensional array, or Array of Arrays, depending
        /// on other flags. There should be no need to use this constant.
        /// </para>
        /// </remarks>
        [System.ComponentModel.Description("VT_VECTOR. Indicates a simple, counted array.")]
        [System.Obsolete("There should be no need to use this constant.")]
        Vector = 4096,

        /// <summary>
        /// VT_ARRAY. Indicates a SAFEARRAY pointer.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This constant should not be used to describe an array type.
        /// Instead, ArrayOfXXXX constants should be used to denote array types,
        /// where the XXXX indicates the type of the elements in the array.
        /// </para>
        /// </remarks>
        [System.ComponentModel.Description("VT_ARRAY. Indicates a SAFEARRAY pointer.")]
        [System.Obsolete("If possible, use ArrayOfXXXX constants to denote the array types.")]
        Array = 8192,

        /// <summary>
        /// VT_BYREF. Indicates that a value is a reference.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Use of this constant should be avoided with managed code.
        /// </para>
        /// </remarks>
        [System.ComponentModel.Description("VT_BYREF. Indicates that a value is a reference.")]
        [System.Obsolete("There should be no need to use this constant.")]
        ByRef = 16384,
        /// <summary>
        /// VT_RESERVED.
        /// </summary>
        [System.ComponentModel.Description("VT_RESERVED.")]
        [System.Obsolete("There should be no need to use this constant.")]
        Reserved = 32768,
        /// <summary>
        /// VT_ILLEGAL.
        /// </summary>
        [System.ComponentModel.Description("VT_ILLEGAL.")]
        [System.Obsolete("There should be no need to use this constant.")]
        Illegal = 65535,
        /// <summary>
        /// VT_ILLEGALMASKED.
        /// </summary>
        [System.ComponentModel.Description("VT_ILLEGALMASKED.")]
        [System.Obsolete("There should be no need to use this constant.")]
        IllegalMasked = 4095,
        /// <summary>
        /// VT_TYPEMASK.
        /// </summary>
        [System.ComponentModel.Description("VT_TYPEMASK.")]
        [System.Obsolete("There should be no need to use this constant.")]
        TypeMask = 4095,

        /// <summary><para>
        /// VT_ARRAY | VT_I2. Indicates an array of short integers.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_I2. Indicates an array of short integers.")]
        ArrayOfI2 = 8194,
        /// <summary><para>
        /// VT_ARRAY | VT_I4. Indicates an array of long integers.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_I4. Indicates an array of long integers.")]
        ArrayOfI4 = 8195,
        /// <summary><para>
        /// VT_ARRAY | VT_R4. Indicates an array of float values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_R4. Indicates an array of float values.")]
        ArrayOfR4 = 8196,
        /// <summary><para>
        /// VT_ARRAY | VT_R8. Indicates an array of double values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_R8. Indicates an array of double values.")]
        ArrayOfR8 = 8197,
        /// <summary><para>
        /// VT_ARRAY | VT_CY. Indicates an array of currency values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_CY. Indicates an array of currency values.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
        ArrayOfCy = 8198,
        /// <summary><para>
        /// VT_ARRAY | VT_DATE. Indicates an array of DATE values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_DATE. Indicates an array of DATE values.")]
        ArrayOfDate = 8199,
        /// <summary><para>
        /// VT_ARRAY | VT_BSTR. Indicates an array of BSTR strings.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_BSTR. Indicates an array of BSTR strings.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        ArrayOfBStr = 8200,
        /// <summary><para>
        /// VT_ARRAY | VT_DISPATCH. Indicates an array of IDispatch pointers.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_DISPATCH. Indicates an array of IDispatch pointers.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_IDispatch")]
        ArrayOfDispatch = 8201,
        /// <summary><para>
        /// VT_ARRAY | VT_ERROR. Indicates an array of SCODE-s.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_ERROR. Indicates an array of SCODE-s.")]
        ArrayOfError = 8202,
        /// <summary><para>
        /// VT_ARRAY | VT_BOOL. Indicates an array of Boolean values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_BOOL. Indicates an array of Boolean values.")]
        ArrayOfBool = 8203,
        /// <summary><para>
        /// VT_ARRAY | VT_VARIANT. Indicates an array of VARIANT far pointers.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_VARIANT. Indicates an array of VARIANT far pointers.")]
        ArrayOfVariant = 8204,
        /// <summary><para>
        /// VT_ARRAY | VT_UNKNOWN. Indicates an array of IUnknown pointers.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_UNKNOWN. Indicates an array of IUnknown pointers.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_IUnknown")]
        ArrayOfUnknown = 8205,
        /// <summary><para>
        /// VT_ARRAY | VT_DECIMAL. Indicates an array of decimal values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_DECIMAL. Indicates an array of decimal values.")]
        ArrayOfDecimal = 8206,
        /// <summary><para>
        /// VT_ARRAY | VT_RECORD. Indicates an array of user defined types.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_RECORD. Indicates an array of user defined types.")]
        ArrayOfRecord = 8228,

        /// <summary><para>
        /// VT_ARRAY | VT_I1. Indicates an array of char values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_I1. Indicates an array of char values.")]
        ArrayOfI1 = 8208,
        /// <summary><para>
        /// VT_ARRAY | VT_UI1. Indicates an array of byte-s.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_UI1. Indicates an array of byte-s.")]
        ArrayOfUI1 = 8209,
        /// <summary><para>
        /// VT_ARRAY | VT_UI2. Indicates an array of unsigned short-s.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_UI2. Indicates an array of unsigned short-s.")]
        ArrayOfUI2 = 8210,
        /// <summary><para>
        /// VT_ARRAY | VT_UI4. Indicates an array of unsigned long-s.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_UI4. Indicates an array of unsigned long-s.")]
        ArrayOfUI4 = 8211,
        /// <summary><para>
        /// VT_ARRAY | VT_INT. Indicates an array of integer values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_INT. Indicates an array of integer values.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        ArrayOfInt = 8214,
        /// <summary><para>
        /// VT_ARRAY | VT_UINT. Indicates an array of unsigned integer values.
        /// </para></summary>
        [System.ComponentModel.Description("VT_ARRAY | VT_UINT. Indicates an array of unsigned integer values.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        ArrayOfUInt = 8215,
    }
}
