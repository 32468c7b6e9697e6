using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

/// <summary>
/// Provides methods to manage data type dictionaries in OPC UA.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides methods to manage data type dictionaries in OPC UA.")]
[Guid("1FF6F3C4-1987-45D4-94AC-96DA40E4F99E")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UADataTypeDictionaryProvider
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
        // This getter carries the Description rather than the property, because COM exposes the
        // property as its get accessor; DispId 0 makes it the default member for late-bound
        // callers, and its value comes from ToString on the implementing object.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>In DataTypeDictionary model, gets a data type description from given data type description ID.</summary>
    [Description("In DataTypeDictionary model, gets a data type description from given data type description ID.")]
    [NotNull]
    ValueResult GetDataTypeDescriptionFromDataTypeDescriptionId(
        [NotNull] object dataTypeDescriptionId);

    /// <summary>In DataTypeDictionary model, gets data type descriptions from given data type description IDs.</summary>
    [Description("In DataTypeDictionary model, gets data type descriptions from given data type description IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeDescriptionsFromDataTypeDescriptionIds(
        [NotNull] object dataTypeDescriptionIdList);

    /// <summary>In DataTypeDictionary model, gets a data type description ID from given data type encoding ID.</summary>
    [Description("In DataTypeDictionary model, gets a data type description ID from given data type encoding ID.")]
    [NotNull]
    ValueResult GetDataTypeDescriptionIdFromDataTypeEncodingId(
        [NotNull] object dataTypeEncodingId);

    /// <summary>In DataTypeDictionary model, gets data type description IDs from given data type encoding IDs.</summary>
    [Description("In DataTypeDictionary model, gets data type description IDs from given data type encoding IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeDescriptionIdsFromDataTypeEncodingIds(
        [NotNull] object dataTypeEncodingIdList);

    /// <summary>Gets a data type dictionary from given data type dictionary ID.</summary>
    [Description("Gets a data type dictionary from given data type dictionary ID.")]
    [NotNull]
    ValueResult GetDataTypeDictionaryFromDataTypeDictionaryId(
        [NotNull] object dataTypeDictionaryId);

    /// <summary>Gets data type dictionaries from given data type dictionary IDs.</summary>
    [Description("Gets data type dictionaries from given data type dictionary IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeDictionariesFromDataTypeDictionaryIds(
        [NotNull] object dataTypeDictionaryIdList);

    /// <summary>Gets a data type dictionary ID from given data type description ID.</summary>
    [Description("Gets a data type dictionary ID from given data type description ID.")]
    [NotNull]
    ValueResult GetDataTypeDictionaryIdFromDataTypeDescriptionId(
        [NotNull] object dataTypeDescriptionId);

    /// <summary>Gets data type dictionary IDs from given data type description IDs.</summary>
    [Description("Gets data type dictionary IDs from given data type description IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(
        [NotNull] object dataTypeDescriptionIdList);

    /// <summary>Resolves a data type descriptor from given data type encoding ID.</summary>
    [Description("Resolves a data type descriptor from given data type encoding ID.")]
    [NotNull]
    ValueResult ResolveDataTypeDescriptorFromDataTypeEncodingId(
        [NotNull] object dataTypeEncodingId);

    /// <summary>Resolves data type descriptors from given data type encoding IDs.</summary>
    [Description("Resolves data type descriptors from given data type encoding IDs.")]
    [NotNull]
    [ItemNotNull]
    object[] ResolveDataTypeDescriptorsFromDataTypeEncodingIds(
        [NotNull] object dataTypeEncodingIdList);
}
