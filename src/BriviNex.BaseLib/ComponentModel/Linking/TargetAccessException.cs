using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// An exception that is thrown when an error occurs while accessing a <see cref="LinkingTarget"/>.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
public class TargetAccessException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TargetAccessException" /> class.
    /// </summary>
    /// <param name="linkingTarget">The <see cref="LinkingTarget"/> that throws the exception.</param>
    public TargetAccessException([NotNull] AbstractLinkingTarget linkingTarget)
        : this("An error occurred while accessing the target of a linking.", linkingTarget.PassThroughNonNull(nameof(linkingTarget)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetAccessException" /> class with a specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    /// <param name="linkingTarget">The <see cref="LinkingTarget"/> that throws the exception.</param>
    public TargetAccessException([LocalizationRequired(true)][NotNull] string message, [NotNull] AbstractLinkingTarget linkingTarget)
        : this(message.PassThroughNonNull(nameof(message)), null, linkingTarget.PassThroughNonNull(nameof(linkingTarget)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetAccessException" /> class with a specified error message
    /// and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception, or a null reference
    /// if no inner exception is specified.</param>
    /// <param name="linkingTarget">The <see cref="LinkingTarget"/> that throws the exception.</param>
    public TargetAccessException([LocalizationRequired(true)][NotNull] string message, System.Exception? innerException, [NotNull] AbstractLinkingTarget linkingTarget)
        : base(message.PassThroughNonNull(nameof(message)), innerException)
    {
        // Preconditions
        message.RequiresNotNull(nameof(message));
        // The target is kept on the exception and serialized with it, so a null here would fail
        // later in GetObjectData rather than at the throw site.
        linkingTarget.RequiresNotNull(nameof(linkingTarget));

        // This must be set before the exception can be serialized; GetObjectData writes it under
        // the key "LinkingTarget".
        this.LinkingTarget = linkingTarget;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetAccessException" /> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the
    /// exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the
    /// source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info" /> is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    /// <exception cref="SerializationException">
    /// The class name is a null reference (<c>Nothing</c> in Visual Basic) or
    /// <see cref="System.Exception.HResult" /> is zero (0).
    /// </exception>
    protected TargetAccessException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // Preconditions
        Debug.Assert(info != null);

        // Reads back the value stored under the same key in GetObjectData; renaming the key on one
        // side only breaks deserialization.
        this.LinkingTarget = info.GetObjectNotNull<AbstractLinkingTarget>("LinkingTarget");
    }

    /// <summary>
    /// The <see cref="LinkingTarget"/> that throws the exception.
    /// </summary>
    [NotNull]
    public AbstractLinkingTarget LinkingTarget { get; }

    /// <summary>
    /// When overridden in a derived class, sets the <see cref="SerializationInfo" /> with information
    /// about the exception.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the
    /// exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the
    /// source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info" /> is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    /// <exception cref="SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The check comes before the base call so a null info fails with this library's argument
        // check rather than inside the base class.
        info.RequiresNotNull(nameof(info));
        base.GetObjectData(info, context);
        // The target is stored as an object, so every concrete linking target must itself be
        // serializable for the exception to round-trip.
        info.AddValue("LinkingTarget", this.LinkingTarget);
    }
}
