using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// OPC UA exceptions that indicate logical errors in operations.
    /// </summary>
    [DisplayName("OPC-UA Logical Exception")]
    [Description("OPC UA exceptions that indicate logical errors in operations.")]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UALogicalException))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Guid("FB18BDF1-4693-4607-B373-543EF69A56B4")]
    public class UALogicalException: UAException, _UALogicalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UALogicalException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public UALogicalException([LocalizationRequired][NotNull] string message, [NotNull] Exception innerException)
            : base(Always.PassThroughNonNull(message), Always.PassThroughNonNull(innerException))
        {
            // An inner exception that is already a UAException is rejected, so this type never
            // wraps an exception of the same family.
            Always.Requires(!(innerException is UAException), nameof(innerException));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UALogicalException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        private UALogicalException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info), context)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="UALogicalException"/> class.
        /// </summary>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        /// <returns>
        /// An instance of the <see cref="UALogicalException"/> class.
        /// </returns>
        /// <remarks>
        /// To be used when the result does not indicate success, but detailed exception is not passed by the underlying platform.
        /// </remarks>
        [NotNull]
        public static UALogicalException Create([NotNull] Exception innerException)
        {
            // The null check runs before the type test, so a null argument produces a
            // null-argument failure rather than a type failure.
            Always.RequiresNotNull(innerException);
            Always.Requires(!(innerException is UAException), nameof(innerException));
            Always.RequiresNotNull(innerException);
            // The message reports the inner error ID, or "??" when it has none, plus its base
            // source and depth. A fixed error ID is then attached.
            return new UALogicalException(MakeMessage(innerException, "An OPC-UA logical operation failure with error ID '{0}' occurred, originating from '{1}' and with depth of {2}"), innerException).SetErrorId("BriviNex.{61070C6D}");
        }

        #region Explicit _UALogicalException COM-Visible Members

        /// <summary>
        /// COM clients read the text form through this property because they cannot call ToString
        /// directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UALogicalException.DisplayString => ToString();

        /// <summary>
        /// Exposes Data through the COM dictionary interface of the operation exception base.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UALogicalException.Data => ((_OperationException) this).Data;

        // Trick used with GetType not to have problems with COM Interop
        Type _UALogicalException.GetType()
        {
            // Forwards to the runtime type, so COM callers get the concrete exception type.
            return GetType();
        }

        /// <summary>
        /// Forwards the throwing method; null if the exception was never thrown.
        /// </summary>
        System.Reflection.MethodBase _UALogicalException.TargetSite => TargetSite;

        // Trick used with HResult not to have problems with COM Interop
        int _UALogicalException.HResult => HResult;

        #endregion
    }
}
