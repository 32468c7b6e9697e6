namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    using System;
    using System.ComponentModel; // For the TypeConverter
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using BaseLib.Annotations;
    using BaseLib.Diagnostics.Contracts;
    using BaseLib.Testing;
    using BaseLib.ObjectModel;    

    /// <summary>
    /// An exception specific to the EasyUAClient component.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUAEngineException))]
    [ComVisible(true)]
    [Description("An exception specific to the EasyUAClient component.")]
    [Designable]
    [Guid("C787F79A-851E-4DFD-A75B-68FB4C86E303")]
    [Instances("BriviNex.AlleRoFactory.Engine.EasyUAEngineExceptionInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class EasyUAEngineException : Exception, _EasyUAEngineException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </summary>
        [Obsolete("There should be no reason to use the default constructor.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException()
            : base()
        {
        }


        /// <overloads>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class
        /// with a text message description of the error.
        /// </summary>
        /// <param name="message">The text message description of the error.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        #region Contracts
        [ContractVerification(false)]
        #endregion
        public EasyUAEngineException([NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            // The constructor initializer runs before this body, so base(message) has already
            // received the message when the null check executes.
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class
        /// with a text message description of the error and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The text message description of the error.</param>
        /// <param name="innerException">The inner exception.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        #region Contracts
        [ContractVerification(false)]
        #endregion
        public EasyUAEngineException([NotNull, LocalizationRequired(true)] string message,
            [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // Only the message is checked. innerException may be null, in which case the exception
            // has no inner exception.
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineException"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized
        /// object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual
        /// information about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        #region Contracts
        [ContractVerification(false)]
        #endregion
        internal EasyUAEngineException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // base(info, context) has already run by the time this check executes. The constructor
            // is internal, and the serialization formatters reach it by reflection.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Populates the provided <see cref="SerializationInfo"/> with the data needed
        /// to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        #region Contracts
        [ContractVerification(false)]
        #endregion
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The class declares no fields of its own, so the base data is everything that gets
            // serialized. The SecurityCritical attribute matches the level of the overridden
            // Exception.GetObjectData.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }

        #region Explicit interface implementations
        // COM clients read this through the default interface. It returns Exception.ToString(),
        // which includes the type name, the message, any inner exception and the stack trace.
        string _EasyUAEngineException.DisplayString
        {
            get { return ToString(); }
        }
        #endregion
    }
}
