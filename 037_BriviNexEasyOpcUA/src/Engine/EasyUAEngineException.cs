/*
 * Defines the exception type raised for EasyUAClient failures, made usable from COM through the
 * explicit _EasyUAEngineException interface and serializable through the standard Exception
 * serialization pattern. The public constructors hand the message, and optionally an inner
 * exception, straight to Exception, then state a code-contract precondition that the message is
 * not null. The class adds no state of its own. Its serialization constructor and GetObjectData
 * therefore only delegate to the base, which keeps writing and reading symmetric.
 */
namespace BriviNex.EasyOpc.UA.Engine
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.Toolkit;

    /// <summary>
    /// An exception specific to the EasyUAClient component.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("C787F79A-851E-4DFD-A75B-68FB4C86E303")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAEngineException))]
    [Designable]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Description("An exception specific to the EasyUAClient component.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.AlleRoFactory.Engine.EasyUAEngineExceptionInstances, BriviNex.AlleRoFactory, " +
               "Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EasyUAEngineException : Exception,
    _EasyUAEngineException
    {
        #region Construction

        /// <summary>Initializes a new instance of the EasyUAEngineException class with default properties</summary>
        [Obsolete("There should be no reason to use the default constructor."), SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException()
        {
        }

        // Main constructor; the message is stored by Exception and returned unchanged from
        // Message.
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException([LocalizationRequired(true), NotNull] string message) : base(message)
        {
            // The contract names ArgumentNullException as the failure type for a null message, but
            // the body runs after base(message), so the base constructor has already received the
            // value.
            Contract.Requires<ArgumentNullException>(message != null);
        }

        // Wraps a lower-level failure; a null innerException is allowed and simply leaves
        // InnerException null.
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException([LocalizationRequired(true), NotNull] string message,
            [CanBeNull] Exception innerException) : base(message, innerException)
        {
            // Same precondition as the single-argument constructor: only the message is required.
            Contract.Requires<ArgumentNullException>(message != null);
        }

        // Deserialization constructor, where the base Exception constructor restores message,
        // inner exception and stack data from info; no extra fields exist to read.
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        internal EasyUAEngineException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region ISerialization

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // This non-null requirement on info is stated before anything is written into it.
            Contract.Requires(info != null);
            // The base writes all state the class has, matching what the serialization constructor
            // reads back.
            base.GetObjectData(info, context);
        }       

        #endregion

        #region _EasyUAEngineException Members

        /// <summary>
        /// A string for COM automation client to return when ToString() method is invoked.
        /// </summary>
        string _EasyUAEngineException.DisplayString
        {
            // COM clients get the same text as Exception.ToString, which includes the type name,
            // message, any inner exception and the stack trace.
            get { return ToString(); }
        }

        #endregion
    }
}
