using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    ///    Contains Sparkplug metadata. Metadata is used to describe different types of binary data.
    /// </summary>
    [Serializable]
    [Description("Contains Sparkplug metadata. Metadata is used to describe different types of binary data.")]
    [DisplayName("Sparkplug Metadata")]
    [ExceptionContractAnnotation(true)]
    public sealed class SparkplugMetadata : Info
    {
        private SparkplugDataType _dataType;

        /// <summary>
        /// Backing fields are hidden from the debugger so that only the matching properties are
        /// shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _contentType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _fileName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _fileType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _md5;

        /// <summary>
        /// Initialized here because the main constructor never assigns it; this keeps the field
        /// non-null for instances built without the copy or deserialization constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _templateDefinitionName = String.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _sequence;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _size;

        /// <summary>
        ///    Initializes a new instance of the <see cref="SparkplugMetadata" /> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugMetadata()
            : this(dataType: SparkplugDataType.Unknown)
        {
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="SparkplugMetadata" /> class.
        /// </summary>
        [Throws(typeof(InvalidEnumArgumentException))]
        public SparkplugMetadata(SparkplugDataType dataType)
            : this(dataType: dataType, isMultiPart: false, contentType: string.Empty, size: 0, sequence: 0, fileName: string.Empty, fileType: string.Empty, md5: string.Empty, description: string.Empty)
        {
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="SparkplugMetadata" /> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException), typeof(InvalidEnumArgumentException))]
        public SparkplugMetadata(
            SparkplugDataType dataType,
            bool isMultiPart,
            [NotNull] string contentType,
            long size,
            long sequence,
            [NotNull] string fileName,
            [NotNull] string fileType,
            [NotNull] string md5,
            [NotNull] string description)
        {
            // All argument checks run before any field is assigned. Empty strings and zero size or
            // sequence are accepted.
            Always.RequiresNotNull(contentType, nameof(contentType));
            // Size and sequence may be zero but not negative, matching the checks in their
            // setters.
            Always.Requires<ArgumentOutOfRangeException>(size >= 0, nameof(size));
            Always.Requires<ArgumentOutOfRangeException>(sequence >= 0, nameof(sequence));
            Always.RequiresNotNull(fileName, nameof(fileName));
            Always.RequiresNotNull(fileType, nameof(fileType));
            Always.RequiresNotNull(md5, nameof(md5));
            Always.RequiresNotNull(description, nameof(description));

            _contentType = contentType;
            DataType = dataType;
            _description = description;
            _fileName = fileName;
            _fileType = fileType;
            IsMultiPart = isMultiPart;
            _md5 = md5;
            _sequence = sequence;
            _size = size;
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="SparkplugMetadata" /> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetadata([NotNull] SparkplugMetadata metadata)
        {
            Always.RequiresNotNull(metadata, nameof(metadata));

            // TemplateDefinitionName is copied as well, although the main constructor has no
            // parameter for it.
            _contentType = metadata.ContentType;
            DataType = metadata.DataType;
            _description = metadata.Description;
            _fileName = metadata.FileName;
            _fileType = metadata.FileType;
            IsMultiPart = metadata.IsMultiPart;
            _md5 = metadata.MD5;
            // The copy gets its own dictionary, so adding or removing entries on either instance
            // leaves the other's entries unchanged. Each value passes through
            // ObjectUtilities.WeakClone before it is added.
            metadata.PropertyValueDictionary.ForAll(pair => PropertyValueDictionary.Add(pair.Key, ObjectUtilities.WeakClone(pair.Value)));
            _sequence = metadata.Sequence;
            _size = metadata.Size;
            TemplateDefinitionName = metadata.TemplateDefinitionName;
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="SparkplugMetadata" /> class
        ///    from serialized data.
        ///    This constructor is called during deserialization to reconstitute the object via a stream.
        /// </summary>
        [Throws(typeof(ArgumentNullException), typeof(SerializationException))]
        private SparkplugMetadata([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Key names must match those written in GetObjectData; a renamed key breaks reading
            // previously serialized data.
            _contentType = info.GetStringNotNull("ContentType");
            DataType = info.GetObject<SparkplugDataType>("DataType");
            _description = info.GetStringNotNull("Description");
            _fileName = info.GetStringNotNull("FileName");
            _fileType = info.GetStringNotNull("FileType");
            IsMultiPart = info.GetBoolean("IsMultiPart");
            _md5 = info.GetStringNotNull("MD5");
            // The dictionary is get-only and already created by its initializer, so the stream's
            // entries are added to it rather than assigned.
            PropertyValueDictionary.AddRange(info.GetObjectNotNull<StringObjectDictionary>("PropertyValueDictionary"));
            // Sequence and Size go through their setters, so a negative value in the stream throws
            // ArgumentOutOfRangeException. The string fields are assigned directly.
            Sequence = info.GetInt64("Sequence");
            Size = info.GetInt64("Size");
            _templateDefinitionName = info.GetStringNotNull("TemplateDefinitionName");
        }

        /// <summary>
        ///   Returns an instance of the object that has all the properties set to their
        ///   default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        public static SparkplugMetadata Null
        {
            // A new instance is built on every call, so callers may change the result without
            // affecting anyone else. Two results compare equal with == but are different
            // references.
            get { return new SparkplugMetadata(); }
        }

        /// <summary>
        ///   Determines whether two specified instances of the type are equal.
        /// </summary>
        /// <param name="left">The <see cref="SparkplugMetadata" /> instance on the left side of the operator.</param>
        /// <param name="right">The <see cref="SparkplugMetadata" /> instance on the right side of the operator.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugMetadata left, [CanBeNull] SparkplugMetadata right)
        {
            // object.Equals returns true when both sides are the same reference or both are null,
            // and false when only one is null. Otherwise it calls the overridden Equals.
            return Equals(left, right);
        }

        /// <summary>
        ///   Determines whether two specified instances of the type are not equal.
        /// </summary>
        /// <param name="left">The <see cref="SparkplugMetadata" /> instance on the left side of the operator.</param>
        /// <param name="right">The <see cref="SparkplugMetadata" /> instance on the right side of the operator.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugMetadata left, [CanBeNull] SparkplugMetadata right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///    Gets or sets the content type of given metric value if applicable.
        /// </summary>
        [DefaultValue("")]
        [Description("The content type of given metric value if applicable.")]
        [DisplayName("Content Type")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string ContentType
        {
            [ThrowsNothing]
            get { return _contentType; }
            [Throws(typeof(ArgumentNullException))]
            set { _contentType = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    Specifies the Sparkplug data type of the metric value.
        /// </summary>
        [DefaultValue(SparkplugDataType.Unknown)]
        [Description("Specifies the Sparkplug data type of the metric value.")]
        [DisplayName("Data Type")]
        [PropertyBehavior(true)]
        public SparkplugDataType DataType
        {
            [ThrowsNothing]
            get { return _dataType; }
            [Throws(typeof(InvalidEnumArgumentException))]
            set { _dataType = value; }
        }

        /// <summary>
        ///    Gets or sets any other pertinent metadata for the metric.
        /// </summary>
        [DefaultValue("")]
        [Description("Represents any other pertinent metadata for the metric.")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Description
        {
            [ThrowsNothing]
            get { return _description; }
            [Throws(typeof(ArgumentNullException))]
            set { _description = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    Gets or sets the filename of the file.
        /// </summary>
        [DefaultValue("")]
        [Description("Represents the filename of the file.")]
        [DisplayName("File Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string FileName
        {
            [ThrowsNothing]
            get { return _fileName; }
            [Throws(typeof(ArgumentNullException))]
            set { _fileName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    Gets or sets the type of the file.
        /// </summary>
        [DefaultValue("")]
        [Description("Represents the type of the file.")]
        [DisplayName("File Type")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string FileType
        {
            [ThrowsNothing]
            get { return _fileType; }
            [Throws(typeof(ArgumentNullException))]
            set { _fileType = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    If true, this metric contains part of a multi-part message.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether this metric contains part of a multi-part message.")]
        [DisplayName("Is Multi-Part")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool IsMultiPart { get; set; }

        /// <summary>
        ///    A string representing the MD5 hash of a byte array or file metric.
        /// </summary>
        [DefaultValue("")]
        [Description("A string representing the MD5 hash of a byte array or file metric.")]
        [DisplayName("MD5")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string MD5
        {
            [ThrowsNothing]
            get { return _md5; }
            [Throws(typeof(ArgumentNullException))]
            set { _md5 = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    A integer representing the sequence number of the part in a multipart metric.
        /// </summary>
        [DefaultValue((long)0)]
        [Description("An integer representing the sequence number of the part in a multipart metric.")]
        [DisplayName("Sequence")]
        [PropertyBehavior(true)]
        [ValueLimits(0, long.MaxValue)]
        public long Sequence
        {
            [ThrowsNothing]
            get { return _sequence; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is allowed; the upper bound is long.MaxValue, as declared by ValueLimits.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _sequence = value;
            }
        }

        /// <summary>
        ///    A integer representing the size of the metric value.
        /// </summary>
        [DefaultValue((long)0)]
        [Description("An integer representing the size of the metric value.")]
        [DisplayName("Size")]
        [PropertyBehavior(true)]
        [ValueLimits(0, long.MaxValue)]
        public long Size
        {
            [ThrowsNothing]
            get { return _size; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _size = value;
            }
        }

        /// <summary>
        ///    Gets or sets the name of the template definition that this metadata is associated with, if applicable.
        /// </summary>
        [DefaultValue("")]
        [Description("Name of the template definition that this metadata is associated with, if applicable.")]
        [DisplayName("Template Definition Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string TemplateDefinitionName
        {
            [ThrowsNothing]
            get { return _templateDefinitionName; }
            [Throws(typeof(ArgumentNullException))]
            set { _templateDefinitionName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        ///    A dictionary containing property values for the metric, keyed by the property name.
        /// </summary>
        [Description("A dictionary containing property values for the metric, keyed by the property name.")]
        [DisplayName("Property Value Dictionary")]
        [ElementsCanBeNull]
        [NotNull]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public StringObjectDictionary PropertyValueDictionary { get; } = new StringObjectDictionary();

        /// <summary>
        ///   Supports comparing the current instance to other object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if equal; false otherwise.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            // The type pattern rejects null and any object that is not SparkplugMetadata.
            return obj is SparkplugMetadata objAsSparkplugMetadata && Equals(objAsSparkplugMetadata);
        }

        /// <summary>
        ///   Returns the hash code for this instance.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Overflow from the multiply is allowed to wrap. For example, with a base hash of 10,
            // the first step gives 10 * 397 = 3970, which is then XORed with the name's hash.
            unchecked
            {
                // Only the base hash, TemplateDefinitionName and DataType feed the hash. Instances
                // equal by Equals share these fields. Changing either field after the instance is
                // placed in a hashed collection changes its hash.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _templateDefinitionName.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)DataType;
                return hashCode;
            }
        }

        /// <summary>
        ///    Returns a human-readable text representation of the object.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // DataType is always listed; each other field appears only when it differs from its
            // default. A default instance gives "DataType: Unknown". TemplateDefinitionName and
            // the property dictionary are never shown.
            var list = new List<string>();
            list.Add($"{nameof(DataType)}: {DataType}");

            if (IsMultiPart)
            {
                list.Add($"{nameof(IsMultiPart)}: {IsMultiPart}");
            }

            if (!string.IsNullOrEmpty(ContentType))
            {
                list.Add("ContentType: " + ContentType);
            }

            if (Size != 0)
            {
                list.Add($"{nameof(Size)}: {Size}");
            }

            if (Sequence != 0)
            {
                list.Add($"{nameof(Sequence)}: {Sequence}");
            }

            if (!string.IsNullOrEmpty(FileName))
            {
                list.Add("FileName: " + FileName);
            }

            if (!string.IsNullOrEmpty(FileType))
            {
                list.Add("FileType: " + FileType);
            }

            if (!string.IsNullOrEmpty(MD5))
            {
                list.Add("MD5: " + MD5);
            }

            if (!string.IsNullOrEmpty(Description))
            {
                list.Add("Description: " + Description);
            }

            // For example, a multi-part value of size 1024 at sequence 2 gives "DataType: Unknown,
            // IsMultiPart: True, Size: 1024, Sequence: 2".
            return string.Join(", ", list);
        }

        /// <summary>
        ///    Returns a clone of the object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone gets its own property
            // dictionary.
            return DeepClone();
        }

        /// <summary>
        ///    Sets the <see cref="SerializationInfo"/> with information about the object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first; every key below must match the name read in the
            // deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("ContentType", ContentType);
            info.AddValue("DataType", DataType);
            info.AddValue("Description", Description);
            info.AddValue("FileName", FileName);
            info.AddValue("FileType", FileType);
            info.AddValue("IsMultiPart", IsMultiPart);
            info.AddValue("MD5", MD5);
            // The dictionary is written even when empty, because the deserialization constructor
            // requires this key to be present.
            info.AddValue("PropertyValueDictionary", PropertyValueDictionary);
            info.AddValue("Sequence", Sequence);
            info.AddValue("Size", Size);
            info.AddValue("TemplateDefinitionName", TemplateDefinitionName);
        }

        [NotNull]
        [ThrowsNothing]
        private SparkplugMetadata DeepClone()
        {
            return new SparkplugMetadata(this);
        }

        [ThrowsNothing]
        private bool Equals([NotNull] SparkplugMetadata other)
        {
            // Strings are compared with ==, which is ordinal and case-sensitive. The property
            // dictionary is compared through its own Equals.
            return _contentType == other._contentType && _description == other._description && _fileName == other._fileName
                && _fileType == other._fileType && _md5 == other._md5 && _sequence == other._sequence && _size == other._size
                && _templateDefinitionName == other._templateDefinitionName && DataType.Equals(other.DataType) && IsMultiPart == other.IsMultiPart
                && PropertyValueDictionary.Equals(other.PropertyValueDictionary);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private bool ShouldSerializePropertyValueDictionary()
        {
            // Follows the ShouldSerialize naming pattern used by component-model and XML
            // serializers: the dictionary is skipped when it has no entries.
            return PropertyValueDictionary.Count > 0;
        }
    }
}
