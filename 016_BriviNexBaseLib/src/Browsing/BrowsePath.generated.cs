/*
 * Represents a path in a tree as an ordered list of browse names, kept in one collection field
 * that every operation reads or replaces. Text enters through Parse and the Try* instance methods,
 * which hand it to BrowsePathParser; a successful parse replaces the field, and a failed one
 * returns an error object and leaves the field as it was. Text leaves through MakePathString,
 * which escapes each name and joins the names after a leading slash; PathString, ToString, binary
 * serialization and XML serialization all use that string. The throwing methods wrap the Try*
 * methods. The explicit _BrowsePath members turn null strings into empty ones and cast object
 * parameters before delegating to the typed members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

namespace BriviNex.BaseLib.Browsing
{

	/// <summary>
	/// A sequence of strings (browse names) that denotes a path in a tree.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_BrowsePath))]
	[ComVisible(true)]
	[Description(@"A sequence of strings (browse names) that denotes a path in a tree.")]
	[Designable()]
	[Guid("2CFFB6AC-BA6B-4698-AF2F-42DEE677A233")]
	[Instances("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(BrowsePath))]
	[SuppressMessage(@"BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = @"Includes all the interfaces of BaseInfo.")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(BrowsePathConverter))]
	public partial class BrowsePath : Info, _BrowsePath, System.ICloneable
	{
		// Text form of a path with no names. MakePathString returns it for an empty path, and the
		// XML reader and writer use it as the default element value.
		public const string DefaultPathString = "/";

		// Names from the root downwards, in order. ObjectInvariant requires the field to be
		// non-null and every element to be non-null and non-empty. The Try* methods may replace
		// the whole collection instead of editing it.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private StringCollection _browseNames;


        // Builds a new object from the parameterless constructor on every read, rather than
        // returning a cached instance.
        [NotNull]
		public static BrowsePath Root
		{
			[Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				Contract.Ensures(Contract.Result<BrowsePath>() != null);
				// A fresh object per call means that a caller who changes the returned path does
				// not change the object another caller gets.
				var result = new BrowsePath();
				return result;
			}
		}




		// Non-mutating append: the name is added to a clone, so browsePath itself is left
		// unchanged. For example, p + "x" with p being "/a" yields a new object whose path string
		// is "/a/x".
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification="Exceptions are specified.")]
		public static BrowsePath operator +(
			[NotNull] BrowsePath browsePath,
			[NotNull] string name)
		{
			Contract.Requires<ArgumentNullException>(browsePath != null, "browsePath");
			Contract.Requires<ArgumentException>(IsValidBrowseName(name), @"Attempt to add an invalid browse name.");
			Contract.Ensures(Contract.Result<BrowsePath>() != null);

			// Cloning first is what keeps the left operand unchanged. Calling AppendBrowseName on
			// browsePath directly would change the caller's object.
			var result = browsePath.Clone();
			result.AppendBrowseName(name);
			return result;
		}
		[Pure]
		[JetBrains.Annotations.Pure]
		public static bool operator ==(
			[CanBeNull] BrowsePath left,
			[CanBeNull] BrowsePath right)
		{
			// object.Equals treats two nulls as equal and a single null as unequal, and otherwise
			// calls the virtual Equals(object). So the operator never dereferences a null operand.
			var result = object.Equals(left, right);
			return result;
		}
		[Pure]
		[JetBrains.Annotations.Pure]
		public static bool operator !=(
			[CanBeNull] BrowsePath left,
			[CanBeNull] BrowsePath right)
		{
			// Defined as the exact negation of ==, so the two operators cannot disagree.
			var result = !object.Equals(left, right);
			return result;
		}


		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath Add(
			[NotNull] BrowsePath browsePath,
			[NotNull] string name)
		{
			Contract.Requires<ArgumentNullException>(browsePath != null, "browsePath");
			Contract.Requires<ArgumentException>(IsValidBrowseName(name), @"Attempt to add an invalid browse name.");
			Contract.Ensures(Contract.Result<BrowsePath>() != null);
			// Same result as the + operator, for callers that cannot use operators.
			return browsePath + name;
		}

        // A null or empty string converts to null, not to a root path. A non-empty string goes
        // through FromString to the string constructor.
        [Pure]
        [JetBrains.Annotations.Pure]
        [CanBeNull]
		public static implicit operator BrowsePath(
			[CanBeNull] string value)
		{
			return FromString(value);
		}

        /// <summary>
        /// Escapes a browse name by replacing characters that belong to ampersand-escaped character set
        /// by an ampersand followed by a single-character code.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static string EscapeBrowseName(
			[NotNull] string browseName)
		{
			Contract.Requires<ArgumentNullException>(browseName != null, "browseName");
			Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_EscapeBrowseName_InvalidBrowseName);
			Contract.Ensures(Contract.Result<string>() != null);

			// The escape set is the three characters ampersand, dot and slash. Escaping slash
			// keeps a name that contains one from being split at the separators that
			// MakePathString inserts. The ampersand itself is in the set, so an escape sequence in
			// the output can be told apart from a literal ampersand.
			var result = AmpersandEscaped.ReplaceByEscapeSequence(
				'&'.ToString() + '.'.ToString() + '/'.ToString(), browseName);
			return result;
		}


		/// <summary>
		/// Creates a BrowsePath object from a collection of strings (browse names).
		/// </summary>
		[Pure]
		[JetBrains.Annotations.Pure]
		[CanBeNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath FromEnumerable(
			[CanBeNull] IEnumerable<string> enumerable)
		{
			// A null sequence gives null instead of an empty path, so callers must check the
			// result.
			if (enumerable != null)
				return new BrowsePath(enumerable);
			else
				return null;
		}

        /// <summary>
        /// Creates a BrowsePath object from a string.
        /// Returns null if the string is empty or null.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[CanBeNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath FromString(
			[CanBeNull] string value)
		{
			// Returns null for both null and "", so an empty string never becomes the root path
			// here. The root has to be written as "/".
			if (!string.IsNullOrEmpty(value))
				return new BrowsePath(value);
			else
				return null;
		}

        /// <summary>
        /// Checks whether a given string is a valid browse name, i.e. an item name without special characters.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Useful utility.")]
		[ContractAnnotation("null => false")]
		public static bool IsValidBrowseName(
			[CanBeNull] string browseName)
		{
			// The only rule is non-null and non-empty. Names such as "a/b" or "x&y" are valid,
			// because MakePathString escapes those characters when it formats the path.
			return !string.IsNullOrEmpty(browseName);
		}

        /// <summary>
        /// Parses an absolute browse path string to create a BrowsePath object.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath Parse(
			[NotNull] string value)
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");
			Contract.Ensures(Contract.Result<BrowsePath>() != null);
			// An absolute parse is the base-path overload with no base.
			return Parse(null, value);
		}

        /// <summary>
        /// Parses a relative browse path string to create a BrowsePath object with specified base.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath Parse(
			[CanBeNull] BrowsePath basePath,
			[NotNull] string value)
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");
			Contract.Ensures(Contract.Result<BrowsePath>() != null);
			// A maximum parent depth of 0 is passed when the caller gives none.
			return Parse(basePath, value, 0);
		}

        /// <summary>
        /// Parses a relative browse path string to create a BrowsePath object with specified base, with
        /// specified maximum parent depth.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static BrowsePath Parse(
			[CanBeNull] BrowsePath basePath,
			[NotNull] string value,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
            Contract.Ensures(Contract.Result<BrowsePath>() != null);

            // All parsing and validation happens in BrowsePathParser. This method only builds the
            // parser with the base path and depth limit, then returns what it produces.
            var parser = new BrowsePathParser(basePath, maximumParentDepth);
			var result = parser.Parse(value);
			return result;
		}

        /// <summary>
        /// Attempts to parse an absolute browse path string.
        /// </summary>
        [Pure]
        [JetBrains.Annotations.Pure]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
			Justification="Easier to use.")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
			Justification="Rarely used - QA99999.")]
		public static IStringParsingError TryParse(
			[NotNull] string value,
			[CanBeNull] out BrowsePath browsePath)
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");
			// Delegates with no base path and a depth of 0. The return value is the error
			// description, or null when browsePath was set successfully.
			return TryParse(null, value, 0, out browsePath);
		}


        // The getter returns the live field, not a copy, so changes made through this collection
        // change the path directly.
        [Description(@"A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.")]
		[Editor("System.Windows.Forms.Design.StringCollectionEditor, " + "System.Design, Version=2.0.0.0, " +
			"Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification="Properties are designable; they are hidden by type converter.")]
		public StringCollection BrowseNames
		{
		    [ContractRuntimeIgnored]
			[Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				Contract.Ensures(Contract.Result<StringCollection>() != null);
				// Because the field is returned as is, a caller holding the collection keeps the
				// old names after TryAssign, TryCombine or TryAppendRelative replaces the field.
				return _browseNames;
			}
		}


        [Category("Classification")]
		[Description(@"Determines whether the current browse path represents the root, i.e. is empty.")]
		[DefaultValue(true)]
        public bool IsEmpty
		{
			[ContractRuntimeIgnored]
			[Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				// The root path is the one with zero names, so emptiness is defined through
				// Length.
				var result = (Length == 0);
				return result;
			}
		}


        [Description(@"The length of the browse path, i.e. the count of the browse names it consists of.")]
		[DefaultValue(0)]
        public int Length
		{
			[ContractRuntimeIgnored]
			[Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				Contract.Ensures(Contract.Result<int>() >= 0);
				// Counts names, not characters. The path "/a/bc" has a Length of 2.
				var result = _browseNames.Count;
				return result;
			}
		}


		
		// This is the only data member, so data-contract and XML forms carry the path as one
		// escaped string rather than as a list.
		[DataMember]
		[Description(@"The browse path in an escaped string form; always absolute.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultPathString)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(false)]
		public string PathString
		{
			[ContractRuntimeIgnored]
			[Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				Contract.Ensures(Contract.Result<string>() != null);
				// The string is rebuilt from the names on every read, so it always reflects the
				// current collection.
				var result = MakePathString();
				return result;
			}

			set
			{
				Contract.Requires<ArgumentNullException>(value != null, "value");

				// The setter accepts only absolute text through TryAssign. TryAssign replaces the
				// names only when parsing reports no error, and the error result and the input are
				// then passed to CheckFormatError.
				BrowsePathParser.CheckFormatError(this.TryAssign(value), value);
			}
		}



        /// <summary>
        /// Appends a browse name to the end of the current browse path.
        /// </summary>
        [Description(@"Appends a browse name to the end of the current browse path.")]
		public void AppendBrowseName(
			[NotNull] string browseName)
		{
			Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_AppendBrowseName_InvalidBrowseName);

			// No escaping is applied when a name is stored; escaping happens only when
			// MakePathString formats the path.
			_browseNames.Add(browseName);
		}


        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// </summary>
        public void AppendRelative(
			[NotNull] IEnumerable<string> more)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");
			Contract.Requires<ArgumentException>((more == null) || Contract.ForAll(more, IsValidBrowseName),
				Resource1.BrowsePath_AppendRelative_InvalidBrowseName);

			// Names are added as given, in order, with no parsing. The precondition checks each
			// element with IsValidBrowseName first.
			_browseNames.AddRange(more);
		}


        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// </summary>
        public void AppendRelative(
			[NotNull] string more)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");

			// Relative text uses the default maximum parent depth of 0.
			this.AppendRelative(more, 0);
		}

        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// Maximum parent depth is also specified.
        /// </summary>
        [Description(@"Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.")]
		public void AppendRelative(
			[NotNull] string more,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");

			// The work is done by TryAppendRelative, which rejects absolute text. Its error result
			// and the input are handed to CheckFormatError.
			BrowsePathParser.CheckFormatError(this.TryAppendRelative(more, maximumParentDepth), more);
		}




        /// <summary>
        /// Combines the current browse path with a given relative browse path string.
        /// </summary>
        [Description(@"Combines the current browse path with a given relative browse path string.")]
		public void Combine(
			[NotNull] string more)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");

			// Unlike AppendRelative, this goes through TryCombine, which parses with this path as
			// the base and does not reject absolute text up front.
			BrowsePathParser.CheckFormatError(this.TryCombine(more), more);
		}


        /// <summary>
        /// Determines the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        [Description(@"Determines the longest common prefix of the current browse path and a given browse path.")]
		[NotNull]
		[Pure]
		[JetBrains.Annotations.Pure]
		public IEnumerable<string> CommonPrefix(
			[NotNull] BrowsePath path2)
		{
			Contract.Requires<ArgumentNullException>(path2 != null, "path2");
			Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
			// Zip stops at the shorter path, and TakeWhile stops at the first pair that differs
			// under ordinal string equality. For names a,b,c and a,b,d the result is a,b. The
			// query runs lazily, so it reads both collections only when it is enumerated.
			return this._browseNames.Zip(path2.BrowseNames, (s1, s2) => { return new { s1, s2 }; }).TakeWhile(pair => pair.s1 == pair.s2).Select(pair => pair.s1);
		}


        /// <summary>
        /// Determines length of the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        [Description(@"Determines length of the longest common prefix of the current browse path and a given browse path.")]
		[Pure]
		[JetBrains.Annotations.Pure]
		public int CommonPrefixLength(
			[NotNull] BrowsePath path2)
		{
			Contract.Requires<ArgumentNullException>(path2 != null, "path2");
			// Enumerates the lazy prefix to count it. The cost is linear in the length of the
			// shorter path.
			return this.CommonPrefix(path2).Count();
		}
		[Pure]
		[JetBrains.Annotations.Pure]
		public override bool Equals(object obj)
		{
			// The order of the checks matters: first null, then identity as a shortcut, then an
			// exact runtime-type match. The exact match means an instance of a derived type never
			// equals a plain BrowsePath, even with the same names.
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Are the types the same? FxCop will complain without this test.
			if (obj.GetType() != this.GetType())
				return false;
			else
				return Equals((BrowsePath) obj);
		}
		[Pure]
		[JetBrains.Annotations.Pure]
		public override int GetHashCode()
		{
			// Equals compares element sequences, so the hash is taken from the elements, not from
			// the collection reference.
			var result = this._browseNames.HashCodeOfElements();
			return result;
		}




		/// <summary>
		/// Determines whether a given browse path is a prefix of the current browse path.
		/// </summary>
		[Description(@"Determines whether a given browse path is a prefix of the current browse path.")]
		[Pure]
		[JetBrains.Annotations.Pure]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			Justification="Exceptions are specified.")]
		public bool IsPrefix(
			[NotNull] BrowsePath prefix)
		{
			Contract.Requires<ArgumentNullException>(prefix != null, "prefix");
			// The prefix holds when every one of its names matches. With this path being /a/b/c,
			// the prefix /a/b gives 2 == 2, which is true, and /a/x gives 1 != 2, which is false.
			// An empty prefix is always a prefix.
			var result = (this.CommonPrefixLength(prefix) == prefix.Length);
			return result;
		}




		/// <summary>
		/// Computes a relative path string that leads from the current browse to a given browse path.
		/// </summary>
		[Pure]
		[JetBrains.Annotations.Pure]
		[NotNull]
        public string RelativeTo(
			[NotNull] BrowsePath toPath)
		{
			Contract.Requires<ArgumentNullException>(toPath != null, "toPath");
			Contract.Ensures(Contract.Result<string>() != null);
			// Relative text uses the default maximum parent depth of 0.
			var result = this.RelativeTo(toPath, 0);
			return result;
		}

        /// <summary>
        /// Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.
        /// </summary>
        [Description(@"Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.")]
		[Pure]
		[JetBrains.Annotations.Pure]
		[NotNull]
		public string RelativeTo(
			[NotNull] BrowsePath toPath,
			int maximumParentDepth)
		{
			// Preconditions
			Contract.Requires<ArgumentNullException>(toPath != null, "toPath");
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
			Contract.Ensures(Contract.Result<string>() != null);
			// Body
			string relativeResult;
			// The Try result is turned into an exception, so callers get either a non-null string
			// or an InvalidOperationException.
			if (!this.TryRelativeTo(toPath, maximumParentDepth, out relativeResult))
				throw new InvalidOperationException(Resource1.BrowsePath_RelativeTo_Failure);
			Contract.Assert(relativeResult != null, "relativeResult != null");
			var result = relativeResult;
			return result;
		}

        /// <summary>
        /// Returns the value of the browse path as a string with default arguments.
        /// </summary>
        /// <returns>Value of the browse path as a string.</returns>
        [Pure]
        [JetBrains.Annotations.Pure]
		[NotNull]
		public override string ToString()
		{
			Contract.Ensures(Contract.Result<string>() != null);
			// ToString and PathString share one implementation, so the display text is always the
			// escaped absolute form.
			var result = PathString;
			return result;
		}


		/// <summary>
		/// Attempts to append a relative browse path string to the current browse path.
		/// </summary>
		[CanBeNull]
		public IStringParsingError TryAppendRelative(
			[NotNull] string more)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");

            IStringParsingError result;

			// Relative text uses the default maximum parent depth of 0.
			result = TryAppendRelative(more, 0);

			return result;
		}

		/// <summary>
		/// Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.
		/// </summary>
		[Description(@"Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
		[CanBeNull]
		public IStringParsingError TryAppendRelative(
			[NotNull] string more,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");

			// Body

            IStringParsingError result;
            StringCollection browseNames;

			// The parser is created without a base path. This overload checks that the text is
			// relative and, on success, sets the new names itself.
			var parser = new BrowsePathParser(null, maximumParentDepth);
			// Absolute text is reported as a NotRelative error before any parsing, and the current
			// names are left untouched.
			if (parser.IsAbsolute(more))
                result = BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.NotRelative);
			else
			{
				// Parsing works on a new collection built from the current names, not on the field
				// itself.
				browseNames = new StringCollection(this.BrowseNames);
                var errorResult = parser.TryParseRelative(more, browseNames);
                if (errorResult != null)
                    result = errorResult;
                else
                {
                    Contract.Assert(browseNames != null, "browseNames != null");
                    // The field is reassigned only when the parse returned no error. A failed
                    // append therefore leaves _browseNames pointing at the same collection as
                    // before.
                    _browseNames = browseNames;
                    result = null;
                }
            }

			return result;
		}

		/// <summary>
		/// Attempts to assign an absolute browse path string to the current browse path object.
		/// </summary>
		[Description(@"Attempts to assign an absolute browse path string to the current browse path object.")]
		[CanBeNull]
		public IStringParsingError TryAssign(
			[NotNull] string absolute)
		{
			Contract.Requires<ArgumentNullException>(absolute != null, "absolute");

			// Body
            IStringParsingError result;
            BrowsePath browsePath;

			// Absolute-only parse: there is no base path, and the depth limit is 0.
			var parser = new BrowsePathParser(null, 0);
			var errorResult = parser.TryParse(absolute, out browsePath);
			if (errorResult != null)
				result = errorResult;
			else
			{
				Contract.Assume(browsePath != null, "browsePath != null");
				// Adopts the parsed object's name collection itself. The temporary object is not
				// kept any further.
				this._browseNames = browsePath.BrowseNames;
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Attempts to combine the current browse path with a given relative browse path string.
		/// </summary>
		[Description(@"Attempts to combine the current browse path with a given relative browse path string.")]
		[CanBeNull]
		public IStringParsingError TryCombine(
			[NotNull] string more)
		{
			Contract.Requires<ArgumentNullException>(more != null, "more");

			// Body

            IStringParsingError result;
            BrowsePath browsePath;

			// Passing this as the base lets the parser resolve the text relative to the current
			// path.
			var parser = new BrowsePathParser(this, 0);
			var errorResult = parser.TryParse(more, out browsePath);
			if (errorResult != null)
				result = errorResult;
			else
			{
				Contract.Assume(browsePath != null, "browsePath != null");
				// The current field is replaced by the combined result only when the parse
				// succeeded.
				this._browseNames = browsePath.BrowseNames;
				result = null;
			}

			return result;
		}



		object ICloneable.Clone()
		{
			Contract.Ensures(Contract.Result<object>() != null);
			// The non-generic ICloneable path reuses the typed Clone.
			var result = this.Clone();
			return result;
		}

		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
			Justification = "It is protected, and bases will test.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification="Base will never be called with a null value")]
        public override void GetObjectData(
            [NotNull] SerializationInfo info,
            StreamingContext context)
		{
			Contract.Requires(info != null);
            Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
			// Base data is added first, and then the escaped path string under the key
			// "PathString". The names are stored as the string rather than as a collection.
			base.GetObjectData(info, context);
            info.AddValue(@"PathString", PathString);
        }

		string _BrowsePath.DisplayString
		{
			get
			{
				var result = ToString();
				return result;
			}
		}

		void _BrowsePath.AppendBrowseName(
			string browseName)
		{
			// A null from a COM caller becomes "", which the IsValidBrowseName precondition of
			// AppendBrowseName then rejects.
			this.AppendBrowseName(browseName ?? string.Empty);
		}
		void _BrowsePath.AppendRelative(
			string more,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
			// Null becomes "", so a COM caller's null is handled like empty relative text instead
			// of failing the null-argument precondition.
			this.AppendRelative(more ?? string.Empty, maximumParentDepth);
		}
		BrowsePath _BrowsePath.Clone()
		{
			Contract.Ensures(Contract.Result<BrowsePath>() != null);
			var result = this.Clone();
			return result;
		}
		void _BrowsePath.Combine(
			string more)
		{
			this.Combine(more ?? string.Empty);
		}
		[Pure]
		[JetBrains.Annotations.Pure]
		StringCollection _BrowsePath.CommonPrefix(
			object path2)
		{
			Contract.Requires<ArgumentNullException>(path2 != null, "path2");
			Contract.Ensures(Contract.Result<StringCollection>() != null);
			// The lazy prefix is materialized with ToList and wrapped in a StringCollection, so
			// the COM caller gets a concrete collection. A path2 that is not a BrowsePath fails at
			// the cast.
			var result = new StringCollection(this.CommonPrefix((BrowsePath) path2).ToList());
			return result;
		}
		int _BrowsePath.CommonPrefixLength(
			object path2)
		{
			Contract.Requires<ArgumentNullException>(path2 != null, "path2");
			var result = this.CommonPrefixLength((BrowsePath) path2);
			return result;
		}
		bool _BrowsePath.IsPrefix(
			object prefix)
		{
			Contract.Requires<ArgumentNullException>(prefix != null, "prefix");
			// The object parameter is cast to BrowsePath, so any other type fails at the cast
			// before IsPrefix runs.
			var result = this.IsPrefix((BrowsePath) prefix);
			return result;
		}
		string _BrowsePath.PathString
		{
			get
			{
				Contract.Ensures(Contract.Result<string>() != null);
				// A length of at least 1 holds because MakePathString returns "/" for the root and
				// a string starting with "/" otherwise.
				Contract.Ensures(Contract.Result<string>().Length >= 1);
				var result = PathString;
				return result;
			}

			set
			{
				// Null becomes "", which then goes through the normal PathString setter and its
				// parser.
				this.PathString = (value ?? string.Empty);
			}
		}
		string _BrowsePath.RelativeTo(
			object toPath,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentNullException>(toPath != null, "toPath");
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
			Contract.Ensures(Contract.Result<string>() != null);
			// The cast and the depth check come first, then the typed RelativeTo, which throws
			// when no relative path can be computed.
			var result = this.RelativeTo((BrowsePath) toPath, maximumParentDepth);
			return result;
		}
		[Description(@"Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
		StringParsingError _BrowsePath.TryAppendRelative(
			string more,
			int maximumParentDepth)
		{
			Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
			// The null returned on success casts to a null StringParsingError, which the COM
			// caller reads as success.
			var result = (StringParsingError) this.TryAppendRelative(more ?? string.Empty, maximumParentDepth);
			return result;
		}
		[Description(@"Attempts to assign an absolute browse path string to the current browse path object.")]
		StringParsingError _BrowsePath.TryAssign(
			string absolute)
		{
			// Null input is turned into "" before the absolute parse.
			var result = (StringParsingError) this.TryAssign(absolute ?? string.Empty);
			return result;
		}
		[Description(@"Attempts to combine the current browse path with a given relative browse path string.")]
		StringParsingError _BrowsePath.TryCombine(
			string more)
		{
			// Null input is turned into "" before the parse that uses this path as the base.
			var result = (StringParsingError) this.TryCombine(more ?? string.Empty);
			return result;
		}

		[Pure]
		[JetBrains.Annotations.Pure]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			Justification="Exceptions are specified.")]
		protected bool Equals(
			[NotNull] BrowsePath other)
		{
			Contract.Requires<ArgumentNullException>(other != null, "other");

			bool result;

			// The identity check skips the sequence comparison when both references are the same
			// object.
			if (ReferenceEquals(this, other))
				result = true;
			else
			{
				Contract.Assume(other._browseNames != null, "other._browseNames != null");
				// Compares the names element by element in order with the default string equality,
				// which is ordinal. Paths that differ only in case are unequal.
				result = this._browseNames.SequenceEqual(other._browseNames);
			}
			return result;
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "It is protected, and bases will test.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification="Base will never be called with a null value")]
        protected override void ReadXmlElement(
            XmlReader reader)
        {
            Contract.Requires<ArgumentNullException>(reader != null, "reader");
            Diagnostics.Contracts.NoContract.RequiresNotNull(reader, "reader");
            // The base elements are read first because XmlReader moves forward only, and the
            // writer emits the base elements before the path.
            base.ReadXmlElement(reader);
            // Assigning through PathString runs the absolute parser, so element text that does not
            // parse goes to the setter's CheckFormatError call. DefaultPathString is supplied as
            // the fallback value.
            PathString = reader.ReadElementContentAsStringWithDefault(@"PathString", XmlNs, DefaultPathString);
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "It is protected, and bases will test.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification="Base will never be called with a null value")]
        protected override void WriteXmlElement(
            XmlWriter writer)
        {
            Contract.Requires<ArgumentNullException>(writer != null, "writer");
            Diagnostics.Contracts.NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Written after the base elements to match the reading order in ReadXmlElement.
            // DefaultPathString is passed as the default value.
            writer.WriteElementStringWithDefault(@"PathString", XmlNs, PathString, DefaultPathString);
		}

		/// <summary>
		/// Dynamic serialization control method of designer serialization subsystem.
		/// </summary>
		/// <remarks>
		/// This method must exist if the property that has the DesignerSerializationVisibility.Content attribute
        /// is a collection or any value type that contains a collection property marked with that attribute.
        /// </remarks>
		protected bool ShouldSerializeBrowseNames()
		{
			// Designer serialization looks for a method named ShouldSerialize plus the property
			// name. This one returns true only when at least one name exists, so the root path
			// writes no BrowseNames content.
			var result = (this._browseNames.Count != 0);
			return result;
		}




		[NotNull]
		internal BrowsePath Clone()
		{
			Contract.Ensures(Contract.Result<BrowsePath>() != null);
			// The copy constructor produces the new instance that the + operator appends to.
			var result = new BrowsePath(this);
			return result;
		}


		[NotNull]
		private string XmlNs
		{
			get
			{
				Contract.Ensures(Contract.Result<string>() != null);
				// The namespace comes from the type's data contract, so the XML elements match the
				// data-contract namespace of BrowsePath.
				var result = ObjectUtilities.DataContractStaticNamespace<BrowsePath>(this);
				return result;
			}
		}




		[NotNull]
		private string MakePathString()
		{
			Contract.Ensures(Contract.Result<string>() != null);
			Contract.Ensures(Contract.Result<string>().Length >= 1);

			// The root is written as a single slash, not as an empty string, which keeps the
			// result at least one character long.
			if (this.IsEmpty)
				return DefaultPathString;

            var sb = new StringBuilder();

			// Add absolute dereference

			sb.AppendWithContract('/');

			// Add the rest

			var first = true;
			// Builds the leading slash and then the names joined by slashes. The names a and b
			// give "/a/b", and no trailing slash is added.
			foreach (string browseName in this._browseNames)
			{
				Contract.Assert(browseName != null, "browseName != null");
				// The first flag puts a separator before every name except the first, since the
				// leading slash already precedes it.
				if (!first)
					sb.AppendWithContract('/');
				first = false;
				// Each name is escaped, so a slash inside a name cannot be taken for a separator
				// when the string is parsed again.
				sb.AppendWithContract(EscapeBrowseName(browseName));
			}
			var result = sb.ToStringWithContract();
			Contract.Assume(result.Length >= 1);
			return result;
		}

		Type _BrowsePath.GetType()
		{
			// Exposes the runtime type through the COM interface by calling the ordinary GetType.
			var result = this.GetType();
			return result;
		}

		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			// The invariant covers all three rules: the field is never null, no element is null,
			// and every element passes IsValidBrowseName (non-empty).
			Contract.Invariant(_browseNames != null);
			Contract.Invariant((_browseNames == null) || Contract.ForAll(_browseNames, s => s != null));
			Contract.Invariant((_browseNames == null) || Contract.ForAll(_browseNames, IsValidBrowseName));
		}
	}
}
