using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Specifies how OPC UA sizes for read-write operations are provided.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName(@"OPC-UA Read-Write Size Provider Parameters")]
[Description(@"Specifies how OPC UA sizes for read-write operations are provided.")]
public class UAReadWriteSizeProviderParameters : Parameters
{
    /// <summary>
    /// Creates a new instance of this class, with all properties initialized to their default values.
    /// </summary>
    public UAReadWriteSizeProviderParameters()
    {
    }

    /// <summary>
    /// Creates a new instance of this class, from provided instance, making a copy of the provided object.
    /// </summary>
    /// <param name="readWriteSizeProviderParameters">
    /// The instance to copy.
    /// </param>
    public UAReadWriteSizeProviderParameters([NotNull] UAReadWriteSizeProviderParameters readWriteSizeProviderParameters)
        : base(Always.PassThroughNonNull(readWriteSizeProviderParameters))
    {
        Always.RequiresNotNull(readWriteSizeProviderParameters);
        // All three flags are plain booleans with no validation, so copying them field by field
        // produces an equal instance.
        EnableAdaptive = readWriteSizeProviderParameters.EnableAdaptive;
        EnableCaching = readWriteSizeProviderParameters.EnableCaching;
        EnableClient = readWriteSizeProviderParameters.EnableClient;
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
    protected UAReadWriteSizeProviderParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // The keys must match those written by GetObjectData. A missing key makes GetBoolean throw
        // rather than fall back to the default of true.
        EnableAdaptive = info.GetBoolean("EnableAdaptive");
        EnableCaching = info.GetBoolean("EnableCaching");
        EnableClient = info.GetBoolean("EnableClient");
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
    public static UAReadWriteSizeProviderParameters Default => new();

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
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have the same value; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==([CanBeNull] UAReadWriteSizeProviderParameters left, [CanBeNull] UAReadWriteSizeProviderParameters right)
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
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have different values; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=([CanBeNull] UAReadWriteSizeProviderParameters left, [CanBeNull] UAReadWriteSizeProviderParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the adaptive size determination will be used.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(true)]
    [DisplayName(@"Enable Adaptive")]
    [Description(@"Determines whether the adaptive size determination will be used.")]
    [PropertyBehavior(supportedOperation: true)]
    public bool EnableAdaptive { get; set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether caching is enabled.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(true)]
    [DisplayName(@"Enable Caching")]
    [Description(@"Determines whether caching is enabled.")]
    [PropertyBehavior(supportedOperation: true)]
    public bool EnableCaching { get; set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether the read/write sizes will be read from the server.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(true)]
    [DisplayName(@"Enable Client")]
    [Description(@"Determines whether the read/write sizes will be read from the server.")]
    [PropertyBehavior(supportedOperation: true)]
    public bool EnableClient { get; set; } = true;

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
        return Equals((UAReadWriteSizeProviderParameters) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // All three flags feed the hash, matching the fields compared in Equals.
            result = (result * 397) ^ EnableAdaptive.GetHashCode();
            result = (result * 397) ^ EnableCaching.GetHashCode();
            result = (result * 397) ^ EnableClient.GetHashCode();
            return result;
        }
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
        info.AddValue("EnableAdaptive", EnableAdaptive);
        info.AddValue("EnableCaching", EnableCaching);
        info.AddValue("EnableClient", EnableClient);
    }

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAReadWriteSizeProviderParameters"/> object have the same value.
    /// </summary>
    /// <param name="other">
    /// The object to compare to this instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value of the <paramref name="other" /> parameter is the same as the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] UAReadWriteSizeProviderParameters other)
    {
        Always.RequiresNotNull(other);
        return
            base.Equals(other) &&
            EnableAdaptive == other.EnableAdaptive &&
            EnableCaching == other.EnableCaching &&
            EnableClient == other.EnableClient;
    }

    /// <summary>
    /// Returns a new object that is a clone of current instance.
    /// Implementation of IClonable.Clone.
    /// </summary>
    /// <returns>
    /// A new object that is a clone of current instance.
    /// </returns>
    [NotNull]
    private UAReadWriteSizeProviderParameters DeepClone()
    {
        return new UAReadWriteSizeProviderParameters(this);
    }
}
