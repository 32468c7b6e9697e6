using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Specifies parameters that control the chunking in OPC UA file transfer.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName(@"OPC-UA File Transfer Chunking Parameters")]
[Description(@"Specifies parameters that control the chunking in OPC UA file transfer.")]
public class UAFileTransferChunkingParameters : Parameters
{
    /// <summary>
    /// Specifies the default value
    /// for the <see cref="MaximumReadChunkSize"/> property.
    /// </summary>
    public const int DefaultMaximumReadChunkSize = 3145128;

    /// <summary>
    /// Specifies the default value
    /// for the <see cref="MaximumWriteChunkSize"/> property.
    /// </summary>
    public const int DefaultMaximumWriteChunkSize = 3145128;

    /// <summary>
    /// Holds the value
    /// of the <see cref="MaximumReadChunkSize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _maximumReadChunkSize = DefaultMaximumReadChunkSize;

    /// <summary>
    /// Holds the value
    /// of the <see cref="MaximumWriteChunkSize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _maximumWriteChunkSize = DefaultMaximumWriteChunkSize;

    /// <summary>
    /// Creates a new instance of this class, with all properties initialized to their default values.
    /// </summary>
    public UAFileTransferChunkingParameters()
    {
    }

    /// <summary>
    /// Creates a new instance of this class, from provided instance, making a copy of the provided object.
    /// </summary>
    /// <param name="fileTransferChunkingParameters">
    /// The instance to copy.
    /// </param>
    public UAFileTransferChunkingParameters([NotNull] UAFileTransferChunkingParameters fileTransferChunkingParameters)
        : base(Always.PassThroughNonNull(fileTransferChunkingParameters))
    {
        Always.RequiresNotNull(fileTransferChunkingParameters);
        // Copying writes the fields directly, bypassing the positive-value check, which the source
        // instance already satisfied.
        _maximumReadChunkSize = fileTransferChunkingParameters.MaximumReadChunkSize;
        _maximumWriteChunkSize = fileTransferChunkingParameters.MaximumWriteChunkSize;
    }

    /// <summary>
    /// Creates an instance of this class, with values obtained from serialization.
    /// </summary>
    /// <param name="info">
    /// Serialization information used to obtain the values.
    /// </param>
    /// <param name="context">
    /// Streaming context at the deserialization site.
    /// </param>
    protected UAFileTransferChunkingParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // The values are assigned through the setters, so a stream containing a chunk size below 1
        // throws ArgumentOutOfRangeException during deserialization.
        MaximumReadChunkSize = info.GetInt32(@"MaximumReadChunkSize");
        MaximumWriteChunkSize = info.GetInt32(@"MaximumWriteChunkSize");
    }

    /// <summary>
    /// Returns an instance of this class, initialized to default values.
    /// </summary>
    /// <returns>
    /// The resulting default instance.
    /// </returns>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAFileTransferChunkingParameters Default => new();

    /// <summary>
    /// Determines whether two specified objects have the same value.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have the same value;
    /// otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==([CanBeNull] UAFileTransferChunkingParameters left,
        [CanBeNull] UAFileTransferChunkingParameters right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified objects have different values.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have different values;
    /// otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=([CanBeNull] UAFileTransferChunkingParameters left,
        [CanBeNull] UAFileTransferChunkingParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the size (in bytes) of the largest chunk
    /// that will be used for reading from OPC UA files.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(DefaultMaximumReadChunkSize)]
    [DisplayName(@"Maximum Read Chunk Size")]
    [Description(@"The size (in bytes) of the largest chunk that will be used for reading from OPC UA files.")]
    [PropertyBehavior(supportedOperation: true)]
    [ValueLimits(1, int.MaxValue)]
    public int MaximumReadChunkSize
    {
        // The default for both read and write chunks is 3145128 bytes.
        get { return _maximumReadChunkSize; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The minimum is 1, so zero or a negative chunk size, which could never make progress,
            // is rejected; there is no upper limit below int.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);
            _maximumReadChunkSize = value;
        }
    }

    /// <summary>
    /// Gets or sets the size (in bytes) of the largest chunk
    /// that will be used for writing from OPC UA files.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(DefaultMaximumWriteChunkSize)]
    [DisplayName(@"Maximum Write Chunk Size")]
    [Description(@"The size (in bytes) of the largest chunk that will be used for writing to OPC UA files.")]
    [PropertyBehavior(supportedOperation: true)]
    [ValueLimits(1, int.MaxValue)]
    public int MaximumWriteChunkSize
    {
        get { return _maximumWriteChunkSize; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same rule as for reads: at least 1 byte per write chunk.
            Always.Requires<ArgumentOutOfRangeException>(value >= 1);
            _maximumWriteChunkSize = value;
        }
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">
    /// The instance to compare with this instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value of <paramref name="obj" /> is the same as the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type equality is required, so a derived instance never equals a base instance.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAFileTransferChunkingParameters) obj); // We have already checked that the type is correct
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // Unlike the properties hash, both compared fields are included here, so the hash
            // matches Equals exactly.
            result = (result * 397) ^ _maximumReadChunkSize;
            result = (result * 397) ^ _maximumWriteChunkSize;
            return result;
        }
    }

    /// <summary>
    /// Returns a new object that is a clone of current instance.
    /// Implementation of ICloneable.Clone.
    /// </summary>
    /// <returns>
    /// A new object that is a clone of current instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Adds value of object's properties to specified <paramref name="info"/> collection.
    /// Implementation of <see cref="ISerializable" />.
    /// </summary>
    /// <param name="info">
    /// The serialization information collection.
    /// </param>
    /// <param name="context">
    /// Streaming context at the serialization site.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);
        base.GetObjectData(info, context);
        // These keys must match the names read in the deserialization constructor.
        info.AddValue(@"MaximumReadChunkSize", MaximumReadChunkSize);
        info.AddValue(@"MaximumWriteChunkSize", MaximumWriteChunkSize);
    }

    /// <summary>
    /// Determines whether this instance and another specified
    /// <see cref="UAFileTransferChunkingParameters"/> object have the same value.
    /// </summary>
    /// <param name="other">
    /// The object to compare to this instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value of the <paramref name="other" /> parameter is the
    /// same as the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] UAFileTransferChunkingParameters other)
    {
        Always.RequiresNotNull(other);
        return
            base.Equals(other) &&
            _maximumReadChunkSize == other._maximumReadChunkSize &&
            _maximumWriteChunkSize == other._maximumWriteChunkSize;
    }

    /// <summary>
    /// Returns a new object that is a clone of current instance.
    /// Implementation of IClonable.Clone.
    /// </summary>
    /// <returns>
    /// A new object that is a clone of current instance.
    /// </returns>
    [NotNull]
    private UAFileTransferChunkingParameters DeepClone()
    {
        return new UAFileTransferChunkingParameters(this);
    }
}
