/*
 * Holds the configuration of one dataset writer: its writer ID, key frame count, published dataset
 * name, field content mask and optional message and transport parameters. Property setters enforce
 * value ranges and reject null names, and a 32-bit view of the key frame count converts to and
 * from the 64-bit stored value with checks. The copy constructor, which Clone also uses, calls
 * TypedClone on the parameter objects. Equality requires the same runtime type and compares every
 * setting, and the COM interface members turn null strings into empty ones. Internal Provides*
 * properties look at the kind of message parameters (JSON, UADP or none) to report which header
 * fields dataset messages would carry.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Testing = BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// A dataset writer element in the PubSub configuration.
    /// </summary>
    [Description("Represents a dataset writer element in the PubSub configuration.")]
    [Serializable]
    [DisplayName("OPC UA DataSet Writer Element")]
    [Guid("8583E60F-A939-4FA8-A864-1BFDA1F7FF8D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADataSetWriterElement))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    [SuppressMessage("Meziantou.Analyzer", "MA0040:Add a cancellation token", Justification = "Interface")]
    public class UADataSetWriterElement : UAPubSubComponentElement, _UADataSetWriterElement
    {
        #region Private Fields

        /// <summary>
        /// Backing field for DataSetWriterId; its setter keeps it within 0 to 65535, the range of
        /// an unsigned 16-bit value.
        /// </summary>
        [SuppressMessage("CodeQuality", "IDE0069:Disposable fields should be disposed", Justification = "Not disposable")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _dataSetWriterId;

        /// <summary>
        /// Stored as long because its allowed range of 0 to 4294967295 (the unsigned 32-bit range)
        /// does not fit in an int.
        /// </summary>
        [SuppressMessage("CodeQuality", "IDE0069:Disposable fields should be disposed", Justification = "Not disposable")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _keyFrameCount;

        /// <summary>
        /// Starts as the empty string and its setter refuses null, so this field is never null.
        /// </summary>
        [NotNull]
        [SuppressMessage("CodeQuality", "IDE0069:Disposable fields should be disposed", Justification = "String not disposable")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _publishedDataSetName = string.Empty;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Default constructor that initializes all fields to default values.
        /// </summary>
        public UADataSetWriterElement()
        {
        }

        /// <summary>
        /// Constructor that initializes the name.
        /// </summary>
        /// <param name="name">Name of the dataset writer element.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is a <see langword="null" />.</exception>
        public UADataSetWriterElement([NotNull] string name) : base(Always.PassThroughNonNull(name))
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetWriterElement">Element to copy from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSetWriterElement"/> is a <see langword="null" />.</exception>
        public UADataSetWriterElement([NotNull] UADataSetWriterElement dataSetWriterElement)
            : this((UAPubSubComponentElement) Always.PassThroughNonNull(dataSetWriterElement))
        {
            // The cast in the initializer picks the component-element constructor, so the base
            // copies inherited state before these assignments run; without the cast the call would
            // bind to this same copy constructor.
            DataSetFieldContentMask = dataSetWriterElement.DataSetFieldContentMask;
            // Fields are copied directly, skipping the setter checks, because the source's values
            // already passed them.
            _dataSetWriterId = dataSetWriterElement._dataSetWriterId;
            _keyFrameCount = dataSetWriterElement._keyFrameCount;
            // TypedClone is called on each parameter object instead of sharing the reference, and
            // a null source leaves the property null.
            MessageParameters = dataSetWriterElement.MessageParameters?.TypedClone();
            // Strings are immutable, so sharing the reference is enough here.
            _publishedDataSetName = dataSetWriterElement._publishedDataSetName;
            TransportParameters = dataSetWriterElement.TransportParameters?.TypedClone();
        }


        /// <summary>
        /// Constructor that uses another component element as a base.
        /// </summary>
        /// <param name="pubSubComponentElement">PubSub component element whose part is this descriptor element.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pubSubComponentElement"/> is a <see langword="null" />.</exception>
        public UADataSetWriterElement([NotNull] UAPubSubComponentElement pubSubComponentElement)
            : base(Always.PassThroughNonNull(pubSubComponentElement))
        {
        }

        #endregion

        #region "Operators"

        /// <summary>
        /// The static object.Equals returns true when both sides are null and false when only one
        /// is; otherwise it calls the overridden Equals(object).
        /// </summary>
        public static bool operator ==([CanBeNull] UADataSetWriterElement left, [CanBeNull] UADataSetWriterElement right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// The exact negation of ==, so the two operators always agree.
        /// </summary>
        public static bool operator !=([CanBeNull] UADataSetWriterElement left, [CanBeNull] UADataSetWriterElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Converts this instance to a <see cref="UADataSetWriterDescriptor"/> instance.
        /// </summary>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator UADataSetWriterDescriptor?([CanBeNull] UADataSetWriterElement dataSetWriterElement)
        {
            // The null-conditional call makes a null element convert to a null descriptor, as the
            // contract annotation states.
            return dataSetWriterElement?.ToUADataSetWriterDescriptor();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Defines flags to include dataset field related information like status and timestamp
        /// in addition to the field value in the dataset message.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Dataset Field Content Mask", Order = 203)]
        [Description("Defines flags to include dataset field related information like status and timestamp in addition to the field value in the dataset message.")]
        [DefaultValue(UADataSetFieldContentMask.None)]
        [DisplayName("Dataset Field Content Mask")]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public UADataSetFieldContentMask DataSetFieldContentMask { get; set; }

        /// <summary>
        /// Defines the unique ID of the dataset writer for a published dataset.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Dataset Writer Id", Order = 201)]
        [ColumnDisplay(MaximumWidth = 7)]
        [Description("Defines the unique ID of the dataset writer for a published dataset.")]
        [DefaultValue(0)]
        [DisplayName("Dataset Writer Id")]
        [ValueLimits(0, 65535)]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public int DataSetWriterId
        {
            get => _dataSetWriterId;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Rejects values outside 0..65535 with ArgumentOutOfRangeException; for example
                // 70000 or -1 throws and the stored ID stays as it was.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
                _dataSetWriterId = value;
            }
        }

        /// <summary>
        /// The multiplier of the publishing interval that defines the maximum number of times the publishing
        /// interval expires before a key frame message with values for all published variables is sent.
        /// </summary>
        [Display(AutoGenerateField = true, ShortName = "Key Frame Count", Order = 204)]
        [ColumnDisplay(MaximumWidth = 10)]
        [Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent.")]
        [DefaultValue(0L)]
        [DisplayName("Key Frame Count")]
        [ValueLimits(0L, 4294967295L)]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public long KeyFrameCount
        {
            get => _keyFrameCount;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Same pattern for the 0..4294967295 range: 4294967296 or -1 throws and the stored
                // count stays as it was.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 4294967295L, nameof(value));
                _keyFrameCount = value;
            }
        }

        /// <summary>
        /// The multiplier of the publishing interval that defines the maximum number of times the publishing
        /// interval expires before a key frame message with values for all published variables is sent, as 32-bit signed integer.
        /// </summary>
        [XmlIgnore]
        [Display(AutoGenerateField = true, ShortName = "Key Frame Count Int32", Order = 205)]
        [ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
        [Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent, as 32-bit signed integer.")]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Key Frame Count Int32")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ValueLimits(0, int.MaxValue)]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int KeyFrameCountInt32
        {
            // Reads the same value that KeyFrameCount stores and offers it as an int for callers
            // that cannot use long.
            get
            {
                // We throw OverflowException because this property would appear to the outside as int and
                // with some input, it would complain about an invalid argument.
                if (KeyFrameCount > int.MaxValue)
                    throw new OverflowException().SetErrorId("BriviNex.{A19C23C7}");

                // The check above limits the value to 0..int.MaxValue, so this cast is lossless; a
                // stored 3000000000 throws instead of wrapping to a negative int.
                return (int) _keyFrameCount;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Only the lower bound needs checking here, because every non-negative int is
                // already within KeyFrameCount's range; the KeyFrameCount setter then checks it
                // again and stores it.
                Always.Requires<ArgumentOutOfRangeException>(0 <= value, nameof(value));
                KeyFrameCount = value;
            }
        }

        /// <summary>
        /// Dataset message mapping specific dataset writer parameters.
        /// </summary>
        /// <value>
        /// Dataset message mapping specific dataset writer parameters.
        /// </value>
        [Display(AutoGenerateField = false, ShortName = "Message Parameters", Order = 207)]
        [CanBeNull]
        [Description("Dataset message mapping specific dataset writer parameters.")]
        [DefaultValue(null)]
        [DisplayName("Message Parameters")]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public UADataSetWriterMessageParameters? MessageParameters { get; set; }


        /// <summary>
        /// The name of the corresponding published dataset.
        /// </summary>
        /// <value>
        /// The name of the corresponding published dataset.
        /// </value>
        [Display(AutoGenerateField = true, ShortName = "Published Dataset Name", Order = 202)]
        [NotNull]
        [Description("The name of the corresponding published dataset.")]
        [DefaultValue("")]
        [DisplayName("Published Dataset Name")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public string PublishedDataSetName
        {
            get => _publishedDataSetName;
            // A null value is refused with ArgumentNullException, so the field keeps its
            // never-null rule.
            set => _publishedDataSetName = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Transport mapping specific dataset writer parameters.
        /// </summary>
        /// <value>
        /// Transport mapping specific dataset writer parameters.
        /// </value>
        [Display(AutoGenerateField = false, ShortName = "Transport Parameters", Order = 206)]
        [CanBeNull]
        [Description("Transport mapping specific dataset writer parameters.")]
        [DefaultValue(null)]
        [DisplayName("Transport Parameters")]
        [Testing.PropertyBehavior(includeInTestedCultures: true)]
        public UADataSetWriterTransportParameters? TransportParameters { get; set; }

        #endregion

        #region Public Methods (overrides Object)

        /// <summary>
        /// The runtime types must match exactly, so an instance of a derived class never equals a
        /// base instance even when all shared settings are equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UADataSetWriterElement) obj);
        }

        public override int GetHashCode()
        {
            // Mixes the base hash, writer ID, dataset name and content mask using the multiplier
            // 397. Key frame count and parameters are left out, which still gives equal hashes for
            // equal objects because Equals also compares these fields.
            return ((base.GetHashCode()*397 ^ _dataSetWriterId)*397 ^ _publishedDataSetName.GetHashCode())*397 ^
                   (int) DataSetFieldContentMask;
        }

        /// <summary>
        /// Builds a descriptor from this element's current settings through the descriptor's
        /// constructor.
        /// </summary>
        public UADataSetWriterDescriptor ToUADataSetWriterDescriptor()
        {
            return new(this);
        }

        #endregion

        #region IClonable members

        /// <inheritdoc />
        public override object Clone()
        {
            // Returns a new element built by the copy constructor, so changing the clone leaves
            // this instance unchanged.
            return DeepClone();
        }

        #endregion

        #region IFormattable members

        /// <inheritdoc />
        public override string ToString(string? format, IFormatProvider? formatProvider)
        {
            // Appends the quoted dataset name to the base text; for a name Set1 it adds ,
            // PublishedDataSetName="Set1".
            return base.ToString(format, formatProvider) + @", PublishedDataSetName=""" + PublishedDataSetName + @"""";
        }

        #endregion

        #region _UADataSetWriterElement Members

        /// <summary>
        /// Gives COM clients the same text as ToString().
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetWriterElement.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetWriterElement.Name
        {
            get => Name;
            // A null string coming through the COM interface is stored as empty instead of
            // reaching the non-null checks.
            set => Name = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _UADataSetWriterMessageParameters? _UADataSetWriterElement.MessageParameters
        {
            get => MessageParameters;
            // Explicit reference cast: an interface value that is not a
            // UADataSetWriterMessageParameters raises InvalidCastException, and null stays null.
            set => MessageParameters = (UADataSetWriterMessageParameters?) value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataSetWriterElement.PublishedDataSetName
        {
            get => PublishedDataSetName;
            // Maps null to empty, as Name does, so the PublishedDataSetName setter never throws
            // for COM callers.
            set => PublishedDataSetName = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _UADataSetWriterTransportParameters? _UADataSetWriterElement.TransportParameters
        {
            get => TransportParameters;
            // Same cast rule as MessageParameters, here for transport parameters.
            set => TransportParameters = (UADataSetWriterTransportParameters?) value;
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface.
        /// </summary>
        Type _UADataSetWriterElement.GetType() => GetType();

        #endregion

        #region "Protected Methods" bucket

        /// <summary>
        /// Compares every setting, including key frame count and both parameter objects. The
        /// parameters are compared with the static object.Equals, so two nulls count as equal.
        /// </summary>
        protected bool Equals([NotNull] UADataSetWriterElement other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other) && _dataSetWriterId == other._dataSetWriterId && _keyFrameCount == other._keyFrameCount &&
                   string.Equals(_publishedDataSetName, other._publishedDataSetName) &&
                   DataSetFieldContentMask == other.DataSetFieldContentMask &&
                   Equals(MessageParameters, other.MessageParameters) &&
                   Equals(TransportParameters, other.TransportParameters);
        }

        #endregion

        #region "Internal Properties" bucket

        /// <summary>
        /// Has three states: JSON parameters answer from their DataSetWriterId flag, UADP
        /// parameters always give false, and null or any other parameter type gives null, meaning
        /// not known.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesDataSetWriterId => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters.DataSetMessageContentMask
                .HasFlag(UAJsonDataSetMessageContentMask.DataSetWriterId),
            UAUadpDataSetWriterMessageParameters => false,
            _ => null,
        };

        /// <summary>
        /// Same three-state pattern, using the JSON DataSetWriterName flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesDataSetWriterName => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters.DataSetMessageContentMask
                .HasFlag(UAJsonDataSetMessageContentMask.DataSetWriterName),
            UAUadpDataSetWriterMessageParameters => false,
            _ => null,
        };

        /// <summary>
        /// Has two states: JSON uses its one MetaDataVersion flag, UADP uses its own MajorVersion
        /// flag, and null or any other parameter type gives true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool ProvidesMajorVersion => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters
                .DataSetMessageContentMask.HasFlag(UAJsonDataSetMessageContentMask.MetaDataVersion),
            UAUadpDataSetWriterMessageParameters uadpMessageParameters => uadpMessageParameters
                .DataSetMessageContentMask.HasFlag(UAUadpDataSetMessageContentMask.MajorVersion),
            _ => true
        };

        /// <summary>
        /// Matches ProvidesMajorVersion except that UADP checks MinorVersion; for JSON both
        /// properties read the same MetaDataVersion flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool ProvidesMinorVersion => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters
                .DataSetMessageContentMask.HasFlag(UAJsonDataSetMessageContentMask.MetaDataVersion),
            UAUadpDataSetWriterMessageParameters uadpMessageParameters => uadpMessageParameters
                .DataSetMessageContentMask.HasFlag(UAUadpDataSetMessageContentMask.MinorVersion),
            _ => true
        };

        /// <summary>
        /// Three-state like ProvidesDataSetWriterId, reading the JSON PublisherId flag; UADP gives
        /// false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesPublisherId => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters
                .DataSetMessageContentMask.HasFlag(UAJsonDataSetMessageContentMask.PublisherId),
            UAUadpDataSetWriterMessageParameters => false,
            _ => null
        };

        /// <summary>
        /// Three-state like ProvidesDataSetWriterId, reading the JSON WriterGroupName flag; UADP
        /// gives false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesWriterGroupName => MessageParameters switch
        {
            UAJsonDataSetWriterMessageParameters jsonMessageParameters => jsonMessageParameters
                .DataSetMessageContentMask.HasFlag(UAJsonDataSetMessageContentMask.WriterGroupName),
            UAUadpDataSetWriterMessageParameters => false,
            _ => null,
        };

        #endregion

        #region "DeepClone" bucket

        /// <summary>
        /// Gives Clone its strongly typed result by running the copy constructor.
        /// </summary>
        [NotNull]
        private UADataSetWriterElement DeepClone()
        {
            return new(this);
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Class invariant method.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Code Contracts")]
        [SuppressMessage("Xu.Structure", "XU0010:MissingInvokeOfObjectInvariant", Justification = "This is the Invariant() itself")]
        [SuppressMessage("Meziantou.Analyzer", "MA0051:Method is too long")]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
