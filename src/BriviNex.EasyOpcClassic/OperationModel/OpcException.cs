using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.OperationModel;

/// <summary>
/// Exceptions arising from OPC operations.
/// </summary>
[Serializable]
[Guid("852E50A5-46D1-46F6-8F03-361925E491CE")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._OpcException))]
[ComVisible(true)]
[Description("Exceptions arising from OPC operations.")]
[DisplayName("OPC Exception")]
[Designable]
[InheritTesters(false)]
[Instances("BriviNex.EasyOpcFactory.OperationModel.OpcExceptionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class OpcException : OperationException, BriviNex.EasyOpc.OperationModel.ComTypes._OpcException
{
    #region Public factory methods

    /// <summary>
    /// Creates an instance of the <see cref="OpcException"/> class for the specified inner exception.
    /// </summary>
    /// <param name="innerException">The exception that caused the OPC exception.</param>
    /// <returns>The exception that was created.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static OpcException Create([NotNull] Exception innerException)
    {
        // The inner exception is required because the message below is built from it.
        Always.RequiresNotNull(innerException, nameof(innerException));

        // The message uses the current culture. The origin is taken from the innermost exception
        // through GetBaseException, while the error ID and depth are read from innerException as
        // passed.
        var message = string.Format(CultureInfo.CurrentCulture,
            "An OPC operation failure with error ID '{0}' occurred, originating from '{1}' and with depth of {2}. The inner exception contains details about the problem.",
            innerException.GetErrorId(), innerException.GetBaseException().Source, innerException.GetDepth());
        // Every exception made by this factory carries the same fixed error ID, whatever the inner
        // exception's own ID is.
        return new OpcException(message, innerException).SetErrorId("BriviNex.{9A57075C}");
    }

    #endregion

    #region Public constructors and destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="OpcException"/> class.
    /// </summary>
    /// <param name="message">Specifies the message of the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception.</param>
    [Throws(typeof(ArgumentNullException))]
    public OpcException([NotNull] [LocalizationRequired] string message, [NotNull] Exception innerException)
        : base(Always.PassThroughNonNull(message, nameof(message)), Always.PassThroughNonNull(innerException, nameof(innerException)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpcException"/> class.
    /// </summary>
    /// <param name="info">The <b>SerializationInfo</b> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <b>StreamingContext</b> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info"/> parameter is null.
    /// </exception>
    /// <exception cref="SerializationException">
    /// The class name is null or <b>HResult</b> is zero (0).
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private OpcException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    #endregion

    #region Explicitly implemented interface members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._OpcException.DisplayString
    {
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    BaseLib.Collections.ComTypes._Dictionary ComTypes._OpcException.Data
    {
        // The cast selects the COM dictionary Data exposed by OperationException over the
        // IDictionary Data from System.Exception.
        get { return ((BaseLib.OperationModel.ComTypes._OperationException)this).Data; }
    }

    Type ComTypes._OpcException.GetType()
    {
        return GetType();
    }

    MethodBase? ComTypes._OpcException.TargetSite
    {
        get { return TargetSite; }
    }

    int ComTypes._OpcException.HResult
    {
        // The base value is read so that COM clients see the same HResult as managed code.
        get { return base.HResult; }
    }

    #endregion
}
