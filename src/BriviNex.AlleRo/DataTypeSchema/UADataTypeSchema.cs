/*
 * Provides an abstract base for schemas that map OPC UA data type node ids to data type
 * descriptions. A static constructor fills one class-wide keyed collection of intrinsic type
 * descriptions, keyed by each description's DataTypeId, and derived classes read it through a
 * protected static lookup that yields null on a miss. The explicit COM interface members turn an
 * untyped id array into a list and forward it to the abstract FindDataTypeDescriptions, which
 * derived classes implement. The read-only and the full COM interface share identical forwarding
 * code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Data type schema abstract class.
    /// </summary>
    [ComVisible(false)]
    [ComDefaultInterface(typeof(_UADataTypeSchema))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("478DBD76-F4A5-4F1C-AB88-E118D9A30A0F")]
    [Description("Provides access to OPC UA data type schema.")]
    [DisplayName("OPC-UA Data Type Schema")]
    [Designable(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [CLSCompliant(true)]
    public abstract class UADataTypeSchema : Info, IUADataTypeSchema, IUAReadOnlyDataTypeSchema, _UAReadOnlyDataTypeSchema, _UADataTypeSchema
    {
        /// <summary>
        /// Intrinsic data types.
        /// </summary>
        [ItemNotNull, NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once InconsistentNaming
        private static readonly KeyedCollection<UANodeId, UADataTypeDescription>
            IntrinsicDataTypeDescriptionCollection = new SelectorDefinedKeyedCollection
                <UANodeId, UADataTypeDescription>(description => description.DataTypeId);

        /// <summary>
        /// Static field initializers run before the static constructor body, so the collection
        /// already exists when it is filled here, and the filling happens once before the type is
        /// first used.
        /// </summary>
        static UADataTypeSchema()
        {
            // Every later lookup through IntrinsicDataTypeDescriptionFromDataTypeId depends on
            // this population having run, which the static constructor guarantees.
            DefineIntrinsicDataTypes(IntrinsicDataTypeDescriptionCollection);
        }

        /// <summary>
        /// Finds the data type description for given datatype Id in a collection of intrinsic
        /// data type definitions.
        /// </summary>
        /// <param name="dataTypeId">UANodeId of the data type, whom to find description for.</param>
        /// <returns>Data type description found, or <c>null</c> if not found.</returns>
        [CanBeNull]
        protected static UADataTypeDescription IntrinsicDataTypeDescriptionFromDataTypeId(
            [NotNull] UANodeId dataTypeId)
        {
            // The id is validated before the lookup, so a null id fails here rather than inside
            // the keyed collection.
            Always.RequiresNotNull(dataTypeId);

            // This is a single keyed lookup with no supertype walk: asking for UADataTypeIds.Int32
            // returns the Int32 description itself, and an id not registered below yields null.
            return IntrinsicDataTypeDescriptionCollection.Find(dataTypeId);
        }

        /// <summary>
        /// Defines the intrinsic data types in the given collection.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private static void DefineIntrinsicDataTypes(
            [ItemNotNull, NotNull] KeyedCollection<UANodeId, UADataTypeDescription> collection)
        {
            // Make sure that there are no dependencies.
            // "collection" is the output from this method. Using the same collection
            // as an input could cause lookup failures.

            // The "BaseDataType" description needs to be of class Variant.
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.BaseDataType,
                UABrowseNames.BaseDataType, UABuiltInType.Variant));
            // Each entry pairs a data type id with its browse name and the built-in type used to
            // encode it, and it is keyed by that id.
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Boolean,
                UABrowseNames.Boolean, UABuiltInType.Boolean));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.ByteString,
                UABrowseNames.ByteString, UABuiltInType.ByteString));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.DataValue,
                UABrowseNames.DataValue, UABuiltInType.DataValue));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.DateTime,
                UABrowseNames.DateTime, UABuiltInType.DateTime));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.DiagnosticInfo,
                UABrowseNames.DiagnosticInfo, UABuiltInType.DiagnosticInfo));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Enumeration,
                UABrowseNames.Enumeration, UABuiltInType.Enumeration));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.ExpandedNodeId,
                UABrowseNames.ExpandedNodeId, UABuiltInType.ExpandedNodeId));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Guid,
                UABrowseNames.Guid, UABuiltInType.Guid));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.LocalizedText,
                UABrowseNames.LocalizedText, UABuiltInType.LocalizedText));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.NodeId,
                UABrowseNames.NodeId, UABuiltInType.NodeId));
            // The Number description is kept in a local so the numeric entries below can be built
            // with this same instance; it is added before any of them.
            var numberDescription = new UASimpleTypeDescription(UADataTypeIds.Number,
                UABrowseNames.Number, UABuiltInType.Variant);
            collection.AddNew(numberDescription);
            // Decimal is registered with the ExtensionObject built-in type and without the Number
            // description.
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Decimal,
                UABrowseNames.Decimal, UABuiltInType.ExtensionObject));
            // Double and Float use the constructor overload that also takes the Number
            // description; the non-numeric entries use the overload with only id, name and
            // built-in type.
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Double,
                UABrowseNames.Double, numberDescription, UABuiltInType.Double));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Float,
                UABrowseNames.Float, numberDescription, UABuiltInType.Float));
            // Integer is held in a local before being added and is itself built with the Number
            // description, like its signed siblings below.
            var integerDescription = new UASimpleTypeDescription(UADataTypeIds.Integer,
                UABrowseNames.Integer, numberDescription, UABuiltInType.Integer);
            collection.AddNew(integerDescription);
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Int16,
                UABrowseNames.Int16, numberDescription, UABuiltInType.Int16));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Int32,
                UABrowseNames.Int32, numberDescription, UABuiltInType.Int32));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Int64,
                UABrowseNames.Int64, numberDescription, UABuiltInType.Int64));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.SByte,
                UABrowseNames.SByte, numberDescription, UABuiltInType.SByte));
            // UInteger follows the same pattern as Integer: it is stored in a local, added, and
            // built with the Number description.
            var unsignedIntegerDescription = new UASimpleTypeDescription(UADataTypeIds.UInteger,
                UABrowseNames.UInteger, numberDescription, UABuiltInType.UInteger);
            collection.AddNew(unsignedIntegerDescription);
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.Byte,
                UABrowseNames.Byte, numberDescription, UABuiltInType.Byte));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.UInt16,
                UABrowseNames.UInt16, numberDescription, UABuiltInType.UInt16));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.UInt32,
                UABrowseNames.UInt32, numberDescription, UABuiltInType.UInt32));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.UInt64,
                UABrowseNames.UInt64, numberDescription, UABuiltInType.UInt64));
            // The remaining entries, QualifiedName, StatusCode, String and XmlElement, are plain
            // built-in types added without the Number description.
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.QualifiedName,
                UABrowseNames.QualifiedName, UABuiltInType.QualifiedName));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.StatusCode,
                UABrowseNames.StatusCode, UABuiltInType.StatusCode));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.String,
                UABrowseNames.String, UABuiltInType.String));
            collection.AddNew(new UASimpleTypeDescription(UADataTypeIds.XmlElement,
                UABrowseNames.XmlElement, UABuiltInType.XmlElement));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataTypeSchema"/> class.
        /// </summary>
        protected UADataTypeSchema()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataTypeSchema"/> class.
        /// </summary>
        /// <param name="dataTypeSchema">The data type schema to base this schema on.</param>
        protected UADataTypeSchema([NotNull] UADataTypeSchema dataTypeSchema)
        {
            // The source schema is only checked for null; nothing is read from it or stored, so a
            // derived class that wants to copy state must do so itself.
            Always.RequiresNotNull(dataTypeSchema);
        }


        #region ComTypes

        /// <summary>
        /// For COM clients, the display string is just the object's ToString result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataTypeSchema.DisplayString => ToString();

        /// <summary>
        /// COM passes the id list as an untyped object, which must be an array of references;
        /// anything else fails the cast with InvalidCastException.
        /// </summary>
        object[] _UADataTypeSchema.FindDataTypeDescriptions(object dataTypeIdList, bool searchSupertypes)
        {
            Always.RequiresNotNull(dataTypeIdList);

            // Cast<UANodeId> checks each element lazily and ToList forces it at once, so an
            // element that is not a UANodeId throws before the abstract method runs. The typed
            // result array is then returned to the caller as object[].
            return FindDataTypeDescriptions(((object[]) dataTypeIdList).Cast<UANodeId>().ToList(), searchSupertypes);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAReadOnlyDataTypeSchema.DisplayString => ToString();

        /// <summary>
        /// This is the same conversion as the full COM interface: a null argument is rejected, an
        /// object[] is required, and each element must be a UANodeId.
        /// </summary>
        object[] _UAReadOnlyDataTypeSchema.FindDataTypeDescriptions(object dataTypeIdList, bool searchSupertypes)
        {
            Always.RequiresNotNull(dataTypeIdList);

            // The read-only interface reaches the same abstract implementation, so both COM views
            // return identical results for the same ids and flag.
            return FindDataTypeDescriptions(((object[]) dataTypeIdList).Cast<UANodeId>().ToList(), searchSupertypes);
        }

        /// <summary>
        /// Exposes the runtime type to COM clients; it returns the concrete derived type, not
        /// UADataTypeSchema.
        /// </summary>
        Type _UAReadOnlyDataTypeSchema.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// This is the same runtime-type forwarding for the full interface, through Object.GetType.
        /// </summary>
        Type _UADataTypeSchema.GetType()
        {
            return GetType();
        }

        #endregion


        #region Abstract methods

        /// <summary>
        /// Finds the data type descriptions given the data type id.
        /// </summary>
        /// <param name="dataTypeIdList">Data type ids.</param>
        /// <param name="searchSupertypes">If <c>true</c> and description for given data type
        /// is not found, its supertypes are searched too (first the immediate supertypes, then
        /// their supertypes etc.).</param>
        /// <returns>Result.</returns>
        [NotNull]
        public abstract ValueResult<UADataTypeDescription>[]
            FindDataTypeDescriptions([ItemNotNull, NotNull] IReadOnlyList<UANodeId> dataTypeIdList,
                bool searchSupertypes);

        #endregion
    }
}
