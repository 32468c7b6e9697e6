using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

/// <summary>
/// Provides access to a specific data type system in OPC UA.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides access to a specific data type system in OPC UA.")]
[Guid("627AD4C1-0408-401C-AE42-065CFA5A908F")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UADataTypeSystem
{
    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Gets the <b>Type</b> of the current instance (inherited from <see cref="object"/>).</summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>The display string for the current object.</summary>
    [DispId(0)]
    [CanBeNull]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString
    {
        // DispId 0 makes this the default member for late-bound clients; its value comes from
        // ToString, which this interface also declares as never returning null.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>The encoding name of this data type system.</summary>
    [NotNull]
    UAQualifiedName EncodingName
    {
        // The attribute is on the getter because that is the member COM exports; EncodingName is
        // marked NotNull, so every data type system must supply one.
        [Description("The encoding name of this data type system.")]
        get;
    }

    /// <summary>Type of extension object that this data type system uses.</summary>
    UAExtensionObjectType ExtensionObjectType
    {
        // ExtensionObjectType has no nullability attribute, unlike the other members; the
        // Description sits on the getter, which is what type-library consumers see.
        [Description("Type of extension object that this data type system uses.")]
        get;
    }

    /// <summary>Adds a data type dictionary to the data type system.</summary>
    [Description("Adds a data type dictionary to the data type system.")]
    void AddDataTypeDictionary(
        [NotNull] object modelNodeDescriptor,
        [CanBeNull] object dictionaryByteArray);

    /// <summary>In DataTypeDefinition model, decodes an object body according to given data type info.</summary>
    [Description("In DataTypeDefinition model, decodes an object body according to given data type info.")]
    [NotNull]
    ValueResult DecodeInDataTypeDefinitionModel(
        [NotNull] object dataTypeInfo,
        [NotNull] object objectBody,
        [NotNull] object endpointDescriptor,
        [NotNull] object serverTables,
        bool fixedLayout);

    /// <summary>
    /// In DataTypeDictionary model, decodes an extension object body according to given data type descriptor.
    /// </summary>
    [Description("In DataTypeDictionary model, decodes an extension object body according to given data type descriptor.")]
    [NotNull]
    ValueResult DecodeInDataTypeDictionaryModel(
        [NotNull] object dataTypeDescriptor,
        [NotNull] object extensionObjectBody);

    /// <summary>In DataTypeDefinition model, encodes generic data according to given data type info.</summary>
    [Description("In DataTypeDefinition model, encodes generic data according to given data type info.")]
    [NotNull]
    ValueResult EncodeInDataTypeDefinitionModel(
        [NotNull] object dataTypeInfo,
        [NotNull] object genericData,
        [NotNull] object endpointDescriptor,
        [NotNull] object serverTables,
        bool fixedLayout);

    /// <summary>
    /// In DataTypeDictionary model, encodes generic data according to given data type descriptor.
    /// </summary>
    [Description("In DataTypeDictionary model, encodes generic data according to given data type descriptor.")]
    [NotNull]
    ValueResult EncodeInDataTypeDictionaryModel(
        [NotNull] object dataTypeDescriptor,
        [NotNull] object genericData);

    /// <summary>Gets the data type for the specified data type info.</summary>
    [Description("Gets the data type for the specified data type info.")]
    [NotNull]
    ValueResult GetDataType(
        [NotNull] object dataTypeInfo);

    /// <summary>In DataTypeDictionary model, gets the data type for the specified data type descriptor.</summary>
    [Description("In DataTypeDictionary model, gets the data type for the specified data type descriptor.")]
    [NotNull]
    ValueResult GetDataTypeInDataTypeDictionaryModel(
        [NotNull] object dataTypeDescriptor);

    /// <summary>Determines whether a given data type dictionary exists in the data type system.</summary>
    [Description("Determines whether a given data type dictionary exists in the data type system.")]
    bool HasDataTypeDictionary(
        [NotNull] object modelNodeDescriptor);

    /// <summary>Removes a data type dictionary from the data type system.</summary>
    [Description("Removes a data type dictionary from the data type system.")]
    void RemoveDataTypeDictionary(
        [NotNull] object modelNodeDescriptor);
}
