using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// An exception that is thrown when running code triggered by Mapping fails.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExecutionException : Exception
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public ExecutionException()
        : this(Resource1.ExecutionException_DefaultMessage)
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    ///  Human-readable explanation of the exception.
    /// </param>
    public ExecutionException([NotNull] [LocalizationRequired] string message)
        : this(Always.PassThroughNonNull(message, nameof(message)), null!)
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
    public ExecutionException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
        : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
    {
        // Contract
        Always.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutionException"/> class
    /// with serialized data.
    /// </summary>
    protected ExecutionException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // A null info is rejected by the shared contract check before the base implementation sees
        // it.
        Always.RequiresNotNull(info, nameof(info));
        // This class adds no fields, so the base data is all the serialization constructor needs
        // to read back.
        base.GetObjectData(info, context);
    }
}
