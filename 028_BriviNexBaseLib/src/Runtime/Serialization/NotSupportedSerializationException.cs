using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Serialization
{

/// <summary>
/// The exception that is thrown when serialization is not supported.
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    // Intentionally hiding this class (no-one should ever marshal this)
[ComVisible(false)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class NotSupportedSerializationException : SerializationException
{
// Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class.
    /// </summary>
    public NotSupportedSerializationException()
        : this(Resource1.SerializationNotSupportedException_Message_Default)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">   
    /// The message that describes the error.
    /// </param>
    public NotSupportedSerializationException
    (
        [LocalizationRequired]
        [NotNull]
        string message
    ) : this(message, null)
    {
        // The check runs after the chained constructor has already run, so it adds nothing the
        // two-argument constructor does not check.
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">   
    /// The error message that explains the reason for the exception.
    /// </param>
    /// <param name="innerException">The exception that is the cause of the current exception, or null reference if no inner exception is specified.</param>
    public NotSupportedSerializationException
    (
        [LocalizationRequired]
        [NotNull]
        string message,
        [CanBeNull]
        Exception innerException
    ) :
        base(message, innerException)
    {
        // The base constructor runs before this check, so a null message is caught only after the
        // base object is built.
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with serialized data.
    /// </summary>
    /// <param name="info">
    /// The object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The contextual information about the source or destination.
    /// </param>
    protected NotSupportedSerializationException
    (
        [NotNull]
        SerializationInfo info,
        StreamingContext context
    ) :
        base(info, context)
    {
        // Needed so the exception can be deserialized, for example when it crosses an application
        // domain or goes through a binary formatter clone.
        ContractUtils.RequiresNotNull(info, "info");
    }

// Public Methods

    /// <summary>
    /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
    /// </param>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData
    (
        SerializationInfo info,
        StreamingContext context
    )
    {
        // Uses NoContract instead of ContractUtils because a precondition on an override would
        // have to match the base method; the base serializer then stores the message and inner
        // exception.
        NoContract.RequiresNotNull(info, "info");

        // No extra fields exist, so the base data alone is enough to rebuild the exception.
        base.GetObjectData(info, context);
    }
}

}
