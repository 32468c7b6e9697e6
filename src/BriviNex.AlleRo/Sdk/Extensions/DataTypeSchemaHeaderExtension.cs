/*
 * Looks up enum, simple and structure type descriptions in an OPC UA data type schema header by
 * data type NodeId, and builds the header's namespace array and namespace table. The three Find
 * methods share one pattern. A null NodeId returns null at once. Otherwise the matching collection
 * is scanned in order, and the first entry with an equal DataTypeId is returned, or null if none
 * matches.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class DataTypeSchemaHeaderExtension
    {
        #region Public extension methods

        [CanBeNull]
        public static EnumDescription FindEnumDataType([NotNull] this DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] NodeId dataTypeId)
        {
            if (dataTypeId.IsNullNodeId)
                return null;
            return dataTypeSchemaHeader.EnumDataTypes.FirstOrDefault(description => description.DataTypeId == dataTypeId);
        }

        [CanBeNull]
        public static SimpleTypeDescription FindSimpleDataType([NotNull] this DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] NodeId dataTypeId)
        {
            if (dataTypeId.IsNullNodeId)
                return null;
            return dataTypeSchemaHeader.SimpleDataTypes.FirstOrDefault(description => description.DataTypeId == dataTypeId);
        }

        [CanBeNull]
        public static StructureDescription FindStructureDataType([NotNull] this DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] NodeId dataTypeId)
        {
            if (dataTypeId.IsNullNodeId)
                return null;
            return dataTypeSchemaHeader.StructureDataTypes.FirstOrDefault(description => description.DataTypeId == dataTypeId);
        }

        [NotNull, ItemNotNull]
        public static string[] GetNamespaceArray([NotNull] this DataTypeSchemaHeader dataTypeSchemaHeader)
        {
            // A null Namespaces list is treated as empty, which gives an array holding just the
            // standard URI. Otherwise the standard URI goes first, so the schema's namespace at
            // position 0 ends up at index 1.
            return (dataTypeSchemaHeader.Namespaces ?? [])
                .PrependOne("http://opcfoundation.org/UA/") // Standard namespace must always be there
                .ToArray();
        }

        [NotNull]
        public static NamespaceTable GetNamespaceTable([NotNull] this DataTypeSchemaHeader dataTypeSchemaHeader)
        {
            // Because the array starts with the standard URI, namespace index 0 in the table
            // refers to it, as OPC UA requires for index 0.
            return new NamespaceTable(GetNamespaceArray(dataTypeSchemaHeader));
        }

        #endregion
    }
#pragma warning restore 1591
}
