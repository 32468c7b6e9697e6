using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc;

/// <summary>
/// The exception that is thrown when an OPC Classic result (return value or an argument)
/// was not expected for the requested operation.
/// </summary>
[Serializable]
[Guid("13607FEE-F41A-40D7-B9AB-31DB3BF52315")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._OpcResultException))]
[ComVisible(true)]
[Description("The exception that is thrown when an OPC Classic result (return value or an argument) was not expected for the requested operation.")]
[DisplayName("OPC Result Exception")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class OpcResultException : Exception2, BriviNex.EasyOpc.ComTypes._OpcResultException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OpcResultException"/> class.
    /// </summary>
    public OpcResultException()
        : this("OPC Classic result is invalid.")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpcResultException"/> class.
    /// </summary>
    /// <param name="message">A message that describes the error.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="message"/> is <b>null</b>.
    /// </exception>
    public OpcResultException([NotNull] string message)
        : this(Always.PassThroughNonNull(message, nameof(message)), null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpcResultException"/> class.
    /// </summary>
    /// <param name="message">A message explaining the reason for the exception.</param>
    /// <param name="innerException">The exception that caused the current exception.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="message"/> is <b>null</b>.
    /// </exception>
    public OpcResultException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception? innerException)
        : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
    {
        // A null message is already rejected in the base call; this check repeats the same rule.
        Always.RequiresNotNull(message, nameof(message));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpcResultException"/> class.
    /// </summary>
    /// <param name="info">The <b>SerializationInfo</b> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <b>StreamingContext</b> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is <b>null</b>.
    /// </exception>
    protected OpcResultException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    #region Explicitly implemented interface members

    /// <summary>
    /// The COM display string is the full ToString output, which includes the message, type and
    /// stack trace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._OpcResultException.DisplayString
    {
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    BaseLib.Collections.ComTypes._Dictionary ComTypes._OpcResultException.Data
    {
        // The cast routes to the Exception2 Data member exposed to COM, which returns the COM
        // dictionary type instead of the IDictionary from System.Exception.
        get { return ((BaseLib.ComTypes._Exception2)this).Data; }
    }

    Type ComTypes._OpcResultException.GetType()
    {
        return GetType();
    }

    Exception? ComTypes._OpcResultException.InnerException
    {
        get { return InnerException; }
    }

    MethodBase? ComTypes._OpcResultException.TargetSite
    {
        get { return TargetSite; }
    }

    int ComTypes._OpcResultException.HResult
    {
        // The base value is read so that COM clients see the same HResult as managed code.
        get { return base.HResult; }
    }

    #endregion
}
