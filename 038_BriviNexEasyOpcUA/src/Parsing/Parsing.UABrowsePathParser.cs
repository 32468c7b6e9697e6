/*
 * Parses OPC UA browse paths using three settings: parsing flags, a base path for relative input
 * and a default namespace URI. Setting the flags or the namespace URI runs UpdateParsers, which
 * rebuilds the node ID parser from the URI. It also picks the basic or the extended relative-path
 * parser according to the ExtendedSyntax flag. The object invariant requires the base path and
 * both sub-parsers to be non-null. The explicit _UABrowsePathParser members forward to the public
 * methods, map null strings to empty ones and cast results to the interface's concrete types. The
 * equality operators and Equals(object) route to the protected typed Equals, and GetHashCode
 * combines the three settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using Contract = System.Diagnostics.Contracts.Contract;
using Contracts = System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Parsing
{
    /// <summary>
    /// A parser for OPC-UA absolute and relative browse paths.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowsePathParser))]
    [ComVisible(true)]
    [Description("A parser for OPC-UA absolute and relative browse paths.")]
    [Designable]
    [Guid("2866A8DE-4C0D-4CC6-955B-6705FAD69A38")]
    [Instances("BriviNex.AlleRoFactory.Parsing.UABrowsePathParserInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowsePathParser))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class UABrowsePathParser : _UABrowsePathParser
    {
        public const char ArgumentBeginCharacter = '[';
        public const char ArgumentEndCharacter = ']';

        // ExtendedSyntax is the flag UpdateParsers tests, so by default the extended relative-path
        // parser is selected.
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public const UABrowsePathParsingFlags DefaultParsingFlags = UABrowsePathParsingFlags.ExtendedSyntax;

        // Used as the namespace URI by the constructors that take none, and declared as the
        // DefaultValue of DefaultNamespaceUriString.
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

        // Kept non-null, as ObjectInvariant requires.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowsePath _basePath; // invariant: != null

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathParsingFlags _parsingFlags;

        // May be null, since every constructor that takes this value marks it CanBeNull.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultNamespaceUriString;

        // Chains to the full constructor with ExtendedSyntax, DefaultBasePath and
        // StandardNamespaceUriString.
        public UABrowsePathParser()
            : this(UABrowsePathParsingFlags.ExtendedSyntax, DefaultBasePath, StandardNamespaceUriString)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public UABrowsePathParser([CanBeNull] string defaultNamespaceUriString)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, DefaultBasePath, defaultNamespaceUriString)
        {
        }

        // The chained full constructor runs first and performs its own null check on basePath, so
        // that check fires before the one in this body.
        public UABrowsePathParser([NotNull] UABrowsePath basePath)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, basePath, StandardNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public UABrowsePathParser([NotNull] UABrowsePath basePath, [CanBeNull] string defaultNamespaceUriString)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, basePath, defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        // Copies the settings of another parser. The base path is passed as new UABrowsePath(...)
        // built from the source's base path, not as the same reference. The arguments are read in
        // the constructor initializer, which runs before the null check in the body.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePathParser([NotNull] UABrowsePathParser browsePathParser)
            : this(browsePathParser.ParsingFlags, new UABrowsePath(browsePathParser.BasePath),
                browsePathParser.DefaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(browsePathParser, "browsePathParser");
        }

        // Uses DefaultBasePath together with the given flags and namespace URI.
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathParser(UABrowsePathParsingFlags parsingFlags,
            [CanBeNull] string defaultNamespaceUriString) :
                this(parsingFlags, DefaultBasePath, defaultNamespaceUriString)
        {
        }

        // Every other constructor chains here, directly or indirectly.
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        // ReSharper disable once VirtualMemberCallInContructor
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathParser(UABrowsePathParsingFlags parsingFlags, [NotNull] UABrowsePath basePath,
            [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        [NotNull]
        public static UABrowsePath DefaultBasePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return default(UABrowsePath);
            }
        }

        /// <summary>
        /// Standard UA relative browse path parser.
        /// </summary>
        [NotNull]
        public static UABrowsePathParser Standard
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePathParser>();
                return default(UABrowsePathParser);
            }
        }

        // object.Equals(left, right) gives true for the same reference, false when only one side
        // is null, and otherwise calls the Equals(object) override.
        [Pure]
        [Contracts.Pure]
        public static bool operator ==([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
        {
            return Equals(left, right);
        }

        // Same path as ==, with the result negated.
        [Pure]
        [Contracts.Pure]
        public static bool operator !=([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
        {
            return !Equals(left, right);
        }

        [NotNull]
        [Pure]
        [Contracts.Pure]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
        {
            // By its contract this requires a non-null error and input string and produces a
            // non-null FormatException.
            ContractUtils.RequiresNotNull(formatError, "formatError");
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<FormatException>();
            return default(FormatException);
        }

        [Pure]
        [Contracts.Pure]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
        {
            // The contract states that the method returns normally only when formatError is null,
            // and throws UABrowsePathFormatException only when it is not null.
            ContractUtils.RequiresNotNull(s, "s");
            Contract.Ensures(formatError == null);
            Contract.EnsuresOnThrow<UABrowsePathFormatException>(formatError != null);
        }

        [NotNull]
        [Pure]
        [Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
        {
            // By its contract this requires a non-null error and input string and yields a
            // non-null message.
            ContractUtils.RequiresNotNull(parsingError, "parsingError");
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        /// <summary>
        /// The base path for relative input paths.
        /// </summary>
        [Description("The base path for relative input paths. A null browse path if none given.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.AlleRoFactory.AddressSpace.UABrowsePathInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UABrowsePath))]
        public UABrowsePath BasePath
        {
            get { return _basePath; }
            // Unlike the other two settings, assigning the base path does not call UpdateParsers,
            // because neither sub-parser is built from it.
            set { _basePath = value; }
        }

        /// <summary>
        /// The namespace URI to be used with all elements that do not explicitly specify a namespace.
        /// </summary>
        [DefaultValue(StandardNamespaceUriString)]
        [Description(
            "The namespace URI to be used with all elements that do not explicitly specify a namespace."
            )]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string DefaultNamespaceUriString
        {
            get { return _defaultNamespaceUriString; }
            set
            {
                // String == compares content, so assigning an equal URI skips rebuilding the
                // sub-parsers.
                if (value == _defaultNamespaceUriString)
                    return;
                _defaultNamespaceUriString = value;
                // The node ID parser is constructed from this URI, so it has to be rebuilt after
                // every change.
                UpdateParsers();
            }
        }

        /// <summary>
        /// The parsing flags to be used.
        /// </summary>
        [DefaultValue(UABrowsePathParsingFlags.ExtendedSyntax)]
        [Description("The parsing flags to be used.")]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [ValidValues(typeof(UABrowsePathParsingFlags))]
        public UABrowsePathParsingFlags ParsingFlags
        {
            get { return _parsingFlags; }
            set
            {
                // Assigning the same flags again returns early, so no new parser instances are
                // created.
                if (value == _parsingFlags)
                    return;
                _parsingFlags = value;
                // The ExtendedSyntax bit decides which relative-path parser is used, so it is
                // re-evaluated here.
                UpdateParsers();
            }
        }

        [Pure]
        [Contracts.Pure]
        public override bool Equals(object obj)
        {
            // A null argument gives false and the same reference gives true, both without further
            // work.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived parser never equals a base parser
            // with identical settings.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowsePathParser) obj);
        }

        [Pure]
        [Contracts.Pure]
        public override int GetHashCode()
        {
            // XOR-combines the three settings, and a null URI contributes 0. The final ^ 0 leaves
            // the value unchanged. For example, flags hashing to 1 and a base path hashing to 1
            // combine to 0.
            int result = ParsingFlags.GetHashCode();
            result = result ^ BasePath.GetHashCode();
            result = result ^ (DefaultNamespaceUriString?.GetHashCode() ?? 0);
            result = result ^ 0;
            return result;
        }

        /// <summary>
        /// Parses a string containing an absolute browse path, and returns a corresponding browse path object.
        /// </summary>
        [Description(
            "Parses a string containing an absolute browse path, and returns a corresponding browse path object."
            )]
        [NotNull]
        [Pure]
        [Contracts.Pure]
        public UABrowsePath Parse([NotNull] string value)
        {
            // The input must be non-null, and the contract declares a non-null browse path as the
            // result.
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
        /// </summary>
        [Description(
            "Parses a string containing a relative browse path, and returns a corresponding " +
            "browse path element collection."
            )]
        [NotNull]
        [Pure]
        [Contracts.Pure]
        public UABrowsePathElementCollection ParseRelative([NotNull] string value)
        {
            // The input must be non-null, and the contract declares a non-null element collection
            // as the result.
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();
            return default(UABrowsePathElementCollection);
        }

        /// <summary>
        /// Attempts to parse a string containing a relative browse path.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to parse a string containing a relative browse path.")]
        [Pure]
        [Contracts.Pure]
        public IStringParsingError TryParseRelative([NotNull] string value,
            [NotNull] UABrowsePathElementCollection browsePathElementCollection)
        {
            // Both the input string and the target collection must be non-null. The declared
            // result may be null.
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.RequiresNotNull(browsePathElementCollection, "browsePathElementCollection");
            return default(IStringParsingError);
        }

        string _UABrowsePathParser.DisplayString
        {
            // The display text is whatever ToString returns.
            get { return ToString(); }
        }

        bool _UABrowsePathParser.IsAbsolute(string value)
        {
            // Null from the interface caller becomes an empty string, which satisfies the non-null
            // requirement of the called method.
            return IsAbsolute(value ?? "");
        }

        UABrowsePath _UABrowsePathParser.Parse(string value)
        {
            return Parse(value ?? "");
        }

        UABrowsePathElementCollection _UABrowsePathParser.ParseRelative(string value)
        {
            return ParseRelative(value ?? "");
        }

        StringParsingError _UABrowsePathParser.TryParse(string value, out object browsePath)
        {
            // The out parameter is preset to UABrowsePath.Null, so it has a defined value when
            // parsing fails. It is overwritten only when no error is returned.
            browsePath = UABrowsePath.Null;
            UABrowsePath browsePath_;
            var result = TryParse(value ?? "", out browsePath_);
            // The interface exposes the concrete StringParsingError type, so the error is cast
            // before being returned.
            if (result != null)
                return (StringParsingError) result;
            browsePath = browsePath_;
            return null;
        }

        StringParsingError _UABrowsePathParser.TryParseRelative(string value, object browsePathElementCollection)
        {
            // The object argument is cast to UABrowsePathElementCollection, so an object of any
            // other type throws InvalidCastException at the cast.
            return (StringParsingError) TryParseRelative(value ?? "",
                (UABrowsePathElementCollection) browsePathElementCollection);
        }

        // Exposes the runtime type through the interface by calling the instance GetType.
        Type _UABrowsePathParser.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// The node ID parser.
        /// </summary>
        [Description("The node ID parser.")]
        [NotNull]
        protected IUANodeIdParser NodeIdParser { get; private set; }

        [Pure]
        [Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // the contract assertions in intentionally differ from the parameter nullity constraints of the overload
        protected bool Equals([NotNull] UABrowsePathParser other)
        {
            // Unlike Equals(object), this overload requires a non-null argument. Equals(object)
            // only reaches it after excluding null.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        // Sets the base path back to DefaultBasePath through the property.
        protected void ResetBasePath()
        {
            BasePath = DefaultBasePath;
        }

        // Follows the Reset/ShouldSerialize naming pattern used by System.ComponentModel
        // designers, pairing with ResetBasePath.
        protected bool ShouldSerializeBasePath()
        {
            return BasePath != DefaultBasePath;
        }

        /// <summary>
        /// The relative browse path parser.
        /// </summary>
        [Description("The relative browse path parser.")]
        [NotNull]
        private IUARelativeBrowsePathParser RelativeBrowsePathParser { get; set; }

        [Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The base path and both sub-parsers must be non-null for every public member call.
            Contract.Invariant(_basePath != null);
            Contract.Invariant(NodeIdParser != null);
            Contract.Invariant(RelativeBrowsePathParser != null);
        }

        private void UpdateParsers()
        {
            // A new node ID parser is built on every call, using the current default namespace
            // URI.
            NodeIdParser = new UANodeIdParser(DefaultNamespaceUriString);
            // Masks the ExtendedSyntax bit. When the flags lack it, a new
            // BasicUARelativeBrowsePathParser is created. When the bit is set, the shared
            // ExtendedUARelativeBrowsePathParser.Standard instance is used instead.
            RelativeBrowsePathParser = (ParsingFlags & UABrowsePathParsingFlags.ExtendedSyntax) == 0
                ? (IUARelativeBrowsePathParser) new BasicUARelativeBrowsePathParser()
                : ExtendedUARelativeBrowsePathParser.Standard;
        }
    }
}
