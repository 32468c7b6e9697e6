using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Runtime.Serialization;

/// <summary>
/// Represents an exception thrown during serialization or deserialization of an object.
/// </summary>
[Serializable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once RedundantNameQualifier
public class NotSupportedSerializationException : SerializationException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with a specified default message.
    /// </summary>
    public NotSupportedSerializationException() : this(Resource1.SerializationNotSupportedException_Message_Default)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with a specified error message.
    /// </summary>
    /// <param name="message">
    /// The exception message.
    /// </param>
    public NotSupportedSerializationException([LocalizationRequired][NotNull] string message) :
        this(Always.PassThroughNonNull(message), null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/> class with a specified error message
    /// and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">
    /// The exception message.
    /// </param>
    /// <param name="innerException">
    /// The inner exception that is the cause of this exception.
    /// </param>
    public NotSupportedSerializationException(
        [LocalizationRequired][NotNull] string message,
        [CanBeNull] Exception? innerException) :
        base(Always.PassThroughNonNull(message), innerException)
    {
        // Contract
        Always.RequiresNotNull(message);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotSupportedSerializationException"/>
    /// class with serialization data.
    /// </summary>
    /// <param name="info">
    /// The data that is required to serialize or deserialize an object.
    /// </param>
    /// <param name="context">
    /// The source and destination of a particular serialized stream.
    /// </param>
    protected NotSupportedSerializationException(
        [NotNull] SerializationInfo info,
        StreamingContext context) :
        base(Always.PassThroughNonNull(info), context)
    {
    }

    /// <summary>
    /// Sets the <b>SerializationInfo</b> object with information about the exception.
    /// </summary>
    /// <param name="info">
    /// The object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The contextual information about the source or destination.
    /// </param>
    public override void GetObjectData(
        [NotNull] SerializationInfo info,
        StreamingContext context)
    {
        // Contract
        Always.RequiresNotNull(info);

        // Nothing is added beyond the base data, so deserialization restores only the message and
        // the inner exception.
        base.GetObjectData(info, context);
    }
}
