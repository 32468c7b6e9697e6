namespace BriviNex.EasyOpc.UA;

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

/// <summary>
///   An exception thrown when a UA defined error occurs.
/// </summary>
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(true)]
[GuidAttribute("83F4125E-A9CF-4071-AA2C-2D89BF13082A")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(EasyOpc.UA.ComTypes._UAServiceException))]
[Description("An exception thrown when a UA defined error occurs.")]
[Serializable]
[SecuritySafeCritical]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
public partial class UAServiceException : Exception, EasyOpc.UA.ComTypes._UAServiceException
{
    /// <summary>
    /// The invariant requires this field to be non-null. InternalCode dereferences it without a
    /// check.
    /// </summary>
    private UAServiceResult _serviceResult;
    /// <summary>
    /// Set only through the internal setter of ServiceTargetSite.
    /// </summary>
    private MethodBase _serviceTargetSite;

    /// <summary>
    /// Returned by Data instead of the base dictionary. The invariant requires it to be non-null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IDictionary _data = new Hashtable();
    /// <summary>
    /// These fields override the base members of the same names, so the base values are never read
    /// through these properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private string _helpLink;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private string _source;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private string _stackTrace;


    /// <summary>
    /// Initializes a new instance of <see cref="UAServiceException"/> class
    /// with given <paramref name="info" /> and <paramref name="context" />.
    /// </summary>
    protected UAServiceException(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
        // Restores the base exception state, then the fields of this class written by GetObjectData.
        ContractUtils.RequiresNotNull(info, nameof(info));
        _data = (IDictionary)info.GetValue("UAServiceException.Data", typeof(IDictionary)) ?? new Hashtable();
        _helpLink = info.GetString("HelpLink");
        _source = info.GetString("UAServiceException.Source");
        _stackTrace = info.GetString("StackTrace");
        _serviceResult = (EasyOpc.UA.UAServiceResult)info.GetValue("ServiceResult", typeof(EasyOpc.UA.UAServiceResult));
    }

    /// <summary>
    ///   Initializes a new instance of <see cref="UAServiceException"/> class
    ///   with a <see cref="UAServiceResult"/> and inner exception.
    /// </summary>
    /// <param name="originalMessage">Exception message.</param>
    /// <param name="serviceResult">Service result associated with the exception (or null).</param>
    /// <param name="innerException">Inner exception (or null).</param>
    protected UAServiceException(
        [NotNull] [LocalizationRequired(true)] string originalMessage,
        [NotNull] EasyOpc.UA.UAServiceResult serviceResult,
        [CanBeNull] Exception innerException)
        : base(MakeMessage(serviceResult, originalMessage), innerException)
    {
        // These checks run after MakeMessage has already used both values in the base-constructor
        // argument.
        ContractUtils.RequiresNotNull(originalMessage, nameof(originalMessage));
        ContractUtils.RequiresNotNull(serviceResult, nameof(serviceResult));
        _serviceResult = serviceResult;
    }

    /// <summary>
    ///   Initializes a new instance of <see cref="UAServiceException"/> class
    ///   with default properties.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    internal UAServiceException()
    {
        // Construct is a shared setup hook that takes no arguments.
        Construct();
    }

    /// <summary>
    ///   Initializes a new instance of <see cref="UAServiceException"/> class
    ///   with a specified error message.
    /// </summary>
    /// <param name="message">Message that describes the error.</param>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal UAServiceException(
        [NotNull] [LocalizationRequired(true)] string message)
        : base(message)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="UAServiceException"/> class
    ///   with a specified error message and a reference to the inner exception.
    /// </summary>
    /// <param name="message">Message that describes the error.</param>
    /// <param name="innerException">Inner exception (or null).</param>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal UAServiceException(
        [NotNull] [LocalizationRequired(true)] string message,
        [CanBeNull] Exception innerException)
        : base(message, innerException)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAServiceException"/> class with given
    /// <paramref name="message"/>, <paramref name="innerException" />, <paramref name="data" />,
    /// <paramref name="helpLink" />, <paramref name="source" />, <paramref name="stackTrace" />
    /// and with a <see cref="UAServiceResult"/>
    /// </summary>
    /// <param name="message">Message that describes the error.</param>
    /// <param name="innerException">Inner exception (or null).</param>
    /// <param name="data">Structure holding a user-defined data (or null).</param>
    /// <param name="helpLink">Link to the help.</param>
    /// <param name="source">Error source.</param>
    /// <param name="stackTrace">Stack trace of the error.</param>
    /// <param name="serviceResult">Service result associated with the exception (or null).</param>
    internal UAServiceException(
        [NotNull] [LocalizationRequired(true)] string message,
        [CanBeNull] Exception innerException,
        [NotNull] IDictionary data,
        [CanBeNull] string helpLink,
        [CanBeNull] string source,
        [CanBeNull] string stackTrace,
        [NotNull] EasyOpc.UA.UAServiceResult serviceResult)
        : base(message, innerException)
    {
        // Data must be non-null to match the invariant on _data. Help link, source and stack trace
        // may be null.
        ContractUtils.RequiresNotNull(message, nameof(message));
        ContractUtils.RequiresNotNull(data, nameof(data));
        ContractUtils.RequiresNotNull(serviceResult, nameof(serviceResult));
        _data = data;
        _helpLink = helpLink;
        _source = source;
        _stackTrace = stackTrace;
        _serviceResult = serviceResult;
    }

    /// <summary>
    ///   Initializes a new instance of <see cref="UAServiceException"/> class
    ///   with a specified error message.
    /// </summary>
    /// <param name="serviceResult">Service result associated with the exception (or null).</param>
    internal UAServiceException(
        [NotNull] EasyOpc.UA.UAServiceResult serviceResult)
        : base(MakeMessage(serviceResult))
    {
        // MakeMessage runs in the base-constructor argument, before this check executes.
        ContractUtils.RequiresNotNull(serviceResult, nameof(serviceResult));
        _serviceResult = serviceResult;
    }
        
    /// <summary>
    /// When overridden in a derived class, sets the
    /// <see cref="SerializationInfo" /> with information about the exception.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));

        // The base writes its own entries first. The keys below are written alongside them.
        base.GetObjectData(info, context);

        // Each value written here is this class's copy, not the base Exception's.
        info.AddValue("UAServiceException.Data", _data);
        info.AddValue("HelpLink", _helpLink);
        info.AddValue("UAServiceException.Source", _source);
        info.AddValue("StackTrace", _stackTrace);
        // Writes the value exposed by the ServiceResult property.
        info.AddValue("ServiceResult", ServiceResult);
    }

    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information
    /// about the exception.
    /// </summary>
    [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public override IDictionary Data
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // Promises a non-null dictionary, which relies on the invariant for _data.
            ContractUtils.EnsuresNotNullResult<IDictionary>();
            return _data;
        }
    }

    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    [DefaultValue(null)]
    [Description("Gets or sets a link to the help file associated with this exception.")]
    public override string HelpLink
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // Returns only the value stored in this class, never the base Exception's help link.
            return _helpLink;
        }
        set
        {
            _helpLink = value;
        }
    }

    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [DefaultValue(null)]
    [Description("Gets or sets the name of the application or the object that causes the error.")]
    public override string Source
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // Returns only the value stored in this class, never the base Exception's source.
            return _source;
        }
        set
        {
            _source = value;
        }
    }

    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    [Description("Gets a string representation of the immediate frames on the call stack.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public override string StackTrace
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // Returns the stored text, not a trace captured when the exception was thrown. It is
            // null until SetStackTrace is called.
            return _stackTrace;
        }
    }

    /// <summary>
    /// Lets library code attach a stack trace text. Null is rejected, so once set it cannot be
    /// cleared.
    /// </summary>
    internal void SetStackTrace([NotNull] string value)
    {
        ContractUtils.RequiresNotNull(value, nameof(value));
        _stackTrace = value;
    }

    /// <summary>
    /// The service result (combines the status code and diagnostic information)
    /// associated with the exception.
    /// </summary>
    [Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
    [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
    public EasyOpc.UA.UAServiceResult ServiceResult
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _serviceResult; }
        // Only library code can replace the result. Assigning null would break the invariant and
        // InternalCode.
        internal set { _serviceResult = value; }
    }

    /// <summary>
    /// Gets the method that throws the originating exception.
    /// </summary>
    [DefaultValue(null)]
    [Description("Gets the method that throws the originating exception.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public MethodBase ServiceTargetSite
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _serviceTargetSite; }
        // Only library code sets the target site. It may be null.
        internal set { _serviceTargetSite = value; }
    }

    /// <summary>
    /// Found by name through the component model: Data counts as changed only when it has at least
    /// one entry.
    /// </summary>
    private bool ShouldSerializeData()
    { return Data.Count != 0; }

    /// <summary>
    /// Compares against DefaultServiceResult with the != operator to decide whether the result
    /// differs from its default.
    /// </summary>
    private bool ShouldSerializeServiceResult()
    { return ServiceResult != DefaultServiceResult; }

    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    string EasyOpc.UA.ComTypes._UAServiceException.DisplayString => ToString();

    /// <summary>
    /// The status code's internal value is cast to int for COM. Values above int.MaxValue come out
    /// negative, for example 0x80000000 becomes −2147483648.
    /// </summary>
    int EasyOpc.UA.ComTypes._UAServiceException.InternalCode => (int)ServiceResult.StatusCode.InternalValue;

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The conditions here back the non-null guarantees on Data and ServiceResult.
        Contract.Invariant(_data != null);
        Contract.Invariant(_serviceResult != null);
    }
}
