using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// An exception that originates in the OPC-UA client engine and not in the OPC-UA SDK.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAClientEngineException))]
    [ComVisible(true)]
    [Description("An exception that originates in the OPC-UA client engine and not in the OPC service (or OPC-UA SDK).")]
    [BaseLib.Annotations.Designable]
    [Guid("D15CCEAA-601E-45E8-953A-23151869C66B")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class UAClientEngineException : Exception, _UAClientEngineException
    {
        /// <summary>
        /// The default value of the <see cref="ErrorCode"/> property.
        /// </summary>
        public const int DefaultErrorCode = -1;

        /// <summary>
        /// Default constructor. Should be used only for serialization or COM-interop.
        /// </summary>
        [Obsolete("There should be no reason to use the default constructor.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        // ReSharper disable once UnusedMember.Local
        internal UAClientEngineException()
            : this(DefaultErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientEngineException"/> class with the specified error code.
        /// </summary>
        /// <param name="errorCode">The error code to be associated with this exception.</param>
        [Obsolete("There should be no reason to use the default constructor.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UAClientEngineException(int errorCode) : this(GetDefaultMessage(errorCode))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientEngineException"/> class using the specified message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        [Obsolete("Use the Create method with errorCode parameter instead.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        // ReSharper disable once UnusedMember.Local
        internal UAClientEngineException([NotNull, LocalizationRequired] string message)
            : this(message, null)
        {
            // The chained constructor has already run its own check by this point. This line
            // repeats the precondition for this signature.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientEngineException"/> class using the specified message and inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The inner exception that caused this exception, or null if not known.</param>
        [Obsolete("Use the Create method with errorCode parameter instead.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        // ReSharper disable once UnusedMember.Local
        internal UAClientEngineException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException)
            : this(DefaultErrorCode, message, innerException)
        {
            // The message goes to the shared private constructor together with DefaultErrorCode
            // (-1), so exceptions built from a message alone always carry -1.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        internal UAClientEngineException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            // This key name must match the one written in GetObjectData.
            // SerializationInfo.GetInt32 throws a SerializationException when the key is absent,
            // so data written without "ErrorCode" cannot be read back.
            this.ErrorCode = info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientEngineException"/> class with the specified error code, message and inner exception.
        /// </summary>
        /// <param name="errorCode">The error code to be associated with this exception.</param>
        /// <param name="message">A <see cref="String"/> that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        private UAClientEngineException(int errorCode, [NotNull, LocalizationRequired] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // All public paths end up in this constructor. It is the only place ErrorCode is set
            // outside deserialization.
            ContractUtils.RequiresNotNull(message, nameof(message));
            // ErrorCode has a private setter, so this value stays fixed for the exception's
            // lifetime except through the deserialization constructor.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Factory method that creates an exception by specifying the error code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        [NotNull]
        internal static UAClientEngineException Create(int errorCode)
        {
            // The result is guaranteed non-null to callers.
            ContractUtils.EnsuresNotNullResult<UAClientEngineException>();
            // Passes an empty args array rather than null, because the overload below requires
            // args to be non-null.
            return Create(errorCode, innerException: null, args: new object[0]);
        }

        /// <summary>
        /// Factory method that creates an exception by specifying the error code, inner exception and arguments.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="args">The arguments.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static UAClientEngineException Create(int errorCode, [CanBeNull] Exception innerException,
            [NotNull] params object[] args)
        {
            // The params array is non-null when called with loose arguments, but a caller can
            // still pass an explicit null array, which this check rejects.
            ContractUtils.RequiresNotNull(args, nameof(args));
            ContractUtils.EnsuresNotNullResult<UAClientEngineException>();
            // The message is always built from the error code, and the inner exception may be
            // null.
            return new UAClientEngineException(errorCode, MakeMessage(errorCode, null, args), innerException);
        }

        /// <summary>
        /// Factory method that creates an exception by specifying the error code, inner exception and arguments.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="controllingParameter">The controlling parameter.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="args">The arguments.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static UAClientEngineException Create(int errorCode, [NotNull] string controllingParameter,
            [CanBeNull] Exception innerException, [NotNull] params object[] args)
        {
            // This overload demands a non-null controllingParameter, although MakeMessage itself
            // accepts null (the other overload passes null).
            ContractUtils.RequiresNotNull(controllingParameter, nameof(controllingParameter));
            ContractUtils.RequiresNotNull(args, nameof(args));
            ContractUtils.EnsuresNotNullResult<UAClientEngineException>();
            return new UAClientEngineException(errorCode, MakeMessage(errorCode, controllingParameter, args),
                innerException);
        }

        /// <summary>
        /// Gets the default message for the specified error code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>Message that is used if no explicit message is specified.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static string GetDefaultMessage(int errorCode)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // String.Format uses the current culture. For example, errorCode 42 gives
            // "UAClientEngine Error: 42" and DefaultErrorCode gives "UAClientEngine Error: -1".
            return String.Format("UAClientEngine Error: {0}", errorCode);
        }

        /// <summary>
        /// The result always starts with the code and ends with ": ". For example, errorCode 7
        /// gives "OPC-UA client engine error 7: ", including the trailing space.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static string MakeMessage(int errorCode, [CanBeNull] string controllingParameter,
            [NotNull] object[] args)
        {
            // args is required to be non-null even when empty, which matches both Create
            // overloads.
            ContractUtils.RequiresNotNull(args, nameof(args));
            ContractUtils.EnsuresNotNullResult<string>();

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("OPC-UA client engine error {0}: ", errorCode);

            return sb.ToString();
        }

        #region Public instance properties

        /// <summary>
        /// Gets the error code that is associated with this exception.
        /// </summary>
        [Description("Gets the error code that is associated with this exception.")]
        [DefaultValue(DefaultErrorCode)]
        public int ErrorCode { get; private set; }

        #endregion

        /// <summary>
        /// When implemented in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // Continue serializing
            base.GetObjectData(info, context);
            // Must use the same key that the deserialization constructor reads with GetInt32. The
            // base data is added first, so Message and InnerException are stored as well.
            info.AddValue("ErrorCode", ErrorCode);
        }

        #region _Exception Members

        /// <summary>
        /// Explicit COM member. Exception.ToString includes the type name, the message, any inner
        /// exception and the stack trace.
        /// </summary>
        string _UAClientEngineException.DisplayString => this.ToString();

        #endregion
    }
}
