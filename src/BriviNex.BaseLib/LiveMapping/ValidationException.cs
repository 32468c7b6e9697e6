using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Exception that is raised when mapping validation fails.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
public class ValidationException : Exception
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public ValidationException([NotNull] AbstractMapping mapping)
        : this(Resource1.ValidationException_DefaultMessage, Always.PassThroughNonNull(mapping, nameof(mapping)))
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    ///  Human-readable explanation of the exception.
    /// </param>
    /// <param name="mapping">
    ///  Mapping that failed validation.
    /// </param>
    public ValidationException(
        [NotNull] [LocalizationRequired] string message, [NotNull] AbstractMapping mapping)
        : this(Always.PassThroughNonNull(message, nameof(message)), null, Always.PassThroughNonNull(mapping, nameof(mapping)))
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    ///  Human-readable explanation of the exception.
    /// </param>
    /// <param name="innerException">
    ///  Inner exception.
    /// </param>
    /// <param name="mapping">
    ///  Mapping that failed validation.
    /// </param>
    public ValidationException(
        [NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException, [NotNull] AbstractMapping mapping)
        : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
    {
        // Contract
        Always.RequiresNotNull(message, nameof(message));
        // Mapping is required even when a message is given. Mapping is declared not-null and is
        // serialized in GetObjectData.
        Always.RequiresNotNull(mapping, nameof(mapping));

        // Copy data members
        _mapping = mapping;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationException"/> class
    /// with serialized data.
    /// </summary>
    protected ValidationException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Copy member variables
        Mapping = info.GetObjectNotNull<AbstractMapping>("Mapping");
    }

    /// <summary>
    /// Mapping that failed validation.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AbstractMapping Mapping
    {
        get {return _mapping;}
        // The setter is private and exists only so the serialization constructor can restore the
        // mapping.
        private set {_mapping = value;}
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        // Base state first, then the mapping under the key "Mapping". That key must match the one
        // read in the serialization constructor, or deserialization fails. The mapping is stored
        // by value in the same graph, so its type must be serializable by the formatter in use.
        base.GetObjectData(info, context);

        // Save member variables
        info.AddValue("Mapping", Mapping);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    /// <summary>
    /// Not readonly, because the serialization constructor assigns it through the Mapping property
    /// setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AbstractMapping _mapping;
}
