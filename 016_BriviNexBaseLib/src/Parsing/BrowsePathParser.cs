using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// A parser for browse paths (the result is always an absolute path).
    /// </summary>
    [Description("A parser for browse paths (the result is always an absolute path).")]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathParserInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(BrowsePathParser))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    [Guid("3CD098C6-EB98-42B0-ABCD-E35335A740CD")]
    [ComDefaultInterface(typeof(_BrowsePathParser))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class BrowsePathParser : _BrowsePathParser
    {
        #region Public Static Properties

        /// <summary>
        /// Gets an instance of a parser that uses standard settings.
        /// </summary>
        [NotNull]
        public static BrowsePathParser Standard
        {
            // A new parser is created on every call, so callers may change its settings without
            // affecting others.
            get { Contract.Ensures(Contract.Result<BrowsePathParser>() != null); var result = new BrowsePathParser(); return result; }
        }

        #endregion

        #region Public Operator Overloadings

        /// <summary>
        /// Returns a Boolean value indicating whether the two specified parsers are equal.
        /// </summary>
        /// <param name="left">
        /// The first parser.
        /// </param>
        /// <param name="right">
        /// The second parser.
        /// </param>
        /// <returns>
        /// True if the two references are the same or if the parsers' properties are same.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator ==(
            [CanBeNull] BrowsePathParser left,
            [CanBeNull] BrowsePathParser right)
        {
            // Object.Equals handles null on either side, then defers to the overridden Equals.
            var result = Object.Equals(left, right);
            return result;
        }

        /// <summary>
        /// Returns a Boolean value indicating whether the two specified parsers are different.
        /// </summary>
        /// <param name="left">
        /// The first parser.
        /// </param>
        /// <param name="right">
        /// The second parser.
        /// </param>
        /// <returns>
        /// True if the two references are not the same and the parserss' properties differ.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator !=(
            [CanBeNull] BrowsePathParser left,
            [CanBeNull] BrowsePathParser right)
        {
            var result = !Object.Equals(left, right);
            return result;
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// The default value of the <see cref="BasePath"/> property.
        /// </summary>
        public const BrowsePath DefaultBasePath = null;

        /// <summary>
        /// The default value of the <see cref="MaximumParentDepth"/> property.
        /// </summary>
        public const int DefaultMaximumParentDepth = int.MaxValue;

        /// <summary>
        /// The escape character. Characters directly following an escape character are not
        /// treated in a special way.
        /// </summary>
        public const char EscapeCharacter = '&';

        /// <summary>
        /// The reference character. If it precedes another reference character,
        /// it escapes second reference character and the second is part of a browse name.
        /// Otherwise, it is considered to be a reference path element.
        /// </summary>
        public const char ReferenceCharacter = '.';

        /// <summary>
        /// The separator character.
        /// </summary>
        public const char SeparatorCharacter = '/';

        #endregion

        #region Internal Static Methods

        /// <summary>
        /// Generates an exception if the specified error condition applies.
        /// </summary>
        /// <param name="formatError">
        /// Condition, which, if not null, will cause the exception to be generated.
        /// </param>
        /// <param name="s">
        /// The string to be parsed.
        /// </param>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
        {
            Contract.Requires<ArgumentNullException>(s != null, nameof(s));
            Contract.EnsuresOnThrow<BrowsePathFormatException>(formatError != null);
            // On return the error was null; a non-null error always leaves by throwing.
            Contract.Ensures(formatError == null);

            if (formatError != null)
                throw MakeFormatException(formatError, s);
        }

        #endregion

        #region Protected Static Methods

        /// <summary>
        /// Constructs an error message for given parsing error condition.
        /// </summary>
        /// <param name="parsingError">
        /// Parsing error condition.
        /// </param>
        /// <param name="s">
        /// The input string that was being parsed.
        /// </param>
        /// <returns>
        /// A suitable error message.
        /// </returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", MessageId = "0#parsingError")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected internal static string FormatErrorMessage(
            [NotNull] IStringParsingError parsingError, [NotNull] string s)
        {
            Contract.Requires<ArgumentNullException>(parsingError != null, nameof(parsingError));
            Contract.Requires<ArgumentNullException>(s != null, nameof(s));
            Contract.Ensures(Contract.Result<string>() != null);
            // For example, a cause with message M and code C on input "a//b" gives three lines:
            // the message, the quoted input, and the symbolic code.
            var result = string.Format(CultureInfo.CurrentCulture,
                "Browse path format error: {0}\nThe string to be parsed: \"{1}\".\nSymbolic code: {2}.",
                parsingError.Message, s, parsingError.Code);
            return result;
        }

        #endregion

        #region Internal Static Methods

        /// <summary>
        /// Creates a <see cref="FormatException"/> from given parsing error and a string.
        /// </summary>
        /// <param name="formatError">
        /// Parsing error condition.
        /// </param>
        /// <param name="s">
        /// The input string that was being parsed.
        /// </param>
        /// <returns>
        /// Format exception.
        /// </returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        internal static FormatException MakeFormatException(
            [NotNull] IStringParsingError formatError,
            [NotNull] string s)
        {
            Contract.Requires<ArgumentNullException>(formatError != null, nameof(formatError));
            Contract.Requires<ArgumentNullException>(s != null, nameof(s));
            Contract.Ensures(Contract.Result<FormatException>() != null);
            // Always a BrowsePathFormatException, so callers can catch it for the exact cause
            // while the declared type stays FormatException.
            FormatException result = new BrowsePathFormatException(formatError, s);
            return result;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Processes the accumulated element (browse name or reference),
        /// puts a browse name to browse name collection if necessary,
        /// and clears the builders.
        /// </summary>
        /// <param name="browseNameBuilder">
        /// The browse name builder.
        /// </param>
        /// <param name="referenceBuilder">
        /// The reference builder.
        /// </param>
        /// <param name="minimumLength">
        /// The minimum number of elements in the browse path,
        /// which is the last part above the base path which is referenced
        /// in the string form.
        /// </param>
        /// <param name="browseNames">
        /// The browse name collection.
        /// </param>
        /// <returns>
        /// The error condition in case of parsing errors.
        /// </returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        private static IStringParsingError ProcessElement(
            [NotNull] StringBuilder browseNameBuilder,
            [NotNull] StringBuilder referenceBuilder,
            int minimumLength,
            [NotNull] IList<string> browseNames)
        {
            Contract.Requires<ArgumentNullException>(browseNameBuilder != null, nameof(browseNameBuilder));
            Contract.Requires<ArgumentNullException>(referenceBuilder != null, nameof(referenceBuilder));
            Contract.Requires<ArgumentOutOfRangeException>(minimumLength >= 0);
            Contract.Requires<ArgumentNullException>(browseNames != null, nameof(browseNames));
            // Exactly one builder holds text. The caller never mixes a name and a reference in one
            // element.
            Contract.Requires<ArgumentException>((browseNameBuilder.Length != 0) || (referenceBuilder.Length != 0));
            Contract.Requires<ArgumentException>((browseNameBuilder.Length != 0) != (referenceBuilder.Length != 0));

            if (browseNameBuilder.Length != 0)
            {
                Contract.Assume(referenceBuilder.Length == 0);
                // Push to the browse name collection
                var browseName = browseNameBuilder.ToString();
                browseNames.Add(browseName);
                // The builder is cleared so the next element starts empty. The same applies to
                // each successful branch below.
                browseNameBuilder.Remove();
                return null;
            }
            else
            {
                Contract.Assert(referenceBuilder.Length != 0);
                var reference = referenceBuilder.ToString();
                // "." stays at the current level and changes nothing.
                if (reference == ".")
                {
                    referenceBuilder.Remove();
                    return null;
                }
                else if (reference == "..")
                {
                    // minimumLength is the count that may not be climbed below. With 3 names and
                    // MaximumParentDepth 1, minimumLength is 2. The first ".." takes the count
                    // from 3 to 2, and a second ".." at count 2 fails, so "<" would allow one
                    // level too many.
                    if (browseNames.Count <= minimumLength) // "<=" is correct
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.ReferenceTooDeep);
                    // Remove one level from collection
                    browseNames.RemoveAt(browseNames.Count - 1);
                    referenceBuilder.Remove();
                    return null;
                }
                else
                {
                    // Three or more dots, such as "...", collect in the reference builder and end
                    // here.
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.UnknownReference);
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the base path.
        /// </summary>
        [DefaultValue(DefaultBasePath)]
        [Description("The base path for relative input paths. null if none given.")]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(BrowsePath))]
        [PropertyBehavior(true)]
        public BrowsePath BasePath
        {
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// Gets or sets the maximum parent depth.
        /// </summary>
        [Description("How many levels above the base path can be referenced.")]
        [DefaultValue(DefaultMaximumParentDepth)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(int.MaxValue)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int MaximumParentDepth
        {
            // The invariant keeps the field at zero or above, so the getter can promise it.
            get { Contract.Ensures(Contract.Result<int>() >= 0); var result = _maximumParentDepth; return result; }
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); _maximumParentDepth = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the objects are equal, false otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public override bool Equals(object obj)
        {
            bool result;

            // The exact type must match, so a derived parser never equals a base one even with the
            // same settings.
            if (obj == null)
                result = false;
            else if (ReferenceEquals(this, obj))
                result = true;
            else if (obj.GetType() != GetType())
                result = false;
            else
                result = Equals((BrowsePathParser) obj);

            return result;
        }

        /// <summary>
        /// Gets the hash code of the object.
        /// </summary>
        /// <returns>
        /// Returns the hash code.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                // If BasePath is null, the lifted XOR makes the whole result null, giving 0
                // regardless of depth. Equal parsers still hash alike.
                int? result = BasePath?.GetHashCode() ^ MaximumParentDepth.GetHashCode() ^ 0;
                return result ?? 0;
            }
        }

        /// <summary>
        /// Determines whether a string represents an absolute path.
        /// </summary>
        /// <param name="value">
        /// The value to check.
        /// </param>
        /// <returns>
        /// True if the value represents an absolute path.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool IsAbsolute([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            Contract.Ensures(!Contract.Result<bool>() || (value.Length >= 1));
            // Only a leading separator counts; an empty string is relative.
            var result = !string.IsNullOrEmpty(value) && (value[0] == SeparatorCharacter);
            return result;
        }

        /// <summary>
        /// Parses the string and produces browse path object as a result.
        /// </summary>
        /// <param name="value">
        /// The input value to be parsed.
        /// </param>
        /// <returns>
        /// The browse path (representing an absolute path).
        /// </returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public BrowsePath Parse([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            BrowsePath browsePath;
            // CheckFormatError throws on any error, so browsePath is set whenever execution
            // continues.
            CheckFormatError(TryParse(value, out browsePath), value);
            Contract.Assert(browsePath != null);
            BrowsePath result = browsePath;
            return result;
        }

        /// <summary>
        /// Parses the string and produces browse path object as a result.
        /// </summary>
        /// <param name="value">
        /// The input value to be parsed.
        /// </param>
        /// <returns>
        /// The browse path (representing a relative path).
        /// </returns>
        [NotNull]
        public StringCollection ParseRelative([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            Contract.Ensures(Contract.Result<StringCollection>() != null);
            // The result starts empty, so with no base the path cannot climb: minimumLength is 0
            // and ".." fails at once.
            var browseNames = new StringCollection();
            CheckFormatError(TryParseRelative(value, browseNames), value);
            Contract.Assert(browseNames != null);
            StringCollection result = browseNames;
            return result;
        }

        /// <summary>
        /// Parses a relative path element.
        /// </summary>
        /// <param name="value">
        /// Value to be parsed.
        /// </param>
        /// <param name="browseNames">
        /// The collection (it is changed during the call).
        /// </param>
        /// <returns>
        /// Parse error condition. Null if no error occurred.
        /// </returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public IStringParsingError TryParseRelative([NotNull] string value, [NotNull] StringCollection browseNames)
        {
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            Contract.Requires<ArgumentNullException>(browseNames != null, nameof(browseNames));

            // Start accumulating names after minimum length index.
            int minimumLength = Math.Max(browseNames.Count - MaximumParentDepth, 0);
            Contract.Assert(minimumLength >= 0);

            // Variables to accumulate "terminal" and "nonterminal elements.
            StringBuilder browseNameBuilder = new StringBuilder();
            StringBuilder referenceBuilder = new StringBuilder();

            // The collection is changed in place while scanning. On an error, elements already
            // processed stay applied.
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == EscapeCharacter)
                {
                    // An escape right after a dot, as in ".&x", mixes a reference and a name.
                    if (referenceBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);
                    i++;
                    // A trailing escape with nothing after it is rejected.
                    if (i >= value.Length)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.BadlyFormedEscape);
                    // The escaped character is always taken as part of a name, so "&." or "&/"
                    // produce a literal dot or slash in the name.
                    browseNameBuilder.Append(value[i]);
                }
                else if (value[i] == ReferenceCharacter)
                {
                    // A dot after name text, as in "a.b", is rejected; it must be escaped as
                    // "a&.b".
                    if (browseNameBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidBrowseName);
                    referenceBuilder.Append(value[i]);
                }
                else if (value[i] == SeparatorCharacter)
                {
                    // A leading separator or "//" gives an empty element, so absolute strings fail
                    // here. A single trailing separator is accepted, because the builders are
                    // empty at the end.
                    if ((browseNameBuilder.Length == 0) && (referenceBuilder.Length == 0))
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.EmptyElement);
                    IStringParsingError error = ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);
                    if (error != null) return error;
                }
                else
                {
                    // Name text after dots, as in "..a", is rejected.
                    if (referenceBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);
                    browseNameBuilder.Append(value[i]);
                }
            }

            // Process the string last element.
            if (browseNameBuilder.Length != 0 || referenceBuilder.Length != 0)
                return ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);
            return null;
        }

        #endregion

        #region Explicit Interface Implementations

        #region _BrowsePathParser Members

        string _BrowsePathParser.DisplayString
        {
            get { return ToString(); }
        }

        bool _BrowsePathParser.IsAbsolute(string value)
        {
            Contract.Ensures(!Contract.Result<bool>() || ((value != null) && (value.Length >= 1)));
            // COM callers may pass null, which is treated as the empty string here and in the
            // members below.
            var result = this.IsAbsolute(value ?? "");
            return result;
        }

        BrowsePath _BrowsePathParser.Parse(string value)
        {
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            BrowsePath result = Parse(value ?? "");
            return result;
        }

        StringCollection _BrowsePathParser.ParseRelative(string value)
        {
            Contract.Ensures(Contract.Result<StringCollection>() != null);
            StringCollection result = ParseRelative(value ?? "");
            return result;
        }

        // The out value is cleared first, so it is null whenever an error is returned.
        StringParsingError _BrowsePathParser.TryParse(string value, out object browsePath)
        {
            browsePath = null;
            BrowsePath innerBrowsePath;
            IStringParsingError error = TryParse(value ?? "", out innerBrowsePath);
            StringParsingError result;
            if (error == null)
            {
                Contract.Assert(innerBrowsePath != null);
                browsePath = innerBrowsePath;
                result = null;
            }
            else
            {
                // The cast requires the error to be a StringParsingError and throws
                // InvalidCastException otherwise.
                result = (StringParsingError) error;
            }
            return result;
        }

        StringParsingError _BrowsePathParser.TryParseRelative(string value, object stringCollection)
        {
            Contract.Requires<ArgumentNullException>(stringCollection != null, nameof(stringCollection));
            // The cast throws InvalidCastException unless the caller passes a StringCollection.
            StringParsingError result = (StringParsingError) TryParseRelative(value ?? "", (StringCollection)stringCollection);
            return result;
        }

        Type _BrowsePathParser.GetType()
        {
            Type result = GetType();
            return result;
        }

        #endregion

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// True if the objects are equal, false otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0#other")]
        protected bool Equals([NotNull] BrowsePathParser other)
        {
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(other, null), nameof(other));
            bool result;

            if (ReferenceEquals(this, other))
                result = true;
            else if (BasePath == other.BasePath)
                result = MaximumParentDepth == other.MaximumParentDepth;
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Verifies the consistency of the internal state of the object.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // A negative depth would make minimumLength exceed the collection count, so the setter
            // rejects it.
            Contract.Invariant(_maximumParentDepth >= 0);
        }

        #endregion

        #region Private Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowsePath _basePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumParentDepth;

        #endregion
    }
}
