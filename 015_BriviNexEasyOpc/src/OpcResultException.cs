using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// The exception that is thrown when an OPC Classic result (return value or an argument) was not expected for the requested operation.
    /// </summary>
    [global::System.Serializable]
    [global::System.ComponentModel.Description("The exception that is thrown when an OPC Classic result (return value or an argument) was not expected for the requested operation.")]
    [global::System.ComponentModel.DisplayName("OPC Result Exception")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.Guid("13607FEE-F41A-40D7-B9AB-31DB3BF52315")]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._OpcResultException))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class OpcResultException : Exception2, ComTypes._OpcResultException
    {
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public OpcResultException()
            : this("OPC Classic result is invalid.")
        {
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="message">
        /// An error message describing the cause of the exception.
        /// </param>
        public OpcResultException([NotNull] string message)
            : this(Always.PassThroughNonNull(message, "message"), null)
        {
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="message">
        /// An error message describing the cause of the exception.
        /// </param>
        /// <param name="innerException">
        /// An exception that is the cause of the current exception.
        /// </param>
        public OpcResultException([LocalizationRequired][NotNull] string message, [CanBeNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, "message"), innerException)
        {
            // Exists only to hold object invariant checks, and it has none; UsedImplicitly stops
            // analyzers from calling it unused.
            Always.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Deserializes the object.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
#pragma warning disable GCop524 // Do not restate base constructors.
        protected OpcResultException([NotNull] global::System.Runtime.Serialization.SerializationInfo info,
            global::System.Runtime.Serialization.StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
        }
#pragma warning restore GCop524 // Do not restate base constructors.

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._OpcResultException.DisplayString
        {
            // Exception.ToString includes the type, message, inner exceptions and stack trace, not
            // just Message.
            get { return ToString(); }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BaseLib.Collections.ComTypes._Dictionary ComTypes._OpcResultException.Data
        {
            // The cast picks the Data that the base class exposes on its own COM interface.
            get { return ((BaseLib.ComTypes._Exception2)this).Data; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        Type ComTypes._OpcResultException.GetType()
        {
            // Explicit members re-expose inherited Exception state through this class's COM
            // interface.
            return base.GetType();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        Exception ComTypes._OpcResultException.InnerException
        {
            // COM clients reach the inner exception only through this member.
            get { return base.InnerException; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        global::System.Reflection.MethodBase ComTypes._OpcResultException.TargetSite
        {
            get { return base.TargetSite; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        int ComTypes._OpcResultException.HResult
        {
            // Gives COM clients the HRESULT carried by the exception.
            get { return base.HResult; }
        }
    }
}
