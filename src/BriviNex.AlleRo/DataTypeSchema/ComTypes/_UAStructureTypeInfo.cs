using System;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
    /// <summary>
    /// A COM-visible interface corresponding to class <see cref="UAStructureTypeInfo"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Provides metadata for a custom OPC UA structure data type.")]
    [Guid("384E7A1E-49D8-4A95-8673-5C0FD4EAD22B")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADataTypeInfo))]
    public interface _UAStructureTypeInfo
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to the current
        /// <see cref="Object" />; otherwise, <c>false</c>.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />, suitable
        /// for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>Gets the <see cref="Type" /> of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// The display string for the current <see cref="Object" />.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default COM member, implemented through ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// A model node descriptor of the data type ID of this data type.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [NotNull]
        UAModelNodeDescriptor DataTypeId
        {
            [Description("A model node descriptor of the data type ID of this data type.")]
            get;
            // Declared NotNull but unchecked by the implementation; null is expected to be
            // rejected by the RPC layer.
            set;
        }
        /// <summary>
        /// The name of the data type.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [NotNull]
        UAQualifiedName Name
        {
            [Description("The name of the data type.")]
            get;
            // Declared NotNull but unchecked here; a null name is left to the RPC layer to reject.
            set;
        }
        /// <summary>
        /// The current OPC UA data type info expressed as enum type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as enum type info.")]
        [CanBeNull]
        UAEnumTypeInfo AsEnumTypeInfo();

        /// <summary>
        /// The current OPC UA data type info expressed as simple type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as simple type info.")]
        [CanBeNull]
        UASimpleTypeInfo AsSimpleTypeInfo();

        /// <summary>
        /// The current OPC UA data type info expressed as structure type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as structure type info.")]
        [CanBeNull]
        UAStructureTypeInfo AsStructureTypeInfo();

        /// <summary>
        /// The model node descriptor of the direct supertype of this structure type.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [NotNull]
        UAModelNodeDescriptor BaseDataTypeId
        {
            [Description("The model node descriptor of the direct supertype of this structure type.")]
            get;
            // Declared NotNull; a null supertype descriptor is not rejected by this interface.
            set;
        }
        /// <summary>
        /// The data type info of the direct supertype of this structure type.
        /// </summary>
        [CanBeNull]
        UADataTypeInfo BaseDataTypeInfo
        {
            [Description("The data type info of the direct supertype of this structure type.")]
            get;
            // Unlike BaseDataTypeId this may be null, so the descriptor can be known while the
            // supertype info is not.
            set;
        }
        /// <summary>
        /// A collection of field infos that make up the data type.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property implementation, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [ItemNotNull]
        [NotNull]
        ICollection FieldInfos
        {
            // The collection has no setter; fields are added only through Add, and items are never
            // null.
            [Description("A collection of field infos that make up the data type.")]
            get;
        }
        /// <summary>
        /// The type of structure defined by the data type.
        /// </summary>
        UAStructureType StructureType
        {
            [Description("The type of structure defined by the data type.")]
            get;
            set;
        }
        /// <summary>
        /// Adds a structure field info to the end of the <see cref="FieldInfos"/>.
        /// </summary>
        [Description("Adds a structure field info to the end of the FieldInfos.")]
        void Add([NotNull] object structureFieldInfo);
    }
}
