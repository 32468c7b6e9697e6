using System;
using System.Diagnostics;
using JetBrains.Annotations;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.FileTransfer
{
#region Type definition

/// <summary>
/// Specifies parameters used by the OPC UA File Transfer client.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("Specifies parameters used by the OPC UA File Transfer client.")]
[DisplayName("AlleRo File Transfer Client Parameters")]
public sealed class EasyUAFileTransferClientParameters : Parameters
{
#endregion

#region Construction

    /// <summary>
    /// Initializes a new instance of the class with default values.
    /// </summary>
    public EasyUAFileTransferClientParameters()
    {
    }


    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="fileTransferClientParameters">The parameters to copy from.</param>
    public EasyUAFileTransferClientParameters([NotNull] EasyUAFileTransferClientParameters fileTransferClientParameters)
        : base(Always.PassThroughNonNull(fileTransferClientParameters, nameof(fileTransferClientParameters)))
    {
        // Checked before any member of the source is touched, so a null argument fails with a
        // named exception rather than a null dereference.
        Always.RequiresNotNull(fileTransferClientParameters, nameof(fileTransferClientParameters));
        // Each nested parameters object is copied through its own copy constructor, so the new
        // instance never shares mutable sub-objects with the source. Assigning the references
        // directly would let edits to one instance show up in the other.
        _adaptiveSizeProviderParameters = new UAAdaptiveReadWriteSizeProviderParameters(fileTransferClientParameters.AdaptiveSizeProviderParameters);
        _chunkingParameters = new UAFileTransferChunkingParameters(fileTransferClientParameters.ChunkingParameters);
        EnableChunking = fileTransferClientParameters.EnableChunking;
        EnableMetadataCaching = fileTransferClientParameters.EnableMetadataCaching;
        // Reads the source's backing field directly; it holds the same reference that the
        // ReadWriteSizeProviderParameters property returns.
        _readWriteSizeProviderParameters = new UAReadWriteSizeProviderParameters(fileTransferClientParameters._readWriteSizeProviderParameters);
    }


    /// <summary>
    /// Constructor used in deserialization.
    /// </summary>
    /// <param name="info"> Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    private EasyUAFileTransferClientParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context) // Must always invoke parent type's deserialization ctor!
    {
        // Names used as keys must match those written in GetObjectData exactly. Renaming a
        // property changes its key, and data serialized under the old name can no longer be read.
        // A missing nested object fails here instead of leaving a null field.
        _adaptiveSizeProviderParameters = info.GetObjectNotNull<UAAdaptiveReadWriteSizeProviderParameters>(nameof(AdaptiveSizeProviderParameters));
        _chunkingParameters = info.GetObjectNotNull<UAFileTransferChunkingParameters>(nameof(ChunkingParameters));
        EnableChunking = info.GetBoolean(nameof(EnableChunking));
        EnableMetadataCaching = info.GetBoolean(nameof(EnableMetadataCaching));
        _readWriteSizeProviderParameters = info.GetObjectNotNull<UAReadWriteSizeProviderParameters>(nameof(ReadWriteSizeProviderParameters));
    }


#endregion // Construction

#region Static methods

    /// <summary>
    /// Operator ==.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    public static bool operator ==([CanBeNull] EasyUAFileTransferClientParameters left, [CanBeNull] EasyUAFileTransferClientParameters right)
    {
        // Delegates to the static object.Equals, which handles null on either side before calling
        // the overridden Equals. Two nulls compare equal; one null compares unequal.
        return Equals(left, right);
    }


    /// <summary>
    /// Operator !=.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    public static bool operator !=([CanBeNull] EasyUAFileTransferClientParameters left, [CanBeNull] EasyUAFileTransferClientParameters right)
    {
        return !Equals(left, right);
    }

#endregion

#region Properties

    /// <summary>
    /// Gets the default value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAFileTransferClientParameters Default => new EasyUAFileTransferClientParameters();


    /// <summary>
    /// Specifies parameters for adaptive size provider (chunking with limits detection and dynamic chunk size adjustment).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAdaptiveReadWriteSizeProviderParameters _adaptiveSizeProviderParameters =
        new UAAdaptiveReadWriteSizeProviderParameters();

    /// <summary>
    /// Specifies parameters that control the chunking.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAFileTransferChunkingParameters _chunkingParameters = new UAFileTransferChunkingParameters();

    /// <summary>
    /// Specifies parameters that control how the read/write sizes are obtained.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAReadWriteSizeProviderParameters _readWriteSizeProviderParameters =
        new UAReadWriteSizeProviderParameters();


    /// <summary>
    /// Determines whether the chunking (of file reads/writes) is enabled.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the chunking (of file reads/writes) is enabled.")]
    [DisplayName("Enable Chunking")]
    [PropertyBehavior(true)]
    public bool EnableChunking { get; set; } = true;

    /// <summary>
    /// Determines whether caching of file metadata is enabled.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether caching of file metadata is enabled.")]
    [DisplayName("Enable Metadata Caching")]
    [PropertyBehavior(true)]
    public bool EnableMetadataCaching { get; set; } = true;


    /// <summary>
    /// Specifies parameters for adaptive size provider (chunking with limits detection and dynamic chunk size adjustment).
    /// </summary>
    [Description("Specifies parameters for adaptive size provider (chunking with limits detection and dynamic chunk size adjustment).")]
    [DisplayName("Adaptive Size Provider Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public UAAdaptiveReadWriteSizeProviderParameters AdaptiveSizeProviderParameters
    {
        get => _adaptiveSizeProviderParameters;
        // Null is rejected so the non-null contract of the field holds after any assignment; the
        // InvalidValue attribute records the matching ArgumentNullException.
        set => _adaptiveSizeProviderParameters = Always.PassThroughNonNull(value, nameof(value));
    }


    /// <summary>
    /// Specifies parameters that control the chunking.
    /// </summary>
    [Description("Specifies parameters that control the chunking.")]
    [DisplayName("Chunking Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public UAFileTransferChunkingParameters ChunkingParameters
    {
        get => _chunkingParameters;
        set => _chunkingParameters = Always.PassThroughNonNull(value, nameof(value));
    }


    /// <summary>
    /// Specifies parameters that control how the read/write sizes are obtained.
    /// </summary>
    [Description("Specifies parameters that control how the read/write sizes are obtained.")]
    [DisplayName("Read-Write Size Provider Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public UAReadWriteSizeProviderParameters ReadWriteSizeProviderParameters
    {
        get => _readWriteSizeProviderParameters;
        set => _readWriteSizeProviderParameters = Always.PassThroughNonNull(value, nameof(value));
    }


#endregion

#region Object model

    /// <summary>
    /// Indicates whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An object to compare with this instance.</param>
    /// <returns>
    /// true if <paramref name="obj"/> is an instance of <see cref="EasyUAFileTransferClientParameters"/> and is equal to this instance; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // An exact type check rather than "is", so the cast below never fails and comparison stays
        // symmetric with any other Parameters type.
        if (obj.GetType() != GetType()) return false;
        return Equals((EasyUAFileTransferClientParameters)obj);
    }


    /// <summary>
    /// Returns a hash code of this instance.
    /// </summary>
    public override int GetHashCode()
    {
        // Multiply-and-XOR folds the base hash with the three nested parameter objects, so equal
        // instances give equal hashes. The two flags are compared in Equals but not hashed here,
        // so instances differing only in EnableChunking or EnableMetadataCaching share a hash
        // code; that is allowed, since only equal objects must hash alike.
        return (((base.GetHashCode() * 397)
            ^ _adaptiveSizeProviderParameters.GetHashCode()) * 397
            ^ _chunkingParameters.GetHashCode()) * 397
            ^ _readWriteSizeProviderParameters.GetHashCode();
    }


    /// <summary>
    /// Returns a deep copy of the parameters.
    /// </summary>
    public override object Clone()
    {
        // Returns a fresh instance each time, never this one, so callers may mutate the result
        // freely.
        return DeepClone();
    }


    /// <summary>
    /// When implemented in a derived class, returns serialization information.
    /// </summary>
    /// <param name="info">The object to be populated with serialization information.</param>
    /// <param name="context">The destination context of the serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        // The base state must be written into the same SerializationInfo that the base
        // deserialization constructor reads back. Leaving this out would make deserialization of
        // the base part fail.
        base.GetObjectData(info, context); // Mandatory!
        // Each key written here is read back by the private deserialization constructor; the two
        // lists must stay in step.
        info.AddValue(nameof(AdaptiveSizeProviderParameters), AdaptiveSizeProviderParameters);
        info.AddValue(nameof(ChunkingParameters), ChunkingParameters);
        info.AddValue(nameof(EnableChunking), EnableChunking);
        info.AddValue(nameof(EnableMetadataCaching), EnableMetadataCaching);
        info.AddValue(nameof(ReadWriteSizeProviderParameters), ReadWriteSizeProviderParameters);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    private bool Equals([NotNull] EasyUAFileTransferClientParameters other)
    {
        // Field order matters only for speed. The base comparison runs first, and the nested
        // objects are compared with their own Equals, so two copies made by the copy constructor
        // compare equal even though they hold distinct nested instances.
        return base.Equals(other)
            && _adaptiveSizeProviderParameters.Equals(other._adaptiveSizeProviderParameters)
            && _chunkingParameters.Equals(other._chunkingParameters)
            && _readWriteSizeProviderParameters.Equals(other._readWriteSizeProviderParameters)
            && EnableChunking == other.EnableChunking
            && EnableMetadataCaching == other.EnableMetadataCaching;
    }


    /// <summary>
    /// Relies on the copy constructor for depth, so any field added to this class must also be
    /// copied there, or clones will silently share or lose it.
    /// </summary>
    [NotNull]
    private EasyUAFileTransferClientParameters DeepClone()
    {
        return new EasyUAFileTransferClientParameters(this);
    }


    /// <summary>
    /// Checks the object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    /// <summary>
    /// Reset and ShouldSerialize methods follow the naming pattern that property editors and
    /// designer serialization find by reflection. The property name in the method name must match
    /// exactly.
    /// </summary>
    private void ResetAdaptiveSizeProviderParameters()
    {
        AdaptiveSizeProviderParameters = UAAdaptiveReadWriteSizeProviderParameters.Default;
    }


    private bool ShouldSerializeAdaptiveSizeProviderParameters()
    {
        // Uses the overloaded != on the nested type against a freshly built Default, so the result
        // depends on value equality of that type, not on reference identity.
        return AdaptiveSizeProviderParameters != UAAdaptiveReadWriteSizeProviderParameters.Default;
    }


    private void ResetChunkingParameters()
    {
        ChunkingParameters = UAFileTransferChunkingParameters.Default;
    }


    private bool ShouldSerializeChunkingParameters()
    {
        return ChunkingParameters != UAFileTransferChunkingParameters.Default;
    }


    private void ResetReadWriteSizeProviderParameters()
    {
        ReadWriteSizeProviderParameters = UAReadWriteSizeProviderParameters.Default;
    }


    private bool ShouldSerializeReadWriteSizeProviderParameters()
    {
        return ReadWriteSizeProviderParameters != UAReadWriteSizeProviderParameters.Default;
    }

#endregion
}
}
