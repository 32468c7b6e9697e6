using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.Services.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes;

/// <summary>
/// Gives access to OPC UA complex data.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Guid("9BDDA562-192C-4394-ACF2-E2FE6B168DDB")]
[Description("Gives access to OPC UA complex data.")]
[InterfaceKind(ComInterfaceKind.Dispatch)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyUAClientComplexData
{
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull, ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// The provider that manages data type definitions for this client object.
    /// </summary>
    [NotNull]
    _UADataTypeDefinitionProvider DataTypeDefinitionProvider { [Description("The provider that manages data type definitions for this client object.")] get; }

    /// <summary>
    /// The provider that manages data type dictionaries for this client object.
    /// </summary>
    [NotNull]
    _UADataTypeDictionaryProvider DataTypeDictionaryProvider { [Description("The provider that manages data type dictionaries for this client object.")] get; }

    /// <summary>
    /// The data type model provider that manages data types for this client object.
    /// </summary>
    [NotNull]
    _UADataTypeModelProvider DataTypeModelProvider { [Description("The data type model provider that manages data types for this client object.")] get; }

    /// <summary>
    /// Provides access to OPC UA server tables.
    /// </summary>
    [NotNull]
    _UAServerTables ServerTables { [Description("Provides access to OPC UA server tables.")] get; }

    /// <summary>
    /// Finds the data type encoding from collection of encoding node elements, and an extension object type.
    /// </summary>
    /// <param name="encodingNodeElementCollection">The encoding node element collection.</param>
    /// <param name="extensionObjectType">Type of the extension object.</param>
    [Description("Finds the data type encoding from collection of encoding node elements, and an extension object type.")]
    [NotNull]
    ValueResult FindDataTypeEncodingId([NotNull] object encodingNodeElementCollection, UAExtensionObjectType extensionObjectType);

    /// <summary>
    /// Finds the data type system that handles the encoding given by its encoding name.
    /// </summary>
    /// <param name="encodingName">Name of the encoding.</param>
    [Description("Finds the data type system that handles the encoding given by its encoding name.")]
    [CanBeNull]
    _UADataTypeSystem FindDataTypeSystem([NotNull] object encodingName);

    /// <summary>
    /// Resolves a data type from a given data type ID and an encoding name.
    /// </summary>
    /// <param name="dataTypeId">The data type ID.</param>
    /// <param name="encodingName">Name of the encoding.</param>
    [Description("Resolves a data type from a given data type ID and an encoding name.")]
    [NotNull]
    ValueResult ResolveDataType([NotNull] object dataTypeId, [NotNull] object encodingName);

    /// <summary>
    /// Resolves data types from given data type IDs and an encoding name.
    /// </summary>
    /// <param name="dataTypeIdList">The data type ID list.</param>
    /// <param name="encodingName">Name of the encoding.</param>
    [Description("Resolves data types from given data type IDs and an encoding name.")]
    [NotNull]
    [ItemNotNull]
    object[] ResolveDataTypes([NotNull] object dataTypeIdList, [NotNull] object encodingName);
}
