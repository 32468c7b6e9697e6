/*
 * Parses, searches and rewrites X.500 distinguished-name strings such as "CN=Alice, O=Org" as
 * ordered lists of type/value pairs. InternalParseDistinguishedName guesses the separator and
 * splits the text into normalised "TYPE=value" strings, and ParseRelativeDistinguishedName turns
 * each of these into a pair. The Find methods return the value of the first pair whose type
 * matches, ignoring case. RemoveElement and SetElementValue edit the pair list and write it back
 * through FormatDistinguishedName. Each call parses the string afresh, and no state is kept
 * between calls.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
{

/// <summary>
/// Every public method goes through ParseDistinguishedName, so all of them share its separator
/// guess, its upper-casing of types and its dropping of types that have no value.
/// </summary>
[ComVisible(false)]
public static class X500DistinguishedNameUtilities
{
  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindCommonName([NotNull] string distinguishedName)
  {
    // Returns the first CN value or null; "cn=Alice, O=Org" parses to CN=Alice and O=Org, so the
    // result is "Alice".
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "CN");
  }

  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindCountry([NotNull] string distinguishedName)
  {
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "C");
  }

  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindDomainComponent([NotNull] string distinguishedName)
  {
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "DC");
  }

  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindLocality([NotNull] string distinguishedName)
  {
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "L");
  }

  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindOrganization([NotNull] string distinguishedName)
  {
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "O");
  }

  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindOrganizationalUnit([NotNull] string distinguishedName)
  {
    return FindElementValue(Always.PassThroughNonNull(distinguishedName, "distinguishedName"), "OU");
  }

  /// <summary>
  /// Types are tried in the fixed order S, SP, ST rather than in string order, so for "ST=Bavaria,
  /// S=Hesse" the S lookup succeeds first and gives "Hesse".
  /// </summary>
  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindState([NotNull] string distinguishedName)
  {
    Always.RequiresNotNull(distinguishedName, "distinguishedName");

    string result;
    if ((result = FindElementValue(distinguishedName, "S")) != null)
      return result;
    if ((result = FindElementValue(distinguishedName, "SP")) != null)
      return result;
    if ((result = FindElementValue(distinguishedName, "ST")) != null)
      return result;
    return null;
  }

  /// <summary>
  /// Re-parses the whole name on each call. A null result means no pair has that type, while "CN=,
  /// O=X" yields an empty string for CN.
  /// </summary>
  [CanBeNull, Throws(typeof(ArgumentNullException))]
  public static string FindElementValue([NotNull] string distinguishedName, [NotNull] string elementType)
  {
    Always.RequiresNotNull(distinguishedName, "distinguishedName");
    Always.RequiresNotNull(elementType, "elementType");

    return (
        from pair in ParseDistinguishedName(distinguishedName)
        where pair.Key.Equals(elementType, StringComparison.OrdinalIgnoreCase)
        select pair.Value).FirstOrDefault();

  }

  /// <summary>
  /// Keeps pair order and adds a space after the separator when pretty is true, so pairs (CN,
  /// Alice) and (O, Org) with ',' give "CN=Alice, O=Org".
  /// </summary>
  [NotNull]
  public static string FormatDistinguishedName(
      [NotNull] [ItemNotNull] IEnumerable<KeyValuePair<string, string>> pairs, char separator, bool pretty)
  {
    return String.Join(StringUtilities.FromChar(separator) + (pretty ? " " : ""), from pair in Always.PassThroughNonNull(pairs, "pairs") select FormatRelativeDistinguishedName(pair, separator));

  }

  /// <summary>
  /// The name is split into parts right away; only the conversion of each part into a pair waits
  /// until the result is enumerated.
  /// </summary>
  [NotNull, Throws(typeof(ArgumentNullException))]
  public static IEnumerable<KeyValuePair<string, string>> ParseDistinguishedName([NotNull] string distinguishedName)
  {
    return from part in InternalParseDistinguishedName(Always.PassThroughNonNull(distinguishedName, "distinguishedName")) select ParseRelativeDistinguishedName(part);
  }

  /// <summary>
  /// Removes every pair of the type, not only the first. With no match it returns false and hands
  /// back the input unchanged. With a match the remaining pairs are reformatted, so removing OU
  /// from "cn=A,OU=x,OU=y" gives "CN=A", with the type upper-cased.
  /// </summary>
  public static bool RemoveElement([NotNull] string distinguishedName, [NotNull] string elementType, char separator, [NotNull] out string newDistinguishedName)
  {
    Always.RequiresNotNull(distinguishedName, "distinguishedName");
    Always.RequiresNotNull(elementType, "elementType");

    IEnumerable<KeyValuePair<string, string>> givenPairs = ParseDistinguishedName(distinguishedName);
    List<KeyValuePair<string, string>> resultPairs = new List<KeyValuePair<string, string>>();

    bool found = false;
    foreach (KeyValuePair<string, string> pair in givenPairs)
    {
      if (pair.Key.Equals(elementType, StringComparison.OrdinalIgnoreCase))
      {
        found = true;
      }
      else
      {
        resultPairs.Add(pair);
      }
    }
    newDistinguishedName = found ? FormatDistinguishedName(resultPairs, separator, true) : distinguishedName;
    return found;
  }

  public static bool RemoveElement([NotNull] string distinguishedName, [NotNull] string elementType, [NotNull] out string newDistinguishedName)
  {
    return RemoveElement(
        Always.PassThroughNonNull(distinguishedName, "distinguishedName"),
        Always.PassThroughNonNull(elementType, "elementType"),
        ',',
        out newDistinguishedName);
  }

  [NotNull]
  public static string SetElementValue([NotNull] string distinguishedName, [NotNull] string elementType, [NotNull] string elementValue)
  {
    return SetElementValue(
        Always.PassThroughNonNull(distinguishedName, "distinguishedName"),
        Always.PassThroughNonNull(elementType, "elementType"),
        Always.PassThroughNonNull(elementValue, "elementValue"),
        ',');
  }

  /// <summary>
  /// Apart from the early return below, every pair of the type gets the new value in its old
  /// position. If no pair matches, the new pair goes first and keeps elementType as passed, so
  /// setting "cn" to Bob on "O=Org" gives "cn=Bob, O=Org".
  /// </summary>
  [NotNull]
  public static string SetElementValue([NotNull] string distinguishedName, [NotNull] string elementType, [NotNull] string elementValue, char separator)
  {
    Always.RequiresNotNull(distinguishedName, "distinguishedName");
    Always.RequiresNotNull(elementType, "elementType");
    Always.RequiresNotNull(elementValue, "elementValue");

    IEnumerable<KeyValuePair<string, string>> givenPairs = ParseDistinguishedName(distinguishedName);
    List<KeyValuePair<string, string>> resultPairs = new List<KeyValuePair<string, string>>();

    bool replaced = false;

    foreach (KeyValuePair<string, string> pair in givenPairs)
    {
      string newValue = pair.Value;
      if (pair.Key.Equals(elementType, StringComparison.OrdinalIgnoreCase))
      {
        // An equal value in the first matching element returns the original string as is, so no
        // reformatting happens. Any matching element after this one is left alone.
        if (pair.Value == elementValue && !replaced)
          return distinguishedName;
        newValue = elementValue;
        replaced = true;
      }
      resultPairs.Add(new KeyValuePair<string, string>(pair.Key, newValue));
    }

    if (!replaced)
      resultPairs.Insert(0, new KeyValuePair<string, string>(elementType, elementValue));

    return FormatDistinguishedName(resultPairs, separator, true);
  }

  /// <summary>
  /// An empty type gives the bare value with no '='. A value containing the separator or '=' is
  /// wrapped in double quotes as it stands. pair.Value must not be null.
  /// </summary>
  [NotNull]
  private static string FormatRelativeDistinguishedName(KeyValuePair<string, string> pair, char separator)
  {
    string result = pair.Key;
    if (!String.IsNullOrEmpty(pair.Key))
      result += "=";

    string value = pair.Value;
    if (value.ContainsAny(separator, '='))
    {
      value = "\"" + value + "\"";
    }
    result += value;

    return result;
  }

  /// <summary>
  /// Splits at the first '=', so any later '=' stays in the value; with no '=', the type is empty
  /// and Mid starts at 0. A trailing quote is stripped only after a leading one was, so ' "a,b" '
  /// gives a,b.
  /// </summary>
  private static KeyValuePair<string, string> ParseRelativeDistinguishedName([NotNull] string relativeDistinguishedName)
  {
    Contract.Requires(relativeDistinguishedName != null);

    int equalPosition = relativeDistinguishedName.IndexOf('=');
    string type = equalPosition == -1 ? "" : relativeDistinguishedName.Left(equalPosition).Trim();
    string value = relativeDistinguishedName.Mid(equalPosition + 1).Trim();
    if (value.StartsWith('"'))
    {
      value = value.Mid(1);
      if (value.EndsWith('"'))
      {
        value = value.LeftExcept(1);
      }
    }
    return new KeyValuePair<string, string>(type, value);
  }

  /// <summary>
  /// Yields one "TYPE=value" string per element. A backward pass guesses the separator, then a
  /// forward pass alternates between reading a type up to '=' and a value up to the separator or
  /// closing quote. Empty input gives an empty list.
  /// </summary>
  [NotNull, ItemNotNull]
  [ThrowsNothing]
  private static List<String> InternalParseDistinguishedName([NotNull] string name)
  {
    List<string> result = new List<string>();

    // Are we done?
    if (String.IsNullOrEmpty(name))
      return result;

    // Attempt to guess a separator:
    // - The last equals sign, together with a previous character that can be only the part of the last identifier or space

    char separator = ',';

    // Walks backwards, toggling on each quote so that an '=' inside a quoted value is ignored. At
    // the last unquoted '=' it steps back over spaces, the type's letters, digits and dots, and
    // spaces again, and the character reached becomes the separator, so "CN=A/O=B" gives '/'.
    bool insideQuotation = false;
    for (int i = name.Length - 1; i >= 0; i--)
    {
      char c = name[i];

      // Quotation
      if (c == '"')
        insideQuotation = !insideQuotation;
      else if (!insideQuotation)
      {
        // Equals sign
        if (c != '=')
          continue;

        // Object identifier record
        i--;
        while (i >= 0 && Char.IsWhiteSpace(name[i])) i--;
        while (i >= 0 && (Char.IsLetterOrDigit(name[i]) || name[i] == '.')) i--;
        while (i >= 0 && Char.IsWhiteSpace(name[i])) i--;
        // Nothing before the type, as in "CN=A", leaves the comma default, as does a name with no
        // '=' at all.
        if (i < 0)
          break;

        separator = name[i];
        break;
      }
    }

    StringBuilder tokenBuilder = new StringBuilder();
    string previousTyp = null;

    // False while a type is expected and true while its value is; the for loop's increment steps
    // past the '=' after a type and past the separator after a value.
    bool valueOrSeparatorExpected = false;
    for (int i = 0; i < name.Length; i++)
    {
      // Skip whitespace
      while (i < name.Length && Char.IsWhiteSpace(name[i]))
        i++;
      if (i >= name.Length)
        break;

      if (valueOrSeparatorExpected)
      {
        // A leading quote makes the closing quote the stop character, so separators inside the
        // quotes are copied into the value; an unclosed quote runs to the end of the string.
        char separatorToUse = separator;

        // A quoted value ends with the closing quote
        if (i < name.Length && name[i] == '"')
        {
          i++;
          separatorToUse = '"';
        }

        // Copy the value
        while (i < name.Length)
        {
          char c = name[i];
          // After the stop character, anything up to the next separator is discarded, such as text
          // between a closing quote and the comma.
          if (c == separatorToUse)
          {
            // Move on to the separator
            while (i < name.Length && name[i] != separator)
              i++;
            break;
          }
          tokenBuilder.Append(c);
          i++;
        }

        // At this point we are on the separator, or end of string.
        // Combine the RDN "filler", including the value; remove trailing blanks in the value.
        string value = tokenBuilder.ToString().TrimEnd();
        valueOrSeparatorExpected = false;
        tokenBuilder.Length = 0;
        tokenBuilder.Append(previousTyp);
        tokenBuilder.Append('=');
        // Values holding '/', ',' or '=' are quoted again so that ParseRelativeDistinguishedName
        // keeps them whole: CN="a,b" is read as a,b and emitted as CN="a,b".
        if (value.IndexOfAny(new char[] { '/', ',', '=' }) != -1)
        {
          if (value.Length > 0 && value[0] != '"')
            tokenBuilder.Append('"');
          tokenBuilder.Append(value);
          if (value.Length > 0 && value[value.Length - 1] != '"')
            tokenBuilder.Append('"');
        }
        else
        {
          tokenBuilder.Append(value);
        }

        result.Add(tokenBuilder.ToString());
        tokenBuilder.Length = 0;

      }
      else
      {
        // Copy the type
        while (i < name.Length)
        {
          char c = name[i];
          if (c == '=')
            break;
          tokenBuilder.Append(c);
          i++;
        }

        // At this point we are on the '=' separating the attributes type from its value, or end of string.
        // Trim trailing blanks in the type
        previousTyp = tokenBuilder.ToString().TrimEnd().ToUpperInvariant();
        tokenBuilder.Length = 0;
        valueOrSeparatorExpected = true;

      } // if (valueOrSeparatorExpected)

    } // for (int i = 0; i < name.Length; i++)

    // A type with no value after it, such as the trailing O in "CN=A, O", is dropped, and so is a
    // name with no '=' at all.
    return result;
  }

} // class X500DistinguishedNameUtilities

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
