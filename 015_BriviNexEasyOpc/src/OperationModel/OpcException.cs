using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.OperationModel
{
    /// <summary>
    /// Exceptions arising from OPC operations.
    /// </summary>
    [global::System.Serializable]
    [global::System.CLSCompliant(true)]
    [global::System.ComponentModel.Description("Exceptions arising from OPC operations.")]
    [global::System.ComponentModel.DisplayName("OPC Exception")]
    [Designable]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.Guid("852E50A5-46D1-46F6-8F03-361925E491CE")]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._OpcException))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Instances("BriviNex.EasyOpcFactory.OperationModel.OpcExceptionInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [InheritTesters(false)]
    public sealed class OpcException : OperationException, ComTypes._OpcException
    {
        /// <summary>
        /// Creates an instance of the class given an inner exception.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        /// <returns>The newly created instance.</returns>
        [NotNull]
        public static OpcException Create([NotNull] Exception innerException)
        {
            // Contract
            Always.RequiresNotNull(innerException, "innerException");

            // Formatted with the current culture. The source comes from the innermost exception,
            // and a null Source formats as an empty string.
            return new OpcException(
                string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                    "An OPC operation failure with error ID '{0}' occurred, originating from '{1}' and with depth of {2}. The inner exception contains details about the problem.",
                    innerException.GetErrorId(),
                    innerException.GetBaseException().Source, innerException.GetDepth()), innerException);
        }

        /// <summary>
        /// Creates a new exception.
        /// </summary>
        /// <param name="message">An error message describing the cause of the exception.</param>
        /// <param name="innerException">An exception that is the cause of the current exception.</param>
        public OpcException([LocalizationRequired] [NotNull] string message, [NotNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, "message"), Always.PassThroughNonNull(innerException, "innerException"))
        {
        }

        /// <summary>
        /// Deserializes the object.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        private OpcException([NotNull] global::System.Runtime.Serialization.SerializationInfo info,
            global::System.Runtime.Serialization.StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._OpcException.DisplayString
        {
            // Exception.ToString includes the type, message, inner exceptions and stack trace.
            get { return ToString(); }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BaseLib.Collections.ComTypes._Dictionary ComTypes._OpcException.Data
        {
            // The cast picks the Data that OperationException exposes on its own COM interface.
            get { return ((BaseLib.OperationModel.ComTypes._OperationException)this).Data; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        Type ComTypes._OpcException.GetType()
        {
            // Gives COM clients the runtime type through the base implementation.
            return base.GetType();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        global::System.Reflection.MethodBase ComTypes._OpcException.TargetSite
        {
            // Explicit members re-expose inherited Exception state through this class's COM
            // interface.
            get { return base.TargetSite; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        int ComTypes._OpcException.HResult
        {
            // Gives COM clients the HRESULT carried by the exception.
            get { return base.HResult; }
        }
    }
}
