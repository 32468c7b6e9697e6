using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif // CONTRACTS_FULL

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region AEAttributeElement Class

    /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/class[@name="AEAttributeElement"]/*' />
    [Description("Contains information gathered about an OPC event attribute.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Guid("AFADB476-2FB2-42D5-9493-D56F8C9B8AEF")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcClassicFactory")]
    [KnownType(typeof(VarType))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEAttributeElement))]
    public sealed class AEAttributeElement : Info, _AEAttributeElement, ICloneable
    {
        #region Public Constants

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/field[@name="DefaultAttributeId"]/*' />
        public const long DefaultAttributeId = 0;

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/field[@name="DefaultDescription"]/*' />
        public const string DefaultDescription = "";

        #endregion


        #region Public Constructors

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/constructor[@name="_1_"]/*' />
        public AEAttributeElement()
            : this(DefaultAttributeId, VarTypes.Empty, DefaultDescription)
        {
        }

        /// <summary>
        ///   Creates a new instance using copying the values from the specified
        ///   other instance.
        /// </summary>
        /// <param name="attributeElement">
        ///    The instance to copy the values from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEAttributeElement([NotNull] AEAttributeElement attributeElement)
            : this(attributeElement.AttributeId, attributeElement.DataType, attributeElement.Description)
        {
            #region Code Contracts

            ContractUtils.RequiresNotNull(attributeElement, "attributeElement");
            Contract.Requires(attributeElement.DataType != null);
            Contract.Requires(attributeElement.Description != null);

            #endregion
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/constructor[@name="_7_"]/*' />
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public AEAttributeElement(long attributeId, [NotNull] VarType dataType, [NotNull] string description)
        {
            AEUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.RequiresNotNull(description, "description");

            AttributeId = attributeId;
            DataType = dataType;
            Description = description;
        }

        private AEAttributeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region Code Contracts

            ContractUtils.RequiresNotNull(info, "info");

            #endregion

            AttributeId = info.GetInt64("AttributeId");
            Description = info.GetString("Description");
            DataType = (VarType)info.GetValue("DataType", typeof(VarType));
        }

        #endregion


        #region Public Properties

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/property[@name="_DefaultDataType"]/*' />
        [NotNull]
        public static VarType DefaultDataType
        {
            get
            {
                #region Contract Section

                ContractUtils.EnsuresNotNullResult<VarType>();

                #endregion

                return VarTypes.Empty;
            }
        }

        #endregion


        #region GET and SET Methods - AttributeId

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/property[@name="AttributeId"]/*' />
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [Description("Attribute ID.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(uint.MaxValue + (long)1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(DefaultAttributeId)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(99999999)]
        [ValidValue(uint.MaxValue - 1)]
        [ValidValue(uint.MaxValue)]
        [DefaultValue(DefaultAttributeId)]
        public long AttributeId
        { 
            get
            {
                return _attributeId;
            }
            set
            {
                AEUtilities.ValidateAttributeId(value, "value");
                _attributeId = value;
            }
        }

        #endregion


        #region GET and SET Methods - Description

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/property[@name="Description"]/*' />
        [Description("Text name or description for the event attribute.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [NotNull]
        [DefaultValue(DefaultDescription)]
        public string Description
        { 
            get
            {
                #region Contract Section

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion

                return _description;
            }
            set
            {
                #region Code Contracts

                ContractUtils.RequiresNotNull(value, "value");

                #endregion

                _description = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _description;

        #endregion


        #region GET and SET Methods - DataType

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/property[@name="DataType"]/*' />
        [Description("Data type of the event attribute (a VARTYPE).")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory")]
        public VarType DataType { get; set; }

        #endregion


        #region Private Methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            #region Code Contracts

            Contract.Invariant(AEUtilities.IsValidAttributeId(_attributeId));
            Contract.Invariant(_description != null);

            #endregion
        }

        private void ResetDataType()
        {
            DataType = DefaultDataType;
        }

        private bool ShouldSerializeDataType()
        {
            return DataType != DefaultDataType;
        }

        #endregion


        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _attributeId;

        #endregion


        #region Object overrides

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="_Equals_"]/*' />
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            var value = (AEAttributeElement)obj;
            return Equals(value);
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="_GetHashCode_"]/*' />
        public override int GetHashCode()
        {
            return
                AttributeId.GetHashCode() ^
                Description.GetHashCode() ^
                DataType.GetHashCode() ^
                0;
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="_ToString_"]/*' />
        [NotNull]
        public override string ToString()
        {
            #region Contract Section

            ContractUtils.EnsuresNotNullResult<string>();

            #endregion

            return string.Format(CultureInfo.InvariantCulture, "AEAttributeElement({0}, {1}, {2})", AttributeId, Description, DataType);
        }

        #endregion


        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion


        #region _AEAttributeElement Members

        string _AEAttributeElement.DisplayString
        {
            get { return ToString(); }
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/interface[@name="_AEAttributeElement"]/property[@name="AttributeId"]/*' />
        [Description("Attribute ID.")]
        int _AEAttributeElement.AttributeId
        {
            get { return (int)AttributeId; }
            set { AttributeId = (uint)value; }
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/interface[@name="_AEAttributeElement"]/property[@name="Description"]/*' />
        string _AEAttributeElement.Description
        {
            get { return Description; }
            set { Description = value ?? ""; }
        }

        Type _AEAttributeElement.GetType()
        {
            return base.GetType();
        }

        #endregion


        #region GetObjectData

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="GetObjectData"]/*' />
        [SecurityCritical, SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter), SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Code Contracts

            NoContract.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("Description", Description);
            info.AddValue("DataType", DataType);
        }

        #endregion


        #region XML External Representation

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="ReadXmlElement"]/*' />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            #region Code Contracts

            NoContract.RequiresNotNull(reader, "reader");

            #endregion

            base.ReadXmlElement(reader);
            AttributeId  = reader.ReadElementContentAsLongWithDefault("AttributeId", XmlNs, DefaultAttributeId);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            DataType =
                reader.DeserializeWithDefault<VarType>("DataType", XmlNs, DefaultDataType);
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="AEAttributeElement"]/method[@name="WriteXmlElement"]/*' />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            #region Code Contracts

            NoContract.RequiresNotNull(writer, "writer");

            #endregion

            base.WriteXmlElement(writer);
            writer.WriteElementStringAsLongWithDefault("AttributeId", XmlNs, AttributeId, DefaultAttributeId);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.SerializeWithDefault("DataType", XmlNs, DataType, DefaultDataType);
        }

        [NotNull]
        private string XmlNs
        {
            [DebuggerStepThrough]
            get
            {
                #region Contract Section

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion

                return XmlTools.LatestXmlNs;
            }
        }

        #endregion


        #region Cloning

        [NotNull]
        private AEAttributeElement Clone()
        {
            #region Contract Section

            ContractUtils.EnsuresNotNullResult<AEAttributeElement>();

            #endregion

            return new AEAttributeElement(this);
        }

        #endregion


        #region IEquatable<AEAttributeElement> Members

        private bool Equals([NotNull] AEAttributeElement other)
        {
            #region Code Contracts

            ContractUtils.RequiresNotNull(other, "other");

            #endregion

            return
                AttributeId == other.AttributeId &&
                Description == other.Description &&
                DataType == other.DataType &&
                true;
        }

        #endregion


        #region Equality Operators

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="object"]/method[@name="_OpEquality_"]/*' />
        public static bool operator == ([CanBeNull] AEAttributeElement left, [CanBeNull] AEAttributeElement right)
        {
            bool leftObjectIsNull = ReferenceEquals(left, null);
            bool rightObjectIsNull = ReferenceEquals(right, null);
            if (leftObjectIsNull != rightObjectIsNull)
            {
                return false;
            }
            if (leftObjectIsNull)
            {
                return true;
            }
            return left.Equals(right);
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/class[@name="object"]/method[@name="_OpInequality_"]/*' />
        public static bool operator != ([CanBeNull] AEAttributeElement left, [CanBeNull] AEAttributeElement right)
        {
            return ! (left == right);
        }

        #endregion


        #region Implicit Conversions

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.StringConvertible"]/method[@name="ConversionToString_"]/*' />
        [CanBeNull]
        public static implicit operator string([CanBeNull] AEAttributeElement attributeElement)
        {
            if (attributeElement == null)
                return null;
            return attributeElement.ToString();
        }

        #endregion
    }

    #endregion
}
