using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Parsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Parsing
{
    /// <summary>
    /// A parser for OPC-UA index range lists.
    /// </summary>
    /// <seealso cref="UAIndexRangeList"/>
    /// <remarks>
    /// <note type="note">This class is tested with the test framework.</note>
    /// </remarks>
    [DisplayName("OPC-UA Index Range List Parser")]
    [Description("A parser for OPC-UA index range lists.")]
    [Designable]
    [ExceptionContractAnnotation(true)]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAIndexRangeListParser)), Guid("0AF3C950-EB6C-40BD-AE70-03A5BCF35264")]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]

    // Properties
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // Methods
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // Instances
    [Instances(typeof (UAIndexRangeListParser))]
    public sealed class UAIndexRangeListParser : Object2, _UAIndexRangeListParser, IUAIndexRangeListParser
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public UAIndexRangeListParser()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// An instance suitable as standard. (Read-only)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAIndexRangeListParser Standard
        {
            // Returns a new parser on every access; this is harmless because all instances compare
            // equal and hold no state.
            [ThrowsNothing]
            get { return new UAIndexRangeListParser(); }
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether the specified instances are considered equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="left"/> and <paramref name="right"/> are equal;
        /// otherwise, <b>false</b>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAIndexRangeListParser left, [CanBeNull] UAIndexRangeListParser right)
        {
            // Static Equals handles nulls first, so two null operands compare equal and a single
            // null compares unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instances are not considered equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// otherwise, <b>false</b>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAIndexRangeListParser left, [CanBeNull] UAIndexRangeListParser right)
        {
            // Kept as the exact negation of the equality operator, so both operators agree for
            // every pair, including nulls.
            return ! Equals(left, right);
        }

        #endregion

        #region Private Static Methods

        // Returns null on success; otherwise an error whose code tells format, overflow and
        // negative values apart, and begin is then left at 0.
        [CanBeNull]
        [ThrowsNothing]
        private static IStringParsingError ValidateBeginIndex([NotNull] string textToParse, out int begin)
        {
            // --- helper
            begin = default;
            // --- individual checks
            int i;
            // The exceptions from Convert are turned into returned errors, so callers of this
            // method see no exceptions for bad input.
            try
            {
                // Invariant culture keeps digit parsing independent of the user's locale; the
                // messages below use the current culture for display.
                i = Convert.ToInt32(textToParse, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return new StringParsingError(UAIndexRangeListFormatErrorCode.BeginIndexFormat,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateBeginIndex_BeginIndexFormat_Format, textToParse));
            }
            catch (OverflowException)
            {
                // Catches values outside the Int32 range, for example "3000000000".
                return new StringParsingError(UAIndexRangeListFormatErrorCode.BeginIndexOverflow,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateBeginIndex_BeginIndexOverflow_Format, textToParse));
            }
            // Negative indices are rejected after a successful conversion; zero is allowed.
            if (i < 0)
            {
                return new StringParsingError(UAIndexRangeListFormatErrorCode.InvalidStartIndex,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateBeginIndex_InvalidStartIndex_Format, i));
            }
            // --- pass the out value
            begin = i;
            // --- success
            return null;
        }

        // Mirrors ValidateBeginIndex but reports end-index error codes, so a message can say which
        // side of a colon was wrong.
        [CanBeNull]
        [ThrowsNothing]
        private static IStringParsingError ValidateEndIndex([NotNull] string textToParse, out int end)
        {
            // --- helper
            end = default;
            // --- individual checks
            int i;
            try
            {
                // Parsed in the same way as the begin index, so both bounds accept the same number
                // syntax.
                i = Convert.ToInt32(textToParse, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return new StringParsingError(UAIndexRangeListFormatErrorCode.EndIndexFormat,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateEndIndex_EndIndexFormat_Format, textToParse));
            }
            catch (OverflowException)
            {
                return new StringParsingError(UAIndexRangeListFormatErrorCode.EndIndexOverflow,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateEndIndex_EndIndexOverflow_Format, textToParse));
            }
            // Negative end values are rejected here; the order against the begin index is checked
            // by the caller.
            if (i < 0)
            {
                return new StringParsingError(UAIndexRangeListFormatErrorCode.InvalidEndIndex,
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateEndIndex_InvalidEndIndex_Format, i));
            }
            // --- pass the out value
            end = i;
            // --- success
            return null;
        }

        // Splits the text at commas into single ranges; empty text yields an empty list, and a
        // list containing commas needs at least two entries.
        [CanBeNull]
        [ThrowsNothing]
        private static IStringParsingError ValidateNumericRange([NotNull] string textToParse, [CanBeNull] out IEnumerable<UAIndexRange>? indexRangeEnumerable)
        {
            // --- helper
            indexRangeEnumerable = null;
            // --- empty
            if (string.IsNullOrEmpty(textToParse))
            {
                // Empty input is a valid, empty range list rather than an error.
                indexRangeEnumerable = Array.Empty<UAIndexRange>();
                return null;
            }
            // --- list
            if (textToParse.IndexOf(',') >= 0)
            {
                var start = 0;
                var results = new List<UAIndexRange>();
                // A segment ends at each comma or at the last character; this is why a trailing
                // comma leaves no empty final segment.
                for (var index = 0; index < textToParse.Length; index++)
                {
                    var ch = textToParse[index];
                    // For "1,2:4" the segments are "1" and "2:4". For "1,,2" the middle segment is
                    // empty and fails as a begin-index format error.
                    if ((ch == ',') || (index == textToParse.Length - 1))
                    {
                        // At the last character the substring runs to the end, so the final
                        // character stays part of its segment.
                        var error = ValidateNumericRange(ch == ',' ? textToParse.Substring(start, index - start) : textToParse.Substring(start), out UAIndexRange? indexRange);
                        if (error != null)
                        {
                            // Stops at the first failing segment; no partial list is returned.
                            return error;
                        }
                        results.Add(indexRange);
                        start = index + 1;
                    }
                }
                // Input such as "5," yields only one entry. It is rejected because a comma means a
                // list, and a list needs at least two entries.
                if (results.Count < 2)
                {
                    return new StringParsingError(UAIndexRangeListFormatErrorCode.TwoEntriesMinimum, Resource1.UAIndexRangeListParser_ValidateNumericRange_TwoEntriesMinimum);
                }
                indexRangeEnumerable = results;
                return null;
            }
            // --- single element
            {
                // With no comma present, the whole text is a single index or range.
                var error = ValidateNumericRange(textToParse, out UAIndexRange? indexRange);
                if (error != null)
                {
                    return error;
                }
                // Wraps the single range in a one-element sequence, so every success path returns
                // a sequence.
                indexRangeEnumerable = indexRange.One();
                return null;
            }
        }

        // Parses one "begin" or "begin:end" entry; only the first colon splits it, so any further
        // colon makes the end fail as a format error.
        [CanBeNull]
        [ThrowsNothing]
        private static IStringParsingError ValidateNumericRange([NotNull] string textToParse, [CanBeNull] out UAIndexRange? indexRange)
        {
            // --- helper
            indexRange = null;
            // --- looking for ':'
            var colonPos = textToParse.IndexOf(':');
            // With a colon both sides are required, so ":5" and "5:" fail as begin and end format
            // errors.
            if (colonPos != -1)
            {
                var error = ValidateBeginIndex(textToParse.Substring(0, colonPos), out var index);
                if (error != null)
                {
                    return error;
                }
                error = ValidateEndIndex(textToParse.Substring(colonPos + 1), out var index2);
                if (error != null)
                {
                    return error;
                }
                // --- required order
                if (index >= index2)
                {
                    // A range must be strictly increasing; "3:3" and "4:2" are both rejected, so a
                    // single index is written without a colon.
                    return new StringParsingError(UAIndexRangeListFormatErrorCode.StartIndexNotLess,
                        string.Format(CultureInfo.CurrentCulture, Resource1.UAIndexRangeListParser_ValidateNumericRange_StartIndexNotLess_Format, index, index2));
                }
                // --- pass the out value
                indexRange = new UAIndexRange(index, index2);
                // --- success
                return null;
            }
            else
            {
                // Without a colon the text is one index and is checked by the begin-index rules.
                var error = ValidateBeginIndex(textToParse, out var index);
                if (error != null)
                {
                    return error;
                }
                // --- pass the out value
                indexRange = new UAIndexRange(index);
                // --- success
                return null;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="obj">The value to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> is <see cref="Object.Equals(System.Object)"/> to this instance,
        /// otherwise; <b>false</b>.
        /// </returns>
        /// <remarks>
        /// This method, originally from <see cref="Object"/> class, is overridden.
        /// </remarks>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // --- null check
            if (obj == null)
                return false;
            // --- identity check
            if (ReferenceEquals(this, obj))
                return true;
            // --- type check
            if (obj.GetType() != GetType())
                return false;
            // --- other comparisons
            return Equals((UAIndexRangeListParser) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Hash code suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        /// <remarks>
        /// This method, originally from <see cref="Object"/> class, is overridden.
        /// </remarks>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // A constant hash code is consistent with Equals, which treats all instances as equal.
            return 0;
        }

        /// <summary>
        /// Parses the string representation of an OPC-UA index range list into a <see cref="UAIndexRangeList"/>.
        /// </summary>
        /// <param name="formattedText">
        /// A string that contains an OPC-UA index range list representation
        /// to parse.
        /// </param>
        /// <returns>
        /// A <see cref="UAIndexRangeList"/> that contains the index ranges corresponding to <paramref name="formattedText"/>.
        /// </returns>
        /// <exception cref="UAIndexRangeListFormatException">
        /// <i>formattedText</i> does not represent an OPC-UA index range list that is in a valid format.
        /// See <see cref="UAIndexRange"/> documentation for the list of valid formats.
        /// </exception>
        /// <seealso cref="TryParse"/>
        [Throws(typeof(UAIndexRangeListFormatException))]
        public UAIndexRangeList Parse(string formattedText)
        {
            // A null argument is parsed as empty text, so Parse returns an empty list instead of
            // raising ArgumentNullException.
            var error = TryParse(formattedText ?? "", out var result);
            if (error != null)
            {
                // The parsing error is converted into the format exception, keeping its message
                // and inner exception.
                throw new UAIndexRangeListFormatException(error.Message, error.InnerException).SetErrorId("BriviNex.{6FE06781}");
            }
            // TryParse sets the result whenever it returns no error, so the result cannot be null
            // here.
            return result!;
        }

        /// <summary>
        /// Parses the string representation of an OPC-UA index range list into a <see cref="UAIndexRangeList"/>.
        /// </summary>
        /// <param name="input">A string that contains a formatted OPC-UA index range list to parse.</param>
        /// <param name="resultList">
        /// When this method returns, contains a <see cref="UAIndexRangeList"/> that represents the OPC-UA index
        /// range list contained in <paramref name="input"/> if the parsing succeeded, or <b>null</b> if the
        /// parsing was not successful.
        /// </param>
        /// <returns>
        /// A non-<b>null</b> value if the parsing failed. A <b>null</b> value if the parsing succeeded.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <i>input</i> is <b>null</b>.
        /// </exception>
        /// <seealso cref="Parse"/>
        [Throws(typeof(ArgumentNullException))]
        public IStringParsingError? TryParse(string input, out UAIndexRangeList? resultList)
        {
            // --- parameters
            Always.RequiresNotNull(input);
            // --- helper
            resultList = null;
            // --- "normalization"
            input = input.Trim();
            // --- check
            var error = ValidateNumericRange(input, out IEnumerable<UAIndexRange>? indexRangeEnumerable);
            // Surrounding white space was trimmed before validation, so it never causes an error,
            // but spaces inside the text still do.
            if (error != null)
            {
                return error;
            }
            // --- pass the out value
            resultList = new UAIndexRangeList(indexRangeEnumerable!);
            // --- success
            return null;
        }

        #endregion

        #region Explicit _UAIndexRangeListParser COM-Visible Members

        /// <summary>
        /// Attempts to parse a string. (From _UAIndexRangeListParser)
        /// </summary>
        /// <param name="input">The string to parse.</param>
        /// <param name="resultList">The parsed result, or <b>null</b> when parsing fails.</param>
        /// <returns>
        /// The relevant error, or <b>null</b> when parsing succeeds.
        /// </returns>
        [ThrowsNothing]
        _StringParsingError _UAIndexRangeListParser.TryParse(string input, out object? resultList)
        {
            // COM callers may pass null; it is treated as empty text so that the null check in
            // TryParse never throws into scripting code.
            var error = TryParse(input ?? "", out var resultList2);
            resultList = resultList2;
            // Relies on the parsing error also implementing the COM error interface; null passes
            // through on success.
            return (_StringParsingError?) error;
        }

        /// <summary>
        /// Display string, for testing purposes. (From _UAIndexRangeListParser)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAIndexRangeListParser.DisplayString => ToString();

        #endregion

        #region Public Operational IEquatable Interface

        /// <summary>
        /// Determines whether the specified value is considered equal to this instance.
        /// </summary>
        /// <param name="other">The value to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> is considered equal to this instance;
        /// otherwise; <b>false</b>.
        /// </returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UAIndexRangeListParser? other)
        {
            // The parser has no state, so any non-null instance is equal to this one.
            if (other is null)
                return false;
            return true;
        }

        #endregion

        #region Explicit _UAIndexRangeListParser COM-visible Members

        Type _UAIndexRangeListParser.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
