/*
 * Turns slash-separated browse path strings into BrowsePath objects or lists of browse names.
 * TryParseRelative does the character scan and appends names to a collection, consuming "." and
 * ".." elements through ProcessElement. TryParse chooses the starting collection (empty for
 * absolute input, a copy of the base path's names otherwise) and wraps the result. Parse and
 * ParseRelative turn a returned error into a BrowsePathFormatException. The explicit
 * _BrowsePathParser members map null strings to empty ones before delegating. BasePath and
 * MaximumParentDepth are the only state and define equality.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;

#pragma warning disable 1591     // https://msdn.microsoft.com/en-us/library/87ex1ays(v=vs.110).aspx

namespace BriviNex.BaseLib.Navigation.Parsing
{

/// <summary>
/// A parser for browse paths (the result is always an absolute path).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_BrowsePathParser))]
[ComVisible(true)]
[Description("A parser for browse paths (the result is always an absolute path).")]
[Designable]
[DisplayName("Browse Path Parser")]
[Guid("3CD098C6-EB98-42B0-ABCD-E35335A740CD")]
[Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathParserInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(BrowsePathParser))]
[MembersFrom(typeof(_Object2))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class BrowsePathParser : Object2, _BrowsePathParser
{
    // With no base path, only absolute input (leading separator) can be parsed; relative input
    // yields RelativeWithNoBase.
    public const BrowsePath DefaultBasePath = null;

    // int.MaxValue effectively removes the limit, because the minimum length computed in
    // TryParseRelative then clamps to 0.
    public const int DefaultMaximumParentDepth = int.MaxValue;

    // The escape makes the following character literal, so "&." or "&/" puts a dot or slash inside
    // a browse name.
    public const char EscapeCharacter = '&';

    public const char ReferenceCharacter = '.';

    public const char SeparatorCharacter = '/';

    [ThrowsNothing]
    public BrowsePathParser()
        : this(DefaultBasePath, DefaultMaximumParentDepth)
    {
    }

    [ThrowsNothing]
    public BrowsePathParser([CanBeNull] BrowsePath basePath)
        : this(basePath, DefaultMaximumParentDepth)
    {
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public BrowsePathParser([CanBeNull] BrowsePath basePath, [ValueLimits(0, int.MaxValue)] int maximumParentDepth)
    {
        // Zero is allowed and forbids any ".." that would go above the starting names; negatives
        // throw.
        Always.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));

        _basePath = basePath;
        _maximumParentDepth = maximumParentDepth;
    }

    // The base path is deep-cloned, so the copy and the source never share a mutable BrowsePath;
    // each PassThroughNonNull call checks the argument.
    [Throws(typeof(ArgumentNullException))]
    public BrowsePathParser([NotNull] BrowsePathParser browsePathParser)
        : this(
            Always.PassThroughNonNull(browsePathParser, nameof(browsePathParser)).BasePath?.DeepClone(),
            Always.PassThroughNonNull(browsePathParser, nameof(browsePathParser)).MaximumParentDepth)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static BrowsePathParser Standard
    {
        // Returns a fresh default parser on every access, so changing the properties of one
        // instance does not affect later reads.
        [ThrowsNothing]
        get { return new BrowsePathParser(); }
    }

    [Pure]
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
    {
        return Equals(left, right);
    }

    [Pure]
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
    {
        return !Equals(left, right);
    }

    // A null error means success and does nothing; otherwise the error and the original input
    // string are thrown as a BrowsePathFormatException.
    [Pure]
    [Throws(typeof(BrowsePathFormatException))]
    internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
    {
        if (formatError != null)
            throw MakeFormatException(formatError, s);
    }

    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [ThrowsNothing]
    internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
    {
        // Example: an EmptyElement error on "a//b" produces a three-line message with the resource
        // text, the quoted input and the error code.
        return string.Format(CultureInfo.CurrentCulture,
            "Browse path format error: {0}\nThe string to be parsed: \"{1}\".\nSymbolic code: {2}.",
            parsingError.Message, s, parsingError.Code);
    }

    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [ThrowsNothing]
    internal static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
    {
        return new BrowsePathFormatException(formatError, s).SetErrorId("BriviNex.{352A9851}");
    }

    // Completes one path element when a separator or the end of input is reached. The scan never
    // fills both builders at once, so exactly one of them holds text here.
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    private static IStringParsingError ProcessElement([NotNull] StringBuilder browseNameBuilder,
        [NotNull] StringBuilder referenceBuilder, int minimumLength, [NotNull, ItemNotNull] IList<string> browseNames)
    {
        // A plain name is appended as-is; Remove() is relied on to empty the builder so the next
        // element starts fresh.
        if (browseNameBuilder.Length != 0)
        {
            string browseName = browseNameBuilder.ToString();
            browseNames.Add(browseName);
            browseNameBuilder.Remove();
            return null;
        }

        string reference = referenceBuilder.ToString();

        // "." means the current level and changes nothing.
        if (reference == ".")
        {
            referenceBuilder.Remove();
            return null;
        }

        if (reference == "..")
        {
            // minimumLength keeps ".." from going above the allowed depth. Example: names [a,b,c]
            // with MaximumParentDepth 1 give minimumLength 2, so "../.." pops c and then fails
            // with ReferenceTooDeep.
            if (browseNames.Count <= minimumLength)
                return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.ReferenceTooDeep);

            browseNames.RemoveAt(browseNames.Count - 1);
            referenceBuilder.Remove();
            return null;
        }

        // Any other run of dots, such as "...", is not a known reference.
        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.UnknownReference);
    }

    [DefaultValue(null)]
    [Description("The base path for relative input paths. A null reference if none given.")]
    [DisplayName("Base Path")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(BrowsePath))]
    public BrowsePath BasePath
    {
        get { return _basePath; }
        set { _basePath = value; }
    }

    [DefaultValue(DefaultMaximumParentDepth)]
    [Description("How many levels above the base path can be referenced.")]
    [DisplayName("Maximum Parent Depth")]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(1000)]
    [ValidValue(int.MaxValue)]
    [ValueLimits(0, int.MaxValue)]
    public int MaximumParentDepth
    {
        [ThrowsNothing]
        get { return _maximumParentDepth; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same non-negative rule as the constructor, so an invalid value leaves the old depth
            // in place.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumParentDepth = value;
        }
    }

    [Pure]
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact runtime type; null and other types compare unequal without throwing.
        if (obj.GetType() != GetType())
            return false;
        return Equals((BrowsePathParser)obj);
    }

    [Pure]
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Null when there is no base path.
        int? basePathHashCode = BasePath?.GetHashCode();
        int maximumParentDepthHashCode = MaximumParentDepth.GetHashCode();
        // XOR with a null lifts to null, so every parser without a base path hashes to 0 whatever
        // its depth; that stays consistent with Equals.
        return (basePathHashCode ^ maximumParentDepthHashCode).GetValueOrDefault();
    }

    [MustUseReturnValue]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    public bool IsAbsolute([NotNull] string value)
    {
        Always.RequiresNotNull(value, nameof(value));

        // Only a leading separator counts; the empty string is relative.
        return !string.IsNullOrEmpty(value) && value[0] == SeparatorCharacter;
    }

    [MustUseReturnValue]
    [NotNull]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(BrowsePathFormatException))]
    public BrowsePath Parse([NotNull] string value)
    {
        Always.RequiresNotNull(value, nameof(value));

        // TryParse sets browsePath to null on failure, but CheckFormatError throws first, so a
        // null is never returned.
        CheckFormatError(TryParse(value, out BrowsePath browsePath), value);
        return browsePath;
    }

    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(BrowsePathFormatException))]
    public StringCollection ParseRelative([NotNull] string value)
    {
        Always.RequiresNotNull(value, nameof(value));

        // A fresh collection means ParseRelative applies no base path and ".." can only remove
        // names parsed earlier in the same string.
        var browseNames = new StringCollection();
        CheckFormatError(TryParseRelative(value, browseNames), value);
        return browseNames;
    }

    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    public IStringParsingError TryParse([NotNull] string value, [CanBeNull] out BrowsePath browsePath)
    {
        Always.RequiresNotNull(value, nameof(value));

        browsePath = null;

        // Absoluteness is decided before the leading separator is stripped, because IsAbsolute
        // looks only at the first character.
        bool isAbsolute = IsAbsolute(value);
        if (BasePath is null && !isAbsolute)
            return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.RelativeWithNoBase);

        // After stripping, "/" becomes empty and parses to an empty path, while "//a" leaves "/a"
        // and fails with EmptyElement.
        if (isAbsolute)
            value = value.Substring(1);

        // Absolute input ignores BasePath entirely. Relative input starts from a copy, so BasePath
        // itself is never modified. Example: base [a,b] and "../c" give [a,c].
        StringCollection browseNames = (BasePath is null || isAbsolute)
            ? new StringCollection()
            : new StringCollection(BasePath.BrowseNames);

        // Relative empty input adds nothing, so the result equals the base path's names.
        IStringParsingError error = TryParseRelative(value, browseNames);
        if (error != null)
            return error;

        // Reached only on success; on failure browsePath stays null.
        browsePath = new BrowsePath(browseNames);
        return null;
    }

    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    public IStringParsingError TryParseRelative([NotNull] string value, [NotNull, ItemNotNull] StringCollection browseNames)
    {
        Always.RequiresNotNull(value, nameof(value));
        Always.RequiresAllNotNull(browseNames, nameof(browseNames));

        // Since the count is non-negative, subtracting even int.MaxValue cannot overflow, and the
        // clamp then yields 0. Example: 5 names and depth 2 leave at least 3.
        int minimumLength = Math.Max(browseNames.Count - MaximumParentDepth, 0);
        var browseNameBuilder = new StringBuilder();
        var referenceBuilder = new StringBuilder();

        // Single pass with no lookahead. Names appended before an error stay in browseNames, so a
        // caller-supplied collection can be left partly updated.
        for (int index = 0; index < value.Length; index++)
        {
            // An escape cannot follow dots in the same element, because that would mix a reference
            // and a name.
            if (value[index] == EscapeCharacter)
            {
                if (referenceBuilder.Length != 0)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);

                // Skips over the escaped character so that it is taken literally, whatever it is.
                index++;
                if (index >= value.Length)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.BadlyFormedEscape);

                browseNameBuilder.Append(value[index]);
            }
            else if (value[index] == ReferenceCharacter)
            {
                // A bare dot after name characters (for example "a.b") is rejected; such a dot has
                // to be escaped as "a&.b".
                if (browseNameBuilder.Length != 0)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidBrowseName);

                referenceBuilder.Append(value[index]);
            }
            else if (value[index] == SeparatorCharacter)
            {
                // Catches "a//b" and a leading separator in relative text. A single trailing
                // separator is accepted, because it leaves nothing pending at the end of the loop.
                if (browseNameBuilder.Length == 0 && referenceBuilder.Length == 0)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.EmptyElement);

                // Errors from ProcessElement end the parse immediately.
                IStringParsingError error = ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);
                if (error != null)
                    return error;
            }
            else
            {
                // Text directly after dots, such as ".a", is rejected.
                if (referenceBuilder.Length != 0)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);

                browseNameBuilder.Append(value[index]);
            }
        }

        // Flushes the last element when the input does not end with a separator.
        if (browseNameBuilder.Length != 0 || referenceBuilder.Length != 0)
            return ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);

        // Covers empty input and input ending in a separator whose element has already been
        // processed.
        return null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _BrowsePathParser.DisplayString
    {
        get { return ToString(); }
    }

    [ThrowsNothing]
    bool _BrowsePathParser.IsAbsolute(string value)
    {
        // COM callers may pass null, which is treated as the empty string and so reported as
        // relative.
        return IsAbsolute(value ?? "");
    }

    [Throws(typeof(BrowsePathFormatException))]
    BrowsePath _BrowsePathParser.Parse(string value)
    {
        // A null input becomes "", which returns a copy of the base path, or throws
        // RelativeWithNoBase when no base is set.
        return Parse(value ?? "");
    }

    [ItemNotNull]
    [Throws(typeof(BrowsePathFormatException))]
    StringCollection _BrowsePathParser.ParseRelative(string value)
    {
        return ParseRelative(value ?? "");
    }

    [ThrowsNothing]
    StringParsingError _BrowsePathParser.TryParse(string value, out object browsePath)
    {
        browsePath = null;

        IStringParsingError error = TryParse(value ?? "", out BrowsePath parsedBrowsePath);
        // The cast succeeds because every error produced by this parser is created by
        // BrowsePathParserUtilities.CreateError as a StringParsingError.
        if (error != null)
            return (StringParsingError)error;

        browsePath = parsedBrowsePath;
        return null;
    }

    [Throws(typeof(ArgumentNullException))]
    StringParsingError _BrowsePathParser.TryParseRelative(string value, object stringCollection)
    {
        Always.RequiresNotNull(stringCollection, nameof(stringCollection));

        // The object must actually be a StringCollection; any other type makes the cast throw
        // InvalidCastException.
        return (StringParsingError)TryParseRelative(value ?? "", (StringCollection)stringCollection);
    }

    Type _BrowsePathParser.GetType()
    {
        return GetType();
    }

    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    private bool Equals([NotNull] BrowsePathParser other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // Base paths are compared with BrowsePath's == operator, and depths by value.
        return BasePath == other.BasePath && MaximumParentDepth == other.MaximumParentDepth;
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowsePath _basePath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _maximumParentDepth;
}

}
