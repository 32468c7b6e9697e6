/*
 * Holds the metadata that describes a dataset: a name, a description, an optional class Guid, a
 * configuration version and an ordered collection of field metadata, on top of the data type
 * schema kept by the base class. Most constructors funnel into the five-argument one, which checks
 * every argument before storing it. The copy constructor instead builds new version and field
 * objects from the source. Equality, hashing, display text and XML reading and writing all work
 * from the same few values. The explicitly implemented COM interface members turn null strings
 * into empty ones and convert untyped arrays before handing off to the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Implementation;

#pragma warning disable CA1002 // Do not expose generic lists

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
#pragma warning disable IDE0079 // Remove unnecessary suppression

    /// <summary>
    /// Enumerating an instance yields the contents of Fields in collection order, so a foreach over
    /// the metadata visits its fields directly.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADataSetMetaData))]
    [ComVisible(true)]
    [Guid("4F957DCE-3C60-4251-9BEE-24535D42A302")]
    [Description("Describes the content and semantic of a dataset.")]
    [Designable]
    [DisplayName("OPC UA DataSet Metadata")]
    [CLSCompliant(true)]
    [Serializable]
    [TypeConverter(typeof(UADataSetMetaDataConverter))]
    public sealed class UADataSetMetaData : UAHeaderDataTypeSchema, _UADataSetMetaData, INonNullEnumerable<UAFieldMetaData>
#pragma warning restore IDE0079 // Remove unnecessary suppression
    {
        /// <summary>
        /// Starts with empty name and description, no class Guid and a freshly constructed
        /// configuration version, whereas the name-based constructors below pass
        /// UAConfigurationVersion.Null; Fields comes from its property initializer as an empty
        /// collection.
        /// </summary>
        public UADataSetMetaData()
        {
            this._configurationVersion = new UAConfigurationVersion();
            this._description = "";
            this._name = "";
        }

        /// <summary>
        /// Delegates with an empty description, UAFieldMetaDataCollection.Empty as the fields,
        /// Guid.Empty and UAConfigurationVersion.Null; the name is checked before delegation so a
        /// null name fails here.
        /// </summary>
        public UADataSetMetaData([NotNull] string name)
            : this(Always.PassThroughNonNull(name, nameof(name)), "", /*fields=*/UAFieldMetaDataCollection.Empty,
                /*dataSetClassId=*/Guid.Empty, UAConfigurationVersion.Null)
        {
        }

        public UADataSetMetaData([NotNull] string name, [ItemNotNull, NotNull] UAFieldMetaDataCollection fields)
            : this(Always.PassThroughNonNull(name, nameof(name)), "", Always.PassThroughAllNonNull(fields, nameof(fields)),
                /*dataSetClassId=*/Guid.Empty, UAConfigurationVersion.Null)
        {
        }

        public UADataSetMetaData([NotNull] string name, [ItemNotNull, NotNull] UAFieldMetaDataCollection fields,
            [NotNull] UAConfigurationVersion configurationVersion)
            : this(Always.PassThroughNonNull(name, nameof(name)), "", Always.PassThroughAllNonNull(fields, nameof(fields)),
                /*dataSetClassId=*/Guid.Empty, Always.PassThroughNonNull(configurationVersion, nameof(configurationVersion)))
        {
        }

        /// <summary>
        /// Every argument is checked first, including each item of fields, so nothing is assigned
        /// if any check fails; the fields collection is stored by reference in the get-only Fields,
        /// so later changes to the caller's collection show up in this instance and the reverse.
        /// </summary>
        public UADataSetMetaData([NotNull] string name, [NotNull] string description,
            [ItemNotNull, NotNull] UAFieldMetaDataCollection fields, Guid dataSetClassId,
            [NotNull] UAConfigurationVersion configurationVersion)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(description, nameof(description));
            Always.RequiresAllNotNull(fields, nameof(fields));
            Always.RequiresNotNull(configurationVersion, nameof(configurationVersion));

            this._name = name;
            this._description = description;
            this.Fields = fields;
            this.DataSetClassId = dataSetClassId;
            this._configurationVersion = configurationVersion;
        }

        /// <summary>
        /// Unlike the other constructors this does not share the source's objects: the
        /// configuration version is rebuilt from the source's and each field is copied into this
        /// instance's own Fields collection, so adding to or removing from the copy's Fields leaves
        /// the source's collection untouched.
        /// </summary>
        public UADataSetMetaData([NotNull] UADataSetMetaData dataSetMetaData)
            : base(Always.PassThroughNonNull(dataSetMetaData, nameof(dataSetMetaData)))
        {
            this._configurationVersion = new UAConfigurationVersion(dataSetMetaData.ConfigurationVersion);
            this._description = dataSetMetaData.Description;
            this.DataSetClassId = dataSetMetaData.DataSetClassId;
            this._name = dataSetMetaData.Name;

            dataSetMetaData.Fields.ForAll(data => this.Fields.Add(new UAFieldMetaData(data)));
        }

        /// <summary>
        /// Builds nameless metadata around the given fields; the collection is shared with the
        /// caller as in the five-argument constructor.
        /// </summary>
        public UADataSetMetaData([ItemNotNull, NotNull] UAFieldMetaDataCollection fields)
            :
            this(string.Empty, string.Empty, Always.PassThroughAllNonNull(fields, nameof(fields)),
                /*dataSetClassId=*/Guid.Empty, UAConfigurationVersion.Null)
        {
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false when only one side is null; otherwise
        /// it calls the overridden Equals, so the operators compare by value.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataSetMetaData left, [CanBeNull] UADataSetMetaData right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UADataSetMetaData left, [CanBeNull] UADataSetMetaData right)
        {
            return !object.Equals(left, right);
        }

        [Description("The configuration version for the current configuration of the dataset.")]
        [DisplayName("Configuration Version")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAConfigurationVersion ConfigurationVersion
        {
            get => this._configurationVersion;
            // Rejects null so the backing field stays non-null for Equals, GetHashCode and XML
            // writing.
            set => this._configurationVersion = Always.PassThroughNonNull(value, nameof(value));
        }

        [Description("Provides the globally unique identifier of the class of dataset if the dataset is based on a dataset class.")]
        [DisplayName("Dataset Class Id")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(GuidConverter))]
        public Guid DataSetClassId { get; set; }

        [Category("General")]
        [DefaultValue("00000000-0000-0000-0000-000000000000")]
        [Description("Provides the globally unique identifier of the class of dataset if the dataset is based on a dataset class, expressed as a string.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Dataset Class Id String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("{00000000-0000-0000-0000-000000000000}")]
        [XmlIgnore]
        public string DataSetClassIdString
        {
            [Pure]
            get => this.DataSetClassId.ToString();
            // The getter uses Guid's default format without braces; the setter accepts any format
            // Guid.Parse understands and throws FormatException on malformed text, for example
            // "{00000000-0000-0000-0000-000000000000}" parses while "abc" throws.
            set => this.DataSetClassId = Guid.Parse(Always.PassThroughNonNull(value, nameof(value)));
        }

        [DefaultValue("")]
        [Description("Description of the dataset.")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Description
        {
            get => this._description;
            set => this._description = Always.PassThroughNonNull(value, nameof(value));
        }

        [DefaultValue(0)]
        [Description("Number of fields in the dataset.")]
        [DisplayName("Field Count")]
        public int FieldCount => this.Fields.Count;

        [Description("The metadata for the fields in the dataset.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Fields")]
        public UAFieldMetaDataCollection Fields { get; } = new UAFieldMetaDataCollection();

        [DefaultValue(false)]
        [Description("Determines whether data set class Id is provided with the dataset metadata.")]
        [DisplayName("Has Dataset Class Id")]
        public bool HasDataSetClassId => !this.DataSetClassId.IsEmpty();

        [DefaultValue(false)]
        [Description("Determines whether any promoted fields are provided with the dataset metadata.")]
        [DisplayName("Has Promoted Fields")]
        public bool HasPromotedFields => this.PromotedFieldCount != 0;

        [DefaultValue("")]
        [Description("Name of the dataset.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Name
        {
            get => this._name;
            set => this._name = Always.PassThroughNonNull(value, nameof(value));
        }

        [DefaultValue(0)]
        [Description("Number of promoted fields in the dataset.")]
        [DisplayName("Promoted Field Count")]
        public int PromotedFieldCount => this.Fields.Count(data => data.DataSetFieldFlags.HasFlag(UADataSetFieldFlags.PromotedField));

        [Description("Adds a field metadata.")]
        public void Add([NotNull] UAFieldMetaData fieldMetaData)
        {
            // Appends to whatever collection Fields refers to, which may be one shared with a
            // constructor's caller.
            this.Fields.Add(Always.PassThroughNonNull(fieldMetaData, nameof(fieldMetaData)));
        }

        /// <summary>
        /// Null and objects of any other type compare unequal; the reference check skips the
        /// field-by-field comparison when both sides are the same object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            return obj is UADataSetMetaData other && this.Equals(other);
        }

        /// <summary>
        /// Combines base, class Guid, configuration version and name by multiplying by 397 and
        /// XOR-ing, e.g. h1 = h0 * 397 ^ g; unchecked lets the product wrap instead of throwing.
        /// Description and fields are left out, so instances differing only in them collide, while
        /// any two that Equals accepts still get the same value.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ this.DataSetClassId.GetHashCode();
                hashCode = hashCode * 397 ^ this._configurationVersion.GetHashCode();
                hashCode = hashCode * 397 ^ this._name.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// With both exclusions null the name is always shown, since Name is never null, and the
        /// class Guid is shown whenever present, e.g. "\"Line1\", DataSetClassId=..., 2 field(s)"
        /// or "\"\", 0 field(s)".
        /// </summary>
        public override string ToString()
        {
            return this.ToStringExcept(exceptName: null, exceptDataSetClassId: null);
        }

        #region // IDeepCloneable

        /// <summary>
        /// Returns a new instance made by the copy constructor, so the clone owns its own fields
        /// collection.
        /// </summary>
        public override object Clone()
        {
            return this.DeepClone();
        }

        #endregion

        #region // INonNullEnumerable<UAFieldMetaData> members

        public IEnumerator<UAFieldMetaData> GetEnumerator()
        {
            return this.Fields.GetEnumerator();
        }

        #endregion

        #region // IEnumerable members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region // _UADataSetMetaData members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetMetaData.DisplayString => this.ToString();

        /// <summary>
        /// Forwards to the base class's explicit interface implementation after rejecting a null
        /// list.
        /// </summary>
        object[] _UADataSetMetaData.FindDataTypeDescriptions(object dataTypeIdList, bool searchSupertypes)
        {
            return ((_UAHeaderDataTypeSchema)this).FindDataTypeDescriptions(Always.PassThroughNonNull(dataTypeIdList, nameof(dataTypeIdList)),
                searchSupertypes);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UADataSetMetaData.EnumDescriptions => this.EnumDescriptions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _UADataSetMetaData.NamespaceArray
        {
            get => this.NamespaceArray;
            // Each element of the untyped array is cast to string, which throws
            // InvalidCastException for non-string items, and passed through
            // StringUtilities.NullToEmpty before the result is stored as a new array.
            set => this.NamespaceArray = Always.PassThroughNonNull(value, nameof(value)).Cast<string>().Select((Func<string, string>)StringUtilities.NullToEmpty).ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UADataSetMetaData.SimpleTypeDescriptions => this.SimpleTypeDescriptions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ICollection _UADataSetMetaData.StructureDescriptions => this.StructureDescriptions;

        /// <summary>
        /// The array is stored as given and the ref parameter itself is not reassigned.
        /// </summary>
        void _UADataSetMetaData.SetNamespaceArray(ref string[] value)
        {
            this.NamespaceArray = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// A null from a COM client becomes an empty string, which Guid.Parse then rejects with
        /// FormatException instead of the ArgumentNullException the typed property would raise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetMetaData.DataSetClassIdString
        {
            get => this.DataSetClassIdString;
            // ReSharper disable once ConstantConditionalAccessQualifier -- ComVisible boundary
            set => this.DataSetClassIdString = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetMetaData.Description
        {
            get => this.Description;
            // ReSharper disable once ConstantConditionalAccessQualifier -- ComVisible boundary
            set => this.Description = value ?? "";
        }

        /// <summary>
        /// Null from a COM client becomes an empty name instead of raising ArgumentNullException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetMetaData.Name
        {
            get => this.Name;
            // ReSharper disable once ConstantConditionalAccessQualifier -- ComVisible boundary
            set => this.Name = value ?? "";
        }

        /// <summary>
        /// The untyped argument is cast to UAFieldMetaData, so an object of any other type throws
        /// InvalidCastException after the null check.
        /// </summary>
        void _UADataSetMetaData.Add(object fieldMetaData)
        {
            this.Add((UAFieldMetaData)Always.PassThroughNonNull(fieldMetaData, nameof(fieldMetaData)));
        }

        #endregion

        /// <summary>
        /// Elements are read in the same order WriteXmlElement writes them, base content first;
        /// each value falls back to the same default the writer is given, and SetRange fills Fields
        /// from the deserialized list, with each list item read from an "Element" child.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            this.ConfigurationVersion = reader.DeserializeWithDefault<UAConfigurationVersion>("ConfigurationVersion", this.XmlNs, UAConfigurationVersion.Null);
            this.DataSetClassId = reader.ReadElementContentAsGuidWithDefault("DataSetClassId", this.XmlNs, Guid.Empty);
            this.Description = reader.ReadElementContentAsStringWithDefault("Description", this.XmlNs, "");
            this.Fields.SetRange(reader.DeserializeListOrEmpty<UAFieldMetaData>("Fields", this.XmlNs, xmlReader=>xmlReader.DeserializeNotNull<UAFieldMetaData>("Element", this.XmlNs)));
            this.Name = reader.ReadElementContentAsStringWithDefault("Name", this.XmlNs, "");
        }

        /// <summary>
        /// The order here must match ReadXmlElement exactly, since the reader consumes elements in
        /// sequence; Fields goes through SerializeSequenceIfNotEmpty, and each field is wrapped in
        /// an "Element" child as the reader expects.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("ConfigurationVersion", this.XmlNs, this.ConfigurationVersion, UAConfigurationVersion.Null);
            writer.WriteElementStringAsGuidWithDefault("DataSetClassId", this.XmlNs, this.DataSetClassId, Guid.Empty);
            writer.WriteElementStringWithDefault("Description", this.XmlNs, this.Description, "");

            writer.SerializeSequenceIfNotEmpty("Fields", this.XmlNs, this.Fields,
                (xmlWriter, data) => xmlWriter.Serialize("Element", this.XmlNs, data));

            writer.WriteElementStringWithDefault("Name", this.XmlNs, this.Name, "");
        }

        /// <summary>
        /// Drops the name when it equals exceptName and drops the class Guid when absent or equal
        /// to exceptDataSetClassId; e.g. name "Line1" with exceptName "Line1", no class Guid and
        /// two fields gives "2 field(s)". The field count is always appended.
        /// </summary>
        [NotNull]
        internal string ToStringExcept([CanBeNull] string exceptName, Guid? exceptDataSetClassId)
        {
            var result = "";

            if (this.Name != exceptName)
                result += $"\"{this.Name}\", ";
            if (this.HasDataSetClassId)
            {
                if (this.DataSetClassId != exceptDataSetClassId)
                    result += $"DataSetClassId={this.DataSetClassId}, ";
            }

            result += $"{this.FieldCount} field(s)";

            return result;
        }

        /// <summary>
        /// The XML namespace is looked up for this instance through ObjectUtilities, so reader and
        /// writer use the same one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        [NotNull]
        private UADataSetMetaData DeepClone()
        {
            return new UADataSetMetaData(this);
        }

        /// <summary>
        /// Strings are compared ordinally and fields element by element in order with
        /// SequenceEqual, so the same fields in a different order make two instances unequal.
        /// </summary>
        private bool Equals([NotNull] UADataSetMetaData other)
        {
            return base.Equals((UAHeaderDataTypeSchema)other) && this.DataSetClassId.Equals(other.DataSetClassId) &&
                   object.Equals(this._configurationVersion, other._configurationVersion) &&
                   string.Equals(this._description, other._description) && string.Equals(this._name, other._name) &&
                   this.Fields.SequenceEqual(other.Fields);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Together with the ShouldSerialize methods below, these follow the Reset and
        /// ShouldSerialize naming pattern that component-model designers find by reflection to
        /// restore defaults and to decide whether a property counts as changed.
        /// </summary>
        private void ResetConfigurationVersion()
        {
            this.ConfigurationVersion = UAConfigurationVersion.Null;
        }

        private bool ShouldSerializeConfigurationVersion()
        {
            return this.ConfigurationVersion != UAConfigurationVersion.Null;
        }

        private void ResetDataSetClassId()
        {
            this.DataSetClassId = Guid.Empty;
        }

        private bool ShouldSerializeDataSetClassId()
        {
            return this.DataSetClassId != Guid.Empty;
        }

        private void ResetFields()
        {
            this.Fields.Clear();
        }

        /// <summary>
        /// A non-empty collection counts as changed, matching the empty Fields collection of the
        /// default constructor.
        /// </summary>
        private bool ShouldSerializeFields()
        {
            return this.Fields.Count != 0;
        }

        /// <summary>
        /// Gives COM clients the runtime type, since the interface declares its own GetType.
        /// </summary>
        System.Type _UADataSetMetaData.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// Kept non-null by every constructor and setter; GetHashCode and Equals rely on this when
        /// they use it without null checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAConfigurationVersion _configurationVersion;

        /// <summary>
        /// Kept non-null by every constructor and by the Description setter, which rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        /// <summary>
        /// Kept non-null by every constructor and by the Name setter; GetHashCode calls GetHashCode
        /// on it directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;
    }
}
