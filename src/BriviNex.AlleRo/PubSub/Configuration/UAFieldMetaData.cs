using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents the metadata for a field in a dataset.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAFieldMetaData))]
    [ComVisible(true)]
    [DisplayName("OPC UA Field Metadata")]
    [Description("Provide the metadata for a field in a dataset.")]
    [Guid("5A7A0C93-FFB3-4ABE-BAD2-654047BE9419")]
    [TypeConverter(typeof(UAFieldMetaDataConverter))]
    [Designable]
    [CLSCompliant(true)]
    [Serializable]
    public sealed class UAFieldMetaData : UAPubSubObjectElement, _UAFieldMetaData
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        public UAFieldMetaData()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public UAFieldMetaData([NotNull] string name)
            : this(
                Always.PassThroughNonNull(name, nameof(name)),
                Guid.Empty,
                DefaultValueRank)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataSetFieldId">The unique ID for the field in the dataset.</param>
        public UAFieldMetaData([NotNull] string name, Guid dataSetFieldId)
            : this(
                Always.PassThroughNonNull(name, nameof(name)),
                dataSetFieldId,
                DefaultValueRank)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataSetFieldId">The unique ID for the field in the dataset.</param>
        /// <param name="valueRank">The value rank.</param>
        public UAFieldMetaData([NotNull] string name, Guid dataSetFieldId, int valueRank)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            // The rank is checked before any field is set, so a rejected rank leaves no half-built
            // instance.
            Always.Requires(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.");

            // This constructor leaves the built-in type as Null, the data type as UANodeId.Null,
            // the description empty and the array dimensions empty.
            DataSetFieldId = dataSetFieldId;
            _valueRank = valueRank;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAFieldMetaData(
            [NotNull] string name,
            Guid dataSetFieldId,
            [NotNull] string description,
            UADataSetFieldFlags dataSetFieldFlags,
            UABuiltInType builtInType,
            [NotNull] UANodeId dataTypeId,
            int valueRank,
            [NotNull] int[] arrayDimensions,
            [ValueLimits(0L, 4294967295L)] long maximumStringLength,
            [NotNull] UAKeyValueDictionary customPropertyValueDictionary)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            Always.RequiresNotNull(description, nameof(description));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.");
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));
            // The range is 0 to 4294967295, the full unsigned 32-bit range. It is held in a long
            // because an int cannot hold the upper half of it.
            Always.Requires<ArgumentOutOfRangeException>(maximumStringLength is >= 0 and <= 0xFFFFFFFF, nameof(maximumStringLength));
            Always.RequiresNotNull(customPropertyValueDictionary, nameof(customPropertyValueDictionary));

            _description = description;
            DataSetFieldFlags = dataSetFieldFlags;
            BuiltInType = builtInType;
            DataTypeId = dataTypeId;
            _valueRank = valueRank;
            // The caller's array is stored by reference. Later changes to that array show up in
            // this instance.
            _arrayDimensions = arrayDimensions;
            _maximumStringLength = maximumStringLength;
            // The dictionary is stored by reference, in the same way as the array dimensions.
            DataSetFieldId = dataSetFieldId;
            CustomPropertyValueDictionary = customPropertyValueDictionary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataSetFieldId">The unique ID for the field in the dataset.</param>
        /// <param name="builtInType">The built in type.</param>
        public UAFieldMetaData([NotNull] string name, Guid dataSetFieldId, UABuiltInType builtInType)
            : this(Always.PassThroughNonNull(name, nameof(name)), dataSetFieldId, builtInType, UANodeId.Null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataSetFieldId">The unique ID for the field in the dataset.</param>
        /// <param name="builtInType">The built in type.</param>
        /// <param name="dataTypeId">Data-type Id.</param>
        public UAFieldMetaData([NotNull] string name, Guid dataSetFieldId, UABuiltInType builtInType,
            [NotNull] UANodeId dataTypeId)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

            // The value rank stays at DefaultValueRank (-1), and the array dimensions stay empty.
            BuiltInType = builtInType;
            DataSetFieldId = dataSetFieldId;
            DataTypeId = dataTypeId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataSetFieldId">The unique ID for the field in the dataset.</param>
        /// <param name="builtInType">The built in type.</param>
        /// <param name="dataTypeId">Data-type Id.</param>
        /// <param name="valueRank">The value rank.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        public UAFieldMetaData([NotNull] string name, Guid dataSetFieldId, UABuiltInType builtInType,
            [NotNull] UANodeId dataTypeId, int valueRank, [NotNull] int[] arrayDimensions)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.");
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            BuiltInType = builtInType;
            DataSetFieldId = dataSetFieldId;
            DataTypeId = dataTypeId;
            _valueRank = valueRank;
            // The caller's array is stored by reference, as in the full constructor.
            _arrayDimensions = arrayDimensions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="builtInType">The built in type.</param>
        public UAFieldMetaData([NotNull] string name, UABuiltInType builtInType)
            : this(Always.PassThroughNonNull(name, nameof(name)), Guid.Empty, builtInType)
        {
        }

        #endregion

        #region Public constructors - cloning operations

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldMetaData"/> class using the specified instance.
        /// </summary>
        /// <param name="fieldMetaData">Instance to initialize the values from.</param>
        public UAFieldMetaData([NotNull] UAFieldMetaData fieldMetaData)
            : base(Always.PassThroughNonNull(fieldMetaData, nameof(fieldMetaData)))
        {
            // The dimensions are copied so that the copy and the source never share one mutable
            // array.
            _arrayDimensions = fieldMetaData.ArrayDimensions.TypedClone();
            BuiltInType = fieldMetaData.BuiltInType;
            DataSetFieldFlags = fieldMetaData.DataSetFieldFlags;
            DataSetFieldId = fieldMetaData.DataSetFieldId;
            // A new node Id is built so that the copy holds its own instance of the data type Id.
            _dataTypeId = new UANodeId(fieldMetaData.DataTypeId);
            _description = fieldMetaData.Description;
            _maximumStringLength = fieldMetaData.MaximumStringLength;
            _valueRank = fieldMetaData.ValueRank;
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Determines whether the two specified instance have the same value.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>True if left and right are equal; false if they are unequal.</returns>
        public static bool operator ==([CanBeNull] UAFieldMetaData left, [CanBeNull] UAFieldMetaData right)
        {
            // The static object.Equals handles the null cases. Two nulls are equal, and one null
            // is unequal. Both non-null values reach the override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified instance have a different value.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>True if left and right are unequal; false if they are equal.</returns>
        public static bool operator !=([CanBeNull] UAFieldMetaData left, [CanBeNull] UAFieldMetaData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the array dimensions.
        /// </summary>
        /// <value>The array dimensions.</value>
        /// <exception cref="ArgumentNullException">Thrown when the specified value is null.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Specifies the maximum supported length of each dimension.")]
        [Display(AutoGenerateField=false, Order=106, ShortName = "Array Dimensions")]
        [DisplayName("Array Dimensions")]
        [PropertyBehavior]
        [NotNull]
        public int[] ArrayDimensions
        {
            get => _arrayDimensions;
            set => _arrayDimensions = Always.PassThroughNonNull(value, nameof(value));
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private int[] _arrayDimensions = Array.Empty<int>();

        /// <summary>
        /// Gets or sets the built in type.
        /// </summary>
        /// <value>The built in type.</value>
        [DefaultValue(UABuiltInType.Null)]
        [Description("The built-in data type of the field.")]
        [Display(AutoGenerateField=true, Order=103, ShortName = "Built-In Type")]
        [DisplayName("Built-In Type")]
        [PropertyBehavior]
        public UABuiltInType BuiltInType { get; set; }

        /// <summary>
        /// Gets or sets the data set field flags.
        /// </summary>
        /// <value>The data set field flags.</value>
        [ColumnDisplay(MaximumWidth = 13)]
        [DefaultValue(UADataSetFieldFlags.None)]
        [Description("Flags for the field.")]
        [Display(AutoGenerateField=true, Order=109, ShortName = "Dataset Field Flags")]
        [DisplayName("Dataset Field Flags")]
        [PropertyBehavior]
        public UADataSetFieldFlags DataSetFieldFlags { get; set; }

        /// <summary>
        /// Gets or sets the unique Id of this field in the dataset.
        /// </summary>
        /// <value>The data set field Id.</value>
        [Description("The unique ID for the field in the dataset.")]
        [Display(AutoGenerateField=true, Order=101, ShortName = "Dataset Field Id")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Dataset Field Id")]
        [PropertyBehavior]
        [TypeConverter(typeof(GuidConverter))]
        public Guid DataSetFieldId { get; set; }

        /// <summary>
        /// Gets or sets the unique Id of this field in the dataset, expressed as a string.
        /// </summary>
        /// <value>The data set field Id, expressed as a string.</value>
        [NotNull]
        [Category("General")]
        [DefaultValue("00000000-0000-0000-0000-000000000000")]
        [Description("The unique ID for the field in the dataset, expressed as a string.")]
        [Display(AutoGenerateField=false, Order=102, ShortName = "Dataset Field Id String")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Dataset Field Id String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("{00000000-0000-0000-0000-000000000000}")]
        [XmlIgnore]
        public string DataSetFieldIdString
        {
            [Pure]
            get => DataSetFieldId.ToString();
            // Null is rejected first. Guid.Parse then throws FormatException for text that is not
            // a GUID, and it accepts both braced and plain forms.
            set => DataSetFieldId = Guid.Parse(Always.PassThroughNonNull(value, nameof(value)));
        }

        /// <summary>
        /// Gets or sets the data type's NodeId.
        /// </summary>
        /// <value>The data type's NodeId.</value>
        /// <exception cref="ArgumentNullException">Thrown when the specified value is null.</exception>
        [Description("The node Id of the data type of this field.")]
        [Display(AutoGenerateField=true, Order=104, ShortName = "Data Type Id")]
        [DisplayName("Data Type Id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UANodeId DataTypeId
        {
            get => _dataTypeId;
            set => _dataTypeId = Always.PassThroughNonNull(value, nameof(value));
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UANodeId _dataTypeId = UANodeId.Null;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        /// <exception cref="ArgumentNullException">Thrown when the specified value is null.</exception>
        [DefaultValue("")]
        [Description("Description of the field.")]
        [Display(AutoGenerateField=true, Order=110, ShortName = "Description")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        [NotNull]
        public string Description
        {
            get => _description;
            set => _description = Always.PassThroughNonNull(value, nameof(value));
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _description = "";

        /// <summary>
        /// Gets or sets the maximum string length.
        /// </summary>
        /// <value>The maximum string length.</value>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the specified value is out of range.</exception>
        [ColumnDisplay(MaximumWidth = 10, RefinementRank = 0)]
        [Description("Specifies the maximum supported length of a String or ByteString.")]
        [Display(AutoGenerateField=true, Order=107, ShortName = "Maximum String Length")]
        [DefaultValue(0L)]
        [DisplayName("Maximum String Length")]
        [PropertyBehavior]
        [ValueLimits(0, 4294967295L)]
        public long MaximumStringLength
        {
            get => _maximumStringLength;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The setter uses the same range as the full constructor. For example, 4294967295
                // is accepted and 4294967296 throws.
                Always.Requires<ArgumentOutOfRangeException>(
                    value is >= 0 and <= 0xFFFFFFFF, nameof(value));

                _maximumStringLength = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _maximumStringLength;

        /// <summary>
        /// Gets or sets the maximum string length.
        /// </summary>
        /// <value>The maximum string length.</value>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the specified value is out of range.</exception>
        // ReSharper disable once ThrowsXmlDoc
        [ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(0)]
        [Description("Specifies the maximum supported length of a String or ByteString, as 32-bit signed integer.")]
        [Display(AutoGenerateField=false, Order=108, ShortName = "Maximum String Length Int32")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Maximum String Length Int32")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [PropertyBehavior]
        [ValueLimits(0, 0x7FFFFFFF)]
        [XmlIgnore]
        public int MaximumStringLengthInt32
        {
            get
            {
                // The stored length can exceed what an int holds. For example, a value of
                // 3000000000 makes this getter throw OverflowException instead of wrapping to a
                // negative number.
                if (MaximumStringLength > Int32.MaxValue)
                    throw new OverflowException().SetErrorId("BriviNex.{0407D831}");
                return (int)_maximumStringLength;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Only the lower bound needs checking here. Every non-negative int (at most
                // 2147483647) is below the 4294967295 limit that MaximumStringLength enforces.
                Always.Requires<ArgumentOutOfRangeException>(0 <= value, nameof(value));

                MaximumStringLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the value rank.
        /// </summary>
        /// <value>The value rank.</value>
        /// <exception cref="ArgumentException">The specified value is invalid.</exception>
        [ColumnDisplay(MaximumWidth = 5, RefinementRank = 0)]
        [DefaultValue(DefaultValueRank)]
        [Description("Indicates whether the data type is an array and how many dimensions the array has.")]
        [Display(AutoGenerateField=true, Order=105, ShortName = "Value Rank")]
        [DisplayName("Value Rank")]
        [PropertyBehavior]
        public int ValueRank
        {
            get => _valueRank;
            set
            {
                // An invalid rank throws and leaves the previous value in place.
                Always.Requires(UAUtilities.IsValidValueRank(value), "The value rank is invalid.");

                _valueRank = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _valueRank = DefaultValueRank;

        #endregion

        #region Public methods

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An object of another type, including a derived or unrelated element, is never equal.
            // Matching types go to the typed comparison below.
            return obj is UAFieldMetaData other && Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash comes only from the base state. Equal instances also agree in base.Equals,
            // so their hashes match. Changing the members declared here never changes the hash.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>Deep copy of this instance.</returns>
        // ReSharper disable once UnusedMember.Global
        public override object Clone()
        {
            return DeepClone();
        }

        /// <inheritdoc />
        public override string ToString(string? format, IFormatProvider? formatProvider)
        {
            // For example, with a promoted field, a GUID and a description, the result reads
            // 'Temp'*: (specs) dataTypeId {guid}, "text". The '*' marks the PromotedField flag.
            var result = ((FormattableString)$"'{Name}'").ToString(formatProvider);

            if (DataSetFieldFlags.HasFlag(UADataSetFieldFlags.PromotedField))
                result += '*';

            result += ((FormattableString)$": ({UAUtilities.ValueSpecsToString(BuiltInType, ValueRank, ArrayDimensions)}) {DataTypeId}").ToString(formatProvider);

            // An empty GUID is left out of the text. The B format wraps the GUID in braces.
            if (!DataSetFieldId.IsEmpty())
                result += ((FormattableString)$" {DataSetFieldId:B}").ToString(formatProvider);

            if (!string.IsNullOrEmpty(Description))
                result += ((FormattableString)$", \"{Description}\"").ToString(formatProvider);

            return result;
        }

        #endregion

        #region Explicitly implemented interface methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAFieldMetaData.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object?[] _UAFieldMetaData.ArrayDimensions
        {
            // COM clients get the dimensions as an array of boxed ints rather than an int array.
            get => new List<object?>(ArrayDimensions.Cast<object?>()).ToArray();
            // A null array or a null element is rejected. Each element goes through
            // Convert.ToInt32, so numeric or string values are converted, and values outside the
            // int range throw.
            set => ArrayDimensions = Always.PassThroughAllNonNull(value, nameof(value)).Select(Convert.ToInt32).ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAFieldMetaData.DataSetFieldIdString
        {
            get => DataSetFieldIdString;
            // A null from COM becomes an empty string rather than an ArgumentNullException.
            // Guid.Parse then rejects the empty string with FormatException.
            set => DataSetFieldIdString = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAFieldMetaData.Name
        {
            get => Name;
            // A null name from COM is stored as an empty string.
            set => Name = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAFieldMetaData.Description
        {
            get => Description;
            // A null description from COM is stored as an empty string, so the non-null rule of
            // Description holds.
            set => Description = value ?? "";
        }

        void _UAFieldMetaData.SetArrayDimensions(ref int[]? value)
        {
            // The ref parameter is only read. The caller's variable is not replaced.
            ArrayDimensions = Always.PassThroughNonNull(value, nameof(value));
        }

        Type _UAFieldMetaData.GetType()
        {
            // This exposes the runtime type to COM clients through the interface.
            return base.GetType();
        }

        #endregion

        #region Private instance methods

        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element content is read first, matching the order in which WriteXmlElement
            // writes it.
            base.ReadXmlElement(reader);
            // The elements are read in the same fixed order in which WriteXmlElement writes them.
            // Both methods must change together. A missing list gives an empty array, which
            // matches the writer leaving out an empty list.
            ArrayDimensions = reader.DeserializeListOrEmpty(nameof(ArrayDimensions), XmlNs,
                xmlReader => xmlReader.ReadElementContentAsInt("Element", XmlNs)).ToArray();
            // Each defaulted element falls back to the same default the writer uses when it skips
            // the element. Values equal to their default therefore round-trip.
            BuiltInType = reader.ReadElementContentAsEnumWithDefault(nameof(BuiltInType), XmlNs, UABuiltInType.Null);
            DataSetFieldFlags = reader.ReadElementContentAsEnumWithDefault(nameof(DataSetFieldFlags), XmlNs, UADataSetFieldFlags.None);
            DataSetFieldId = reader.ReadElementContentAsGuidWithDefault(nameof(DataSetFieldId), XmlNs, Guid.Empty);
            // The data type Id is required. Unlike the others it is written unconditionally, so it
            // has no default.
            DataTypeId = reader.DeserializeNotNull<UANodeId>(nameof(DataTypeId), XmlNs);
            Description = reader.ReadElementContentAsStringWithDefault(nameof(Description), XmlNs, "");
            // This goes through the property setter, so a stored value outside 0 to 4294967295
            // throws while reading.
            MaximumStringLength = reader.ReadElementContentAsLongWithDefault(nameof(MaximumStringLength), XmlNs, default(long));
            // This also goes through the setter, so an invalid rank in the XML throws.
            ValueRank = reader.ReadElementContentAsIntWithDefault(nameof(ValueRank), XmlNs, DefaultValueRank);
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Nothing is written for an empty array. Each dimension becomes its own "Element"
            // child.
            writer.SerializeSequenceIfNotEmpty(nameof(ArrayDimensions), XmlNs, ArrayDimensions, (xmlWriter, l) => xmlWriter.WriteElementStringAsInt("Element", XmlNs, l));
            writer.WriteElementStringAsEnumWithDefault(nameof(BuiltInType), XmlNs, BuiltInType, UABuiltInType.Null);
            writer.WriteElementStringAsEnumWithDefault(nameof(DataSetFieldFlags), XmlNs, DataSetFieldFlags, UADataSetFieldFlags.None);
            // An empty GUID is left out, and the reader restores it as Guid.Empty.
            writer.WriteElementStringAsGuidWithDefault(nameof(DataSetFieldId), XmlNs, DataSetFieldId, default);
            writer.Serialize(nameof(DataTypeId), XmlNs, DataTypeId);
            writer.WriteElementStringWithDefault(nameof(Description), XmlNs, Description, "");
            writer.WriteElementStringAsLongWithDefault(nameof(MaximumStringLength), XmlNs, MaximumStringLength, default(long));
            writer.WriteElementStringAsIntWithDefault(nameof(ValueRank), XmlNs, ValueRank, DefaultValueRank);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// All child elements use this one namespace, and the reader looks them up in the same
        /// namespace.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAFieldMetaData>(this);

        #endregion

        #region Private methods

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        /// <returns>Deep clone of this instance.</returns>
        [NotNull]
        private UAFieldMetaData DeepClone()
        {
            return new UAFieldMetaData(this);
        }

        private bool Equals([NotNull] UAFieldMetaData other)
        {
            // The array dimensions are compared by content, not by reference. Two instances with
            // separate arrays holding {2, 3} are equal.
            return
                base.Equals(other)
                && _arrayDimensions.SequenceEqual(other._arrayDimensions)
                && _dataTypeId.Equals(other._dataTypeId)
                && string.Equals(_description, other._description)
                && _maximumStringLength == other._maximumStringLength
                && _valueRank == other._valueRank
                && BuiltInType == other.BuiltInType
                && DataSetFieldFlags == other.DataSetFieldFlags
                && DataSetFieldId.Equals(other.DataSetFieldId);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// The designer calls this to reset the dimensions to empty, which is the same state
        /// ShouldSerializeArrayDimensions treats as default.
        /// </summary>
        private void ResetArrayDimensions()
        {
            ArrayDimensions = Array.Empty<int>();
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeArrayDimensions()
        {
            // Only a non-empty array is persisted by the designer.
            return ArrayDimensions.Length > 0;
        }

        private void ResetDataSetFieldId()
        {
            DataSetFieldId = Guid.Empty;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeDataSetFieldId()
        {
            // The empty GUID counts as the default, matching ResetDataSetFieldId.
            return DataSetFieldId != Guid.Empty;
        }

        private void ResetDataTypeId()
        {
            DataTypeId = UANodeId.Null;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeDataTypeId()
        {
            // UANodeId.Null counts as the default, matching ResetDataTypeId.
            return !DataTypeId.IsNull;
        }

        #endregion

        #region Public constants

        /// <summary>
        /// In the value rank convention used here, -1 denotes a scalar. That is why it is the
        /// default for a field with no array shape.
        /// </summary>
        public const int DefaultValueRank = -1;

        #endregion
    }
}
