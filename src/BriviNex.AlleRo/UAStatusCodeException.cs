using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA;

    /// <summary>
    ///   An exception generated, when the UA status code is not as expected.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAStatusCodeException))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("An exception generated when the OPC-UA status code is not as expected.")]
    [Designable]
    [DisplayName("OPC-UA Status Code Exception")]
    [Guid("084E2E96-4D23-464D-9BBC-C0EB3A666A7D")]
    [Instances("BriviNex.EasyOpcFactory.UA.UAStatusCodeExceptionInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAStatusCodeException : Exception2, _UAStatusCodeException, IErrorIdProvider
    {
        /// <summary>
        ///   Creates a new instance of the <b>UAStatusCodeException</b> class with  default properties.
        /// </summary>
        /// <remarks>
        ///   This constructor is implemented because some tools require public default constructor.
        ///   There should be no reason to use it inside the code.
        /// </remarks>
        [Obsolete("There should be no reason to use the default constructor.")]
        // ReSharper disable once PublicConstructorInNonPublicType
        // ReSharper disable once UnusedMember.Global
        public UAStatusCodeException()
            : this("The OPC-UA status code is not as expected.", DefaultStatusCode)
        {
        }

        /// <summary>
        ///   Creates a new instance of the <b>UAStatusCodeException</b> class with the specified
        ///   message and underlying status code.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="statusCode">The underlying status code that explains the reason for the exception.</param>
        public UAStatusCodeException([NotNull] string message, [NotNull] UAStatusCode statusCode)
            : base(message.PassThroughNonNull("message"))
        {
            // The base call has already checked the message; this check keeps StatusCode from ever
            // holding null.
            Always.RequiresNotNull(statusCode, "statusCode");

            StatusCode = statusCode;
        }

        /// <summary>
        ///   Creates a new instance of the <b>UAStatusCodeException</b> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        // ReSharper disable once UnusedMember.Global UnusedParameter.Local
        // ReSharper disable once PublicConstructorInNonPublicType
        internal UAStatusCodeException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // Reads the entry written by GetObjectData under the name "StatusCode".
            var statusCodeProbe = info.GetValue("StatusCode", typeof(UAStatusCode));
            // A missing or null status code fails deserialization instead of leaving the property
            // null, which ErrorId would then dereference.
            StatusCode = ((UAStatusCode?) statusCodeProbe) ??
                         throw new SerializationException("The StatusCode value is not present.")
                             .SetErrorId("BriviNex.{EB2EB13F}");
        }

        /// <summary>
        /// Default value of <see cref="StatusCode" /> data member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAStatusCode DefaultStatusCode => new UAStatusCode();

        /// <summary>
        /// A status code that describes the result of a service or operation.
        /// </summary>
        [Description("A status code that describes the result of a service or operation.")]
        [DisplayName("Status Code")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory")]
        // ReSharper disable once RedundantArgumentDefaultValue
        [ValidValues(typeof(UAStatusCode))]
        public UAStatusCode StatusCode
        {
            get => _statusCode;
            // Only constructors set the status code, so it is fixed once the exception has been
            // built.
            private set => _statusCode = value;
        }

        /// <summary> 
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information 
        /// about the exception. 
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the 
        /// exception being thrown. 
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the 
        /// source or destination. 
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

            base.GetObjectData(info, context);

            // The constructor that takes serialization data requires this entry, so omitting it
            // makes the object impossible to deserialize.
            info.AddValue("StatusCode", StatusCode);
        }

        /// <summary>
        /// The error Id. Empty string when no error.
        /// </summary>
        [DefaultValue("")]
        [Description("The error Id. Empty string when no error.")]
        [DisplayName("Error Id")]
        public string ErrorId =>
            FormattableString.Invariant($"Opc.UA.StatusCode=0x{_statusCode.InternalValue:X8}");

        /// <summary>
        /// COM clients get the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAStatusCodeException.DisplayString => ToString();
        /// <summary>
        /// Goes through the base class's COM interface, so COM clients see the base data
        /// dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Collections.ComTypes._Dictionary _UAStatusCodeException.Data => ((BriviNex.BaseLib.ComTypes._Exception2) this).Data;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        private bool ShouldSerializeStatusCode()
        {
            // A new default is built for each comparison, so the result depends on how
            // UAStatusCode defines inequality.
            return StatusCode != DefaultStatusCode;
        }

        #region _UAException Members

        /// <summary>
        /// Forwards to the managed members so that COM clients get the same values.
        /// </summary>
        Type? _UAStatusCodeException.GetType() => GetType();

        Exception? _UAStatusCodeException.InnerException => InnerException;

        System.Reflection.MethodBase? _UAStatusCodeException.TargetSite => TargetSite;

        int _UAStatusCodeException.HResult => HResult;

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAStatusCode _statusCode;

        #endregion
    }
