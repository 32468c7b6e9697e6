namespace BriviNex.EasyOpc.UA;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;

/// <summary>
/// The exception that is thrown when an OPC UA method result (output argument) is not valid.
/// </summary>
[Description("The exception that is thrown when an OPC UA method result (output argument) is not valid.")]
[ComVisible(true)]
[GuidAttribute("DDC51C56-2E81-40D6-AF65-9E28D3B11499")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(EasyOpc.UA.ComTypes._UAMethodResultException))]
[Serializable]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class UAMethodResultException : Exception, EasyOpc.UA.ComTypes._UAMethodResultException
{
    #region Private fields (instance-wide)

    /// <summary>
    /// Identifies the method whose output was rejected. The invariant requires it to be non-null,
    /// and MethodNodeId returns it as is.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly UANodeId _methodNodeId;
    /// <summary>
    /// Position of the rejected output argument. The constructors and the invariant require it to
    /// be zero or greater.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _argumentIndex;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of <see cref="UAMethodResultException"/> class
    /// with given method node ID and argument index.
    /// </summary>
    public UAMethodResultException(
        [NotNull] UANodeId methodNodeId,
        int argumentIndex)
        : this(
            methodNodeId,
            argumentIndex,
            String.Format(CultureInfo.CurrentCulture, "Result argument #{0} of OPC UA method node ID \"{1}\" is invalid.",
                argumentIndex, methodNodeId))
    {
        // The chained constructor already checks these values. Repeating them here keeps this
        // overload's contract visible to its callers. The default message uses the current
        // culture: index 2 gives "Result argument #2 of OPC UA method node ID "…" is invalid."
        ContractUtils.RequiresNotNull(methodNodeId, nameof(methodNodeId));
        Contract.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAMethodResultException"/> class
    /// with given <paramref name="message" />.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="param")]
    public UAMethodResultException(
        [NotNull] UANodeId methodNodeId,
        int argumentIndex,
        [NotNull] string message)
        : this(message, null, methodNodeId, argumentIndex)
    {
        ContractUtils.RequiresNotNull(methodNodeId, nameof(methodNodeId));
        Contract.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));
        // Message must be non-null here, even though the base Exception constructor would accept
        // null.
        ContractUtils.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAMethodResultException"/> class
    /// with given <paramref name="message" /> and <paramref name="innerException" />.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="param")]
    public UAMethodResultException(
        [NotNull] [LocalizationRequired(true)] string message,
        [CanBeNull] Exception innerException,
        [NotNull] UANodeId methodNodeId,
        int argumentIndex)
        : base(message, innerException)
    {
        // All three public construction paths end here, so these checks always run for a
        // non-serialized instance.
        ContractUtils.RequiresNotNull(message, nameof(message));
        ContractUtils.RequiresNotNull(methodNodeId, nameof(methodNodeId));
        Contract.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));
        _methodNodeId = methodNodeId;
        _argumentIndex = argumentIndex;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAMethodResultException"/> class
    /// with given <paramref name="info" /> and <paramref name="context" />.
    /// </summary>
    protected UAMethodResultException(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
        // Field values are read back from the serialized data. The checks added in the other
        // constructors do not run on this path.
        ContractUtils.RequiresNotNull(info, nameof(info));
        _methodNodeId = (UANodeId)info.GetValue("MethodNodeId", typeof(UANodeId));
        _argumentIndex = info.GetInt32("ArgumentIndex");
    }

    #endregion
    #region Public instance properties

    /// <summary>
    /// Gets the method that provided the invalid result.
    /// </summary>
    [Description("Gets the method that provided the invalid result.")]
    public UANodeId MethodNodeId => _methodNodeId;
        
    /// <summary>
    /// Gets the index of the argument that causes this exception.
    /// </summary>
    [Description("Gets the index of the argument that causes this exception.")]
    public int ArgumentIndex => _argumentIndex;

    #endregion
    #region Public instance methods

    /// <summary>
    /// When overridden in a derived class, sets the
    /// <see cref="SerializationInfo" /> with information about the exception.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data
    /// about the exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext" />
    /// that contains contextual information about the source or destination.</param>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // An override cannot add Code Contracts preconditions, so the null check uses NoContract
        // instead of a contract.
        NoContract.RequiresNotNull(info, nameof(info));

        // The base call goes first so the standard exception entries are written before the extra
        // values.
        base.GetObjectData(info, context);

        // These key names must match exactly what any reader of the serialized data looks up.
        info.AddValue("MethodNodeId", MethodNodeId);
        info.AddValue("ArgumentIndex", ArgumentIndex);
    }


    /// <summary>
    /// COM clients get the full ToString() text, which covers type, message, inner exception and
    /// stack trace.
    /// </summary>
    string EasyOpc.UA.ComTypes._UAMethodResultException.DisplayString => ToString();

    #endregion
    #region Invariant

    /// <summary>
    /// The Code Contracts rewriter checks these conditions on exit from public members.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_argumentIndex >= 0);
        Contract.Invariant(_methodNodeId != null);
    }

    #endregion
}
