using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
using BriviNex.EasyOpc.UA.ComTypes;
namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Exception thrown when a UA defined error occurs in the Service operation (Call service).
    /// </summary>
    [ComDefaultInterface(typeof(_UACallServiceException))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [Description("An exception thrown when a UA defined error occurs in the Call operation.")]
    [Designable]
    [DisplayName("OPC-UA Call Service Exception")]
    [Guid("E3DC60A3-FA7D-4901-B893-B714581DFBE4")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    public class UACallServiceException : UAServiceException, _UACallServiceException
    {
        // ReSharper disable once RedundantDefaultMemberInitializer
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemCanBeNull]
        [NotNull]
        private Exception[] _inputArgumentExceptionArray = Array.Empty<Exception>();

        #region Construction

        /// <summary>
        ///   Initializes a new instance of the <c>UACallServiceException</c> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///   Object holding the serialized object data.
        /// </param>
        /// <param name="context">
        ///   Contextual information about the source or destination.
        /// </param>
        protected UACallServiceException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The value must be present and non-null in the stream, which keeps the never-null
            // rule of the array intact after deserialization.
            _inputArgumentExceptionArray = info.GetObjectNotNull<Exception[]>(nameof(InputArgumentExceptionArray));
        }

        /// <summary>
        /// Initializes a new instance of the <c>UACallServiceException</c> class with a specified service result.
        /// </summary>
        /// <param name="serviceResult">
        ///   A <see cref="UAServiceResult"/> that caused the exception.
        /// </param>
        public UACallServiceException([NotNull] UAServiceResult serviceResult)
            : base(Always.PassThroughNonNull(serviceResult, nameof(serviceResult)))
        {
            // Every code-path constructor calls Construct, so any setup added there applies to all
            // of them. The deserialization constructor does not call it.
            Construct();
        }

        /// <summary>
        ///   Constructs the object, created from code.
        /// </summary>
        internal UACallServiceException()
        {
            Construct();
        }

        /// <summary>
        ///   Constructs the object, given the message.
        /// </summary>
        /// <param name="message">
        ///   Message.
        /// </param>
        internal UACallServiceException([NotNull] [LocalizationRequired(true)] string message)
            : base(Check.PassThroughNonNull(message, nameof(message)))
        {
            Construct();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The array is never null, but its elements may be, so a null entry can stand for an input
        /// argument that had no error.
        /// </summary>
        [Description("Array of exceptions corresponding to the input arguments.")]
        [DisplayName("Input Argument Exception Array")]
        [ItemCanBeNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [TypeConverter(typeof(CollectionConverter))]
        public Exception[] InputArgumentExceptionArray
        {
            get => _inputArgumentExceptionArray;
            set
            {
                // A null array is refused, so readers can index the array without a null check. An
                // empty array means no per-argument errors.
                Always.RequiresNotNull(value, nameof(value));
                _inputArgumentExceptionArray = value;
            }
        }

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
            // The base data is written first, then the array under the property name that the
            // deserialization constructor reads back.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(InputArgumentExceptionArray), _inputArgumentExceptionArray);
        }

        #endregion

        #region Non-public properties

        // ReSharper disable HeuristicUnreachableCode
        // ReSharper disable NotResolvedInText

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetInputArgumentExceptionArray(object inputArgumentExceptionArray)
        {
            // The cast throws InvalidCastException when the argument is not an object array. Null
            // elements are accepted, as they are by the property itself.
            Always.RequiresNotNull((object[])inputArgumentExceptionArray, nameof(inputArgumentExceptionArray));
            // ReSharper disable once HeuristicUnreachableCode
#pragma warning disable 0162
            ((_UACallServiceException)this).InputArgumentExceptionArray = (object[])inputArgumentExceptionArray;
#pragma warning restore 0162
        }

        #region _UACallServiceException Members

        /// <summary>
        /// Forwards to the base interface so the display text stays the same as for
        /// UAServiceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UACallServiceException.DisplayString => ((_UAServiceException)this).DisplayString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UACallServiceException.Data => ((_UAServiceException)this).Data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _UACallServiceException.InternalCode => ((_UAServiceException)this).InternalCode;


        /// <summary>
        /// COM works with object[], so the getter returns the Exception[] array covariantly without
        /// copying it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _UACallServiceException.InputArgumentExceptionArray
        {
            // ReSharper disable RedundantNameQualifier
            get
            {
                return this.InputArgumentExceptionArray;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Cast throws InvalidCastException if any element is not an Exception. Because
                // ToArray makes a copy, later changes to the caller's array do not reach this
                // exception.
                this.InputArgumentExceptionArray = value.Cast<System.Exception>().ToArray();
            }
            // ReSharper restore RedundantNameQualifier
        }
        #endregion

        // ReSharper restore HeuristicUnreachableCode
        // ReSharper restore NotResolvedInText

        #endregion

        #region Private methods

        private void Construct()
        {
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region XML serialization

        /// <summary>
        /// Used by designer and XML serialization conventions to restore the empty default.
        /// </summary>
        private void ResetInputArgumentExceptionArray()
        {
            InputArgumentExceptionArray = Array.Empty<Exception>();
        }

        /// <summary>
        /// An empty array is the default, so it is serialized only when it holds at least one
        /// entry.
        /// </summary>
        private bool ShouldSerializeInputArgumentExceptionArray()
        {
            return InputArgumentExceptionArray.Length > 0;
        }

        #endregion

        #endregion

        Type _UACallServiceException.GetType()
        {
            return base.GetType();
        }

        Exception _UACallServiceException.InnerException
        {
            get
            {
                return base.InnerException;
            }
        }

        System.Reflection.MethodBase _UACallServiceException.TargetSite
        {
            get
            {
                return base.TargetSite;
            }
        }

        int _UACallServiceException.HResult
        {
            get
            {
                return base.HResult;
            }
        }
    }
}
