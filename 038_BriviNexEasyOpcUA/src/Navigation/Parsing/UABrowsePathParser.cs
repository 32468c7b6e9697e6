using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;


namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
    #region Class UABrowsePathParser

    /// <summary>A parser for OPC-UA absolute and relative browse paths.</summary>
    /// 
    /// <threadsafety static="true" instance="false" />
    /// <preliminary/>
    [Description("A parser for OPC-UA absolute and relative browse paths.")]
    [BriviNex.BaseLib.Annotations.DesignableAttribute]
    [Instances("BriviNex.EasyOpcFactory.UA.Parsing.UABrowsePathParserInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowsePathParser))]
    #region Testers
#if !BRIVINEX_UA_NO_DATASTRUCTURETEST
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endif
    #endregion
    [ComVisible(true)]
    [Guid("2866A8DE-4C0D-4CC6-955B-6705FAD69A38")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UABrowsePathParser))]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class UABrowsePathParser : ComTypes._UABrowsePathParser
    {
        /// <summary>The begin argument character.</summary>
        public const char ArgumentBeginCharacter = '[';

        /// <summary>The end argument character.</summary>
        public const char ArgumentEndCharacter = ']';

        /// <summary>The default parsing flags.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public const UABrowsePathParsingFlags DefaultParsingFlags = UABrowsePathParsingFlags.ExtendedSyntax;

        /// <summary>The standard namespace URI string.</summary>
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";


        private string _defaultNamespaceUriString;

        private IUANodeIdParser _nodeIdParser;

        private IUARelativeBrowsePathParser _relativeBrowsePathParser;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePath _basePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathParsingFlags _parsingFlags;


        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        public UABrowsePathParser()
            : this(UABrowsePathParsingFlags.ExtendedSyntax, DefaultBasePath,
                StandardNamespaceUriString)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. If null is given, elements without an explicit namespace URI cannot be parsed.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        public UABrowsePathParser([CanBeNull] string defaultNamespaceUriString)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, DefaultBasePath,
                defaultNamespaceUriString)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="basePath">The base path for relative input paths.</param>
        public UABrowsePathParser([NotNull] UABrowsePath basePath)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, basePath,
                StandardNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="basePath">The base path for relative input paths.</param>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. If null is given, elements without an explicit namespace URI cannot be parsed.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        public UABrowsePathParser([NotNull] UABrowsePath basePath, [CanBeNull] string defaultNamespaceUriString)
            : this(UABrowsePathParsingFlags.ExtendedSyntax, basePath, defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="browsePathParser">The browse path parser.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePathParser([NotNull] UABrowsePathParser browsePathParser)
            : this(browsePathParser.ParsingFlags, new UABrowsePath(browsePathParser.BasePath),
                browsePathParser.DefaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(browsePathParser, "browsePathParser");
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="parsingFlags">The parsing flags.</param>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. If null is given, elements without an explicit namespace URI cannot be parsed.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        public UABrowsePathParser(
            UABrowsePathParsingFlags parsingFlags,
            [CanBeNull] string defaultNamespaceUriString)
            : this(parsingFlags, DefaultBasePath, defaultNamespaceUriString)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UABrowsePathParser" /> class.</summary>
        /// <param name="parsingFlags">The parsing flags.</param>
        /// <param name="basePath">The base path for relative input paths.</param>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. If null is given, elements without an explicit namespace URI cannot be parsed.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        public UABrowsePathParser(
            UABrowsePathParsingFlags parsingFlags,
            [NotNull] UABrowsePath basePath,
            [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
        }

        /// <summary>The default base path.</summary>
        [NotNull]
        public static UABrowsePath DefaultBasePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return default(UABrowsePath);
            }
        }

        /// <summary>The standard parser.</summary>
        [NotNull]
        public static UABrowsePathParser Standard
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePathParser>();
                return default(UABrowsePathParser);
            }
        }

        /// <summary>Compares two objects for equality.</summary>
        /// <param name="left">The left-hand side.</param>
        /// <param name="right">The right-hand side.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator ==([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
        {
            return Equals(left, right);
        }

        /// <summary>Compares two objects for inequality.</summary>
        /// <param name="left">The left-hand side.</param>
        /// <param name="right">The right-hand side.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator !=([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Checks a format error, and throws an exception if it is not null.
        /// </summary>
        /// <exception cref="UABrowsePathFormatException">If formatError is not null.</exception>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
        {
            ContractUtils.RequiresNotNull(s, "s");
            Contract.Ensures(formatError == null);
            Contract.EnsuresOnThrow<UABrowsePathFormatException>(formatError != null);
        }

        /// <summary>
        /// Prepares a format error message, given a formatError object.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
        {
            ContractUtils.RequiresNotNull(parsingError, "parsingError");
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Makes the format exception corresponding to a passed formatError object.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        private static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
        {
            ContractUtils.RequiresNotNull(formatError, "formatError");
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<FormatException>();

            return default(FormatException);
        }


        /// <summary>The base path for relative input paths. A null browse path if none given.</summary>
        [Description("The base path for relative input paths. A null browse path if none given.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"
            )]
        [ValidValues(typeof(UABrowsePath))]
        public UABrowsePath BasePath
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// The namespace URI to be used with all elements that do not explicitly specify a namespace.
        /// </summary>
        [Description(
            "The namespace URI to be used with all elements that do not explicitly specify a namespace."
            )]
        [PropertyBehavior(true)]
        [DefaultValue(StandardNamespaceUriString)]
        [ValidValue(null)]
        [ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string DefaultNamespaceUriString
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _defaultNamespaceUriString; }
            set
            {
                if (value == _defaultNamespaceUriString)
                    return;
                _defaultNamespaceUriString = value;
                UpdateParsers();
            }
        }

        /// <summary>The parsing flags to be used.</summary>
        [Description("The parsing flags to be used.")]
        [PropertyBehavior(true)]
        [DefaultValue(DefaultParsingFlags)]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [ValidValues(typeof(UABrowsePathParsingFlags))]
        public UABrowsePathParsingFlags ParsingFlags
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _parsingFlags; }
            set
            {
                if (value == _parsingFlags)
                    return;
                _parsingFlags = value;
                UpdateParsers();
            }
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowsePathParser) obj);
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UABrowsePathParser other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return ParsingFlags == other.ParsingFlags && BasePath == other.BasePath &&
                   DefaultNamespaceUriString == other.DefaultNamespaceUriString;
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        [Pure]
        [JetBrains.Annotations.Pure]
        public override int GetHashCode()
        {
            int result = ParsingFlags.GetHashCode();
            result ^= BasePath.GetHashCode();
            if (DefaultNamespaceUriString != null)
                result ^= DefaultNamespaceUriString.GetHashCode();
            return result;
        }

        /// <summary>Parses a string containing an absolute browse path, and returns a corresponding browse path object.</summary>
        /// <param name="value">The string value to be parsed.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [Description(
            "Parses a string containing an absolute browse path, and returns a corresponding browse path object."
            )]
        public UABrowsePath Parse([NotNull] string value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();

            return default(UABrowsePath);
        }

        /// <summary>Parses a string containing a relative browse path, and returns a corresponding browse path element collection.</summary>
        /// <param name="value">The string value to be parsed.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [Description(
            "Parses a string containing a relative browse path, and returns a corresponding browse path element collection."
            )]
        public UABrowsePathElementCollection ParseRelative([NotNull] string value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();

            return default(UABrowsePathElementCollection);
        }

        /// <summary>Attempts to parse a string containing a relative browse path.</summary>
        /// <param name="value">The string value to be parsed.</param>
        /// <param name="browsePathElementCollection">The browse path element collection that will be modified on successful parsing.</param>
        [Pure]
        [JetBrains.Annotations.Pure]
        [CanBeNull]
        [Description("Attempts to parse a string containing a relative browse path.")]
        public IStringParsingError TryParseRelative(
            [NotNull] string value, [NotNull] UABrowsePathElementCollection browsePathElementCollection)
        {
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.RequiresNotNull(browsePathElementCollection, "browsePathElementCollection");

            return default(IStringParsingError);
        }

        string _UABrowsePathParser.DisplayString
        {
            get { return ToString(); }
        }

        bool _UABrowsePathParser.IsAbsolute(string value)
        {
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
            browsePath = UABrowsePath.Null;
            UABrowsePath parsedBrowsePath;
            IStringParsingError parsingError = TryParse(value ?? "", out parsedBrowsePath);
            if (parsingError != null)
                return (StringParsingError) parsingError;
            browsePath = parsedBrowsePath;
            return null;
        }

        StringParsingError _UABrowsePathParser.TryParseRelative(string value, object browsePathElementCollection)
        {
            return (StringParsingError) TryParseRelative(value ?? "",
                (UABrowsePathElementCollection) browsePathElementCollection);
        }

        /// <summary>The node ID parser.</summary>
        [Description("The node ID parser.")]
        [NotNull]
        private IUANodeIdParser NodeIdParser
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _nodeIdParser; }
            set { _nodeIdParser = value; }
        }

        /// <summary>The relative browse path parser.</summary>
        [Description("The relative browse path parser.")]
        [NotNull]
        private IUARelativeBrowsePathParser RelativeBrowsePathParser
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _relativeBrowsePathParser; }
            set { _relativeBrowsePathParser = value; }
        }


        /// <summary>
        /// An object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_basePath != null);
            Contract.Invariant(NodeIdParser != null);
            Contract.Invariant(RelativeBrowsePathParser != null);
        }

        private void UpdateParsers()
        {
            NodeIdParser = new BriviNex.EasyOpc.UA.AddressSpace.Parsing.UANodeIdParser(DefaultNamespaceUriString);
            RelativeBrowsePathParser = ((ParsingFlags & UABrowsePathParsingFlags.ExtendedSyntax) == 0
                ? (IUARelativeBrowsePathParser) new BasicUARelativeBrowsePathParser()
                : ExtendedUARelativeBrowsePathParser.Standard);
        }

        private void ResetBasePath()
        {
            BasePath = DefaultBasePath;
        }

        private bool ShouldSerializeBasePath()
        {
            return BasePath != DefaultBasePath;
        }


        Type _UABrowsePathParser.GetType()
        {
            return base.GetType();
        }
    }

    #endregion
}
