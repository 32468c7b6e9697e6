using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// An exception specific to the EasyUAClient component.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ComDefaultInterface(typeof (ComTypes._EasyUAEngineException))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Designable]
    [Description("An exception specific to the EasyUAClient component.")]
    [Guid("C787F79A-851E-4DFD-A75B-68FB4C86E303")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAEngineExceptionInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class EasyUAEngineException : Exception, ComTypes._EasyUAEngineException
    {
        /// <summary>
        /// (Creates a default new instance of the <see cref="EasyUAEngineException"/> class.)
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [Obsolete("There should be no reason to use the default constructor.")]
        public EasyUAEngineException()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException(
            [NotNull, LocalizationRequired] string message)
            :
            base(message)
        {
            // The message must not be null; it is passed unchanged to Exception.
            ContractUtils.RequiresNotNull(message, "message");
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner exception.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public EasyUAEngineException(
            [NotNull, LocalizationRequired] string message,
            [CanBeNull] Exception innerException)
            :
            base(message, innerException)
        {
            // Only the message must be non-null; innerException may be null and is stored by
            // Exception as given.
            ContractUtils.RequiresNotNull(message, "message");
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        internal EasyUAEngineException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Internal, so only the runtime's serialization machinery and this assembly can
            // rebuild an instance from info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #region Others

        /// <summary>
        /// Sets a <see cref="SerializationInfo"/> that contains serialized object data about the exception being thrown.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // This type adds no fields, so the base Exception data is everything needed to rebuild
            // the exception in the constructor that takes info.
            NoContract.RequiresNotNull(info, "info");
            // Keep this call: without it the message, inner exception and stack trace are not
            // serialized.
            base.GetObjectData(info, context);
        }

        #endregion

        #region ComTypes._EasyUAEngineException Members

        /// <summary>
        /// Message with information about the exception.
        /// </summary>
        /// <remarks>A harmonized format, typically used for places where the programmer needs to quickly see what went wrong,
        /// such as in the debugger.</remarks>
        string ComTypes._EasyUAEngineException.DisplayString { get { return ToString(); } }
        #endregion

    }
}
