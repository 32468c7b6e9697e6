namespace BriviNex.EasyOpc.UA;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Claims;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

/// <summary>
/// An exception thrown when a UA defined error occurs in the Call operation.
/// </summary>
[Description("An exception thrown when a UA defined error occurs in the Call operation.")]
[Designable]
[ComVisible(true)]
[GuidAttribute("E3DC60A3-FA7D-4901-B893-B714581DFBE4")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(EasyOpc.UA.ComTypes._UACallServiceException))]
[Serializable]
[SecuritySafeCritical]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class UACallServiceException : UAServiceException, EasyOpc.UA.ComTypes._UACallServiceException
{
    /// <summary>
    /// Starts as an empty array so the property never returns null, even for default-constructed
    /// instances.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Exception[] _inputArgumentExceptionArray = new Exception[0];

    /// <summary>
    /// Initializes a new instance of <see cref="UACallServiceException"/> class
    /// with given <paramref name="info" /> and <paramref name="context" />.
    /// </summary>
    protected UACallServiceException(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
        // Base state comes from the base serialization constructor. The array is read back under
        // the key written by GetObjectData.
        ContractUtils.RequiresNotNull(info, nameof(info));
        _inputArgumentExceptionArray = (Exception[])info.GetValue("InputArgumentsExceptionArray", typeof(Exception[]));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UACallServiceException"/> class
    /// with properties set to default values.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    internal UACallServiceException()
    {
        // Construct has an empty body. The call keeps this constructor's setup in one place
        // alongside the other constructors.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UACallServiceException"/> class
    /// with given <paramref name="message" />.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal UACallServiceException(
        [NotNull] [LocalizationRequired(true)] string message)
        : base(message)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UACallServiceException"/> class
    /// with given <paramref name="message" /> and <paramref name="innerException" />.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal UACallServiceException(
        [NotNull] [LocalizationRequired(true)] string message,
        [CanBeNull] Exception innerException)
        : base(message, innerException)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// The message is built by the base from the service result, so the result must be non-null
    /// before the base runs.
    /// </summary>
    internal UACallServiceException([NotNull] EasyOpc.UA.UAServiceResult serviceResult)
        : base(serviceResult)
    { ContractUtils.RequiresNotNull(serviceResult, nameof(serviceResult));  }

    /// <summary>
    /// Array of exceptions corresponding to the input arguments.
    /// </summary>
    [Description("Array of exceptions corresponding to the input arguments.")]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public Exception[] InputArgumentExceptionArray
    {
        get
        {
            // Guarantees callers a non-null array. Callers may still receive an empty one when no
            // per-argument errors were set.
            ContractUtils.EnsuresNotNullResult<Exception[]>();
            return _inputArgumentExceptionArray;
        }
        set
        {
            // Null is rejected so the invariant holds. Passing an empty array is the way to clear
            // the errors.
            ContractUtils.RequiresNotNull(value, nameof(value));
            // The caller's array is stored by reference, not copied. Later changes to its elements
            // show through the property.
            _inputArgumentExceptionArray = value;
        }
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

        base.GetObjectData(info, context);

        // Stores the array under the key "InputArgumentsExceptionArray". Any code reading it back
        // must use that exact spelling.
        info.AddValue("InputArgumentsExceptionArray", _inputArgumentExceptionArray);
    }


    /// <summary>
    /// Forwards through the base COM interface so both interfaces report the same text and code.
    /// </summary>
    string EasyOpc.UA.ComTypes._UACallServiceException.DisplayString => ((EasyOpc.UA.ComTypes._UAServiceException) this).DisplayString;
    int EasyOpc.UA.ComTypes._UACallServiceException.InternalCode => ((EasyOpc.UA.ComTypes._UAServiceException) this).InternalCode;
    /// <summary>
    /// Array covariance lets the Exception[] be returned as object[] for COM clients without
    /// copying.
    /// </summary>
    object[] EasyOpc.UA.ComTypes._UACallServiceException.InputArgumentExceptionArray => this.InputArgumentExceptionArray;

    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void Construct()
    {}

    /// <summary>
    /// Backs the [NotNull] promise made by InputArgumentExceptionArray.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_inputArgumentExceptionArray != null);
    }

    /// <summary>
    /// Found by name through the component model to reset the property in a designer. It resets to
    /// empty rather than null.
    /// </summary>
    private void ResetInputArgumentExceptionArray()
    {
        InputArgumentExceptionArray = new Exception[0];
    }

    /// <summary>
    /// Also found by name: the property is treated as changed only when it holds at least one
    /// element.
    /// </summary>
    private bool ShouldSerializeInputArgumentExceptionArray()
    {
        return InputArgumentExceptionArray.Length != 0;
    }
}
