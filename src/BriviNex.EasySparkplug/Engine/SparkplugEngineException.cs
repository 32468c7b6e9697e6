using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug.Engine
{
    /// <summary>
    /// An exception thrown by classes and members of the Sparkplug engine.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Based on the error code property, you can determine the underlying error.
    /// </para>
    /// </remarks>
    [Serializable]
    [Description("An exception that originates in the Sparkplug engine and not directly in the Sparkplug protocol.")]
    [DisplayName("Sparkplug Engine Exception")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ExceptionContractAnnotation(true)]
    public class SparkplugEngineException : Exception2, IErrorIdProvider
    {
        /// <summary>
        /// No error.
        /// </summary>
        public const int DefaultErrorCode = 0;

        /// <summary>
        /// The field is hidden from the debugger because the ErrorCode property shows the same
        /// value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugEngineException"/> class.
        /// </summary>
        /// <remarks>
        /// The <see cref="ErrorCode"/> property is given the value of
        /// <see cref="F:BriviNex.EasySparkplug.Engine.SparkplugEngineException.DefaultErrorCode"/>.
        /// </remarks>
        [ThrowsNothing]
        internal SparkplugEngineException()
        : this(DefaultErrorCode, "Sparkplug engine exception was thrown.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugEngineException"/> class.
        /// </summary>
        /// <param name="errorCode">
        /// The error code. It can be used to programmatically distinguish the error kind.
        /// </param>
        /// <param name="message">
        /// The message describing the exception.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        internal SparkplugEngineException(int errorCode, [NotNull] string message)
        : this(errorCode, Check.PassThroughNonNull(message, nameof(message)), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugEngineException"/> class.
        /// </summary>
        /// <param name="errorCode">
        /// The error code. It can be used to programmatically distinguish the error kind.
        /// </param>
        /// <param name="message">
        /// The message describing the exception.
        /// </param>
        /// <param name="innerException">
        /// The inner exception, if any; a <c>null</c> string otherwise.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        internal SparkplugEngineException(int errorCode, [NotNull] string message,
            [CanBeNull] Exception innerException)
        : base(Check.PassThroughNonNull(message, nameof(message)), innerException)
        {
            // The code is set after the base constructor has run, so the base never sees it.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugEngineException"/> class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about
        /// the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the
        /// source or destination.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a null reference.
        /// </exception>
        /// <exception cref="SerializationException">
        /// The class name is null or <see cref="Exception.HResult"/> equals zero.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugEngineException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key "ErrorCode" must match the one written in GetObjectData, or deserialization
            // throws a SerializationException.
            _errorCode = info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// Gets the error code that is associated with this exception.
        /// </summary>
        /// <value>
        /// The error code.
        /// </value>
        /// <remarks>
        /// The code can be used to programmatically distinguish the error kind.
        /// Each kind of exception gets its own unique error code.
        /// <note>
        /// As a general principle, we would like to avoid changing the error code at as much as possible,
        /// so that applications that depend on it programmatically, would not have to change. If there is a new error kind,
        /// and there is a need to change the error code of an existing kind, the application programmer will
        /// be sure to find out about that. We will do everything to make sure they will.
        /// </note>
        /// </remarks>
        [ThrowsNothing]
        [DefaultValue(DefaultErrorCode)]
        [Description("Gets the error code that is associated with this exception.")]
        [DisplayName("Error Code")]
        public int ErrorCode
        {
            // The field is written only in the constructors, so the code does not change for the
            // life of the exception.
            get => _errorCode;
            private set => _errorCode = value;
        }

        /// <summary>
        /// Gets the error Id. Empty string when no error.
        /// </summary>
        /// <value>
        /// The error Id.
        /// </value>
        /// <remarks>
        /// Error Id is a combination of possibly multiple components that identify the error kind.
        /// Applications typically switch / filter according to the error Id.
        /// </remarks>
        [ThrowsNothing]
        [DefaultValue("")]
        [Description("The error Id. Empty string when no error.")]
        [DisplayName("Error Id")]
        public string ErrorId => FormattableString.Invariant(FormattableStringFactory.Create("BriviNex.SparkplugEngine={0}", _errorCode));

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with
        /// information about the exception.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about
        /// the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the
        /// source or destination.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a null reference.
        /// </exception>
        /// <exception cref="SerializationException">
        /// The class name is null or <see cref="Exception.HResult"/> equals zero.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null check comes before the base call so that a null info gives an
            // ArgumentNullException from here.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The base data is written first, then the error code under the same key that the
            // serialization constructor reads back.
            info.AddValue("ErrorCode", ErrorCode);
        }
    }
}
