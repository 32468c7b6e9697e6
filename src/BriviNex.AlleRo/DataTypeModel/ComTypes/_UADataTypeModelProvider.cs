using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

/// <summary>
/// Provides methods to manage data types in OPC UA.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides methods to manage data types in OPC UA.")]
[Guid("0149DEAE-D4FA-4281-89B5-C0017A9BCA52")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UADataTypeModelProvider
{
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
        // Put the Description on this getter, because COM publishes the accessor; DispId 0 makes
        // DisplayString the default member that script clients read when they print the object,
        // and its text is produced by the implementation's ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>Gets a data type ID from given data type encoding ID.</summary>
    [Description("Gets a data type ID from given data type encoding ID.")]
    [NotNull]
    ValueResult GetDataTypeIdFromDataTypeEncodingId(
        [NotNull] object dataTypeEncodingId);

    /// <summary>Gets data type IDs from given data type encoding IDs.</summary>
    [Description("Gets data type IDs from given data type encoding IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeIdsFromDataTypeEncodingIds(
        [NotNull] object dataTypeEncodingIdList);

    /// <summary>Gets a data type ID from given model node descriptor.</summary>
    [Description("Gets a data type ID from given model node descriptor.")]
    [NotNull]
    ValueResult GetDataTypeIdFromModelNodeDescriptor(
        [NotNull] object modelNodeDescriptor);

    /// <summary>Gets data type IDs from given model node descriptors.</summary>
    [Description("Gets data type IDs from given model node descriptors.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeIdsFromModelNodeDescriptors(
        [NotNull] object modelNodeDescriptorList);

    /// <summary>Get an encoding node element collection from given data type ID.</summary>
    [Description("Get an encoding node element collection from given data type ID.")]
    [NotNull]
    ValueResult GetEncodingNodeElementCollectionFromDataTypeId(
        [NotNull] object dataTypeId);

    /// <summary>Get encoding node element collections from given data type IDs.</summary>
    [Description("Get encoding node element collections from given data type IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetEncodingNodeElementCollectionsFromDataTypeIds(
        [NotNull] object dataTypeIdList);

    /// <summary>Resolves an encoding ID from a given data type ID and an encoding name.</summary>
    [Description("Resolves an encoding ID from a given data type ID and an encoding name.")]
    [NotNull]
    ValueResult ResolveEncodingIdFromDataTypeId(
        [NotNull] object dataTypeId,
        [NotNull] object encodingName);

    /// <summary>Resolves encoding IDs from given data type IDs and an encoding name.</summary>
    [Description("Resolves encoding IDs from given data type IDs and an encoding name.")]
    [NotNull]
    [ItemNotNull]
    object[] ResolveEncodingIdsFromDataTypeIds(
        [NotNull] object dataTypeIdList,
        [NotNull] object encodingName);

    /// <summary>Resolves an encoding ID from given model node descriptor and an encoding name.</summary>
    [Description("Resolves an encoding ID from given model node descriptor and an encoding name.")]
    [NotNull]
    ValueResult ResolveEncodingIdFromModelNodeDescriptor(
        [NotNull] object modelNodeDescriptor,
        [NotNull] object encodingName);

    /// <summary>Resolves encoding IDs from given model node descriptors and an encoding name.</summary>
    [Description("Resolves encoding IDs from given model node descriptors and an encoding name.")]
    [NotNull]
    [ItemNotNull]
    object[] ResolveEncodingIdsFromModelNodeDescriptors(
        [NotNull] object modelNodeDescriptorList,
        [NotNull] object encodingName);
}
