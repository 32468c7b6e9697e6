using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using _OperationException = BriviNex.BaseLib.OperationModel.ComTypes._OperationException;

namespace BriviNex.BaseLib.OperationModel;

/// <summary>
/// Exceptions arising from performing operations.
/// </summary>
/// <remarks>
/// <para>
/// This is the base class for all "expected exceptions" — that is, for operational
/// exceptions; as opposed to usage (e.g. invalid argument) or environment
/// (e.g. out of memory) exceptions.
/// </para>
/// <para>
/// For a combination of exceptions that may be thrown during a single conceptual operation,
/// there is an <see cref="AggregateOperationException"/>.
/// </para>
/// </remarks>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_OperationException))]
[ComVisible(true)]
[Description("Exceptions arising from performing operations.")]
[BriviNex.BaseLib.Annotations.Designable]
[DisplayName("Operation Exception")]
[Guid("82ADE793-CBA7-4859-98F6-FC846DF49ACA")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.OperationModel.OperationExceptionInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class OperationException : Exception2, _OperationException
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerException">Inner exception.</param>
    /// <exception cref="ArgumentNullException"><paramref name="innerException"/> is <c>null</c>.</exception>
    [Throws(typeof(ArgumentNullException))]
    public OperationException([NotNull] Exception innerException)
        : this("Operation exception was thrown.", innerException.PassThroughNonNull(nameof(innerException)))
    {
        // empty
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">Message that describes the current exception.</param>
    /// <param name="innerException">Inner exception.</param>
    /// <exception cref="ArgumentNullException"><paramref name="innerException"/> is <c>null</c>.</exception>
    [Throws(typeof(ArgumentNullException))]
    public OperationException([NotNull, LocalizationRequired] string message, [NotNull] Exception innerException)
        : base(message.PassThroughNonNull(nameof(message)), innerException.PassThroughNonNull(nameof(innerException)))
    {
        // empty
    }


    #region Serialization

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
    /// <exception cref="SerializationException">One or more of the serialized values could
    /// not be converted to the specified types.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public OperationException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // empty
    }

    #endregion


    #endregion


    #region Misc

    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets the Exception instance that caused the current exception.")]
    [DisplayName("Inner Exception")]
    [NotNull]
    public new Exception InnerException
    {
        // The new declaration narrows the base property to non-null, relying on the constructors
        // that require an inner exception.
        [ThrowsNothing]
        get => base.InnerException!;
    }

    #endregion


    #region Utility functions

    /// <summary>
    /// Performs an operation, returning a caught <see cref="OperationCanceledException"/> as it is, or the inner
    /// exception of a caught <see cref="OperationException"/>.
    /// </summary>
    /// <param name="operationAction">Action delegate that performs the operation.</param>
    /// <returns>The caught exception as described above, or <c>null</c> if no exception was caught.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="operationAction"/> is <c>null</c>.</exception>
    /// <remarks>
    /// <para>
    /// When this method catches an <see cref="OperationException"/>, it returns the value of its
    /// <see cref="Exception.InnerException"/> property. Other exceptions are not caught.
    /// </para>
    /// <para>
    /// A <c>null</c> result means that the operation has been performed successfully.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? PerformOperation([NotNull] Action operationAction)
    {
        // A null delegate fails here with ArgumentNullException before anything runs, so a null
        // result can only mean the action completed.
        Always.RequiresNotNull(operationAction, nameof(operationAction));

        // Only the two exception types below are caught; any other exception, including usage or
        // environment failures, propagates to the caller unchanged.
        try
        {
            operationAction();
        }
        catch (OperationCanceledException exception)
        {
            // A cancellation is returned as itself rather than unwrapped, so callers can tell it
            // apart by type from an operational failure.
            return exception;
        }
        catch (OperationException exception)
        {
            // The wrapper is discarded and only its cause is returned; the cause is never null
            // because both public constructors reject a null inner exception.
            return exception.InnerException;
        }

        // Reached only when the action returned normally, which is the success signal described in
        // the remarks.
        return null;
    }

    #endregion


    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
    /// <exception cref="SerializationException">One or more of the serialized values could
    /// not be converted to the specified types.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before delegating so a null argument is reported with this parameter's name.
        Always.RequiresNotNull(info, nameof(info));
        // No extra fields are added here; everything needed for round-tripping is written by the
        // base class and read back by the deserialization constructor.
        base.GetObjectData(info, context);
    }

    #endregion


    #region _OperationException Members

    /// <summary>
    /// Hidden from the debugger because it only mirrors ToString and would duplicate the
    /// exception's own display.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _OperationException.DisplayString
    {
        [ThrowsNothing]
        get => ToString();
    }

    /// <summary>
    /// Routed through the base COM interface so the COM-facing dictionary view is the same one the
    /// base type exposes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    BriviNex.BaseLib.Collections.ComTypes._Dictionary _OperationException.Data
    {
        [ThrowsNothing]
        get => ((BriviNex.BaseLib.ComTypes._Exception2)this).Data;
    }

    /// <summary>
    /// Explicit members forward to the managed implementations so COM clients see the same type,
    /// target site and HResult as managed callers.
    /// </summary>
    Type _OperationException.GetType() => GetType();
    System.Reflection.MethodBase? _OperationException.TargetSite => base.TargetSite;
    int _OperationException.HResult => base.HResult;

    #endregion
}
