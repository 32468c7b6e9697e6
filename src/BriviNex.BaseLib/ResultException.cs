using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// The exception that is thrown when a method result (return value or an argument) is not valid.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_ResultException))]
    [ComVisible(true)]
    [Description("The exception that is thrown when a method result (return value or an argument) is not valid.")]
    [Guid("5A64CCF9-D9E8-41E7-8274-8BC3A8A6DE5F")]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class ResultException : Exception, _ResultException
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class.
        /// </summary>
        public ResultException()
            : this(Resource1.ResultException_Message_Default, ReturnValueParameter)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with the
        /// <paramref name="method"/> on which the exception occurred.
        /// </summary>
        /// <param name="method">
        /// The method where the exception occurred.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        public ResultException([CanBeNull] MethodBase method)
            : this(method, ReturnValueParameter,
            String.Format(CultureInfo.CurrentCulture, Resource1.ResultException_MessageFormat_Method, method))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with the
        /// <paramref name="method"/> and <paramref name="paramName"/> of the parameter on which
        /// the exception occurred.
        /// </summary>
        /// <param name="method">
        /// The method where the exception occurred.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        /// <param name="paramName">
        /// The name of the parameter where the exception occurred.
        /// <para>An empty string denotes the return value.</para>
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
        public ResultException([CanBeNull] MethodBase method, [NotNull] string paramName)
            : this(method, paramName,
            String.Format(CultureInfo.CurrentCulture, Resource1.ResultException_MessageFormat_Method_ParamName,
            method, paramName))
        {
            // The chained constructor has already formatted paramName into the message. This body
            // restates the non-null rule, where an empty string means the return value.
            ContractUtils.RequiresNotNull(paramName, nameof(paramName));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with the
        /// <paramref name="method"/> and <paramref name="paramName"/> of the parameter on which
        /// the exception occurred, as well as custom error message.
        /// </summary>
        /// <param name="method">
        /// The method where the exception occurred.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        /// <param name="paramName">
        /// The name of the parameter where the exception occurred.
        /// <para>An empty string denotes the return value.</para>
        /// </param>
        /// <param name="message">
        /// The custom error message.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
        public ResultException([CanBeNull] MethodBase method, [NotNull] string paramName,
            [NotNull] string message)
            : this(message, null, method, paramName)
        {
            // This chains to the four-argument constructor, which stores method and paramName. The
            // message goes to Exception unchanged.
            ContractUtils.RequiresNotNull(paramName, nameof(paramName));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with
        /// a specified error <paramref name="message"/>.
        /// </summary>
        /// <param name="message">
        /// A description of the error.
        /// </param>
        public ResultException([NotNull] string message)
            : this(null, ReturnValueParameter, message)
        {
            // With no method and ReturnValueParameter as paramName, the exception refers to the
            // return value of an unnamed method.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with
        /// a specified error <paramref name="message"/> and a reference to the inner
        /// <paramref name="innerException"/> that is the cause of this exception.
        /// </summary>
        /// <param name="message">
        /// A description of the error.
        /// </param>
        /// <param name="innerException">
        /// Reference to the inner exception.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        public ResultException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
            : this(message, innerException, null, ReturnValueParameter)
        {
            // Here too, paramName defaults to the empty string, meaning the return value.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with
        /// a specified error <paramref name="message"/>, a reference to the inner
        /// <paramref name="innerException"/> that is the cause of this exception, as well as
        /// a <paramref name="method"/> and <paramref name="paramName"/> of the
        /// parameter on which the exception occurred.
        /// </summary>
        /// <param name="message">
        /// The custom error message.
        /// </param>
        /// <param name="innerException">
        /// Reference to the inner exception.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        /// <param name="method">
        /// The method where the exception occurred.
        /// <para>This parameter can be (and typically is) a null reference.</para>
        /// </param>
        /// <param name="paramName">
        /// The name of the parameter where the exception occurred.
        /// <para>An empty string denotes the return value.</para>
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
        public ResultException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException,
            [CanBeNull] MethodBase method, [NotNull] string paramName)
            : base(message, innerException)
        {
            // Every other public constructor ends here, so this is the only place the fields are
            // set. paramName must be non-null to satisfy the invariant, while method may be null.
            ContractUtils.RequiresNotNull(message, nameof(message));
            ContractUtils.RequiresNotNull(paramName, nameof(paramName));
            // Method may stay null, and the Method property then returns null.
            _method = method;
            _paramName = paramName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with
        /// a specified error message and the name of the parameter on which the exception occurred.
        /// </summary>
        /// <param name="message">
        /// A description of the error.</param>
        /// <param name="paramName">
        /// The name of the parameter where the exception occurred.
        /// <para>Empty string denotes the return value.</para>
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
        public ResultException([NotNull] [LocalizationRequired] string message, [NotNull] string paramName)
            : this(null, paramName, message)
        {
            // The arguments are reordered here, because the three-argument overload takes method
            // and paramName before message.
            ContractUtils.RequiresNotNull(message, nameof(message));
            ContractUtils.RequiresNotNull(paramName, nameof(paramName));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultException"/> class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.<br/>
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference.
        /// <para>-or-</para>
        /// <paramref name="context"/> is a null reference.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="info"/> contains inconsistent or invalid data.
        /// </exception>
        protected ResultException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Exception's own serialization constructor restores the message and the inner
            // exception.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _method = (MethodBase)info.GetValue("Method", typeof(MethodBase));
            _paramName = info.GetString("ParamName");
        }
        #endregion

        #region Public Constants

        /// <summary>
        /// Specifies the special default value of the <see cref="ParamName"/> property that means
        /// an exception is associated with the return value of the method.
        /// </summary>
        public const string ReturnValueParameter = "";
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the method that provided the invalid result.
        /// </summary>
        [Description("Gets the method that provided the invalid result.")]
        public MethodBase Method
        {
            get { return _method; }
        }

        /// <summary>
        /// Gets the name of the parameter that causes this exception. Empty for the method return value.
        /// </summary>
        [Description("Gets the name of the parameter that causes this exception. Empty for the method return value.")]
        public string ParamName
        {
            get { return _paramName; }
        }
        #endregion

        #region Overridable Methods

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception
        /// being thrown.<br/>
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference.
        /// </exception>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // info must be non-null before the base call and the AddValue calls use it.
            NoContract.RequiresNotNull(info, nameof(info));

            // The base call writes the standard Exception fields first. The two entries below are
            // added to that same info.
            base.GetObjectData(info, context);
            // The keys "Method" and "ParamName" are the names under which these values are stored.
            info.AddValue("Method", Method);
            info.AddValue("ParamName", ParamName);
        }
        #endregion

        #region _ResultException

        string _ResultException.DisplayString
        {
            get { return ToString(); }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// This is null when no method was given.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly MethodBase _method;

        /// <summary>
        /// The object invariant holds this field non-null, and an empty string means the return
        /// value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _paramName;
        #endregion

        #region Contract Methods

        /// <summary>
        /// Code Contracts checks this after each public member.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_paramName != null);
        }
        #endregion
    }
}
