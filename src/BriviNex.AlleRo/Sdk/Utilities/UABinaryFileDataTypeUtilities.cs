/*
 * Builds a `UABinaryFileDataType` from a schema header and a body. The shorter overload delegates
 * to the full one with no schema location and no file header.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of <b>UABinaryFileDataType</b>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class UABinaryFileDataTypeUtilities
{
    [NotNull]
    public static UABinaryFileDataType Create([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, Variant body)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));

        // Schema location and file header are both null in this overload.
        return Create(dataTypeSchemaHeader, null, null, body);
    }

    [NotNull]
    public static UABinaryFileDataType Create([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] string schemaLocation, [CanBeNull, ItemNotNull] KeyValuePairCollection fileHeader, Variant body)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
        // `fileHeader` may be null as a whole; the check is named for rejecting null items,
        // matching the `ItemNotNull` annotation.
        Always.RequiresNullOrAllNotNull(fileHeader, nameof(fileHeader));

        // The namespaces and the three data type collections are taken from the header object, so
        // the new instance refers to those same collection objects.
        return new UABinaryFileDataType
        {
            Body = body,
            EnumDataTypes = dataTypeSchemaHeader.EnumDataTypes,
            FileHeader = fileHeader,
            Namespaces = dataTypeSchemaHeader.Namespaces,
            SchemaLocation = schemaLocation,
            SimpleDataTypes = dataTypeSchemaHeader.SimpleDataTypes,
            StructureDataTypes = dataTypeSchemaHeader.StructureDataTypes,
        };
    }
}
