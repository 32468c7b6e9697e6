using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA;

    /// <summary>
    ///   An exception thrown when UA defined error occurs.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAServiceException))]
    [ComVisible(true)]
    [Description("An exception thrown when a UA defined error occurs.")]
    [Designable]
    [DisplayName("OPC-UA Service Exception")]
    [Guid("83F4125E-A9CF-4071-AA2C-2D89BF13082A")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAServiceException : Exception2, _UAServiceException, IErrorIdProvider
    {
        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class.
        /// </summary>
        public UAServiceException()
        {
            // Copies the base class's data, help link, source and stack trace into the own fields,
            // because the overridden properties read only those fields; the service result starts
            // as a Good status.
            Construct();
        }

        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public UAServiceException([LocalizationRequired(true)] [NotNull] string message)
            : base(message.PassThroughNonNull("message"))
        {
            // Same initialization as the default constructor; the service result stays the Good
            // default until set.
            Construct();
        }

        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class.
        /// </summary>
        /// <param name="serviceResult">The service result.</param>
        public UAServiceException([NotNull] UAServiceResult serviceResult)
            : base(MakeMessage(serviceResult.PassThroughNonNull("serviceResult")))
        {
            // Construct must run first: it sets the service result to the default and sets the
            // source from the base, and the next two lines then overwrite both.
            Construct();
            // The source is the name of the assembly that defines this class, not of the caller's
            // assembly.
            _source = TypeUtilities.GetAssembly(typeof(UAServiceException)).GetName().Name;
            _serviceResult = serviceResult;
        }

        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class with the given service result
        ///   and inner exception.
        /// </summary>
        /// <param name="serviceResult">The service result.</param>
        /// <param name="innerException">
        ///   The exception that is the cause of the current exception, or <see langword="null" />
        ///   if no inner exception is specified.
        /// </param>
        protected UAServiceException([NotNull] UAServiceResult serviceResult, [CanBeNull] Exception? innerException)
            : base(MakeMessage(serviceResult.PassThroughNonNull("serviceResult")), innerException)
        {
            // As in the public constructor, Construct runs before the overrides below so that they
            // are not reset.
            Construct();
            _source = TypeUtilities.GetAssembly(typeof(UAServiceException)).GetName().Name;
            // Goes through the property setter, which rejects null, while the public constructor
            // writes the field directly.
            ServiceResult = serviceResult;
        }

        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class.
        /// </summary>
        /// <param name="innerException">
        ///   The exception that is the cause of the current exception, or <see langword="null" />
        ///   if no inner exception is specified.
        /// </param>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="data">Key/value pairs to be added to <see cref="Exception.Data" />. Cannot be <see langword="null" />.</param>
        /// <param name="helpLink">The link to the help file associated with this exception.</param>
        /// <param name="source">The name of the application or the object that causes the error.</param>
        /// <param name="stackTrace">The string representation of the immediate frames on the call stack.</param>
        /// <param name="serviceResult">
        ///   The service result (combines the status code and diagnostic information) associated with
        ///   the exception.
        /// </param>
        public UAServiceException([CanBeNull] Exception? innerException, [CanBeNull] string? message,
            [NotNull] [ItemCanBeNull] IDictionary data, [CanBeNull] string? helpLink, [CanBeNull] string? source,
            [CanBeNull] string? stackTrace, [NotNull] UAServiceResult serviceResult)
            : base(CombineMessages(MakeMessage(serviceResult.PassThroughNonNull("serviceResult")), message),
                innerException)
        {
            // Construct is not called here, so every field is set from the arguments; data must
            // not be null because Data returns it as is.
            Always.RequiresNotNull(data, "data");

            _data = data;
            _helpLink = helpLink;
            _serviceResult = serviceResult;
            // Source and stack trace are taken exactly as given, even when null, so the base
            // values are not used.
            _source = source;
            _stackTrace = stackTrace;
        }

        /// <summary>
        ///   Creates a new instance of the <see cref="UAServiceException" /> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        /// <exception cref="SerializationException">
        ///   <paramref name="info" /> is <see langword="null" />.
        /// </exception>
        protected UAServiceException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull("info"), context)
        {
            // Data, help link, source and stack trace are read back under the same names that
            // GetObjectData writes.
            var dataProbe = info.GetValue("UAServiceException.Data", typeof(IDictionary));
            // A missing or null Data entry fails deserialization, because the Data property must
            // never return null.
            _data = (IDictionary?) dataProbe ??
                    throw new SerializationException("The Data value is not present.").SetErrorId("BriviNex.{0C8DE5CB}");
            _helpLink = info.GetString("HelpLink");
            _source = info.GetString("UAServiceException.Source");
            _stackTrace = info.GetString("StackTrace");
            // ServiceResult must be present and non-null, so a stream written without it cannot be
            // read.
            _serviceResult = info.GetObjectNotNull<UAServiceResult>("ServiceResult");
        }

        /// <summary>
        /// Default value of <see cref="ServiceResult" /> data member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAServiceResult DefaultServiceResult => new UAServiceResult(UAStatusCode.FromUASeverity(UASeverity.GoodOrSuccess));

        /// <summary>
        /// Appends the caller's message to the generated one unless it would only repeat the tail
        /// of it. For example, "OPC UA service result - Bad." with message "Bad" stays unchanged,
        /// and with "Timeout" it becomes "OPC UA service result - Bad. Timeout".
        /// </summary>
        [NotNull]
        private static string CombineMessages([NotNull] string message1, [CanBeNull] string? message2)
        {
            // A null message adds nothing.
            if (message2 is null)
                return message1;
            // The match is ordinal and case-sensitive, and it needs a trailing period after the
            // message.
            if (message1.EndsWith(message2 + ".", StringComparison.InvariantCulture))
                return message1;

            return message1 + " " + message2;
        }

        /// <summary>
        /// Makes the message based on the ServiceResult code.
        /// </summary>
        /// <param name="serviceResult">The service result.</param>
        /// <returns>The message.</returns>
        [NotNull]
        private static string MakeMessage([NotNull] UAServiceResult serviceResult)
        {
            // The message is fixed when the exception is built, so a later change to ServiceResult
            // does not update it.
            return "OPC UA service result - " + serviceResult.Text;
        }

        /// <summary>
        ///   Gets a collection of key/value pairs that provide additional
        ///   user-defined information about the exception.
        /// </summary>
        [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        [DisplayName("Data")]
        [ItemCanBeNull]
        public override IDictionary Data
        {
            [Pure]
            get => _data;
        }

        /// <summary>
        ///    Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets a link to the help file associated with this exception.")]
        [DisplayName("Help Link")]
        public override string? HelpLink
        {
            [Pure]
            get => _helpLink;
            set => _helpLink = value;
        }

        /// <summary>
        /// The internal numerical code of the service exception.
        /// </summary>
        [DefaultValue(0)]
        [Description("The internal numerical code of the service exception.")]
        [DisplayName("Internal Code")]
        public long InternalCode
        {
            // Comes from the current service result, so it changes if the internal setter replaces
            // that result.
            [Pure]
            get => ServiceResult.StatusCode.InternalValue;
        }

        /// <summary>
        ///   Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets the name of the application or the object that causes the error.")]
        [DisplayName("Source")]
        public override string? Source
        {
            [Pure]
            get => _source;
            set => _source = value;
        }

        /// <summary>
        ///   Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [Description("Gets a string representation of the immediate frames on the call stack.")]
        [DisplayName("Stack Trace")]
        public override string? StackTrace
        {
            [Pure]
            get => _stackTrace;
        }

        /// <summary>
        /// The service result (combines the status code and diagnostic information) associated with
        /// the exception.
        /// </summary>
        [Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
        [DisplayName("Service Result")]
        public UAServiceResult ServiceResult
        {
            [Pure]
            get => _serviceResult;
            // Null is rejected so that InternalCode, ErrorId and serialization can dereference the
            // result without checks.
            internal set => _serviceResult = Check.PassThroughNonNull(value, "value");
        }

        /// <summary>
        ///   Gets the method that throws the originating exception.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets the method that throws the originating exception.")]
        [DisplayName("Service Target Site")]
        public MethodBase? ServiceTargetSite
        {
            [Pure]
            get => _serviceTargetSite;

            set => _serviceTargetSite = value;
        }

        /// <summary> 
        /// When overridden in a derived class, sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> 
        /// with information about the exception. 
        /// </summary>
        /// <param name="info">
        /// The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object 
        /// data about the exception being thrown. 
        /// </param>
        /// <param name="context">
        /// The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual 
        /// information about the source or destination. 
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The info parameter is a null reference (Nothing in Visual Basic). 
        /// </exception>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            // The base class writes its own entries first; the names added below must not clash
            // with them.
            base.GetObjectData(info, context);

            info.AddValue("UAServiceException.Data", _data);
            info.AddValue("HelpLink", _helpLink);
            info.AddValue("UAServiceException.Source", _source);
            info.AddValue("StackTrace", _stackTrace);
            // Written through the property; the deserialization constructor reads it back as not
            // null.
            info.AddValue("ServiceResult", ServiceResult);
        }

        /// <summary>
        /// Replaces the stack trace reported by StackTrace; the runtime's own trace is no longer
        /// returned.
        /// </summary>
        public void SetStackTrace([NotNull] string value)
        {
            Always.RequiresNotNull(value, "value");

            _stackTrace = value;
        }

        /// <summary>
        /// The error Id. Empty string when no error.
        /// </summary>
        [DefaultValue("")]
        [Description("The error Id. Empty string when no error.")]
        [DisplayName("Error Id")]
        public string ErrorId =>
            FormattableString.Invariant($"Opc.UA.ServiceResult=0x{_serviceResult.StatusCode.InternalValue:X8}");
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAServiceException.DisplayString => ToString();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Collections.ComTypes._Dictionary _UAServiceException.Data => ((BriviNex.BaseLib.ComTypes._Exception2) this).Data;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _UAServiceException.InternalCode => (int) ServiceResult.StatusCode.InternalValue;
        /// <summary>
        /// A null from a COM caller becomes an empty string, because SetStackTrace rejects null.
        /// </summary>
        void _UAServiceException.SetStackTrace(string value) => SetStackTrace(value ?? "");

        /// <summary> 
        /// Constructs the instance. 
        /// </summary> 
        private void Construct()
        {
            // These base values are captured once; later changes made through the base class are
            // not seen.
            _data = base.Data;
            _helpLink = base.HelpLink;
            _source = base.Source;
            _stackTrace = base.StackTrace;
            // A new default instance is created on every access, so each exception gets its own
            // object.
            ServiceResult = DefaultServiceResult;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private bool ShouldSerializeData()
        {
            return Data.Count != 0;
        }


        private bool ShouldSerializeServiceResult()
        {
            // Compares with a freshly created default, so when the operator is not overloaded this
            // is a reference comparison and is always true.
            return ServiceResult != DefaultServiceResult;
        }

        #region _UAServiceException Members

        Type? _UAServiceException.GetType() => GetType();

        Exception? _UAServiceException.InnerException => InnerException;

        MethodBase? _UAServiceException.TargetSite => TargetSite;

        int _UAServiceException.HResult => HResult;

        #endregion

        #region Private Fields

        private MethodBase? _serviceTargetSite;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemCanBeNull]
        [NotNull]
        private IDictionary _data;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string? _helpLink;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string? _source;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string? _stackTrace;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAServiceResult _serviceResult;

        #endregion
    }
