using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Descriptor for a dataset field (using a dataset field Id, or field name).
    /// </summary>
    /// <remarks>
    /// <para>
    /// It appears as an Id surrounded by parentheses in the string form, if a name is not available.
    /// </para>
    /// <para>
    /// Related assembly: BriviNex.TelraFen
    /// </para>
    /// <para>
    /// Related namespace: <see cref="BriviNex.EasyOpc.UA.PubSub">BriviNex.EasyOpc.UA.PubSub</see>
    /// </para>
    /// <para>
    /// Related CLSID:
    /// <c>UADataSetFieldDescriptor Class (DF4C2F09-8466-4C04-8E01-2BACCC66FDF4)</c>
    /// </para>
    /// </remarks>
    [System.Serializable]
    [ComDefaultInterface(typeof(_UADataSetFieldDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Description("Descriptor for a dataset field (using a dataset field Id, or field name).")]
    [Designable]
    [DisplayName("OPC UA DataSet Field Descriptor")]
    [Guid("DF4C2F09-8466-4C04-8E01-2BACCC66FDF4")]
    [TypeConverter(typeof(UADataSetFieldDescriptorConverter))]
    public sealed class UADataSetFieldDescriptor :
        UAPubSubObjectDescriptor,
        _UADataSetFieldDescriptor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public UADataSetFieldDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="dataSetFieldId">Id of the field.</param>
        public UADataSetFieldDescriptor(Guid dataSetFieldId)
            : this("", dataSetFieldId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="name">Name of the field.</param>
        public UADataSetFieldDescriptor(
            [NotNull] string name)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="name">Name of the field.</param>
        /// <param name="dataSetFieldId">Id of the field.</param>
        public UADataSetFieldDescriptor(
            [NotNull] string name,
            Guid dataSetFieldId)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            // The name goes to the base, and an empty name is allowed. Guid.Empty here means the
            // descriptor has no Id.
            DataSetFieldId = dataSetFieldId;
        }

        /// <summary>
        /// Copy constructor; initializes a new instance of the class.
        /// </summary>
        /// <param name="dataSetFieldDescriptor">The descriptor to copy the contents from.</param>
        public UADataSetFieldDescriptor(
            [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
            : base(Always.PassThroughNonNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor)))
        {
            // The base copy constructor takes the name, and the Id is copied here.
            DataSetFieldId = dataSetFieldDescriptor.DataSetFieldId;
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="fieldMetaData">The field meta-data to take as parameters.</param>
       public UADataSetFieldDescriptor(
            [NotNull] UAFieldMetaData fieldMetaData)
            : base(Always.PassThroughNonNull(fieldMetaData, nameof(fieldMetaData)))
        {
            // The base takes what it needs from the metadata, and only the Id is taken here.
            DataSetFieldId = fieldMetaData.DataSetFieldId;
        }

        #endregion

        #region Factory Members

        /// <summary>
        /// Gets the <b>Null</b> instance of the class.
        /// </summary>
        /// <value>
        /// The instance of the <see cref="UADataSetFieldDescriptor">UADataSetFieldDescriptor</see> class.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UADataSetFieldDescriptor Null
        {
            // Each read returns a fresh instance, so changing the properties of one Null result
            // does not affect later ones.
            get { return new UADataSetFieldDescriptor(); }
        }

        /// <summary>
        /// Compares two objects of the class for equality.
        /// </summary>
        /// <param name="left">Left hand side operand.</param>
        /// <param name="right">Right hand side operand.</param>
        public static bool operator ==([CanBeNull] UADataSetFieldDescriptor left, [CanBeNull] UADataSetFieldDescriptor right)
        {
            // Equals(object, object) handles nulls, so two null operands compare equal and one
            // null operand compares unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two objects of the class for inequality.
        /// </summary>
        /// <param name="left">Left hand side operand.</param>
        /// <param name="right">Right hand side operand.</param>
        public static bool operator !=([CanBeNull] UADataSetFieldDescriptor left, [CanBeNull] UADataSetFieldDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Implicit conversion operator to convert from a dataset field Id to a <see cref="UADataSetFieldDescriptor"/>.
        /// </summary>
        /// <param name="dataSetFieldId">Id of the dataset field.</param>
        [CanBeNull]
        public static implicit operator UADataSetFieldDescriptor(Guid dataSetFieldId)
        {
            // Never returns null. Guid.Empty gives a descriptor that has no Id.
            return UADataSetFieldDescriptor.FromGuid(dataSetFieldId);
        }

        /// <summary>
        /// Implicit conversion operator to convert from a string to a <see cref="UADataSetFieldDescriptor"/>.
        /// </summary>
        /// <param name="name">Name of the field.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator UADataSetFieldDescriptor([CanBeNull] string name)
        {
            // Null text stays null rather than becoming an empty descriptor.
            return UADataSetFieldDescriptor.FromString(name);
        }

        /// <summary>
        /// Creates a new <see cref="UADataSetFieldDescriptor"/> from the provided dataset field Id.
        /// </summary>
        /// <param name="dataSetFieldId">Id of the dataset field.</param>
        [NotNull]
        public static UADataSetFieldDescriptor FromGuid(Guid dataSetFieldId)
        {
            return new UADataSetFieldDescriptor(dataSetFieldId);
        }

        /// <summary>
        /// Creates a new <see cref="UADataSetFieldDescriptor"/> from the provided dataset field name.
        /// </summary>
        /// <param name="name">Name of the dataset field.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static UADataSetFieldDescriptor FromString([CanBeNull] string name)
        {
            // Null is passed through, so FromString(null) and the implicit conversion from a null
            // string both yield null instead of throwing.
            if (name == null)
                return null;
            // An empty string is accepted here and gives a descriptor with an empty name.
            return new UADataSetFieldDescriptor(name);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the dataset field Id, if available.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        [Category("General")]
        [DisplayName("Dataset Field Id")]
        [Description("The dataset field Id, if available.")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Guid DataSetFieldId { get; set; }

        /// <summary>
        /// Gets or sets the dataset field Id string, if available.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        [Category("[Derived]")]
        [DefaultValue("")]
        [DisplayName("Dataset Field Id String")]
        [Description("The dataset field Id string, if available.")]
        [InvalidValue((string?)null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(false)]
        [XmlIgnore]
        public string DataSetFieldIdString
        {
            [ThrowsNothing]
            get
            {
                // An empty Guid gives an empty string rather than
                // 00000000-0000-0000-0000-000000000000. That way the setter, which maps an empty
                // string back to Guid.Empty, round-trips.
                if (!DataSetFieldId.IsEmpty())
                    return DataSetFieldId.ToString(""); // Simple form
                else
                    return "";
            }
            [Throws(typeof(ArgumentNullException))]
            [Throws(typeof(FormatException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // An empty string clears the Id. Any other text must be a format Guid.Parse
                // accepts, so "abc" throws FormatException and leaves DataSetFieldId unchanged.
                DataSetFieldId = String.IsNullOrEmpty(value)
                    ? Guid.Empty
                    // If the value is ill-formed, a FormatException is thrown.
                    : Guid.Parse(value);
            }
        }

        /// <summary>
        /// Gets a value determining whether this object has dataset field Id.
        /// </summary>
        /// <value>
        /// <c>true</c>, if <see cref="DataSetFieldId"/> is present. Otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DataSetFieldId"/>
        [Category("Classification")]
        [DefaultValue(false)]
        [DisplayName("Has Dataset Field Id")]
        [Description("Determines whether there is a dataset field Id in this dataset field descriptor.")]
        [IsValueEvident(true)]
        public bool HasDataSetFieldId
        {
            get { return DataSetFieldId != Guid.Empty; }
        }

        /// <summary>
        /// Gets a value determining whether this is a null descriptor.
        /// </summary>
        /// <value>
        /// <c>true</c>, if this is a null descriptor.
        /// Otherwise, <c>false</c>.
        /// </value>
        [Category("Classification")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        [Description("Determines whether this object represents a null dataset field descriptor.")]
        [IsValueEvident(true)]
        public override bool IsNull
        {
            // A descriptor with an Id is never null, even when the base part (the name) is empty.
            get { return base.IsNull && !HasDataSetFieldId; }
        }

        #endregion

        #region Instance Members

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Object to check for equality.</param>
        [ContractAnnotation("null => false")]
        public override bool Equals(object? obj)
        {
            // Null and same-reference cases are settled before the type test. Objects of any other
            // type are never equal.
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as UADataSetFieldDescriptor;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the base hash with the field Id, the same two parts that Equals compares,
            // so descriptors that are equal always hash alike. The unchecked context lets the
            // multiplication by 397 wrap around instead of throwing on overflow.
            return unchecked(base.GetHashCode()*397 ^ DataSetFieldId.GetHashCode());
        }

        /// <summary>
        /// Modifies the descriptor by setting its name to an empty string.
        /// </summary>
        public void Logicalize()
        {
            // Only the name is cleared, so an Id left in place becomes the sole identity.
            // RequiresResolution then returns true whenever an Id is present.
            Name = "";
        }
        #endregion

        #region "_UADataSetFieldDescriptor" Support

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetFieldDescriptor.DisplayString
        {
            // COM clients get the same text as the default ToString.
            get { return this.ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetFieldDescriptor.DataSetFieldIdString
        {
            get { return this.DataSetFieldIdString; }
            // COM callers may pass null, which would throw in the managed setter. Mapping it to an
            // empty string clears the Id instead.
            set { this.DataSetFieldIdString = value ?? ""; }
        }

        /// <summary>
        /// COM clients cannot reach Object.GetType, so the interface re-exposes it and returns the
        /// runtime type.
        /// </summary>
        Type _UADataSetFieldDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Overridden Members

        /// <summary>
        /// Determines whether this descriptor requires resolution using an OPC server online or offline configuration.
        /// </summary>
        /// <value>
        /// <c>true</c>, if resolution using an OPC server online or offline configuration is required.
        /// </value>
        /// <param name="transportProfileUriString">Transport profile URI in the string form (for which the object is resolved).</param>
        /// <param name="assumeTopicTree">
        /// A hint indicating that the value of <see cref="UAPubSubObjectDescriptor.Name">Name</see> should be treated
        /// as a topic, even if it matches the normal form of an OPC UA browse path.
        /// </param>
        [Category("Classification")]
        [DefaultValue(false)]
        [MustUseReturnValue]
        public override bool RequiresResolution(string transportProfileUriString, bool assumeTopicTree)
        {
            // The profile string must not be null even though this type never uses it, so every
            // override enforces the same contract.
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
            // The topic hint matters only to descriptors that interpret the name; here the
            // decision rests on the name and Id alone.
            ObjectUtilities.Ignore(assumeTopicTree);

            // Only a descriptor that has an Id but no name needs looking up; once a name is
            // present, it is used as it stands. Both empty gives false, so a null descriptor never
            // asks for resolution.
            return !HasName && HasDataSetFieldId;
        }

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation using the specified format
        /// and culture-specific format information.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the format string is "<c>S</c>", the name will be returned, or the id surrounded by parentheses when
        /// only an id is present, or <see cref="String.Empty">String.Empty</see> when neither is present.
        /// </para>
        /// <para>
        /// Otherwise, the name followed by the id surrounded by parentheses is returned, or the string representation
        /// of the id when there is no name.
        /// </para>
        /// </remarks>
        /// <param name="format">
        /// The format to use.
        /// </param>
        /// <param name="formatProvider">
        /// An <see cref="IFormatProvider"/> object that supplies format information about the current instance.
        /// Typically, this is a <see cref="CultureInfo"/> object.
        /// </param>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            #region Handle simple format string
            // The "S" format shows the name whenever there is one and hides the Id. The Id appears
            // in parentheses only when no name exists, and the result is an empty string when
            // neither is present.
            if (format == "S")
            {
                if (!HasName)
                {
                    if (!this.HasDataSetFieldId)
                        return string.Empty;
                    // The interpolation is formatted with the caller's provider, so only the
                    // parentheses and the Id's own text are involved.
                    return ((FormattableString)$"({this.DataSetFieldId})")
                        .ToString(formatProvider);
                }

                return Name;
            }
            #endregion

            var result = Name;
            if (HasDataSetFieldId)
            {
                // Without the "S" format, a name and an Id are joined with no separator, as in
                // Temp(<id>). An Id with no name appears bare, without parentheses, and a name
                // with no Id appears alone.
                result = HasName
                    ? result + ((FormattableString)$"({this.DataSetFieldId})").ToString(formatProvider)
                    : this.DataSetFieldId.ToString();
            }
            return result;
        }
        #endregion

        #region XML Serialization

        /// <summary>
        /// Reads this object from an XML reader (non-static implementation).
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The Id element is read after the base elements. This order must match
            // WriteXmlElement, or the reader will meet an unexpected element.
            this.DataSetFieldId = reader.ReadElementContentAsGuid("DataSetFieldId", XmlNs);
        }

        /// <summary>
        /// Writes this object to an XML writer (non-static implementation).
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Written after the base elements, in the same order that ReadXmlElement expects.
            writer.WriteElementStringAsGuid("DataSetFieldId", XmlNs, this.DataSetFieldId);
        }

        /// <summary>
        /// Retrieves the XML namespace of this object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The element namespace comes from this object's data contract namespace, so the
            // reader and the writer agree on it.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }
        #endregion

        #region Private Methods

        [NotNull]
        private UADataSetFieldDescriptor DeepClone()
        {
            // The copy constructor copies the base part and the Id, so the clone shares no mutable
            // state through this type's own fields.
            return new UADataSetFieldDescriptor(this);
        }

        private bool Equals(
            [NotNull] UADataSetFieldDescriptor other)
        {
            // Two descriptors are equal only when the base parts and the Ids both match. The same
            // name with different Ids gives false.
            return (base.Equals(other) && (this.DataSetFieldId == other.DataSetFieldId));
        }

        /// <summary>
        /// Also found by name through reflection; it lets a property grid reset the Id to
        /// Guid.Empty.
        /// </summary>
        private void ResetDataSetFieldId()
        {
            this.DataSetFieldId = Guid.Empty;
        }

        /// <summary>
        /// The property grid and designers find this method by name through reflection. The Id is
        /// treated as non-default, and so persisted, only when it is not Guid.Empty.
        /// </summary>
        private bool ShouldSerializeDataSetFieldId()
        {
            return (this.DataSetFieldId != Guid.Empty);
        }
        #endregion
    }
}
