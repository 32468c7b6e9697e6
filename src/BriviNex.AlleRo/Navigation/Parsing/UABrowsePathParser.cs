using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// A parser for OPC-UA absolute and relative browse paths.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("2866A8DE-4C0D-4CC6-955B-6705FAD69A38")]  // Do not change!
	[ComDefaultInterface(typeof(ComTypes._UABrowsePathParser))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Description("A parser for OPC-UA absolute and relative browse paths.")]
	[Designable]
	[DisplayName("OPC-UA Browse Path Parser")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UABrowsePathParser))]
	[Instances("BriviNex.EasyOpcFactory.UA.Parsing.UABrowsePathParserInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UABrowsePathParser : Object2, ComTypes._UABrowsePathParser
	{
		#region Public Constants

		// An input string that starts with this character is absolute: the text up to
		// ArgumentEndCharacter is parsed as the starting node ID instead of taking the start from
		// BasePath.
		public const char ArgumentBeginCharacter = '[';

		// Closes the starting node ID argument. Inside the argument it can be escaped with the
		// ampersand escaping, so a node ID may itself contain this character.
		public const char ArgumentEndCharacter = ']';

		/// <summary>
		/// Default parsing flags.
		/// </summary>
		public const UABrowsePathParsingFlags DefaultParsingFlags = UABrowsePathParsingFlags.ExtendedSyntax;

		/// <summary>
		/// Standard OPC-UA namespace URI, "http://opcfoundation.org/UA/".
		/// </summary>
		[ValueDomain(typeof(UANamespaceUriStringValueDomain))]
		public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

		#endregion  // Public Constants

		#region Construction

		/// <summary>
		/// Default constructor. Initializes a new instance of the <b>UABrowsePathParser</b> class.
		/// </summary>
		public UABrowsePathParser()
			: this(UABrowsePathParsingFlags.ExtendedSyntax, UABrowsePathParser.DefaultBasePath, StandardNamespaceUriString)
		{
		}

		/// <summary>
		/// Constructor with a specified default namespace URI string.
		/// </summary>
		/// <param name="defaultNamespaceUriString">
		/// The namespace URI string to be used with all elements that do not explicitly specify a namespace.
		/// </param>
		public UABrowsePathParser([ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString)
			: this(UABrowsePathParsingFlags.ExtendedSyntax, UABrowsePathParser.DefaultBasePath, defaultNamespaceUriString)
		{
		}

		/// <summary>
		/// Constructor with a specified base browse path.
		/// </summary>
		/// <param name="basePath">The base path for relative input paths.</param>
		public UABrowsePathParser([NotNull] UABrowsePath basePath)
			: this(UABrowsePathParsingFlags.ExtendedSyntax, Always.PassThroughNonNull(basePath, nameof(basePath)), StandardNamespaceUriString)
		{
		}

		/// <summary>
		/// Constructor with a specified base browse path and specified default namespace URI string.
		/// </summary>
		/// <param name="basePath">The base path for relative input paths.</param>
		/// <param name="defaultNamespaceUriString">
		/// The namespace URI string to be used with all elements that do not explicitly specify a namespace.
		/// </param>
		public UABrowsePathParser([NotNull] UABrowsePath basePath, [ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString)
			: this(UABrowsePathParsingFlags.ExtendedSyntax, Always.PassThroughNonNull(basePath, nameof(basePath)), defaultNamespaceUriString)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="browsePathParser">The object to copy construct from.</param>
		public UABrowsePathParser([NotNull] UABrowsePathParser browsePathParser)
			: this(Always.PassThroughNonNull(browsePathParser, nameof(browsePathParser)).ParsingFlags,
				new UABrowsePath(Always.PassThroughNonNull(browsePathParser, nameof(browsePathParser)).BasePath),
				Always.PassThroughNonNull(browsePathParser, nameof(browsePathParser)).DefaultNamespaceUriString)
		{
		}

		/// <summary>
		/// Constructor with specified parsing flags and specified default namespace URI string.
		/// </summary>
		/// <param name="parsingFlags">The parsing flags to be used.</param>
		/// <param name="defaultNamespaceUriString">
		/// The namespace URI string to be used with all elements that do not explicitly specify a namespace.
		/// </param>
		public UABrowsePathParser(UABrowsePathParsingFlags parsingFlags, [ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString)
			: this(parsingFlags, UABrowsePathParser.DefaultBasePath, defaultNamespaceUriString)
		{
		}

		/// <summary>
		/// Constructor with specified parsing flags, specified base browse path and specified default namespace URI string.
		/// </summary>
		/// <param name="parsingFlags">The parsing flags to be used.</param>
		/// <param name="basePath">The base path for relative input paths.</param>
		/// <param name="defaultNamespaceUriString">
		/// The namespace URI string to be used with all elements that do not explicitly specify a namespace.
		/// </param>
		public UABrowsePathParser(UABrowsePathParsingFlags parsingFlags, [NotNull] UABrowsePath basePath, [ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString)
		{
			// Checked here as well as in BasePath's setter, so the exception names the constructor
			// argument.
			Always.RequiresNotNull(basePath, nameof(basePath));

			this.ParsingFlags = parsingFlags;
			this.BasePath = basePath;
			this.DefaultNamespaceUriString = defaultNamespaceUriString;

			// Must run after all three properties are set, because the node ID parser captures
			// DefaultNamespaceUriString and the relative parser is chosen from ParsingFlags.
			UpdateParsers();
		}

		#endregion  // Construction

		#region Public Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UABrowsePath DefaultBasePath
		{
			// Relative input strings are rejected with RelativeWithNoBase while the base path is
			// null, so a parser built without a base accepts only absolute strings.
			get { return UABrowsePath.Null; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UABrowsePathParser Standard
		{
			// A new instance on every access, so callers may change the returned parser without
			// affecting other users of Standard.
			get { return new UABrowsePathParser(); }
		}

		/// <summary>
		/// The base path for relative input paths. A null browse path if none given.
		/// </summary>
		[Description("The base path for relative input paths. A null browse path if none given.")]
		[DisplayName("Base Path")]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues(typeof(UABrowsePath))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public UABrowsePath BasePath
		{
			[Pure]
			get { return _basePath; }
			set
			{
				// BasePath is never null, so TryParse can read BasePath.IsNull and
				// BasePath.Elements without a null check.
				Always.RequiresNotNull(value, nameof(value));

				_basePath = value;
			}
		}

		/// <summary>
		/// The namespace URI to be used with all elements that do not explicitly specify a namespace.
		/// </summary>
		[Description("The namespace URI to be used with all elements that do not explicitly specify a namespace.")]
		[DisplayName("Default Namespace URI")]
		[PropertyBehavior(false)]
		[CanBeNull]
		public Uri DefaultNamespaceUri
		{
			get
			{
				// Returns null both when the string is null and, presumably, when SafeCreate
				// cannot form a Uri from it. Either way no exception reaches the property getter.
				return (DefaultNamespaceUriString == null) ? null : UriUtilities.SafeCreate(DefaultNamespaceUriString);
			}
			set
			{
				// OriginalString keeps the text exactly as the caller wrote it, so a round trip
				// through DefaultNamespaceUri does not change DefaultNamespaceUriString.
				DefaultNamespaceUriString = (value == null) ? null : value.OriginalString;
			}
		}

		/// <summary>
		/// The namespace URI string to be used with all elements that do not explicitly specify a namespace.
		/// </summary>
		[DefaultValue(StandardNamespaceUriString)]
		[Description("The namespace URI string to be used with all elements that do not explicitly specify a namespace.")]
		[DisplayName("Default Namespace URI String")]
		[PropertyBehavior(true)]
		[ValueDomain(typeof(UANamespaceUriStringValueDomain))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValue(null)]
		public string DefaultNamespaceUriString
		{
			[Pure]
			get { return m_defaultNamespaceUriString; }
			set
			{
				// A null value is allowed: elements that give no namespace then get none.
				m_defaultNamespaceUriString = value;
				// The node ID parser captures the default namespace, so it is rebuilt here.
				UpdateParsers();
			}
		}

		/// <summary>
		/// The parsing flags to be used.
		/// </summary>
		[DefaultValue(UABrowsePathParser.DefaultParsingFlags)]
		[Description("The parsing flags to be used.")]
		[DisplayName("Parsing Flags")]
		[PropertyBehavior(true)]
		[ValidValues(typeof(UABrowsePathParsingFlags))]
		public UABrowsePathParsingFlags ParsingFlags
		{
			[Pure]
			get { return _parsingFlags; }
			set
			{
				// Skips rebuilding the sub-parsers when the flags are unchanged.
				if (value == _parsingFlags)
				{
					return;
				}

				_parsingFlags = value;
				// The relative browse path parser depends on the ExtendedSyntax flag, so it is
				// rebuilt whenever the flags change.
				UpdateParsers();
			}
		}

		/// <summary>
		/// The node ID parser.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("The node ID parser.")]
		[NotNull]
		private IUANodeIdParser NodeIdParser
		{
			[Pure]
			get { return _nodeIdParser; }
			// Both sub-parsers are always non-null once the constructor has run, because
			// UpdateParsers assigns them through these setters.
			set { _nodeIdParser = Check.PassThroughNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// The relative browse path parser.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("The relative browse path parser.")]
		[NotNull]
		private IUARelativeBrowsePathParser RelativeBrowsePathParser
		{
			[Pure]
			get { return _relativeBrowsePathParser; }
			set { _relativeBrowsePathParser = Check.PassThroughNonNull(value, nameof(value)); }
		}

		#endregion  // Public Properties

		#region Public operators

		/// <summary>
		/// Tests objects for equality.
		/// </summary>
		/// <remarks>
		/// This operator implements the same semantics as the <see cref="UABrowsePathParser.Equals(UABrowsePathParser)"/> method.
		/// </remarks>
		[Pure]
		public static bool operator ==([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
		{
			// Static Equals handles null on either side: two nulls are equal, and one null is
			// unequal.
			return Equals(left, right);
		}

		/// <summary>
		/// Tests objects for inequality.
		/// </summary>
		/// <remarks>
		/// This operator implements the same semantics as the negation of the <see cref="UABrowsePathParser.Equals(UABrowsePathParser)"/>
		/// method.
		/// </remarks>
		[Pure]
		public static bool operator !=([CanBeNull] UABrowsePathParser left, [CanBeNull] UABrowsePathParser right)
		{
			return !Equals(left, right);
		}

		#endregion  // Public operators

		#region Private Methods

		[Pure]
		[Throws(typeof(UABrowsePathFormatException))]
		internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
		{
			// A null error means success, so this throws only for a real parsing error. It is
			// shared by Parse and ParseRelative.
			if (formatError != null)
			{
				throw MakeFormatException(formatError, s);
			}
		}

		[Pure]
		[MustUseReturnValue]
		[NotNull]
		internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
		{
			// Uses the current culture for the message only. The code and the offending string are
			// included unchanged so the failure can be found in logs.
			return string.Format(CultureInfo.CurrentCulture,
				"OPC-UA browse path format error: {0}\nThe string to be parsed: \"{1}\".\nSymbolic code: {2}.",
				parsingError.Message, s, parsingError.Code);
		}

		[Pure]
		[MustUseReturnValue]
		[NotNull]
		private static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
		{
			return new UABrowsePathFormatException(formatError, s);
		}

		#endregion  // Private Methods

		#region Public Methods

		/// <summary>
		/// Determines whether the specified object is equal to this object.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns>True if the objects are equal, false otherwise.</returns>
		[Pure]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires the exact runtime type, so the cast below cannot fail.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((UABrowsePathParser)obj);
		}

		/// <summary>
		/// Determines whether the specified parser is equal to this parser.
		/// </summary>
		/// <param name="other">The parser to compare with.</param>
		/// <returns>True if the parsers are equal, false otherwise.</returns>
		[Pure]
		[MustUseReturnValue]
		public bool Equals([CanBeNull] UABrowsePathParser other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Two parsers are equal when all three settable properties match. The sub-parsers are
			// not compared because they are derived from those properties.
			return (ParsingFlags == other.ParsingFlags)
				&& (BasePath == other.BasePath)
				&& (DefaultNamespaceUriString == other.DefaultNamespaceUriString);
		}

		/// <summary>
		/// Returns a hash code for this parser.
		/// </summary>
		/// <returns>The hash code.</returns>
		[Pure]
		public override int GetHashCode()
		{
			// Combines the same three values that Equals compares, so equal parsers give equal
			// hash codes. A null namespace string contributes 0.
			return ParsingFlags.GetHashCode()
				^ BasePath.GetHashCode()
				^ (DefaultNamespaceUriString?.GetHashCode() ?? 0);
		}

		/// <summary>
		/// Determines whether a given browse path string determines an absolute browse path.
		/// </summary>
		/// <param name="value">The string to be checked.</param>
		/// <returns>True if <c>value</c> determines an absolute browse path, false if it is a relative browse path.</returns>
		[Description("Determines whether a given browse path string determines an absolute browse path.")]
		[Pure]
		[MustUseReturnValue]
		public bool IsAbsolute([NotNull] string value)
		{
			Always.RequiresNotNull(value, nameof(value));

			// An empty string is relative. With a null base path it therefore fails with
			// RelativeWithNoBase rather than producing an empty path.
			return (value.Length > 0) && (value[0] == UABrowsePathParser.ArgumentBeginCharacter);
		}

		/// <summary>
		/// Parses a string containing an absolute browse path, and returns a corresponding browse path object.
		/// </summary>
		/// <param name="value">The string to be parsed.</param>
		/// <returns>The parsed object.</returns>
		[Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
		[Pure]
		[MustUseReturnValue]
		[Throws(typeof(UABrowsePathFormatException))]
		[NotNull]
		public UABrowsePath Parse([NotNull] string value)
		{
			Always.RequiresNotNull(value, nameof(value));

			// Parse
			UABrowsePath result;
			// TryParse leaves result as UABrowsePath.Null on failure, but that value is never
			// returned because CheckFormatError throws first.
			UABrowsePathParser.CheckFormatError(TryParse(value, out result), value);
			return result;
		}

		/// <summary>
		/// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
		/// </summary>
		/// <param name="value">The string to be parsed.</param>
		/// <returns>The parsed object.</returns>
		[Description("Parses a string containing a relative browse path, " +
			"and returns a corresponding browse path element collection.")]
		[Pure]
		[MustUseReturnValue]
		[Throws(typeof(UABrowsePathFormatException))]
		[ItemNotNull]
		[NotNull]
		public UABrowsePathElementCollection ParseRelative([NotNull] string value)
		{
			Always.RequiresNotNull(value, nameof(value));

			// Parse
			UABrowsePathElementCollection result = new UABrowsePathElementCollection();
			// On failure the collection may already hold some elements, but it is discarded
			// because CheckFormatError throws.
			UABrowsePathParser.CheckFormatError(TryParseRelative(value, result), value);
			return result;
		}

		/// <summary>
		/// Attempts to parse a string containing an absolute browse path.
		/// </summary>
		/// <param name="value">The string to be parsed.</param>
		/// <param name="browsePath">The parsed object.</param>
		/// <returns>Non-null value if there was an error, otherwise null.</returns>
		[Description("Attempts to parse a string containing an absolute browse path.")]
		[Pure]
		[CanBeNull]
		public IStringParsingError TryParse([NotNull] string value, [NotNull] out UABrowsePath browsePath)
		{
			Always.RequiresNotNull(value, nameof(value));

			// Parse
			browsePath = UABrowsePath.Null;
			IStringParsingError formatError = this.TryParse(value, out UANodeDescriptor startingNodeDescriptor, out UABrowsePathElementCollection browsePathElementCollection);
			if (formatError != null)
			{
				return formatError;
			}

			browsePath = new UABrowsePath(startingNodeDescriptor, browsePathElementCollection);

			return null;
		}

		/// <summary>
		/// Attempts to parse a string containing a relative browse path.
		/// </summary>
		/// <param name="value">The string to be parsed.</param>
		/// <param name="browsePathElementCollection">
		/// The parsed object, passed as a browse path element collection.
		/// </param>
		/// <returns>Non-null value if there was an error, otherwise null.</returns>
		[Description("Attempts to parse a string containing a relative browse path.")]
		[Pure]
		[MustUseReturnValue]
		[CanBeNull]
		public IStringParsingError TryParseRelative([NotNull] string value, [ItemNotNull] [NotNull] UABrowsePathElementCollection browsePathElementCollection)
		{
			Always.RequiresNotNull(value, nameof(value));
			// Rejects a null collection and a collection that contains null elements.
			Always.RequiresAllNotNull(browsePathElementCollection, nameof(browsePathElementCollection));

			// Appends the parsed elements to the caller's collection. DefaultNamespaceUriString
			// applies to every element that names no namespace.
			return RelativeBrowsePathParser.TryParse(value, DefaultNamespaceUriString, browsePathElementCollection);
		}

		#endregion  // Public Methods

		#region Private Methods

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Attempts to parse a string containing a browse path.
		/// </summary>
		/// <param name="value">The string to be parsed.</param>
		/// <param name="startingNodeDescriptor">The parsed starting node descriptor.</param>
		/// <param name="browsePathElementCollection">The parsed browse path elements.</param>
		/// <returns>Non-null value if there was an error, otherwise null.</returns>
		[Pure]
		[CanBeNull]
		private IStringParsingError TryParse([NotNull] string value, [CanBeNull] out UANodeDescriptor startingNodeDescriptor, [CanBeNull] [ItemNotNull] out UABrowsePathElementCollection browsePathElementCollection)
		{
			// Initialize [out] parameters
			startingNodeDescriptor = null;
			// Both outputs are null whenever an error is returned before they are assigned. The
			// public TryParse then keeps UABrowsePath.Null.
			browsePathElementCollection = null;

			// Determine whether the given string is absolute or relative
			bool isAbsolute = IsAbsolute(value);

			// Check if the combination of base path and given path makes sense
			if (BasePath.IsNull && !isAbsolute)
			{
				// A relative input string has nothing to continue from without a base path.
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.RelativeWithNoBase);
			}

			// Parse the argument of the given path
			if (isAbsolute)
			{
				// Skip the '[' character
				value = value.Substring(1);

				// Obtain argument string (store in nodeIdString)
				string nodeIdString = null;
				// Moves the unescaped text before the first unescaped ']' into nodeIdString and
				// leaves the rest, starting at ']', in value. For input "[X]/a", nodeIdString
				// becomes "X" and value becomes "]/a".
				CharacterEscaped.Ampersand.ParseAndUnescapeUntil(value, s => s[0] == UABrowsePathParser.ArgumentEndCharacter, out nodeIdString, out value);
				// Nothing left means no closing ']' was found, for example with "[X/a".
				if (value.IsEmpty())
				{
					// Kept null so a failure returns no partial starting node.
					startingNodeDescriptor = null;
					return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ArgumentEndCharacterExpected);
				}

				// Skip the ']' character
				value = value.Substring(1);

				// Parse the node id argument
				IStringParsingError formatError = this.NodeIdParser.TryParse(nodeIdString, out UANodeId newStartingNodeId);
				// The node ID error is returned as it is, without being wrapped in a browse path
				// error.
				if (formatError != null)
				{
					return formatError;
				}
				// A null node ID, such as from an empty argument "[]", gives a null starting node
				// descriptor rather than a descriptor wrapping a null ID.
				startingNodeDescriptor = (UANodeDescriptor)(newStartingNodeId.IsNull ? null : newStartingNodeId);
			}
			else
			{
				// Take base path argument
				startingNodeDescriptor = BasePath.StartingNodeDescriptor;
			}

			// Create path elements collection to be filled
			browsePathElementCollection = (BasePath.IsNull || isAbsolute)
				? new UABrowsePathElementCollection() : new UABrowsePathElementCollection(BasePath.Elements);

			// Parse the rest - the relative part
			return TryParseRelative(value, browsePathElementCollection);
		}

		// Rebuilds both sub-parsers from the current DefaultNamespaceUriString and ParsingFlags.
		// Extended syntax is used when the ExtendedSyntax bit is set, and the basic parser
		// otherwise.
		private void UpdateParsers()
		{
			// The parser for node IDs will be needed.
			this.NodeIdParser = new UANodeIdParser(this.DefaultNamespaceUriString);

			// Relative browse paths may be parsed either using basic parser or the extended one.
			this.RelativeBrowsePathParser = ((this.ParsingFlags & UABrowsePathParsingFlags.ExtendedSyntax) == 0)
				? ((IUARelativeBrowsePathParser)new BasicUARelativeBrowsePathParser())
				: ((IUARelativeBrowsePathParser)ExtendedUARelativeBrowsePathParser.Standard);
		}

		#endregion  // Private Methods

		#region Private Methods (Serialization)

		// Reset and ShouldSerialize methods are found by naming convention through
		// System.ComponentModel, so they are used although nothing in this class calls them.
		private void ResetBasePath()
		{
			this.BasePath = UABrowsePathParser.DefaultBasePath;
		}

		private bool ShouldSerializeBasePath()
		{
			// BasePath is stored only when it differs from the null path, the value it has when no
			// base path is given.
			return this.BasePath != UABrowsePathParser.DefaultBasePath;
		}

		private bool ShouldSerializeDefaultNamespaceUri()
		{
			// Compares with the standard namespace string, so a null namespace differs from it and
			// is serialized.
			return DefaultNamespaceUriString != UABrowsePathParser.StandardNamespaceUriString;
		}

		private void ResetDefaultNamespaceUri()
		{
			DefaultNamespaceUriString = UABrowsePathParser.StandardNamespaceUriString;
		}

		#endregion  // Private Methods (Serialization)

		#region End-user COM interface (default COM interface)

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrowsePathParser.DisplayString
		{
			get { return ToString(); }
		}

		// COM clients may pass a null string. Null is treated as empty, so IsAbsolute returns
		// false.
		bool ComTypes._UABrowsePathParser.IsAbsolute(string value)
		{
			// Take care of null correctness
			value = value ?? "";

			// Call the public member
			return IsAbsolute(value);
		}

		// A null string becomes empty, which throws RelativeWithNoBase when BasePath is null, or
		// otherwise yields the base path itself.
		[Throws(typeof(UABrowsePathFormatException))]
		UABrowsePath ComTypes._UABrowsePathParser.Parse(string value)
		{
			// Take care of null correctness
			value = value ?? "";

			// Call the public member
			return Parse(value);
		}

		[Throws(typeof(UABrowsePathFormatException))]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		UABrowsePathElementCollection ComTypes._UABrowsePathParser.ParseRelative(string value)
		{
			// Take care of null correctness
			value = value ?? "";

			// Call the public member
			return ParseRelative(value);
		}

		// The out value is set even on failure, to UABrowsePath.Null.
		StringParsingError ComTypes._UABrowsePathParser.TryParse(string value, out object browsePath)
		{
			// Take care of null correctness
			value = value ?? "";

			// Call the public member
			UABrowsePath resultObject;
			IStringParsingError result = TryParse(value, out resultObject);
			browsePath = resultObject;
			// Relies on every error returned here being a StringParsingError; a null result stays
			// null.
			return (StringParsingError)result;
		}

		StringParsingError ComTypes._UABrowsePathParser.TryParseRelative(string value, [MarshalAs(UnmanagedType.IDispatch)] object browsePathElementCollection)
		{
			// Only the collection is required. A null string is accepted and treated as empty.
			Always.RequiresNotNull(browsePathElementCollection, nameof(browsePathElementCollection));

			// Take care of null correctness
			value = value ?? "";

			// Call the public member
			return (StringParsingError)TryParseRelative(value, (UABrowsePathElementCollection)browsePathElementCollection);
		}

		// Exposes the managed runtime type to COM clients, which cannot call Object.GetType
		// directly.
		Type ComTypes._UABrowsePathParser.GetType()
		{
			return GetType();
		}

		#endregion  // End-user COM interface (default COM interface)

		#region Private Fields

		private string m_defaultNamespaceUriString;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UABrowsePath _basePath;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowsePathParsingFlags _parsingFlags;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private IUARelativeBrowsePathParser _relativeBrowsePathParser;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private IUANodeIdParser _nodeIdParser;

		#endregion  // Private Fields
	}
}
