using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Indicates an error during live binding.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Indicates an error during live binding.")]
[Designable]
[DisplayName("Binding Exception")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class BindingException : Exception2
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public BindingException()
        : this("An error occurred during binding.")
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    /// Human-readable explanation of the exception.
    /// </param>
    public BindingException([NotNull] [LocalizationRequired] string message)
        : base(Always.PassThroughNonNull(message, nameof(message)))
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    /// Human-readable explanation of the exception.
    /// </param>
    /// <param name="innerException">
    /// The exception that is the cause of the current exception, or a null reference if no inner exception is specified.
    /// </param>
    public BindingException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception? innerException)
        : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
    {
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">
    /// The object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The contextual information about the source or destination.
    /// </param>
    protected BindingException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    /// <param name="info">
    /// The object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The contextual information about the source or destination.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Null info fails the contract check here rather than inside the base implementation.
        Always.RequiresNotNull(info, nameof(info));
        // No fields beyond the base are written. A field added to this class must be written here
        // and restored in the serialization constructor, or it is lost on round trip.
        base.GetObjectData(info, context);
    }
}
