using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="string"/>.
/// </summary>
[ComVisible(false)]
public static class StringExtension
{
	/// <summary>
	/// Returns the input, or null when the input is empty.
	/// </summary>
	[Pure]
	[CanBeNull]
	public static string AsNullWhenEmpty([CanBeNull] this string input) => string.IsNullOrEmpty(input) ? null : input;

	/// <summary>
	/// Returns the input, or an empty string when the input is null.
	/// </summary>
	[Pure]
	[NotNull]
	public static string EmptyIfNull([CanBeNull] this string input) => input ?? string.Empty;

	/// <summary>
	/// Determines whether the string contains the specified character.
	/// </summary>
	[Pure]
	public static bool Contains([NotNull] this string input, char value)
	{
		return input.PassThroughNonNull(nameof(input)).IndexOf(value) >= 0;
	}

	/// <summary>
	/// Returns the characters of the input starting after the start value.
	/// If the input does not start with the start value, it returns null.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	[CanBeNull]
	public static string Consume([NotNull] this string input, [NotNull] string startValue)
	{
		// Uses a culture-sensitive comparison; pass an explicit StringComparison for ordinal
		// prefixes.
		return Consume(input.PassThroughNonNull(nameof(input)), startValue.PassThroughNonNull(nameof(startValue)), StringComparison.CurrentCulture);
	}

	/// <summary>
	/// Returns the characters of the input starting after the start value.
	/// If the input does not start with the start value, it returns null.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	[CanBeNull]
	public static string Consume([NotNull] this string input, [NotNull] string startValue, StringComparison stringComparison)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(startValue, nameof(startValue));

		if (!input.StartsWith(startValue, stringComparison))
			return null;

		// A startValue equal to the whole input gives an empty string, not null.
		return input.Mid(startValue.Length);
	}

	/// <summary>
	/// Returns an indication whether the initial input contains the specified value.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	public static bool Contains([NotNull] this string input, [NotNull] string value, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(value, nameof(value));

		return input.IndexOf(value, comparisonType) != -1;
	}

	/// <summary>
	/// Returns an indication whether the input contains any of the specified characters.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	public static bool ContainsAny([NotNull] this string input, [NotNull] params char[] anyOf)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(anyOf, nameof(anyOf));

		return input.IndexOfAny(anyOf) != -1;
	}

	/// <summary>
	/// Returns an indication whether the input contains any of the specified strings.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	public static bool ContainsAny([NotNull] this string input, [NotNull] [ItemNotNull] string[] anyOf, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresAllNotNull(anyOf, nameof(anyOf));

		// Stops at the first string that is found; an empty string in anyOf is found in every
		// input.
		return anyOf.Any((s) => input.Contains(s, comparisonType));
	}

	/// <summary>
	/// Returns an indication whether the input contains a particular complete line.
	/// </summary>
	[MustUseReturnValue]
	public static bool ContainsLine([NotNull] this string input, [NotNull] string lineSeparator, bool dropUnterminatedLineAtTheEnd, [NotNull] string line)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(lineSeparator, nameof(input));
		Always.RequiresNotNull(line, nameof(line));

		return input.SplitToLines(lineSeparator, dropUnterminatedLineAtTheEnd).Contains(line);
	}

	/// <summary>
	/// Returns an indication whether the input contains a null character.
	/// </summary>
	public static bool ContainsNull([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		// Checks for the U+0000 character, not for a null reference.
		return input.ContainsAny(new char[] { '\x00' });
	}

	/// <summary>
	/// Shortens the input by truncating it and adding ellipse, if it exceeds the specified maximum length.
	/// </summary>
	[NotNull]
	public static string Ellipt([NotNull] this string input, int maximumInputCount)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(maximumInputCount >= 0, nameof(maximumInputCount));

		if (input.Length <= maximumInputCount)
			return input;

		// The result is up to three characters longer than maximumInputCount; "abcdef" with 4
		// gives "abcd...".
		return input.Left(maximumInputCount) + "...";
	}

	/// <summary>
	/// Returns the first line.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	[NotNull]
	public static string FirstLine([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.LineAt(0);
	}

	/// <summary>
	/// Returns the first line. If there are subsequent lines, adds an indicator at the end.
	/// </summary>
	[NotNull]
	public static string FirstLineWithOmissionIndicator([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		string firstLine = input.FirstLine();
		// The omission marker is added only if something other than white space follows the first
		// line.
		return string.IsNullOrWhiteSpace(input.Mid(firstLine.Length)) ? firstLine : firstLine + " [...]";
	}

	/// <summary>
	/// Formats the string with the given arguments, using the current culture.
	/// </summary>
	[Pure]
	[NotNull]
	[StringFormatMethod("format")]
	public static string FormatCurrent([NotNull] this string format, [NotNull] params object[] args) =>
		string.Format(CultureInfo.CurrentCulture, format, args);

	/// <summary>
	/// Indents the input by inserting the specified number of spaces.
	/// </summary>
	[NotNull]
	public static string Indent([NotNull] this string input, int columnCount)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(columnCount >= 0, nameof(columnCount));

		return new string(' ', columnCount) + input;
	}

	/// <summary>
	/// Indents each line of the input by the given count of spaces. The empty remainder after a final line terminator is
	/// not taken as a line (so it is not indented), while an unterminated last line is.
	/// </summary>
	[NotNull]
	public static string IndentLines([NotNull] this string input, int indentCount)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.IndentLines(indentCount, input.Length == 0 || input.EndsWith('\n'));
	}

	/// <summary>
	/// Indents lines contained in the input by inserting the specified number of spaces.
	/// </summary>
	[NotNull]
	public static string IndentLines([NotNull] this string input, int columnCount, bool dropUnterminatedLineAtTheEnd)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(columnCount >= 0, nameof(columnCount));

		return input.IndentLines(columnCount, 0, dropUnterminatedLineAtTheEnd);
	}

	/// <summary>
	/// Returns the index of the start of the first occurrence of a string in a string plus its length.
	/// </summary>
	/// <returns>Zero-based index position after the found string; -1 if value is not found.</returns>
	/// <remarks>
	/// <para>If input equals value, the length of the input is returned.</para>
	/// </remarks>
	public static int IndexAfterOf([NotNull] this string input, [NotNull] string value, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(value, nameof(value));
		Always.Requires(Enum.IsDefined(typeof(StringComparison), comparisonType), nameof(comparisonType));

		int index = input.IndexOf(value, comparisonType);

		// The found position is moved past the match; -1 is passed through unchanged.
		if (index >= 0)
			return index + value.Length;
		else
			return index;
	}

	/// <summary>
	/// Returns the index of the start of the first occurrence of a string in a string plus its length.
	/// The search starts at a defined position.
	/// </summary>
	/// <param name="input">The series of characters to be searched for the specified value.</param>
	/// <param name="value">The value to seek.</param>
	/// <param name="startIndex">Zero-based starting position; must be less than or equal to <bold>Input</bold>.Length.</param>
	/// <param name="comparisonType">Type of comparison to perform</param>
	/// <returns>Zero-based index position after the found string; -1 if value is not found.</returns>
	public static int IndexAfterOf([NotNull] this string input, [NotNull] string value, int startIndex, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(value, nameof(value));
		// startIndex may equal input.Length, where only an empty value can be found.
		Always.Requires<ArgumentOutOfRangeException>(startIndex >= 0 && startIndex <= input.Length, nameof(startIndex));
		Always.Requires(Enum.IsDefined(typeof(StringComparison), comparisonType), nameof(comparisonType));

		int index = input.IndexOf(value, startIndex, comparisonType);

		if (index >= 0)
			return index + value.Length;
		else
			return index;
	}

	/// <summary>
	/// Indents all lines contained in the input from the some position on by inserting the specified number of spaces.
	/// </summary>
	[NotNull]
	public static string IndentLines([NotNull] this string input, int columnCount, int startIndex, bool dropUnterminatedLineAtTheEnd)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(columnCount >= 0, nameof(columnCount));

		// Lines whose index is below startIndex stay as they are; empty lines are indented as
		// well.
		return input.SplitToLines(dropUnterminatedLineAtTheEnd).Select((s, i) => i < startIndex ? s : s.Indent(columnCount)).JoinLines();
	}

	/// <summary>
	/// Returns the index of the closing character that is balanced with the one from the start.
	/// The input, starting at startIndex, must contain the opening and closing character.
	/// </summary>
	/// <returns>
	/// The index of the closing character that is balanced with the one at startIndex.
	/// <para>-1, if no balanced character was found.</para>
	/// </returns>
	public static int IndexOfBalanced([NotNull] this string input, char openingChar, char closingChar, int startIndex)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(startIndex >= 0 && startIndex <= input.Length, nameof(startIndex));

		// Counts the opening characters seen so far; nesting depth rises on each opening and falls
		// on each closing character.
		int openingCharCount = 0;

		// The scan starts at startIndex, which may equal input.Length; in that case the loop does
		// not run and the result is -1.
		for (int index = startIndex; index < input.Length; index++)
		{
			char c = input[index];
			if (c == openingChar)
			{
				openingCharCount++;
			}
			else if (c == closingChar)
			{
				openingCharCount--;
				// Uses <= rather than == so that a closing character seen before any opening one
				// is returned at once; with "a)b(c)" from index 0, the result is 1.
				if (openingCharCount <= 0)
					return index;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns an indication whether the input contains only 8-bit characters.
	/// </summary>
	public static bool Is8BitOnly([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.All((c) => c.Is8BitOnly());
	}

	/// <summary>
	/// Returns an indication whether the input is empty string.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	public static bool IsEmpty([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return String.IsNullOrEmpty(input);
	}

	/// <summary>
	/// Returns an indication whether the input appears to be a common typo of the correct input,
	/// as determined by edit distance metrics.
	/// </summary>
	public static bool IsCommonTypoOf([NotNull] this string input, [NotNull] string correctInput)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(correctInput, nameof(correctInput));

		// Covers one removed, doubled or swapped character, applied to correctInput and compared
		// with input.
		if (SimpleTypos(correctInput).Contains(input))
			return true;

		// Input holds one extra character at any position compared with correctInput, such as
		// "helllo" against "hello".
		for (int i = 0; i < input.Length; i++)
		{
			if (string.Concat(input.SkipAt(i)) == correctInput)
				return true;
		}

		// Input lacks one character of correctInput, such as "helo" against "hello".
		for (int i = 0; i < correctInput.Length; i++)
		{
			if (string.Concat(correctInput.SkipAt(i)) == input)
				return true;
		}

		// Exactly one substituted character; strings of different length never get this far as a
		// single substitution.
		if (input.Length == correctInput.Length)
		{
			// Counts the positions where the two strings differ; "hallo" against "hello" gives 1.
			if (input.Zip(correctInput, (c, c1) => c != c1).Count((b) => b) == 1)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns an indication whether the input contains any pattern characters.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="input"/> is a null reference.</exception>
	public static bool IsPattern([NotNull] this string input)
	{
		return input.PassThroughNonNull(nameof(input)).ContainsAny(new char[] { '*', '?', '[', '#' });
	}

	/// <summary>
	/// Returns the specified number of characters from the left side of the input.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Left([NotNull] this string input, int count)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

		// A count larger than the length returns the whole input rather than throwing.
		return input.Substring(0, Math.Min(input.Length, Math.Max(0, count)));
	}

	/// <summary>
	/// Returns the characters to the left of first occurrence of specified input, or the whole string if the before string is not found.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="input"/> is a null reference.</exception>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	[Throws(typeof(ArgumentNullException))]
	public static string LeftBefore([NotNull] this string input, char beforeChar)
	{
		Always.RequiresNotNull(input, nameof(input));

		int index = input.IndexOf(beforeChar);
		if (index < 0)
			return input;

		return input.Left(index);
	}

	/// <summary>
	/// Returns the characters to the left of first occurrence of specified input, or the whole string if the before string is not found.
	/// </summary>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="input"/> or <paramref name="beforeString"/> is a null reference.
	/// </exception>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	[Throws(typeof(ArgumentNullException))]
	public static string LeftBefore([NotNull] this string input,
		[NotNull] string beforeString, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(beforeString, nameof(beforeString));

		int index = input.IndexOf(beforeString, comparisonType);
		if (index < 0)
			return input;

		return input.Left(index);
	}

	/// <summary>
	/// Returns the input without the specified number of characters on its right side.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string LeftExcept([NotNull] this string input, int count)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
		// Count must not exceed the length, so the result is never shorter than empty.
		Always.Requires(count <= input.Length, nameof(count));

		return input.Left(input.Length - count);
	}

	/// <summary>
	/// Returns the specified line.
	/// </summary>
	[Pure]
	[MustUseReturnValue]
	[NotNull]
	public static string LineAt([NotNull] this string input, int index)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));

		// Splitting into at most index + 2 parts stops the work after the wanted line; the last
		// part keeps the unsplit rest.
		string[] lines = input.Split(new string[] { Environment.NewLine, "\n" }, index + 2, StringSplitOptions.None);
		// Asking for a line past the end gives an empty string rather than an exception.
		if (index < lines.Length)
			return lines[index];
		return "";
	}

	/// <summary>
	/// Returns an indication whether the input matches a pattern.
	/// </summary>
	public static bool MatchPattern([NotNull] this string input, [NotNull] string pattern)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(pattern, nameof(pattern));

		return input.MatchPattern(pattern, false);
	}

	/// <summary>
	/// Returns an indication whether the input matches a pattern.
	/// </summary>
	public static bool MatchPattern([NotNull] this string input, [NotNull] string pattern, bool ignoreCase)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(pattern, nameof(pattern));

		return input.MatchPattern(pattern, CultureInfo.CurrentCulture, ignoreCase);
	}

	/// <summary>
	/// Returns an indication whether the input matches a pattern.
	/// </summary>
	public static bool MatchPattern([NotNull] this string input, [NotNull] string pattern, [NotNull] CultureInfo cultureInfo, bool ignoreCase)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(pattern, nameof(pattern));
		Always.RequiresNotNull(cultureInfo, nameof(cultureInfo));

		// Convenience local function.
		char ConvertCase(char h) => ignoreCase ? Char.ToLower(h, cultureInfo) : h;

		// Without any of '*', '?', '[' or '#', the pattern is compared as a whole string; the
		// character loop below only runs for real patterns.
		if (!pattern.IsPattern())
		{
			if (ignoreCase)
			{
				input = input.ToLower(cultureInfo);
				pattern = pattern.ToLower(cultureInfo);
			}
			return input == pattern;
		}

		int inputIndex = 0;
		int patternIndex = 0;

		while (true)
		{
			// End of string and pattern?
			if (patternIndex >= pattern.Length)
				return (inputIndex >= input.Length);

			// Pattern characters are case-converted as they are read, and input characters are
			// converted where they are compared, so both sides use the same culture rule when
			// ignoreCase is set.
			char patternChar = ConvertCase(pattern[patternIndex++]);

			switch (patternChar)
			{
				case '*':
				{
					while (inputIndex < input.Length)
					{
						// Each remaining suffix of the input is tried against the rest of the
						// pattern, so '*' matches zero or more characters; with "a*c" and "abbc",
						// the suffixes "bbc", "bc" and "c" are tried in turn against "c".
						if (input.Mid(inputIndex++).MatchPattern(pattern.Mid(patternIndex), cultureInfo, ignoreCase))
							return true;
					}

					// Reached once the input is used up, so a trailing '*' still matches the empty
					// remainder, and whatever follows it must match an empty string.
					return input.Mid(inputIndex).MatchPattern(pattern.Mid(patternIndex), cultureInfo, ignoreCase);
				}
				case '?':
				{
					// Attempted matching end of input string to single character wildcard?
					if (inputIndex++ >= input.Length)
						return false;

					break;
				}
				case '[':
				{
					// Attempted matching end of input string to range of characters?
					if (inputIndex >= input.Length)
						return false;

					char inputChar = ConvertCase(input[inputIndex++]);
					char lowerBound = '\0'; // prevent warning

					// Check for special '!' as first character.
					if (pattern[patternIndex] == '!')
					{
						patternIndex++;

						while (patternIndex < pattern.Length)
						{
							patternChar = ConvertCase(pattern[patternIndex++]);
							if (patternChar == ']')
								break;

							// A '-' forms a range from the previously read character (lowerBound)
							// to the character after the dash, so "[a-f]" accepts 'a' through 'f'
							// inclusive.
							if (patternChar == '-')
							{
								// Attempted matching end of input string to range of characters?
								if (patternIndex >= pattern.Length)
									return false;

								// The upper bound is only peeked here, not consumed; the next pass
								// reads it again as a plain character and makes it the new
								// lowerBound.
								patternChar = ConvertCase(pattern[patternIndex]);
								if (patternChar == ']')
									return false;

								if (inputChar >= lowerBound && inputChar <= patternChar)
									return false;
							}

							// Each plain character becomes the lower bound for a '-' that may
							// follow it.
							lowerBound = patternChar;

							if (inputChar == patternChar)
								return false;
						}

						// The negated loop stops after its ']', so the outer loop can go on at the
						// next pattern character.
						continue;
					}

					while (patternIndex < pattern.Length)
					{
						patternChar = ConvertCase(pattern[patternIndex++]);
						// Reaching ']' without a hit means the input character is not in the set.
						if (patternChar == ']')
							return false;

						if (patternChar == '-')
						{
							// Attempted matching end of input string to range of characters?
							if (patternIndex >= pattern.Length)
								return false;

							patternChar = ConvertCase(pattern[patternIndex]);
							if (patternChar == ']')
								return false;

							if (inputChar >= lowerBound && inputChar <= patternChar)
								break;
						}

						lowerBound = patternChar;
						if (inputChar == patternChar)
							break;
					}

					// After a hit, the rest of the set up to and including ']' is skipped so that
					// matching goes on after the bracket.
					while (patternIndex < pattern.Length)
					{
						if (pattern[patternIndex++] == ']')
							break;
					}

					break;
				}
				case '#':
				{
					// Attempted matching end of input string to single character wildcard?
					if (inputIndex >= input.Length)
						return false;

					// '#' accepts exactly one character for which Char.IsDigit is true.
					if (!Char.IsDigit(input[inputIndex++]))
						return false;
					break;
				}

				default:
				{
					// Attempted matching end of input string to a single character?
					if (inputIndex >= input.Length)
						return false;

					if (ConvertCase(input[inputIndex++]) != patternChar)
						return false;

					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the characters of the input starting at start to the end of the string.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Mid([NotNull] this string input, int start)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(start >= 0, nameof(start));

		int length = input.Length;
		// A start at or beyond the end gives an empty string instead of an exception from
		// Substring.
		if (start >= length)
			return string.Empty;

		return input.Substring(start, length - start);
	}

	/// <summary>
	/// Returns the specified number of characters from the input starting at start.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Mid([NotNull] this string input, int start, int count)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(start >= 0, nameof(start));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

		int length = input.Length;
		if (start >= length)
			return string.Empty;

		// The count is clamped to the characters available, so "abc".Mid(1, 10) gives "bc".
		return input.Mid(start).Left(count);
	}

	/// <summary>
	/// Makes whitespace characters in the input, both space and CR/LF, non-breakable.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string MakeNonBreakable([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.MakeNonBreakable(false);
	}

	/// <summary>
	/// Makes whitespace characters in the input, both space and CR/LF, non-breakable.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string MakeNonBreakable([NotNull] this string input, bool otherThanSpace)
	{
		Always.RequiresNotNull(input, nameof(input));

		// U+00A0 is the no-break space.
		string result = input.Replace(' ', '\u00A0');
		if (otherThanSpace)
			result = result.Replace('-', '‑'); // NON-BREAKING HYPHEN
		return result;
	}

	/// <summary>
	/// Replaces each line break by (single) space.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string MakeSingleLine([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.ReplaceLineBreaks(" ");
	}

	/// <summary>
	/// Parenthesizes the input.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Parenthesize([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return "(" + input + ")";
	}

	/// <summary>
	/// Removes each line break from the input.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string RemoveLineBreaks([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.ReplaceLineBreaks(string.Empty);
	}

	/// <summary>
	/// Removes any of the specified characters from the input.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string RemoveAny([NotNull] this string input, [NotNull] string characters)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(characters, nameof(characters));

		var newString = new StringBuilder(input.Length);

		foreach (char c in input)
		{
			if (!characters.Contains(c))
				newString.Append(c);
		}

		return newString.ToString();
	}

	/// <summary>
	/// Returns a string where the character at the given index has been removed.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string RemoveAt([NotNull] this string input, int index)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(index >= 0 && index < input.Length, nameof(index));

		return input.Remove(index, 1);
	}

	/// <summary>
	/// Removes any characters from the input excepts the specified characters.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string RemoveExceptAny([NotNull] this string input, [NotNull] string characters)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(characters, nameof(characters));

		var newString = new StringBuilder(input.Length);

		foreach (char c in input)
		{
			if (characters.Contains(c))
				newString.Append(c);
		}

		return newString.ToString();
	}

	/// <summary>
	/// Removes the lines that are empty or consist of white space only; an unterminated last line with other
	/// characters is kept.
	/// </summary>
	[NotNull]
	public static string RemoveWhiteSpaceLines([NotNull] this string input) => input.RemoveWhiteSpaceLines(false);

	/// <summary>
	/// Removes all lines containing white space, without by default including the final unterminated line, if any.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string RemoveWhiteSpaceLines([NotNull] this string input, bool dropUnterminatedLineAtTheEnd)
	{
		return StringUtilities.FromLines(input.PassThroughNonNull(nameof(input)).SplitToLines(dropUnterminatedLineAtTheEnd).Where(line => !String.IsNullOrWhiteSpace(line)));
	}

	/// <summary>
	/// Returns a string that consists of the original string repeated several times.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Repeat([NotNull] this string input, int count)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

		// The cases of 0, 1 and 2 copies avoid creating a StringBuilder.
		if (count == 0)
			return string.Empty;
		if (count == 1)
			return input;
		if (count == 2)
			return input + input;

		var buffer = new StringBuilder();
		for (int x = 0; x < count; x++)
			buffer.Append(input);
		return buffer.ToString();
	}

	/// <summary>
	/// Replaces all instances of specified substrings in input with the defined replacements.
	/// This instance is not changed. Overlapping matches are not supported and the behavior is undefined in such cases.
	/// </summary>
	[NotNull]
	public static string Replace([NotNull] this string input, [NotNull] [ElementsNotNull] IReadOnlyDictionary<string, string> replacementDictionary)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresAllNotNull(replacementDictionary, nameof(replacementDictionary));
		Always.Requires(replacementDictionary.All((pair) => !string.IsNullOrEmpty(pair.Key)), nameof(replacementDictionary));

		// An empty input has nothing to replace and is returned as the same instance.
		if (input.Length == 0)
			return input;

		var replacementLengthSet = new SortedSet<int>(Comparer<int>.Default.Invert());
		foreach (string replacement in replacementDictionary.Keys)
		{
			replacementLengthSet.Add(replacement.Length);
		}

		var buffer = new StringBuilder();

		// The index moves forward by the length of a match or by one character, so replaced text
		// is never scanned again.
		for (int inputIndex = 0; inputIndex < input.Length; /* */)
		{
			bool replaced = false;

			foreach (int replacementLength in replacementLengthSet)
			{
				if (inputIndex + replacementLength > input.Length)
					continue;

				string needle = input.Mid(inputIndex, replacementLength);
				string replacement;
				if (replacementDictionary.TryGetValue(needle, out replacement))
				{
					inputIndex += replacementLength;
					buffer.Append(replacement);
					replaced = true;
					break;
				}
			}

			if (!replaced)
			{
				buffer.Append(input[inputIndex]);
				inputIndex++;
			}
		}

		return buffer.ToString();
	}

	/// <summary>
	/// Replaces any of the specified characters with a new one.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string ReplaceAny([NotNull] this string input, [NotNull] string oldCharacters, char newCharacter)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(oldCharacters, nameof(oldCharacters));

		var newString = new StringBuilder(input.Length);

		foreach (char c in input)
		{
			newString.Append(oldCharacters.Contains(c) ? newCharacter : c);
		}

		return newString.ToString();
	}

	/// <summary>
	/// Replaces each line break by a specified string.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string ReplaceLineBreaks([NotNull] this string input, [NotNull] string newValue)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(newValue, nameof(newValue));

		// Input without CR or LF is returned as the same instance, without running the regex.
		if (input.IndexOf('\x0A') == -1 && input.IndexOf('\x0D') == -1)
			return input;

		string output;
		try
		{
			// Any run of CR and LF characters, such as "\r\n\r\n", is replaced by a single
			// newValue, so blank lines are merged as well.
			output = Regex.Replace(input, @"(\x0A|\x0D)+", newValue);
		}
		catch (InvalidOperationException)
		{
			return input;
		}

		return output;
	}

	/// <summary>
	/// Returns the specified number of characters on the right of the input.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string Right([NotNull] this string input, int count)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

		// With count larger than the length, the start index is clamped to 0 and the whole input
		// is returned; "abc" with count 5 gives "abc".
		return input.Substring(Math.Min(input.Length, Math.Max(0, input.Length - count)));
	}

	/// <summary>
	/// Returns simple typos of the input.
	/// </summary>
	// We do not format the code using the LINQ paradigm here because the code is obscure enough. 
	[ItemNotNull]
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static IEnumerable<string> SimpleTypos([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		// The argument check runs at call time; only the typo sequence itself is produced lazily
		// by the local iterator.
		return Typos();

		IEnumerable<string> Typos()
		{
			int length = input.Length;

			// Removal
			for (int i = 0; i < length; i++)
				yield return string.Concat(input.SkipAt(i));

			// Duplication
			for (int i = 0; i < length; i++)
				yield return string.Concat(input.DuplicateAt(i));

			// Transposition
			for (int i = 0; i < length - 1; i++)
			{
				// Swapping two equal neighbours would give back the input, so such pairs yield
				// nothing.
				if (input[i + 1] != input[i])
					yield return string.Concat(input.SwapAt(i));
			}
		}
	}

	/// <summary>
	/// Split the input to characters at the specified index.
	/// </summary>
	/// <param name="index">Position in input at which to split.</param>
	/// <param name="left">Left part of input left.</param>
	/// <param name="right">Right part of input, beginning with the character at index.</param>
	public static void SplitAt([NotNull] this string input, int index, [NotNull] out string left, [NotNull] out string right)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));

		// Left and right together always make up the input, because both clamp an index past the
		// end.
		left = input.Left(index);
		right = input.Mid(index);
	}

	/// <summary>
	/// Split the input to a left part and a right part, in two return values.
	/// if index is negative, the whole input is left and right is empty string. 
	/// </summary>
	public static void SplitLeftAt([NotNull] this string input, int index, [NotNull] out string left, [NotNull] out string right)
	{
		Always.RequiresNotNull(input, nameof(input));

		// An index beyond the end is passed through to SplitAt, which gives the whole input as
		// left and an empty right.
		if (index >= 0)
		{
			input.SplitAt(index, out left, out right);
		}
		else
		{
			left = input;
			right = String.Empty;
		}
	}

	/// <summary>
	/// Split the input to a left part and a right part, in two return values.
	/// if index is negative, the whole input is right and left is empty string. 
	/// </summary>
	public static void SplitRightAt([NotNull] this string input, int index, [NotNull] out string left, [NotNull] out string right)
	{
		Always.RequiresNotNull(input, nameof(input));

		if (index >= 0)
		{
			input.SplitAt(index, out left, out right);
		}
		else
		{
			left = String.Empty;
			right = input;
		}
	}

	/// <summary>
	/// Returns the input split into strings of maximum specified length.
	/// Note that this method is implemented using lazy evaluation.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static IEnumerable<string> SplitByLength([NotNull] this string input, int maximumLength)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.Requires<ArgumentOutOfRangeException>(maximumLength >= 1, nameof(maximumLength));

		// Lazy: the argument checks run only when enumeration begins. The last piece may be
		// shorter; a length of 10 with maximumLength 4 gives pieces of 4, 4 and 2.
		for (int index = 0; index < input.Length; /* */)
		{
			yield return input.Substring(index, Math.Min(maximumLength, input.Length - index));
			index += maximumLength;
		}
	}

	/// <summary>
	/// Splits the input into lines and can optionally remove an unterminated line at the end.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string[] SplitToLines([NotNull] this string input, bool dropUnterminatedLineAtTheEnd)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.SplitToLines(Environment.NewLine, dropUnterminatedLineAtTheEnd);
	}

	/// <summary>
	/// Splits the input into lines and can optionally remove an unterminated line at the end.
	/// </summary>
	[MustUseReturnValue]
	[ItemNotNull]
	[NotNull]
	[Pure]
	public static string[] SplitToLines([NotNull] this string input, [NotNull] string lineSeparator, bool dropUnterminatedLineAtTheEnd)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(lineSeparator, nameof(input));

		// "\n" is always a separator as well, so text with bare LF breaks splits even when
		// lineSeparator is CR LF.
		var separators = new[] { lineSeparator, "\n" };
		string[] lines = input.Split(separators, StringSplitOptions.None);
		// A trailing separator yields a last empty element, so "a\nb\n" splits into "a", "b" and
		// "" and dropping the last element removes only that empty part.
		return dropUnterminatedLineAtTheEnd ? lines.TakeAllButLast().ToArray() : lines;
	}

	/// <summary>
	/// Returns an indication whether the input starts with the specified character.
	/// </summary>
	[Pure]
	public static bool StartsWith([NotNull] this string input, char value)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.Length != 0 && input[0] == value;
	}

	/// <summary>
	/// Returns an indication whether the input ends with the specified character.
	/// </summary>
	[Pure]
	public static bool EndsWith([NotNull] this string input, char value)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.Length != 0 && input[input.Length - 1] == value;
	}

	/// <summary>
	/// Returns an indication whether the input starts with the specified start value and ends with the specified end value.
	/// </summary>
	public static bool StartsAndEndsWith([NotNull] this string input, char startValue, char endValue)
	{
		Always.RequiresNotNull(input, nameof(input));

		return input.StartsWith(startValue) && input.EndsWith(endValue);
	}

	/// <summary>
	/// Returns an indication whether the input starts with the specified start value and ends with the specified end value.
	/// </summary>
	public static bool StartsAndEndsWith([NotNull] this string input, [NotNull] string startValue, [NotNull] string endValue, StringComparison comparisonType)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(startValue, nameof(startValue));
		Always.RequiresNotNull(endValue, nameof(endValue));

		return input.StartsWith(startValue, comparisonType) && input.EndsWith(endValue, comparisonType);
	}

	/// <summary>
	/// Returns the input substring starting after the specified number of occurrences of a sub-string.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string SubstringFromOccurrence([NotNull] this string input, [NotNull] string value, int occurrences, StringComparison stringComparison)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(value, nameof(value));
		Always.Requires<ArgumentOutOfRangeException>(occurrences >= 0, nameof(occurrences));

		int startIndex = 0;
		while (occurrences > 0)
		{
			// If fewer occurrences exist than requested, the text after the last one found is
			// returned; with none found, the whole input is returned.
			int index = input.IndexOf(value, startIndex, stringComparison);
			if (index < 0)
				break;
			// The next search starts after the whole match, so overlapping occurrences are not
			// counted; "aaa" with "aa" counts only one.
			startIndex = index + value.Length;
			occurrences--;
		}

		return input.Substring(startIndex);
	}

	/// <summary>
	/// Returns the input converted to an array of bytes.
	/// </summary>
	[NotNull]
	public static byte[] ToByteArray([NotNull] this string input)
	{
		Always.RequiresNotNull(input, nameof(input));

		// Convert.ToByte throws OverflowException for any character above 0xFF; one byte is
		// produced per UTF-16 character.
		return input.ToCharArray().Select(Convert.ToByte).ToArray();
	}

	/// <summary>
	/// Returns the input with the first letter converted to uppercase using the casing rules of the current culture.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string ToSentence([NotNull] this string input)
	{
		return input.PassThroughNonNull(nameof(input)).ToSentence(CultureInfo.CurrentCulture);
	}

	/// <summary>
	/// Returns the input with the first letter converted to uppercase using the casing rules of the specified culture.
	/// </summary>
	[NotNull]
	[MustUseReturnValue]
	[Pure]
	public static string ToSentence([NotNull] this string input, [NotNull] CultureInfo cultureInfo)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(cultureInfo, nameof(cultureInfo));

		// Only the first UTF-16 character is uppercased; the rest of the input stays as it is.
		if (!String.IsNullOrEmpty(input))
			return input.Substring(0, 1).ToUpper(cultureInfo) + input.Substring(1);
		return string.Empty;
	}

	/// <summary>
	/// Returns null if input length in specified encoding exceeds the limit, or trims input to fit the limit if possible.
	/// </summary>
	[MustUseReturnValue]
	[CanBeNull]
	[Pure]
	public static string TryLimitEncodedLength([NotNull] this string input, [NotNull] Encoding encoding, int encodedLengthLimit)
	{
		Always.RequiresNotNull(input, nameof(input));
		Always.RequiresNotNull(encoding, nameof(encoding));
		Always.Requires<ArgumentOutOfRangeException>(encodedLengthLimit >= 0, nameof(encodedLengthLimit));

		for (int i = 0; i <= input.Length; i++)
		{
			if (encoding.GetBytes(input.Left(i)).Length > encodedLengthLimit)
			{
				return (i == 0) ? null : input.Left(i - 1);
			}
		}

		return input;
	}
}
