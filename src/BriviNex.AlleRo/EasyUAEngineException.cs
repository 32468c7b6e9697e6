using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.ComTypes;
namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    ///   The exception that is thrown when an error occurs with the EasyOpc OPC UA Engine component (EasyUAClient).
    /// </summary>
    [ComDefaultInterface(typeof(_EasyUAEngineException))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [Description("An exception specific to the EasyUAClient component.")]
    [Designable]
    [DisplayName("AlleRo Engine Exception")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAEngineExceptionInstances, BriviNex.EasyOpcFactory")]
    [Guid("C787F79A-851E-4DFD-A75B-68FB4C86E303")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUAEngineException : Exception2, _EasyUAEngineException
    {
        /// <summary>
        ///   Initializes a new instance of the <c>EasyUAEngineException</c> class.
        /// </summary>
        [Obsolete("There should be no reason to use the default constructor.")]
        public EasyUAEngineException()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>EasyUAEngineException</c> class.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        public EasyUAEngineException([LocalizationRequired(true)][NotNull] string message)
            : base(Always.PassThroughNonNull(message, nameof(message)))
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>EasyUAEngineException</c> class.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        /// <param name="innerException">
        ///   The inner exception.
        /// </param>
        public EasyUAEngineException([LocalizationRequired(true)][NotNull] string message, [CanBeNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
        {
            // The base call has already rejected a null message, so this check only restates the
            // precondition for callers reading the constructor.
            Always.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        ///   Initializes a new instance of the <c>EasyUAEngineException</c> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///   The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        ///   The contextual information about the source or destination.
        /// </param>
        internal EasyUAEngineException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">
        ///   The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        ///   The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base class writes into it. This type adds no
            // fields, so the base data is all that gets stored.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        #region ComTypes._EasyUAEngineException Members

        /// <summary>
        /// Hidden from the debugger because it only forwards to ToString and would show the same
        /// text twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAEngineException.DisplayString
        {
            // COM clients cannot call the overridden ToString directly, so the interface exposes
            // it as a property.
            get { return ToString(); }
        }

        #endregion

        /// <summary>
        /// Goes through the _Exception2 interface so that COM receives the _Dictionary wrapper
        /// rather than the raw IDictionary from Exception.Data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _EasyUAEngineException.Data => ((_Exception2)this).Data;


        /// <summary>
        /// Explicit interface members forward to the base so COM sees the same values as .NET
        /// callers; base is used to avoid recursing into the explicit implementation.
        /// </summary>
        Type _EasyUAEngineException.GetType()
        {
            return base.GetType();
        }

        Exception _EasyUAEngineException.InnerException
        {
            get
            {
                return base.InnerException;
            }
        }

        System.Reflection.MethodBase _EasyUAEngineException.TargetSite
        {
            get
            {
                return base.TargetSite;
            }
        }

        /// <summary>
        /// HResult is exposed read-only through COM, so COM clients cannot change it.
        /// </summary>
        int _EasyUAEngineException.HResult
        {
            get
            {
                return base.HResult;
            }
        }
    }
}
