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
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Exceptions arising from OPC-UA (Unified Architecture) operations.
    /// </summary>
    /// <remarks>
    /// <para><b>See also:</b> <see href="ExceptionsAndFailures.htm">Exceptions and Failures</see>.</para>
    /// </remarks>
    [DisplayName("OPC-UA Exception")]
    [Description("Exceptions arising from OPC-UA (Unified Architecture) operations.")]
    [Designable]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAException))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Guid("7932FA12-C5A3-4DE6-826F-A9F57C99555E")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAExceptionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // Properties
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // Methods
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAException: OperationException, _UAException
    {
        #region Public Static Methods

        /// <summary>
        /// Checks that an exception is <b>null</b>; <b>null</b> typically represents success in a call
        /// that may fail.
        /// </summary>
        /// <param name="exception">The exception to check.</param>
        /// <remarks>
        /// When <paramref name="exception"/> is not <b>null</b>, throws UAException created using
        /// <see cref="Create"/> with the given argument; when <paramref name="exception"/> is <b>null</b>,
        /// no other action takes place.
        /// </remarks>
        [Throws(typeof(UAException))]
        public static void CheckSuccess([CanBeNull] Exception? exception)
        {
            // A null exception means success, so nothing happens; any other exception is wrapped
            // and thrown.
            if (exception != null)
            {
                // Create rejects an exception that is already a UAException, so passing one here
                // fails its precondition instead of wrapping it again.
                throw Create(exception);
            }
        }

        /// <summary>
        /// Checks <see cref="OperationResult.Exception"/> of the object using
        /// <see cref="CheckSuccess(System.Exception)"/> method.
        /// </summary>
        /// <param name="operationResult">Operation result object to check the exception.</param>
        /// <remarks>
        /// Same as <see cref="CheckSuccess(System.Exception)"/> method.
        /// </remarks>
        [Throws(typeof(UAException))]
        public static void CheckSuccess([NotNull] OperationResult operationResult)
        {
            // The result object must be non-null, but a null Exception inside it means success.
            Always.RequiresNotNull(operationResult);
            CheckSuccess(operationResult.Exception);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="UAException"/> class.
        /// </summary>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        /// <returns>
        /// An instance of the <see cref="UAException"/> class.
        /// </returns>
        /// <remarks>
        /// To be used when the result does not indicate success, but detailed exception is not
        /// passed by the underlying platform.
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UAException Create([NotNull] Exception innerException)
        {
            Always.RequiresNotNull(innerException);
            Always.Requires(!(innerException is UAException), nameof(innerException));
            // Wrapping is only one level deep: a UAException argument is rejected, and the fixed
            // error ID identifies this wrapping path.
            return new UAException(MakeMessage(innerException, "An OPC-UA operation failure with error ID '{0}' occurred, originating from '{1}' and with depth of {2}."), innerException).SetErrorId("BriviNex.{8E58D52F}");
        }

        #endregion

        #region Internal Static Methods

        /// <summary>
        /// Creates a message describing the exception.
        /// </summary>
        /// <param name="innerException">The inner exception of the exception being created.</param>
        /// <param name="introFormat">The format string for the introduction (first) part of the created exception message.
        /// First <i>string</i> format parameter will contain the error ID, second one the exception source and
        /// the third one the exception depth.</param>
        /// <returns>
        /// The message.
        /// </returns>
        /// <remarks>
        /// To be used by UAException.Create and UALogicalException.Create methods.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        internal static string MakeMessage([NotNull] Exception innerException, [NotNull] string introFormat)
        {
            // Missing or empty error IDs are shown as "??", so the first format slot is never
            // blank.
            var errorId = innerException.GetErrorId();
            if (string.IsNullOrEmpty(errorId))
            {
                errorId = "??";
            }
            // The slots are error ID, source of the innermost exception, and chain depth;
            // introFormat must use exactly these three.
            var intro = string.Format(CultureInfo.CurrentCulture, introFormat, errorId,
                innerException.GetBaseException().Source, innerException.GetDepth());
            string restOfIt;
            // Service exceptions add their service result to the text, pointing the reader to the
            // status the server returned.
            if (innerException is UAServiceException serviceException)
            {
                restOfIt = $"{intro} The inner OPC-UA service exception with service result '{serviceException.ServiceResult}' contains details about the problem.";
            }
            else
            {
                // No space is needed at the end of the intro, because this text starts with one.
                restOfIt = intro + " The inner exception contains details about the problem.";
            }
            return restOfIt;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UAException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        /// <remarks>
        /// This constructor is recommended for exceptions chaining.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAException([LocalizationRequired][NotNull] string message, [NotNull] Exception innerException)
            : base(Always.PassThroughNonNull(message), Always.PassThroughNonNull(innerException))
        {
            // The same rule applies for public construction as in Create: a UAException cannot be
            // the inner exception.
            Always.Requires(!(innerException is UAException), nameof(innerException));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <remarks>
        /// This constructor is protected for classes that are not sealed, private for classes that are sealed.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info), context)
        {
        }

        #endregion

        #region Explicit _UAException COM-Visible Members

        /// <summary>
        /// Display string, for testing purposes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAException.DisplayString => ToString();

        /// <summary>
        /// Returns a collection of key/value pairs that provide additional user-defined information about the exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        _Dictionary _UAException.Data => ((_OperationException) this).Data;

        /// <summary>
        /// Gets the runtime type of the current instance. Use <see cref="Object.GetType"/>.
        /// </summary>
        /// <returns>
        /// A <b>Type</b> object that represents the exact runtime type of the current instance.
        /// </returns>
        // Trick used with GetType not to have problems with COM Interop
        Type _UAException.GetType()
        {
            // Forwards to the runtime type, so COM callers see the concrete exception class.
            return GetType();
        }

        /// <summary>
        /// The method that throws the exception using <see cref="Exception.TargetSite"/>.
        /// </summary>
        MethodBase _UAException.TargetSite => TargetSite;

        /// <summary>
        /// The 32-bit signed integer error code value assigned to the exception.
        /// Use <see cref="Exception.HResult"/>.
        /// </summary>
        // Trick used with HResult not to have problems with COM Interop
        int _UAException.HResult => HResult;

        #endregion
    }
}
