/*
 * Declares two vtable-only COM interfaces, meaning they derive from IUnknown with no IDispatch.
 * The first describes one field of a dataset: its name, identifier, built-in and data type, flags,
 * string length limit, array rank and dimensions, and custom properties. The second is an
 * index-based collection of those field metadata objects, whose Collection attribute names
 * UAFieldMetaData as the element type. Each interface restates the object members and Clone, and
 * the MembersFrom attribute ties the field interface to _UAPubSubObjectElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UAFieldMetaData

    /// <summary>
    /// Provide the metadata for a field in a dataset.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("Provide the metadata for a field in a dataset.")]
    [Guid("05A7FEF5-81F6-457D-B04D-883BBF8BC312")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubObjectElement))]
    public interface _UAFieldMetaData
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The argument may be null per CanBeNull, so a null comparand is part of the declared
        /// contract.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Objects that Equals reports as equal must return the same value here, per the standard
        /// object contract.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The CanBeNull and ThrowsNothing annotations tell callers to expect a possible null
        /// result rather than an exception.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        // Properties
        // Don't automatically remap "DisplayString" to "ToString()" because of
        // specifics of Visual Basic porting, see https://github.com/dotnet/docs/issues/37586
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        #endregion

        #region Standard methods and properties on this level

        /// <summary>
        /// Returns object rather than _UAFieldMetaData, so callers must cast the copy; NotNull
        /// promises a result.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion

        #region Parameters

        /// <summary>
        /// The property is annotated NotNull with no CanBeNull on the setter, so it is expected to
        /// hold a dictionary at all times.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary { [System.ComponentModel.Description("Specifies additional properties for the configured PubSub object.")] get; set; }

        /// <summary>
        /// The getter promises non-null while the setter accepts null, so under these annotations
        /// an implementation has to turn a null assignment into a non-null value before it is read
        /// back.
        /// </summary>
        [NotNull]
        string Name { [System.ComponentModel.Description("The name of the PubSub object.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// An object array lets COM variants carry each dimension, and ItemNotNull rules out null
        /// elements; SetArrayDimensions below, with the same description, offers an int array
        /// route.
        /// </summary>
        [ItemNotNull, NotNull]
        object[] ArrayDimensions
        {
            [System.ComponentModel.Description("Specifies the maximum supported length of each dimension.")]
            get;
            // Only the setter is marked VB6Compatible(false); reading keeps no such mark.
            [VB6Compatible(false)]
            set;
        }

        UABuiltInType BuiltInType { [System.ComponentModel.Description("The built-in data type of the field.")] get; set; }

        UADataSetFieldFlags DataSetFieldFlags { [System.ComponentModel.Description("Flags for the field.")] get; set; }

        /// <summary>
        /// Marked VBScriptCompatible(false); DataSetFieldIdString below carries the same identifier
        /// expressed as a string.
        /// </summary>
        [VBScriptCompatible(false)]
        Guid DataSetFieldId { [System.ComponentModel.Description("The unique ID for the field in the dataset.")] get; set; }

        /// <summary>
        /// Same null handling as Name: the getter is non-null and the setter accepts null.
        /// </summary>
        [NotNull]
        string DataSetFieldIdString { [System.ComponentModel.Description("The unique ID for the field in the dataset, expressed as a string.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// NotNull with no CanBeNull on the setter, unlike the string properties around it.
        /// </summary>
        [NotNull]
        UANodeId DataTypeId { [System.ComponentModel.Description("The node Id of the data type of this field.")] get; set; }

        [NotNull]
        string Description { [System.ComponentModel.Description("Description of the field.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Declared as long because the range 0 to UInt32.MaxValue (4294967295) does not fit in
        /// int, whose maximum is 2147483647; the long form is flagged as neither VB6 nor VBScript
        /// compatible.
        /// </summary>
        [ValueLimits(0, UInt32.MaxValue)]
        [BriviNex.BaseLib.Annotations.VB6Compatible(false)]
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long MaximumStringLength
        {
            [System.ComponentModel.Description("Specifies the maximum supported length of a String or ByteString.")]
            get;
            // Annotated to throw ArgumentOutOfRangeException, for example on -1 or on 4294967296,
            // both outside the ValueLimits range.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// A 32-bit form limited to 0 through Int32.MaxValue, without the VB6 and VBScript marks
        /// that the long form carries.
        /// </summary>
        [ValueLimits(0, Int32.MaxValue)]
        int MaximumStringLengthInt32
        {
            [System.ComponentModel.Description("Specifies the maximum supported length of a String or ByteString, as 32-bit signed integer.")]
            get;
            // Annotated to throw ArgumentOutOfRangeException for negative values such as -1; int
            // cannot hold anything above Int32.MaxValue anyway.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// Carries no ValueLimits annotation at this level, unlike the length properties.
        /// </summary>
        int ValueRank { [System.ComponentModel.Description("Indicates whether the data type is an array and how many dimensions the array has.")] get; set; }

        #endregion

        #region Specific methods
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member - no technical support
        // Specific methods
        [System.ComponentModel.Description("Specifies the maximum supported length of each dimension.")]
        [VBScriptCompatible(false)]
        void SetArrayDimensions([NotNull] ref int[] value);

#pragma warning restore 1591
        #endregion
    }
    #endregion

    #region Interface _UAFieldMetaDataCollection

    /// <summary>
    /// A collection of OPC-UA field metadata.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("A collection of OPC-UA field metadata.")]
    [Guid("F87FCA00-9D53-4ABF-9D3F-03BD1CD9F46E")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Collection(typeof(UAFieldMetaData))]
    public interface _UAFieldMetaDataCollection
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Same CanBeNull and ThrowsNothing contract as the field interface's GetType.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        #endregion

        #region Standard properties and methods

        /// <summary>
        /// Positional access with both getter and setter; InvalidValue(null, ArgumentNullException)
        /// marks null as a rejected assignment.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAFieldMetaData this[int index] { [System.ComponentModel.Description("Gets or sets the element at the specified index.")] get; set; }

        /// <summary>
        /// Element count; IndexOf reports zero-based positions within it.
        /// </summary>
        int Count { [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")] get; }

        // Specific-language capability methods

        [NotNull]
        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Items are typed object so COM variants can be passed in; the NotNull annotation rules
        /// out null.
        /// </summary>
        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Takes the same object-typed item as Add, Insert and Remove.
        /// </summary>
        [System.ComponentModel.Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        /// <summary>
        /// Returns a zero-based position for the first match, so duplicates beyond the first are
        /// not reported.
        /// </summary>
        [System.ComponentModel.Description(
            "Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection."
        )]
        int IndexOf([NotNull] object item);

        /// <summary>
        /// Position comes first and the item second; the item must be non-null per its annotation.
        /// </summary>
        [System.ComponentModel.Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// The result is marshaled to COM as VARIANT_BOOL, where true is -1 and false is 0.
        /// </summary>
        [System.ComponentModel.Description("Removes the first occurrence of a specific object from the collection.")]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Remove([NotNull] object item);

        // Specific-language capability methods

        [System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        #endregion

        #region Special methods and properties
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member - no technical support
        // Special methods
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
#pragma warning restore 1591
        #endregion
    }
    #endregion
}
