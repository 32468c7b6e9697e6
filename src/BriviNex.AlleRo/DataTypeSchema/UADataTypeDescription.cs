/*
 * Holds the data type Node ID and qualified name shared by data type descriptions, and carries
 * them through binary serialization, XML element reading and writing, and copy construction. Both
 * fields are kept non-null: constructors, property setters and deserialization reject null, and
 * the designer reset methods store the Null sentinel objects instead. Equality first requires the
 * same runtime type, then compares the base state, the Node ID and the name, and the hash code
 * mixes the base hash with those two fields. Conversion to a data type info is left to derived
 * classes, and the COM interface members forward to the typed members.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ComDefaultInterface(typeof (_UADataTypeDescription))]
    [Description("An abstract base type for all OPC UA data type descriptions, containing the data type Node ID and the definition for custom data types likes structures and enumerations.")]
    [BriviNex.BaseLib.Annotations.DesignableAttribute(true)]
    [Guid("82D44ec3-afb4-4157-b9d4-ecbb322a6fea")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public abstract class UADataTypeDescription : Info, _UADataTypeDescription
    {
        /// <summary>
        /// Non-null after every constructor; the public setter rejects null, so code may
        /// dereference it without checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _dataTypeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQualifiedName _name;

        #region Constructors

        /// <summary>
        /// Deserialization constructor: the key names must match those written by GetObjectData,
        /// and Name is read as a string and turned into a UAQualifiedName through its explicit
        /// conversion.
        /// </summary>
        protected UADataTypeDescription(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info.PassThroughNonNull("info"), context)
        {
            this._dataTypeId = info.GetObjectNotNull<UANodeId>("DataTypeId");
            this._name = (UAQualifiedName) info.GetStringNotNull("Name");
        }

        /// <summary>
        /// Copy constructor used by derived copy constructors such as UAEnumDescription's; each
        /// value goes through TypedClone instead of assigning the source's references.
        /// </summary>
        protected UADataTypeDescription([NotNull] UADataTypeDescription dataTypeDescription)
        {
            Always.RequiresNotNull(dataTypeDescription, "dataTypeDescription");

            this._dataTypeId = dataTypeDescription.DataTypeId.TypedClone();
            this._name = dataTypeDescription.Name.TypedClone();
        }

        /// <summary>
        /// Stores the given objects as they are, so the caller and this description refer to the
        /// same Node ID and name instances.
        /// </summary>
        protected UADataTypeDescription(
            [NotNull] UANodeId dataTypeId,
            [NotNull] UAQualifiedName name)
        {
            Always.RequiresNotNull(dataTypeId, "dataTypeId");
            Always.RequiresNotNull(name, "name");

            this._dataTypeId = dataTypeId;
            this._name = name;
        }

        #endregion // Constructors


        #region Operators

        /// <summary>
        /// Static object.Equals returns true for two nulls and false when only one side is null,
        /// otherwise it calls the virtual Equals override below.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataTypeDescription left, [CanBeNull] UADataTypeDescription right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UADataTypeDescription left, [CanBeNull] UADataTypeDescription right)
        {
            return !Equals(left, right);
        }

        #endregion // Operators


        #region Properties

        [Description("The Node ID of the data type.")]
        [DisplayName("Data Type ID")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehaviorAttribute(true)]
        public UANodeId DataTypeId
        {
            get => this._dataTypeId;
            set => this._dataTypeId = value.PassThroughNonNull("value");
        }

        [Description("A unique name for the data type.")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehaviorAttribute(true)]
        public UAQualifiedName Name
        {
            get => this._name;
            set => this._name = value.PassThroughNonNull("value");
        }

        #endregion // Properties


        #region Public Methods

        /// <summary>
        /// The runtime type check means two descriptions of different derived classes are never
        /// equal, even with the same Node ID and name.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((UADataTypeDescription) obj);
        }

        /// <summary>
        /// Unchecked so the multiply-by-397 steps wrap on overflow instead of throwing; with a base
        /// hash of 1 the first step gives 397 XOR the Node ID hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                result = (result*397) ^ this._dataTypeId.GetHashCode();
                result = (result*397) ^ this._name.GetHashCode();
                return result;
            }
        }

        public override string ToString()
        {
            return $"\"{this._name}\": \"{this._dataTypeId}\"";
        }

        /// <summary>
        /// Base data is written first, then the two keys read back by the deserialization
        /// constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("DataTypeId", this.DataTypeId);
            info.AddValue("Name", this.Name);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataTypeDescription.DisplayString => this.ToString();

        /// <summary>
        /// Converts the data type description to a data type info.
        /// </summary>
        [Description("Converts the data type description to a data type info.")]
        [NotNull]
        public abstract ValueResult<UADataTypeInfo> ToUADataTypeInfoResult([NotNull] IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, bool requireBaseDataTypes);

        /// <summary>
        /// COM entry point: a null argument throws, and an object that is not an
        /// IUAReadOnlyDataTypeSchema fails the cast with InvalidCastException.
        /// </summary>
        ValueResult _UADataTypeDescription.ToUADataTypeInfoResult([NotNull] object readOnlyDataTypeSchema, bool requireBaseDataTypes)
        {
            return this.ToUADataTypeInfoResult(
                (IUAReadOnlyDataTypeSchema) readOnlyDataTypeSchema.PassThroughNonNull("readOnlyDataTypeSchema"),
                requireBaseDataTypes);
        }

        #endregion // Public Methods


        #region Protected Methods

        /// <summary>
        /// Only reached from Equals(object) after the runtime types are known to match.
        /// </summary>
        protected bool Equals([NotNull] UADataTypeDescription other)
        {
            Always.RequiresNotNull(other, "other");

            return base.Equals(other) && Equals(this._dataTypeId, other._dataTypeId) && Equals(this._name, other._name);
        }

        /// <summary>
        /// Elements are read in the order WriteXmlElement writes them: base elements, then
        /// DataTypeId, then Name; a missing or out-of-order element makes the read fail.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            this.DataTypeId =
                reader.DeserializeNotNull<UANodeId>(
                    "DataTypeId", this.XmlNs);
            this.Name =
                reader.DeserializeNotNull<UAQualifiedName>(
                    "Name", this.XmlNs);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            writer.Serialize(
                "DataTypeId", this.XmlNs, this.DataTypeId);
            writer.Serialize(
                "Name", this.XmlNs, this.Name);
        }

        #endregion // Protected Methods


        #region Private Properties

        /// <summary>
        /// Namespace used for both reading and writing the elements of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion // Private Properties


        #region Internal/Private Methods, ...

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // To placate R# inspections such as "Possible 'System.NullReferenceException'".
            Debug.Assert(this._dataTypeId != null);
            Debug.Assert(this._name != null);
        }

        #endregion // Internal/Private Methods, ...


        #region Designer-Related Members

        /// <summary>
        /// Resets to the UANodeId.Null sentinel rather than a null reference, so the setter's
        /// non-null rule holds; ShouldSerializeDataTypeId then returns false.
        /// </summary>
        private void ResetDataTypeId()
        {
            this.DataTypeId = UANodeId.Null;
        }

        private bool ShouldSerializeDataTypeId()
        {
            return !this.DataTypeId.IsNull;
        }

        /// <summary>
        /// Same pattern as ResetDataTypeId, using the UAQualifiedName.Null sentinel.
        /// </summary>
        private void ResetName()
        {
            this.Name = UAQualifiedName.Null; ;
        }

        private bool ShouldSerializeName()
        {
            return !this.Name.IsNull;
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot call the inherited GetType
        /// directly through the interface.
        /// </summary>
        Type _UADataTypeDescription.GetType()
        {
            return base.GetType();
        }

        #endregion // Designer-Related Members
    }
}
