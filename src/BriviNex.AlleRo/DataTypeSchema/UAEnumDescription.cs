/*
 * Describes an enumeration or option-set data type by adding an enum definition and a built-in
 * value type, Int32 by default, to the inherited Node ID and name. Binary serialization, XML
 * reading and writing, equality and hashing each run the base-class step first and then handle
 * these two members. Clone goes through the copy constructor, which runs the definition through
 * TypedClone. ToUADataTypeInfoResult returns a success result wrapping a UAEnumTypeInfo built from
 * the Node ID with a null endpoint, the name, one field info per definition field, and the
 * built-in type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (_UAEnumDescription))]
    [ComVisible(true)]
    [DisplayName("OPC UA Enum Description")]
    [Description("Provides concrete data type description for OPC UA enumeration and option set data types.")]
    [BriviNex.BaseLib.Annotations.DesignableAttribute(true)]
    [Guid("020C8AF8-1A78-45a4-A5BD-0E9ACE05323A")]
    public class UAEnumDescription
        : UADataTypeDescription, _UAEnumDescription
    {
        /// <summary>
        /// Non-null after every constructor; the EnumDefinition setter rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEnumDefinition _enumDefinition;

        #region Constructors

        /// <summary>
        /// Starts from the Null sentinels, an empty definition and Int32, the same default that
        /// BuiltInType's DefaultValue and the XML reader and writer use.
        /// </summary>
        public UAEnumDescription()
            : this(UANodeId.Null, UAQualifiedName.Null, new UAEnumDefinition(), UABuiltInType.Int32)
        {
        }

        /// <summary>
        /// PassThroughNonNull in the initializer reports a null argument under this constructor's
        /// parameter name before the base copy constructor runs.
        /// </summary>
        public UAEnumDescription([NotNull] UAEnumDescription enumDescription)
            : base(enumDescription.PassThroughNonNull("enumDescription"))
        {
            this.BuiltInType = enumDescription.BuiltInType;
            this._enumDefinition = enumDescription.EnumDefinition.TypedClone();
        }

        /// <summary>
        /// The definition is stored by reference, not cloned, so later changes the caller makes to
        /// it show through this description.
        /// </summary>
        public UAEnumDescription(
            [NotNull] UANodeId dataTypeId,
            [NotNull] UAQualifiedName name,
            [NotNull] UAEnumDefinition enumDefinition,
            UABuiltInType builtInType
            )
            : base(dataTypeId.PassThroughNonNull("dataTypeId"), name.PassThroughNonNull("name"))
        {
            Always.RequiresNotNull(enumDefinition, "enumDefinition");

            this.BuiltInType = builtInType;
            this._enumDefinition = enumDefinition;
        }

        /// <summary>
        /// BuiltInType is read with GetObject rather than GetObjectNotNull because it is an enum
        /// value; its key must match the one GetObjectData writes.
        /// </summary>
        protected UAEnumDescription(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info.PassThroughNonNull("info"), context)
        {
            this.BuiltInType = info.GetObject<UABuiltInType>("BuiltInType");
            this._enumDefinition = info.GetObjectNotNull<UAEnumDefinition>("EnumDefinition");
        }

        #endregion // Constructors


        #region Operators

        /// <summary>
        /// Same null handling as the base operators, but chosen when both operands are typed as
        /// UAEnumDescription.
        /// </summary>
        public static bool operator ==([CanBeNull] UAEnumDescription left, [CanBeNull] UAEnumDescription right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAEnumDescription left, [CanBeNull] UAEnumDescription right)
        {
            return !Equals(left, right);
        }

        #endregion // Operators


        #region Properties

        /// <summary>
        /// Any enum value is accepted; no ShouldSerialize or Reset method exists for it, so the
        /// designer relies on the DefaultValue of Int32.
        /// </summary>
        [Description("Indicates if the data type is an enumeration or an option set.")]
        [DefaultValue(UABuiltInType.Int32)]
        [DisplayName("Built-In Type")]
        [PropertyBehaviorAttribute(true)]
        public UABuiltInType BuiltInType { get; set; }

        [Description("The definition of the enumeration data type.")]
        [DisplayName("Enum Definition")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehaviorAttribute(true)]
        public UAEnumDefinition EnumDefinition
        {
            get => this._enumDefinition;
            set => this._enumDefinition = value.PassThroughNonNull("value");
        }

        #endregion // Properties


        #region Public Methods

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((UAEnumDescription) obj);
        }

        /// <summary>
        /// Mixes the base hash, the definition's hash and the numeric value of BuiltInType, so
        /// values that are equal by Equals hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                result = (result*397) ^ this._enumDefinition.GetHashCode();
                result = (result*397) ^ (int) this.BuiltInType;
                return result;
            }
        }

        /// <summary>
        /// Appends the built-in type name, so the output ends with "; Enum(Int32)" for the default
        /// type.
        /// </summary>
        public override string ToString()
        {
            return $"{base.ToString()}; Enum({this.BuiltInType})";
        }

        /// <summary>
        /// The schema is only checked for null; the fields go in as a deferred LINQ sequence, one
        /// UAEnumFieldInfo per field of the current definition, and UAEndpointDescriptor.Null
        /// leaves the type info tied to no server.
        /// </summary>
        public override ValueResult<UADataTypeInfo> ToUADataTypeInfoResult(IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, bool requireBaseDataTypes)
        {
            Always.RequiresNotNull(readOnlyDataTypeSchema, "readOnlyDataTypeSchema");

            return ValueResult.Success<UADataTypeInfo>(new UAEnumTypeInfo(
                new UAModelNodeDescriptor(UAEndpointDescriptor.Null, this.DataTypeId),
                this.Name,
                this.EnumDefinition.Fields.Select(field => new UAEnumFieldInfo(field)),
                this.BuiltInType
                ));
        }

        /// <summary>
        /// Base data first, then the two keys read by the deserialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("EnumDefinition", this.EnumDefinition);
            info.AddValue("BuiltInType", this.BuiltInType);
        }

        /// <summary>
        /// Returns a new instance built by the copy constructor, so the definition goes through
        /// TypedClone and the result has the same runtime type only for UAEnumDescription itself.
        /// </summary>
        [NotNull]
        public override object Clone()
        {
            return this.DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEnumDescription.DisplayString => this.ToString();

        /// <summary>
        /// COM entry point with the same null check and cast as the base explicit member.
        /// </summary>
        ValueResult _UAEnumDescription.ToUADataTypeInfoResult(object readOnlyDataTypeSchema, bool requireBaseDataTypes)
        {
            return this.ToUADataTypeInfoResult(
                (IUAReadOnlyDataTypeSchema) readOnlyDataTypeSchema.PassThroughNonNull("readOnlyDataTypeSchema"),
                requireBaseDataTypes);
        }

        #endregion // Public Methods


        #region Protected Methods

        /// <summary>
        /// Only reached after Equals(object) has matched runtime types; base state, definition and
        /// built-in type must all agree.
        /// </summary>
        protected bool Equals([NotNull] UAEnumDescription other)
        {
            Always.RequiresNotNull(other, "other");

            return base.Equals(other) && Equals(this._enumDefinition, other._enumDefinition) &&
                   this.BuiltInType == other.BuiltInType;
        }

        /// <summary>
        /// Reads after the base elements and in the writer's order, BuiltInType before
        /// EnumDefinition; the reader falls back to Int32 for BuiltInType.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            this.BuiltInType =
                reader.ReadElementContentAsEnumWithDefault(
                    "BuiltInType", this.XmlNs, UABuiltInType.Int32);
            this.EnumDefinition =
                reader.DeserializeNotNull<UAEnumDefinition>(
                    "EnumDefinition", this.XmlNs);
        }

        /// <summary>
        /// Passes Int32 as the default, the same value the reader falls back to, then writes the
        /// definition element.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault(
                "BuiltInType", this.XmlNs, this.BuiltInType, UABuiltInType.Int32);
            writer.Serialize(
                "EnumDefinition", this.XmlNs, this.EnumDefinition);
        }

        #endregion // Protected Methods


        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion // Private Properties


        #region Private Methods

        /// <summary>
        /// The single copying path behind Clone.
        /// </summary>
        [NotNull]
        private UAEnumDescription DeepClone()
        {
            return new UAEnumDescription(this);
        }

        #endregion // Private Methods


        #region Internal/Private Methods, ...

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // To placate R# inspections such as "Possible 'System.NullReferenceException'".
            Debug.Assert(this._enumDefinition != null);
        }

        #endregion // Internal/Private Methods, ...


        #region Designer-Related Members

        /// <summary>
        /// Resets to a new empty definition, not null, keeping the non-null rule of the setter.
        /// </summary>
        private void ResetEnumDefinition()
        {
            this.EnumDefinition = new UAEnumDefinition();
        }

        /// <summary>
        /// Compares with a freshly built empty definition through UAEnumDefinition's != operator to
        /// decide whether the designer persists the value.
        /// </summary>
        private bool ShouldSerializeEnumDefinition()
        {
            return this.EnumDefinition != new UAEnumDefinition();
        }

        /// <summary>
        /// Gives COM clients the runtime type, as in the base class.
        /// </summary>
        Type _UAEnumDescription.GetType()
        {
            return base.GetType();
        }

        #endregion // Designer-Related Members
    }
}
