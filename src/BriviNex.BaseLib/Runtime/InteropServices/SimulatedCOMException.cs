using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices.ComTypes;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Runtime.InteropServices
{
    /// <summary>
    /// A COM exception that has been simulated internally.
    /// </summary>
    /// <seealso cref="ExtendedCOMException"/>
    [Serializable]
    [ComVisible(true)]
    [Guid("8C5F7DDD-E66C-4EBB-827B-EBFF74E4CA1B")]
    [System.ComponentModel.DisplayName("Simulated COM Exception")]
    [System.ComponentModel.Description("A COM exception that has been simulated internally.")]
    // UnitTestTester
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester," +
        " BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_SimulatedCOMException))]
    [CLSCompliant(true)]
    public class SimulatedCOMException : ExtendedCOMException, _SimulatedCOMException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimulatedCOMException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message to be displayed.
        /// </param>
        public SimulatedCOMException([NotNull] string message)
            : base(message.PassThroughNonNull(nameof(message)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message to be displayed.
        /// </param>
        /// <param name="inner">
        /// The inner exception.
        /// </param>
        public SimulatedCOMException([NotNull] string message, [CanBeNull] Exception? inner)
            : base(message.PassThroughNonNull(nameof(message)), inner)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message to be displayed.
        /// </param>
        /// <param name="errorCode">
        /// Error code to be set in the exception.
        /// </param>
        public SimulatedCOMException([NotNull] string message, int errorCode)
            : base(message.PassThroughNonNull(nameof(message)), errorCode)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message to be displayed.
        /// </param>
        /// <param name="errorCode">
        /// Error code to be set in the exception.
        /// </param>
        /// <param name="qualifiedName">
        /// Qualified name of the error to be added to the exception's
        /// <see cref="ExtendedCOMException.Data">data</see> dictionary.
        /// </param>
        /// <remarks>
        /// The qualified name string is added to the exception's
        /// <see cref="ExtendedCOMException.Data">data</see> dictionary under
        /// the <see cref="BaseLibConstants.ExceptionDataItemKeyDefaultString">default key</see>.
        /// </remarks>
        public SimulatedCOMException([NotNull] string message, int errorCode, [NotNull] XmlQualifiedName2 qualifiedName)
            : base(message.PassThroughNonNull(nameof(message)), errorCode, qualifiedName.PassThroughNonNull(nameof(qualifiedName)))
        {
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        protected SimulatedCOMException(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null check comes before the base call so a null info is reported from this
            // override with its own parameter name rather than from deeper in the base
            // serialization.
            info.RequiresNotNull(nameof(info));

            // No fields are added by this class, so the base serializes everything; the protected
            // serialization constructor reads the same state back.
            base.GetObjectData(info, context);
        }

        #region New INTERFACE

        /// <summary>
        /// Displays the error information for debugging.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _SimulatedCOMException.DisplayString
        {
            // COM clients get the same text as the managed ToString, including any inner exception
            // details that ToString produces.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Gets a collection of key/value pairs that provide additional information.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Collections.ComTypes._Dictionary _SimulatedCOMException.Data
        {
            // The cast routes through the base type's explicit COM interface, so COM callers of
            // either interface see the same dictionary wrapper.
            get { return ((_ExtendedCOMException) this).Data; }
        }

        /// <summary>
        /// Gets the runtime type of the current instance.
        /// </summary>
        Type _SimulatedCOMException.GetType()
        {
            // This calls the managed object's GetType, not the interface member, so it returns the
            // runtime type of the instance rather than recursing.
            return this.GetType();
        }

        /// <summary>
        /// Gets the Exception instance that caused the current exception.
        /// </summary>
        Exception _SimulatedCOMException.InnerException
        {
            // Explicit implementations forward to the inherited Exception members; the interface
            // only re-exposes them under the default COM interface.
            get { return this.InnerException; }
        }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        System.Reflection.MethodBase _SimulatedCOMException.TargetSite
        {
            get { return this.TargetSite; }
        }

        /// <summary>
        /// Gets the error code (HRESULT)
        /// </summary>
        int _SimulatedCOMException.HResult
        {
            // The value is the HRESULT set by the constructors, for example the errorCode argument
            // when one is given.
            get { return this.HResult; }
        }

        #endregion // INTERFACE
    }
}
