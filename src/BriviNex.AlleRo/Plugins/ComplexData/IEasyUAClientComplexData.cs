using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData;

/// <summary>
/// Gives access to OPC UA complex data.
/// </summary>
[ComVisible(false)]
[Description("Gives access to OPC UA complex data.")]
public interface IEasyUAClientComplexData
{
    /// <summary>
    /// The provider that manages data type definitions for this client object.
    /// </summary>
    [NotNull]
    [Description("The provider that manages data type definitions for this client object.")]
    IUADataTypeDefinitionProvider DataTypeDefinitionProvider { get; }

    /// <summary>
    /// The provider that manages data type dictionaries for this client object.
    /// </summary>
    [NotNull]
    [Description("The provider that manages data type dictionaries for this client object.")]
    IUADataTypeDictionaryProvider DataTypeDictionaryProvider { get; }

    /// <summary>
    /// The data type model provider that manages data types for this client object.
    /// </summary>
    [NotNull]
    [Description("The data type model provider that manages data types for this client object.")]
    IUADataTypeModelProvider DataTypeModelProvider { get; }

    /// <summary>
    /// Provides access to OPC UA server tables.
    /// </summary>
    [NotNull]
    [Description("Provides access to OPC UA server tables.")]
    IUAServerTables ServerTables { get; }

    /// <summary>
    /// Finds the data type system that handles the encoding given by its encoding name.
    /// </summary>
    /// <param name="encodingName">Name of the encoding.</param>
    [Description("Finds the data type system that handles the encoding given by its encoding name.")]
    [CanBeNull]
    IUADataTypeSystem FindDataTypeSystem([NotNull] UAQualifiedName encodingName);
}
