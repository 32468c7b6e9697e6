using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Formatting;

// ReSharper disable once MemberHidesStaticFromOuterClass
/// <summary>
///    Container and parser for format specification in the form of <see cref="SpecifierElement"/> objects,
///    at the level of specifier caracters (<i>specifier elements</i>).
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FormatParser
{
    #region Construction

    /// <summary>
    ///    Constructor.
    /// </summary>
    public FormatParser()
    {
    }

    /// <summary>
    ///    Constructor.
    /// </summary>
    /// <param name="allowLiterals">
    ///    True when literals are allowed, false otherwise.
    /// </param>
    public FormatParser(bool allowLiterals)
    {
        AllowLiterals = allowLiterals;
    }

    /// <summary>
    ///    Constructor.
    /// </summary>
    /// <param name="formatParser">
    ///    The parser to use for cloning the content from.
    /// </param>
    public FormatParser([NotNull] FormatParser formatParser)
        : this(Always.PassThroughNonNull(formatParser, nameof(formatParser)).SpecifierElements.Select(element => new SpecifierElement(element)), Always.PassThroughNonNull(formatParser, nameof(formatParser)).AllowLiterals)
    {
    }

    /// <summary>
    ///    Constructor.
    /// </summary>
    /// <param name="specifierElements">
    ///    The sequence of (pre-constructed) specifier elements to add.
    /// </param>
    public FormatParser([NotNull] IEnumerable<SpecifierElement> specifierElements)
        : this(Always.PassThroughNonNull(specifierElements, nameof(specifierElements)), true)
    {
    }

    /// <summary>
    ///    Constructor.
    /// </summary>
    /// <param name="specifierElements">
    ///    The sequence of (pre-constructed) specifier elements to add.
    /// </param>
    /// <param name="allowLiterals">
    ///    True when literals are allowed, false otherwise.
    /// </param>
    public FormatParser([NotNull] IEnumerable<SpecifierElement> specifierElements, bool allowLiterals)
    {
        // Every item is checked before any is added, so a null element throws and leaves the
        // collection empty instead of half filled.
        Always.RequiresAllNotNull(specifierElements, nameof(specifierElements));
        AllowLiterals = allowLiterals;
        // The elements are added as given and not copied; the copy constructor is the one that
        // passes fresh clones.
        _specifierElements.AddRange(specifierElements);
    }

    #endregion

    #region Type Methods

    /// <summary>
    ///    Splits the given format specification string into separate sections.
    /// </summary>
    /// <param name="format">
    ///    String to parse to separate into sections.
    /// </param>
    /// <returns>
    ///    Enumeration of sections (strings) in the given format specification string.
    ///    It <i>does not</i> contain characters (';') separating the sections.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       This method is best understood by the following examples:
    ///    </para>
    ///    <para>
    ///       "AB:OP;FG;Z:W" =>"AB:OP", "FG", "Z:W"
    ///    </para>
    ///    <para>
    ///       ":OP;FG" => ":OP", "FG"
    ///    </para>
    ///    <para>
    ///       "AB:OP;;Z:W" => "AB:OP", "", "Z:W"
    ///    </para>
    ///    <para>
    ///       "AB:OP;" => "AB:OP", ""
    ///    </para>
    ///    <para>
    ///       ";OP;FG" => "", "OP", "FG"
    ///    </para>
    ///    <para>
    ///       "\;" => ";"
    ///    </para>
    ///    <para>
    ///       "\P" => "P"
    ///    </para>
    ///    </remarks>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEnumerable<string> SplitToSections([NotNull] string format)
    {
        Always.RequiresNotNull(format, nameof(format));

        // Checking happens here and the iterator is returned separately, so a null format throws
        // at the call rather than at the first MoveNext.
        return SplitToSectionsIterator(format);
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///    True when literals are allowed, false otherwise.
    /// </summary>
    /// <value>
    ///    True when literals are allowed, false otherwise.
    /// </value>
    /// <remarks>
    ///    <para>
    ///       By default, this property is <see langword="true"/>.
    ///    </para>
    ///    </remarks>
    public bool AllowLiterals { get; set; } = true;

    /// <summary>
    ///    The specifier elements of this object.
    /// </summary>
    /// <value>
    ///    The specifier elements of this object.
    /// </value>
    /// <remarks>
    ///    <para>
    ///       The multiple specifier elements supplied are tried in the order of their longest format specification.
    ///       (The longest specification has a better chance of matching against the specified value.)
    ///    </para>
    ///    </remarks>
    [NotNull]
    [ItemNotNull]
    public ReadOnlyCollection<SpecifierElement> SpecifierElements => _specifierElements.ToList().AsReadOnly();

    #endregion

    #region Public Methods

    /// <summary>
    ///    Adds a specifier identified by the given string.
    /// </summary>
    /// <param name="specifier">
    ///    String to parse.
    /// </param>
    public void AddSpecifier([NotNull] string specifier)
    {
        Always.RequiresNotNull(specifier, nameof(specifier));

        // SpecifierElement.Parse throws FormatException on a malformed specifier, so nothing is
        // added in that case.
        var specifierElement = SpecifierElement.Parse(specifier);
        AddSpecifierElement(specifierElement);
    }

    /// <summary>
    ///    Adds the specifier element supplied in an object form.
    /// </summary>
    /// <param name="specifierElement">
    ///    Specifier element to add.
    /// </param>
    public void AddSpecifierElement([NotNull] SpecifierElement specifierElement)
    {
        Always.RequiresNotNull(specifierElement, nameof(specifierElement));

        _specifierElements.Add(specifierElement);
        // Drops the cached longest-first order so the next lookup re-sorts and includes the new
        // element.
        _specifierElementsLongestToShortest = null;
    }

    /// <summary>
    ///    Parses the string supplied including the resolution of (<i>but not limited to</i>)
    ///    cardinals and parameters.
    /// </summary>
    /// <param name="format">
    ///    String to parse.
    /// </param>
    /// <returns>
    ///    Enumeration of elements in the given string.
    ///    Each element is either a custom formatting specifier, or a literal.
    ///    The second dimension of the enumeration represents sections of the format specification string,
    ///    separated by the ';' character.
    /// </returns>
    /// <exception cref="FormatException">
    ///    The format specification string could not be parsed.
    /// </exception>
    [NotNull]
    public IEnumerable<IEnumerable<FormatElement>> Parse([NotNull] string format)
    {
        Always.RequiresNotNull(format, nameof(format));

        // Parse is TryParse plus a throw; any rule added to parsing belongs in TryParse so both
        // paths keep it.
        var parsingError = TryParse(format, out var sections);

        // Evaluate the result and throw exception if needed
        if (parsingError != null)
            throw new FormatException(parsingError.Message, parsingError.InnerException).SetErrorId("BriviNex.{8DD6CE90}");

        // We're done
        return sections;
    }

    /// <summary>
    ///    Parses the string supplied including the resolution of (<i>but not limited to</i>)
    ///    cardinals and parameters.
    /// </summary>
    /// <param name="format">
    ///    String to parse.
    /// </param>
    /// <param name="sections">
    ///    Variable that is set to an enumeration of sections (elements) in the given string.
    ///    Each element is either a custom formatting specifier, or a literal.
    ///    The second dimension of the enumeration represents sections of the format specification string,
    ///    separated by the ';' character.
    /// </param>
    /// <returns>
    ///    A <see cref="IStringParsingError"/> object if an error was encountered, or <see langword="null"/> otherwise.
    /// </returns>
    [CanBeNull]
    public IStringParsingError TryParse([NotNull] string format,
        [CanBeNull] out IEnumerable<IEnumerable<FormatElement>> sections)
    {
        Always.RequiresNotNull(format, nameof(format));

        // Initialize
        sections = null;

        // The remainder starts as the whole format and shrinks by each section and its ';' until
        // it is empty.
        var remainder = format;

        // Empty value?
        if (remainder.IsEmpty())
            return new StringParsingError(FormatFormatErrorCode.EmptyFormat,
                Resource1.FormatParser_TryParse_Error_EmptyFormat);

        // We have to be prepared for multiple sections
        var sectionsList = new List<IEnumerable<FormatElement>>();

        // A do-while, so a format of only ";" still gives one empty section before the separator
        // is consumed.
        do
        {
            // Consume first section and obtain the rest of the string as remainder
            var error = TryConsumeSection(remainder, out var elements, out remainder);

            // Evaluate the result and return the error if needed
            if (error != null)
                return error;

            // Add the section in our list, we may have later another section in the string to scan
            sectionsList.Add(elements);

            // Next test (beginning of) remainder
            if (!remainder.IsEmpty() && !remainder.StartsWith(";", StringComparison.Ordinal))
                return new StringParsingError(FormatFormatErrorCode.SectionSeparatorExpected,
                    Resource1.FormatParser_TryParse_Error_SectionSeparatorExpected);

            // Remove one (';') character and loop again
            remainder = remainder.Mid(1);
        } while (!remainder.IsEmpty());

        // The sections are set only on success; on every error path the out value stays null.
        sections = sectionsList;
        return null;
    }

    #endregion

    #region Auxiliary Methods

    /// <summary>
    /// Cached after the first use and reset by AddSpecifierElement, so the sort runs at most once
    /// per change to the set.
    /// </summary>
    [NotNull]
    private IEnumerable<SpecifierElement> SpecifierElementsLongestToShortest
    {
        get
        {
            // OrderByDescending is a stable sort, so formats of equal length keep the order they
            // were added in. With "ab" and "abc" both known, "abcd" matches "abc" first.
            _specifierElementsLongestToShortest ??=
                SpecifierElements.OrderByDescending(element => element.Format.Length).ToList();
            return _specifierElementsLongestToShortest;
        }
    }

#pragma warning disable IDE0051 // Remove unused private members
    /// <summary>
    /// Empty on purpose; it is marked as used so the IDE0051 suppression around it stays
    /// meaningful.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#pragma warning restore IDE0051 // Remove unused private members

    /// <summary>
    /// Backslash escapes are removed here, so "\;" gives ";" inside a section rather than splitting
    /// it.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private static IEnumerable<string> SplitToSectionsIterator([NotNull] string format)
    {
        // Initialize
        var sectionStringBuilder = new System.Text.StringBuilder();

        // Quotes are not looked at here, so a ';' inside '...' still splits, unlike in
        // TryConsumeSection.
        for (var i = 0; i < format.Length; i++)
        {
            // Escaped?
            if (format[i] == '\\')
            {
                // Skip the escaping char and take the next one as it is
                if (++i < format.Length)
                    sectionStringBuilder.Append(format[i]);
                // A trailing lone '\' is dropped without error; "a\" gives "a".
                continue;
            }

            // Section ending?
            if (format[i] == ';')
            {
                // Report the section to the caller
                yield return sectionStringBuilder.ToString();
                // The builder is reused for the next section; clearing it after the yield keeps
                // the yielded text intact.
                sectionStringBuilder.Clear();
                continue;
            }

            // Just add the char
            sectionStringBuilder.Append(format[i]);
        }

        // We have to add the last part
        yield return sectionStringBuilder.ToString();
    }

    /// <summary>
    ///    Finds a specifier, which is found at the beginning of the value passed.
    /// </summary>
    /// <param name="value">
    ///    The value to examine.
    /// </param>
    /// <returns>
    ///    The <see cref="SpecifierElement"/> object, or <see langword="null"/> if not found.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       The longest specification has a better chance of matching against a value if there
    ///       are overlaps.
    ///    </para>
    ///    <para>
    ///       Comparison is <see cref="StringComparison.Ordinal"/>.
    ///    </para>
    ///    </remarks>
    [CanBeNull]
    private SpecifierElement StartSpecifier([NotNull] string value) =>
        SpecifierElementsLongestToShortest.FirstOrDefault(se => value.StartsWith(se.Format, StringComparison.Ordinal));

    /// <summary>
    ///    Attempts to consume a specification+specifier from the beginning of the string returning
    ///    the remaining part of the string
    /// </summary>
    /// <param name="value">
    ///    Value to consume from.
    /// </param>
    /// <param name="element">
    ///    Variable which receives object representing the consumed specifier.
    /// </param>
    /// <param name="remainder">
    ///    Variable which receives the unconsumed remainder of the value.
    /// </param>
    /// <returns>
    ///    A <see cref="IStringParsingError"/> object if an error was encountered, or <see langword="null"/> otherwise.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       If no specifiers are known, or no specifiers is fully matching the first <i>n</i> characters
    ///       of the value, the first character(s) of the value or escaped character(s) is/are considered
    ///       a literal up to the point where a specifier fully matches the remaining part of the value. In
    ///       such case, the next invocation of this method will attempt to match the remaining part of the
    ///       value again, possibly repeating the cycle.
    ///    </para>
    ///    </remarks>
    [CanBeNull]
    private IStringParsingError TryConsumeElement([NotNull] string value,
        [CanBeNull] out FormatElement element,
        [CanBeNull] out string remainder)
    {
        // Initialize
        element = null;

        // Go after: Custom Format Specifiers
        var specifier = StartSpecifier(value);

        // Format element is a custom format specifier?
        if (specifier != null)
        {
            // Move the index pointer forward by ID's length
            var length = specifier.Format.Length;
            // Mid is used for the rest of the text after the matched format; an exact match leaves
            // an empty remainder.
            remainder = value.Mid(length);

            // Initialize cardinal
            int? cardinal = null;

            // Simple version: we expect cardinal as if it was a number
            if (specifier.HasCardinal)
            {
                // Number immediately after ID?
                if (!string.IsNullOrEmpty(remainder) && char.IsDigit(remainder, 0))
                {
                    // Extract the cardinal value
                    int i = 0;
                    // Entered only when the first character is a digit, so at least one digit is
                    // always consumed.
                    do
                    {
                        i++;
                    } while (i < remainder.Length && char.IsDigit(remainder, i));

                    // char.IsDigit also accepts non-ASCII decimal digits, and a run of digits too
                    // long for int makes int.Parse throw OverflowException instead of returning an
                    // error.
                    cardinal = int.Parse(remainder.Left(i), CultureInfo.InvariantCulture);
                    remainder = remainder.Mid(i);
                }
                else
                {
                    // Check for presence of a default cardinal for such specifier; if there is one, use it
                    cardinal = specifier.DefaultCardinal;
                    // Reached only when HasCardinal is set but no digits follow and no default
                    // exists (a "#" specifier).
                    if (cardinal == null)
                        return new StringParsingError(FormatFormatErrorCode.MandatoryCardinalMissing,
                            "Mandatory cardinal for format '" + specifier.Format +
                            "' is missing. There should be a non-negative integer following the format specifier.");
                }
            }

            // Property parameter
            string parameter = null;

            // Is the identified specifier requiring a parameter?
            if (specifier.HasParameter)
            {
                // Revert to default parameter if no parameter follows
                if (remainder.StartsWith("(", StringComparison.Ordinal))
                {
                    // Exclude the '(' character
                    remainder = remainder.Mid(1);

                    // Find location of closing parenthesis
                    int i = remainder.IndexOf(")", StringComparison.Ordinal);

                    // Evaluate the result and return the error if needed
                    if (i == -1)
                        return new StringParsingError(FormatFormatErrorCode.ParameterNotClosed,
                            Resource1.FormatParser_TryConsumeElement_Error_ParameterNotClosed);

                    // Extract the parameter without the closing ')'
                    parameter = remainder.Left(i);
                    // Skips past the ')', so "x(ab)cd" leaves "cd". The first ')' closes the
                    // parameter, so a parameter can never contain ')'.
                    remainder = remainder.Mid(i + 1);
                }
                else
                {
                    // Revert to default parameter
                    parameter = specifier.DefaultParameter;
                }
            }

            // Supply the return parameter
            element = new FormatElement(FormatElementType.CustomFormat)
            {
                Cardinal = cardinal,
                CustomSpecifier = specifier.ToString(),
                Parameter = parameter,
                SingleOccurrence = specifier.SingleOccurrence
            };
            // The remainder may start with anything, including another specifier;
            // TryConsumeSection loops again to read it.
            return null;
        }

        // Format element is no specifier character matching its beginning - it is a literal

        // Initialize remainder
        remainder = value;

        // Should these be allowed?
        if (!AllowLiterals)
        {
            // We will not processed literals
            return new StringParsingError(FormatFormatErrorCode.LiteralsNotAllowed,
                "Literals are not allowed. Unparsed remainder string: \"" + remainder + "\".");
        }

        // Aggregate the value in our string builder
        var stringBuilder = new System.Text.StringBuilder();

        // Literal characters gather into one element until a ';', the end of the text, or a
        // position where a specifier matches.
        do
        {
            // The text cannot be empty here: TryConsumeSection calls only with non-empty text that
            // does not start with ';', and the loop condition checks for empty text.
            var c = remainder[0];

            // The escaped character is taken as it is, so "\@" gives a literal "@" even if "@" is
            // a specifier.
            if (c == '\\')
            {
                // A lone trailing '\' is an error here, unlike in SplitToSectionsIterator, which
                // drops it.
                if (remainder.Length < 2)
                    return new StringParsingError(FormatFormatErrorCode.IncompleteCharacterEscape,
                        Resource1.FormatParser_TryConsumeElement_Error_IncompleteCharacterEscape);
                // The character after the backslash is copied with no special meaning.
                stringBuilder.Append(remainder[1]);
                // Skips both the backslash and the escaped character.
                remainder = remainder.Mid(2);
            }
            else if (c is '\'' or '"')
            {
                // Skips the opening quote. Inside the quotes, backslashes and ';' are copied
                // unchanged, and the other kind of quote does not close the string.
                remainder = remainder.Mid(1);
                // Scans up to the matching quote character, so "'a\"b'" copies a, \, " and b as
                // they stand.
                while (!remainder.IsEmpty() && remainder[0] != c)
                {
                    stringBuilder.Append(remainder[0]);
                    // Specifiers are not matched inside quotes.
                    remainder = remainder.Mid(1);
                }

                // Evaluate the result and return the error if needed
                if (remainder.IsEmpty())
                    return new StringParsingError(FormatFormatErrorCode.IncompleteLiteralString,
                        Resource1.FormatParser_TryConsumeElement_Error_IncompleteLiteralString);

                // Drops the closing quote, so "''" adds nothing to the literal.
                remainder = remainder.Mid(1);
            }
            else
            {
                // Add the char and move the tested pointer
                stringBuilder.Append(c);
                // One plain character moves forward by one; the loop condition then checks again
                // for a specifier at the new position.
                remainder = remainder.Mid(1);
            }
        } while (!remainder.IsEmpty() && !remainder.StartsWith(";", StringComparison.Ordinal) &&
                 StartSpecifier(remainder) == null);

        // Now we want to pass the element back
        element = new FormatElement(FormatElementType.Literal) { Literal = stringBuilder.ToString() };
        // The literal may be empty, for example from "''" alone.
        return null;
    }

    /// <summary>
    ///    Attempts to consume a section from the beginning of the string returning
    ///    the remaining part of the string
    /// </summary>
    /// <param name="value">
    ///    String to parse.
    /// </param>
    /// <param name="elements">
    ///    Variable that is set to enumeration of elements in the given string.
    /// </param>
    /// <param name="remainder">
    ///    Variable to which the remaining part of the string is set.
    /// </param>
    /// <returns>
    ///    A <see cref="IStringParsingError"/> object if an error was encountered, or <see langword="null"/> otherwise.
    /// </returns>
    [CanBeNull]
    private IStringParsingError TryConsumeSection([NotNull] string value,
        [CanBeNull] out IEnumerable<FormatElement> elements,
        [CanBeNull] out string remainder)
    {
        // Initialize
        elements = null;
        // An empty or ";"-leading value gives an empty section with no error, which is how ";;"
        // gives empty sections.
        remainder = value;

        // Each call gets a fresh list, so the single-occurrence check only covers the current
        // section.
        var elementsList = new List<FormatElement>();

        while (!remainder.IsEmpty() && !remainder.StartsWith(";", StringComparison.Ordinal))
        {
            // Consume first element
            var error = TryConsumeElement(remainder, out var element, out var nextRemainder);

            // Evaluate the result and return the error if needed
            if (error != null)
                return error;

            // Validation for "SingleOccurrence"
            if (element.SingleOccurrence && elementsList.Any(formatElement => formatElement.CustomSpecifier == element.CustomSpecifier))
                return new StringParsingError(FormatFormatErrorCode.SingleOccurrenceOnly, "Only single occurrence of custom specifier '" + element.CustomSpecifier.Mid(1) + "' is allowed.");
            
            // Add the element to our list
            elementsList.Add(element);

            // Assign the next remainder
            remainder = nextRemainder;
        }

        // Elements are set only on success; on error they stay null.
        elements = elementsList;
        return null;
    }

    #endregion

    /// <summary>
    /// Null means the cache is stale.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    private List<SpecifierElement> _specifierElementsLongestToShortest;

    /// <summary>
    /// Holds the elements in the order they were added; the getter returns a copy of them.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly Collection<SpecifierElement> _specifierElements = new();
}
