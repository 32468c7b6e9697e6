using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Parsing
{
    #region Public Class BrowsePathFormatException
    /// <summary>
    /// Represents an error found when parsing a string form of <see cref="BrowsePath"/> or <see cref="BriviNex.BaseLib.Browsing.BrowsePathSegment"/>.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("F8C787C4-8404-40CA-9923-7F1FB1F54DE0")]
    [ComDefaultInterface(typeof(_BrowsePathFormatException))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Indicates an error in the string form of the browse path.")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathFormatExceptionInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class BrowsePathFormatException: FormatException, _BrowsePathFormatException
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the BrowsePathFormatException class.
        /// </summary>
        /// <param name="formatError">The <see cref="IStringParsingError"/> object identifying the formatting error.</param>
        /// <param name="s">String being parsed.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public BrowsePathFormatException([NotNull] IStringParsingError formatError, [NotNull] string s) :
            this(BrowsePathParser.FormatErrorMessage(formatError, s), formatError)
        {
            #region Contracts

            // These checks run only after the chained constructor has already formatted the
            // message from the same arguments.
            ContractUtils.RequiresNotNull(formatError, "formatError");
            ContractUtils.RequiresNotNull(s, "s");

            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the BrowsePathFormatException class.
        /// </summary>
        /// <param name="message">String that describes the error.</param>
        /// <param name="formatError">The <see cref="IStringParsingError"/> object identifying the formatting error.</param>
        public BrowsePathFormatException([LocalizationRequired(true), NotNull] string message, [NotNull] IStringParsingError formatError) :
            this(message, null, formatError)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.RequiresNotNull(formatError, "formatError");

            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the BrowsePathFormatException class.
        /// </summary>
        /// <param name="message">String that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If innerException is not null,
        /// the current exception is raised in a catch block that handles the inner exception.
        /// </param>
        /// <param name="formatError">The <see cref="IStringParsingError"/> object identifying the formatting error.</param>
        public BrowsePathFormatException([LocalizationRequired(true), NotNull] string message, [CanBeNull] Exception innerException, 
            [NotNull] IStringParsingError formatError) :
            base(message, innerException)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.RequiresNotNull(formatError, "formatError");

            #endregion

            // The invariant below requires this to be non-null; every public constructor checks
            // formatError first.
            FormatError = formatError;
        }

        protected BrowsePathFormatException([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(info, "info");

            #endregion

            // The deserialized value is read under the same name that GetObjectData writes, so the
            // two keys must stay identical.
            FormatError = (IStringParsingError)info.GetValue("FormatError", typeof(IStringParsingError));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="IStringParsingError"/> object identifying the formatting error.
        /// </summary>
        [Description("The error cause.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IStringParsingError FormatError { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        [System.Security.SecurityCritical]  // Satisfies FxCop
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Contracts

            NoContract.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            // The error object is stored in the serialization data, so its runtime type must
            // itself be serializable.
            info.AddValue("FormatError", FormatError);
        }

        #endregion

        #region _BrowsePathFormatException Members

        string _BrowsePathFormatException.DisplayString { get { return ToString(); } }

        // The COM view exposes the concrete StringParsingError type; the cast throws
        // InvalidCastException if FormatError holds some other IStringParsingError implementation.
        StringParsingError _BrowsePathFormatException.FormatError { get { return (StringParsingError)FormatError; } }

        #endregion _BrowsePathFormatException Members

        #region Invariants

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            #region Contracts

            // This holds for every constructor path because each one requires a non-null
            // formatError or reads one back from serialization.
            Contract.Invariant(FormatError != null);

            #endregion
        }

        #endregion
    }
    #endregion Public Class BrowsePathFormatException
}
