using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping
{
/// <summary>
/// An exception that is thrown when a mapping fails.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MappingException : Exception
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public MappingException()
        : this(Resource1.MappingException_DefaultMessage)
    {
    }

    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="message">
    ///  Human-readable explanation of the exception.
    /// </param>
    public MappingException([NotNull] [LocalizationRequired] string message)
        : base(Always.PassThroughNonNull(message, nameof(message)))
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
    public MappingException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
        : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
    {
        // Contract
        Always.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MappingException"/> class
    /// with serialized data.
    /// </summary>
    protected MappingException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Null info is rejected here, with the library's contract error, before the base
        // serializer runs.
        Always.RequiresNotNull(info, nameof(info));
        // No extra state is stored. Any field added later must be written here and read back in
        // the serialization constructor.
        base.GetObjectData(info, context);
    }
}
}
