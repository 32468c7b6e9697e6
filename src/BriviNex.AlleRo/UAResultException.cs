using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    ///   The exception that is thrown when a result (return value or output argument value) does not have the expected
    ///   usage or value.
    /// </summary>
    [ComDefaultInterface(typeof(_UAResultException))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [Guid("B1E752EE-1C4D-49C8-BEE8-2A7219A47D25")]
    [Description("The exception that is thrown when an OPC UA result (return value or an argument) was not expected for the requested operation.")]
    [DisplayName("OPC-UA Result Exception")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class UAResultException : Exception2, _UAResultException
    {
        #region Construction

        /// <summary>
        ///   Initializes a new instance of the <c>UAResultException</c> class.
        /// </summary>
        public UAResultException()
            : this("OPC UA result is invalid.")
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAResultException</c> class.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        public UAResultException([NotNull] string message)
            : this(Always.PassThroughNonNull(message, nameof(message)), null)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAResultException</c> class.
        /// </summary>
        /// <param name="message">
        ///   A message that describes the error.
        /// </param>
        /// <param name="innerException">
        ///   Inner exception.
        /// </param>
        public UAResultException([NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
        {
            // Repeats the null check already made in the base call. The parameterless and
            // single-argument constructors both chain here, so every code path passes through it.
            Always.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAResultException</c> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///   The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        ///   The contextual information about the source or destination.
        /// </param>
        protected UAResultException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region _UAResultException Members

        /// <summary>
        /// Gives COM clients access to the overridden ToString text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAResultException.DisplayString => ToString();

        /// <summary>
        /// Routes through _Exception2 to give COM the _Dictionary view of Exception.Data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UAResultException.Data => ((_Exception2)this).Data;

        /// <summary>
        /// These members forward to the base because Exception's own members are not reachable
        /// through this COM interface.
        /// </summary>
        Type _UAResultException.GetType()
        {
            return base.GetType();
        }

        Exception _UAResultException.InnerException
        {
            get
            {
                return base.InnerException;
            }
        }

        System.Reflection.MethodBase _UAResultException.TargetSite
        {
            get
            {
                return base.TargetSite;
            }
        }

        int _UAResultException.HResult
        {
            get
            {
                return base.HResult;
            }
        }

        #endregion
    }
}
