using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping
{
#region Exceptions

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// An exception that is thrown when there is an error during execution,
/// for example when execution of a dynamic mapping fails.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ExecutionException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <c>ExecutionException</c> class with default properties.
    /// </summary>
    public ExecutionException() :
        this(Resource1.ExecutionException_DefaultMessage)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <c>ExecutionException</c> class with the specified message string.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    public ExecutionException([NotNull][LocalizationRequired(true)] string message) :
        this(message, null)
    {
        // This check runs only after the chained constructor and base constructor have already
        // run, so a null message has reached the base before it is rejected.
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <c>ExecutionException</c> class with the specified message string
    /// and a reference to the inner exception that is the cause of this one.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    /// <param name="innerException">An exception that is the cause of the current one.</param>
    public ExecutionException([NotNull][LocalizationRequired(true)] string message, [CanBeNull] Exception innerException) :
        base(message, innerException)
    {
        // The null check follows the base call; Exception itself accepts a null message, so this
        // line is what enforces the NotNull annotation.
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <c>ExecutionException</c> class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    protected ExecutionException([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        // Base deserialization has already run with info by this point, so this check documents
        // the precondition rather than guarding the base call.
        ContractUtils.RequiresNotNull(info, "info");
    }

    /// <summary>
    /// When overridden in a derived class, sets the <c>SerializationInfo</c> with information about the exception.
    /// </summary>
    /// <param name="info">The <c>SerializationInfo</c> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <c>StreamingContext</c> that contains contextual information about the source or destination.</param>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] SerializationInfo info,
        StreamingContext context
    )
    {
        // Checked before the base call so a null info is reported under this method's own
        // parameter name.
        ContractUtils.RequiresNotNull(info, "info");
        // Only the base exception state is written; this type adds no fields, so nothing else
        // needs saving.
        base.GetObjectData(info, context);
    }
}

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// An exception that is thrown when there is a problem with a mapping.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class MappingException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <c>MappingException</c> class with default properties.
    /// </summary>
    public MappingException() :
        this(Resource1.MappingException_DefaultMessage)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <c>MappingException</c> class with the specified message string.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    public MappingException([NotNull][LocalizationRequired(true)] string message) :
        base(message)
    {
        // Unlike ExecutionException, this overload calls base(message) directly rather than
        // chaining through the two-argument constructor.
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <c>MappingException</c> class with the specified message string
    /// and a reference to the inner exception that is the cause of this one.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    /// <param name="innerException">An exception that is the cause of the current one.</param>
    public MappingException([NotNull][LocalizationRequired(true)] string message, [CanBeNull] Exception innerException) :
        base(message, innerException)
    {
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <c>MappingException</c> class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    protected MappingException([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        // The base constructor has already consumed info when this runs.
        ContractUtils.RequiresNotNull(info, "info");
    }

    /// <summary>
    /// When overridden in a derived class, sets the <c>SerializationInfo</c> with information about the exception.
    /// </summary>
    /// <param name="info">The <c>SerializationInfo</c> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <c>StreamingContext</c> that contains contextual information about the source or destination.</param>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] SerializationInfo info,
        StreamingContext context
    )
    {
        // Validated first so that the base call never sees a null info from this override.
        ContractUtils.RequiresNotNull(info, "info");
        // No extra state is serialized because MappingException declares no fields of its own.
        base.GetObjectData(info, context);
    }
}

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// An exception that is thrown when there is a problem during validation, for example when the validation of a mapping failed.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")] // Need to include a mapping.
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class ValidationException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <c>ValidationException</c> class with the specified mapping.
    /// </summary>
    /// <param name="mapping">The mapping containing the subject for which validation failed.</param>
    public ValidationException([NotNull] AbstractMapping mapping) :
        this(Resource1.ValidationException_DefaultMessage, mapping)
    {
        // By the time this runs, the chained constructor has already checked mapping and assigned
        // it, so this repeats that rule at this overload's own level.
        ContractUtils.RequiresNotNull(mapping, "mapping");
    }

    /// <summary>
    /// Initializes a new instance of the <c>ValidationException</c> class with the specified message string
    /// and mapping.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    /// <param name="mapping">The mapping containing the subject for which validation failed.</param>
    public ValidationException([NotNull][LocalizationRequired(true)] string message, [NotNull] AbstractMapping mapping) :
        this(message, null, mapping)
    {
        // Both checks repeat those of the three-argument constructor, which has already run with
        // the same values.
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(mapping, "mapping");
    }

    /// <summary>
    /// Initializes a new instance of the <c>ValidationException</c> class with the specified message string
    /// and a reference to the inner exception that is the cause of this one.
    /// </summary>
    /// <param name="message">The string with the message.</param>
    /// <param name="innerException">An exception that is the cause of the current one.</param>
    /// <param name="mapping">The mapping containing the subject for which validation failed.</param>
    public ValidationException([NotNull][LocalizationRequired(true)] string message, [CanBeNull] Exception innerException, [NotNull] AbstractMapping mapping) :
        base(message, innerException)
    {
        // Message and mapping are validated after the base constructor, so the base exception may
        // already hold a null message when this throws.
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(mapping, "mapping");
        // Assigning through the private setter applies its null check too, keeping the invariant
        // that _mapping is never null after construction.
        Mapping = mapping;
    }

    /// <summary>
    /// Initializes a new instance of the <c>ValidationException</c> class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    protected ValidationException([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    /// <summary>
    /// Mapping is read-only to callers; only the constructors set it through the private setter.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public AbstractMapping Mapping
    {
        get
        {
            // The deserialization constructor never sets _mapping, so an instance built from
            // serialized data can break this postcondition.
            ContractUtils.EnsuresNotNullResult<AbstractMapping>();
            return _mapping;
        }
        private set
        {
            // Rejecting null here is what lets the getter promise a non-null result.
            ContractUtils.RequiresNotNull(value, "value");
            _mapping = value;
        }
    }

    /// <summary>
    /// When overridden in a derived class, sets the <c>SerializationInfo</c> with information about the exception.
    /// </summary>
    /// <param name="info">The <c>SerializationInfo</c> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <c>StreamingContext</c> that contains contextual information about the source or destination.</param>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] SerializationInfo info,
        StreamingContext context
    )
    {
        // The mapping is not written to info, so it does not survive a serialize and deserialize
        // round trip.
        ContractUtils.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
    }

    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // This invariant holds for instances made by the public constructors; the deserialization
        // path never assigns _mapping.
        System.Diagnostics.Contracts.Contract.Invariant(_mapping != null);
    }

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AbstractMapping _mapping;
}

#endregion // Exceptions

} // namespace BriviNex.BaseLib.LiveMapping
