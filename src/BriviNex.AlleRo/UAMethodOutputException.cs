using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    ///   The exception that is thrown when a method output (result argument) cannot be located.
    /// </summary>
    [ComDefaultInterface(typeof(_UAMethodOutputException))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [Guid("DDC51C56-2E81-40D6-AF65-9E28D3B11499")]
    [Description("The exception that is thrown when an OPC UA method result (output argument) is not valid.")]
    [DisplayName("OPC-UA Method Output Exception")]
    [InheritTesters(false)]
    public class UAMethodOutputException : UAResultException, _UAMethodOutputException
    {
        #region Private fields

        /// <summary>
        /// Set once at construction and never null. Both the code path and the deserialization path
        /// enforce this.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly UANodeId _methodNodeId;

        /// <summary>
        /// Zero-based and never negative when it comes from a code-path constructor. The
        /// deserialized value is taken from the stream unchecked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _argumentIndex;

        #endregion

        #region Construction

        /// <summary>
        ///   Initializes a new instance of the <c>UAMethodOutputException</c> class.
        /// </summary>
        /// <param name="methodNodeId">
        ///   The OPC UA node ID of the method that caused the exception.
        /// </param>
        /// <param name="argumentIndex">
        ///   The zero-based index of the argument that caused the exception.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMethodOutputException([NotNull] UANodeId methodNodeId, [ValueLimits(0, Int32.MaxValue)] int argumentIndex)
            : this(Always.PassThroughNonNull(methodNodeId, nameof(methodNodeId)), argumentIndex, string.Format(CultureInfo.CurrentCulture, "Output argument #{1} of OPC UA method node ID \"{0}\" is invalid.", Always.PassThroughNonNull(methodNodeId, nameof(methodNodeId)), argumentIndex))
        {
            // The index is only validated here, after the message has been formatted. For example,
            // index -1 would give "Output argument #-1 ..." before this check throws
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAMethodOutputException</c> class.
        /// </summary>
        /// <param name="methodNodeId">
        ///   The OPC UA node ID of the method that caused the exception.
        /// </param>
        /// <param name="argumentIndex">
        ///   The zero-based index of the argument that caused the exception.
        /// </param>
        /// <param name="message">
        ///   The message.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMethodOutputException([NotNull] UANodeId methodNodeId, [ValueLimits(0, Int32.MaxValue)] int argumentIndex, [NotNull] string message)
            : this(Always.PassThroughNonNull(methodNodeId, nameof(methodNodeId)), argumentIndex, Always.PassThroughNonNull(message, nameof(message)), null)
        {
            // This repeats the check from the chained constructor, which has already thrown for a
            // negative index.
            Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAMethodOutputException</c> class.
        /// </summary>
        /// <param name="methodNodeId">
        ///   The OPC UA node ID of the method that caused the exception.
        /// </param>
        /// <param name="argumentIndex">
        ///   The zero-based index of the argument that caused the exception.
        /// </param>
        /// <param name="message">
        ///   A message that describes the error.
        /// </param>
        /// <param name="innerException">
        ///   Inner exception.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMethodOutputException([NotNull] UANodeId methodNodeId, [ValueLimits(0, Int32.MaxValue)] int argumentIndex, [NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
        {
            // The order of the checks decides which argument is reported when several are invalid:
            // message first, then method node ID, then index.
            Always.RequiresNotNull(message, nameof(message));
            Always.RequiresNotNull(methodNodeId, nameof(methodNodeId));
            Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, nameof(argumentIndex));

            // Stored only after every check has passed, so a constructed instance always holds a
            // non-null node ID and a non-negative index.
            _methodNodeId = methodNodeId;
            _argumentIndex = argumentIndex;
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAMethodOutputException</c> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///   The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        ///   The contextual information about the source or destination.
        /// </param>
        protected UAMethodOutputException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys come from the property names and must match those in GetObjectData. A
            // missing or null node ID makes deserialization fail.
            _methodNodeId = info.GetObjectNotNull<UANodeId>(nameof(MethodNodeId));
            _argumentIndex = info.GetInt32(nameof(ArgumentIndex));
        }

        #endregion

        #region Public properties

        /// <summary>
        ///   Gets the OPC UA node ID of the method that caused the exception.
        /// </summary>
        [Description("Gets the method that provided the invalid result.")]
        [DisplayName("Method Node ID")]
        public UANodeId MethodNodeId => _methodNodeId;

        /// <summary>
        ///   Gets the zero-based index of the argument that caused this exception.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets the index of the argument that causes this exception.")]
        [DisplayName("Argument Index")]
        public int ArgumentIndex => _argumentIndex;

        #endregion

        #region Protected methods

        /// <summary>
        ///   Populates the serialization info with the object data.
        /// </summary>
        /// <param name="info">
        ///   Serialization info.
        /// </param>
        /// <param name="context">
        ///   Context.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data first, then the method node ID and the index. Renaming either property
            // changes the serialized key and breaks older streams.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(MethodNodeId), MethodNodeId);
            info.AddValue(nameof(ArgumentIndex), ArgumentIndex);
        }

        #endregion

        #region _UAMethodOutputException Members

        /// <summary>
        /// COM clients read the ToString text through this property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAMethodOutputException.DisplayString => ToString();

        /// <summary>
        /// Forwards to the base interface so that COM gets the _Dictionary wrapper.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UAMethodOutputException.Data => ((_UAResultException)this).Data;

        Type _UAMethodOutputException.GetType()
        {
            return base.GetType();
        }

        Exception _UAMethodOutputException.InnerException
        {
            get
            {
                return base.InnerException;
            }
        }

        System.Reflection.MethodBase _UAMethodOutputException.TargetSite
        {
            get
            {
                return base.TargetSite;
            }
        }

        int _UAMethodOutputException.HResult
        {
            get
            {
                return base.HResult;
            }
        }

        #endregion

        #region Private methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
