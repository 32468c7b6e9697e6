using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation.ComTypes;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;
using BriviNex.BaseLib.Testing;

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
[Guid("3CD098C6-EB98-42B0-ABCD-E35335A740CD")]
[Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathParserInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(BrowsePathParser))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed partial class BrowsePathParser : _BrowsePathParser
{
#region Constants

/// <summary>
/// Default value of the <see cref="BasePath"/> property.
/// </summary>
// ReSharper disable ConvertToConstant.Global
public const BrowsePath DefaultBasePath = null;
// Int32.MaxValue means, in effect, no limit on how far a path may climb above the base path.
public const int DefaultMaximumParentDepth = System.Int32.MaxValue;


/// <summary>
/// Escape character.
/// </summary>
public const char EscapeCharacter = '&';

/// <summary>
/// Reference character.
/// </summary>
public const char ReferenceCharacter = '.';

/// <summary>
/// Separator character.
/// </summary>
public const char SeparatorCharacter = '/';

#endregion

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
/// </summary>
public BrowsePathParser()
    : this(DefaultBasePath, DefaultMaximumParentDepth)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
/// </summary>
/// <param name="basePath">BrowsePath.</param>
public BrowsePathParser([CanBeNull] BrowsePath basePath)
    : this(basePath, DefaultMaximumParentDepth)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
/// </summary>
/// <param name="basePath">BrowsePath.</param>
/// <param name="maximumParentDepth">MaximumParentDepth.</param>
// ReSharper disable once UnusedParameter.Local
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public BrowsePathParser([CanBeNull] BrowsePath basePath, int maximumParentDepth)
{
    // Zero is allowed and forbids any reference above the base path; negative values are rejected
    // with ArgumentOutOfRangeException.
    System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
    BasePath = basePath;
    MaximumParentDepth = maximumParentDepth;
}

/// <summary>
/// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
/// </summary>
/// <param name="browsePathParser">Source object to copy values from.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public BrowsePathParser([NotNull] BrowsePathParser browsePathParser)
    : this(
        browsePathParser.BasePath == null ? null : browsePathParser.BasePath.DeepClone(),
        browsePathParser.MaximumParentDepth)
{
    // The chained constructor dereferences browsePathParser before this check runs, so a null
    // source fails with NullReferenceException rather than this requirement.
    ContractUtils.RequiresNotNull(browsePathParser, "browsePathParser");
}

#endregion

#region Public Static Properties

/// <summary>
/// Singleton representing the full "standard" (.NET Framework-like) parser style.
/// </summary>
[NotNull]
public static BrowsePathParser Standard
{
    get
    {
        ContractUtils.EnsuresNotNullResult<BrowsePathParser>();
        return default(BrowsePathParser);
    }
}
#endregion

#region Equality Operators

/// <summary>
/// Compares two instances.
/// </summary>
/// <param name="left">Left side</param>
/// <param name="right">Right side</param>
/// <returns>True if the instances are equal.</returns>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
public static bool operator ==([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
{
    // Object.Equals handles null on either side and then defers to the virtual Equals override.
    return Object.Equals(left, right);
}

/// <summary>
/// Compares two instances.
/// </summary>
/// <param name="left">Left side</param>
/// <param name="right">Right side</param>
/// <returns>True if the instances are not equal.</returns>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
public static bool operator !=([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
{
    return !Object.Equals(left, right);
}

#endregion

#region Private Static Methods

/// <summary>
/// Checks that format error is null when formed correctly. To be used from unit testing only.
/// </summary>
/// <param name="formatError">Format error.</param>
/// <param name="s">String examined.</param>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
{
    ContractUtils.RequiresNotNull(s, "s");
    // On normal return the error is null; if it is not null, a BrowsePathFormatException is
    // expected to be thrown instead.
    System.Diagnostics.Contracts.Contract.Ensures(formatError == null);
    System.Diagnostics.Contracts.Contract.EnsuresOnThrow<BrowsePathFormatException>(formatError != null);
}

/// <summary>
/// Gets the exception message for specified error.
/// </summary>
/// <param name="parsingError">Parsing error.</param>
/// <param name="s">String just examined.</param>
/// <returns>Exception message.</returns>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
{
    ContractUtils.RequiresNotNull(parsingError, "parsingError");
    ContractUtils.RequiresNotNull(s, "s");
    ContractUtils.EnsuresNotNullResult<string>();

    return default(string);
}

/// <summary>
/// Makes new <see cref="FormatException"/> for given format error.
/// </summary>
/// <param name="formatError">Object that describes the error.</param>
/// <param name="s">The string representation with the problem.</param>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[NotNull]
internal static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
{
    ContractUtils.RequiresNotNull(formatError, "formatError");
    ContractUtils.RequiresNotNull(s, "s");
    ContractUtils.EnsuresNotNullResult<FormatException>();

    return default(FormatException);
}

// Exactly one of the two builders holds text on entry: either a browse name or a reference, never
// both and never neither.
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[CanBeNull]
private static IStringParsingError ProcessElement(
    [NotNull] StringBuilder browseNameBuilder, [NotNull] StringBuilder referenceBuilder, int minimumLength, [NotNull] IList<string> browseNames)
{
    ContractUtils.RequiresNotNull(browseNameBuilder, "browseNameBuilder");
    ContractUtils.RequiresNotNull(referenceBuilder, "referenceBuilder");
    System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(minimumLength >= 0);
    ContractUtils.RequiresNotNull(browseNames, "browseNames");
    // Both builders empty would mean an empty element, which callers report as an error before
    // getting here.
    System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(browseNameBuilder.Length != 0 || referenceBuilder.Length != 0);
    // The two lengths must disagree on emptiness, so mixing a name with a reference in one element
    // is ruled out.
    System.Diagnostics.Contracts.Contract.Requires<ArgumentException>((browseNameBuilder.Length != 0) == (referenceBuilder.Length == 0));

    return default(IStringParsingError);
}
#endregion

#region Public properties

/// <summary>
/// The base path for relative input paths. Can be null in case no base path given.
/// </summary>
[DefaultValue(DefaultBasePath)]
[Description("The base path for relative input paths. null if none given.")]
[PropertyBehavior(true)]
[ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ValidValues(typeof(BrowsePath))]
// ReSharper disable once ConvertToAutoProperty
public BrowsePath BasePath
{
    get
    {
        return _basePath;
    }
    set
    {
        _basePath = value;
    }
}

/// <summary>
/// The maximum number of parent elements allowed above the base path. The value must be 0 or greater.
/// </summary>
[DefaultValue(DefaultMaximumParentDepth)]
[Description("How many levels above the base path can be referenced.")]
[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-System.Int32.MaxValue - 1, typeof(ArgumentOutOfRangeException))]
[PropertyBehavior(true)]
[ValidValue(0)]
[ValidValue(1)]
[ValidValue(1000)]
[ValidValue(System.Int32.MaxValue)]
public int MaximumParentDepth
{
    get
    {
        return _maximumParentDepth;
    }
    set
    {
        _maximumParentDepth = value;
    }
}

#endregion

#region Overridden Methods

/// <summary>
/// Returns a value that indicates whether this instance is equal to a specified object.
/// </summary>
/// <param name="obj">An object to compare to this instance.</param>
/// <returns>True if <paramref name="obj"/> equals the type and value of this instance; otherwise, False.</returns>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
public override bool Equals(object obj)
{
    if (obj == null)
        return false;
    // This calls the overloaded == operator, which goes through Object.Equals and back into this
    // method; identity needs ReferenceEquals to avoid endless recursion.
    if (this == obj)
        return true;
    // An exact type match is required, so instances of other types never compare equal even when
    // the values match.
    if (obj.GetType() != base.GetType())
        return false;

    return Equals((BrowsePathParser)obj);
}

/// <summary>
/// Returns a hash code that represents this instance.
/// </summary>
/// <returns>Hash code that represents this instance.</returns>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
public override int GetHashCode()
{
    // A null base path makes the whole expression null, and the final ?? turns that into 0,
    // dropping the depth from the hash.
    var basePathHashCode = BasePath?.GetHashCode();
    var maximumParentDepthHashCode = MaximumParentDepth.GetHashCode();

    // XOR with 0 changes nothing; the result only has to agree with Equals, which compares
    // BasePath and MaximumParentDepth.
    return (basePathHashCode ^ maximumParentDepthHashCode ^ 0) ?? 0;
}

#endregion

#region Parse

/// <summary>
/// Parses the string representation of a browse path.
/// </summary>
/// <param name="value">String representation of a browse path to be parsed.</param>
/// <returns>Browse path instance corresponding to the string representation.</returns>
/// <exception cref="BrowsePathFormatException"><paramref name="value"/> string has a bad format.</exception>
/// <remarks>
/// <para>
/// In case of COM interoperability, this property or method is exposed specially by the custom
/// marshaler; the specified return type is not what an interop client sees.
/// </para>
/// </remarks>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[NotNull]
public BrowsePath Parse([NotNull] string value)
{
    // The result is always absolute; a relative input needs BasePath, else it fails with the
    // RelativeWithNoBase error.
    ContractUtils.RequiresNotNull(value, nameof(value));
    ContractUtils.EnsuresNotNullResult<BrowsePath>();

    return default(BrowsePath);
}

#endregion

#region Public Methods

/// <summary>
/// Parses the relative browse path passed as a string and returns a string collection obtained by its
/// parsing.
/// </summary>
/// <param name="value">String to be parsed.</param>
/// <returns>String collection (browse path) representing the string.</returns>
/// <exception cref="BrowsePathFormatException"><paramref name="value"/> string has a bad format.</exception>
/// <remarks>
/// <para>
/// In case of COM interoperability, this property or method is exposed specially by the custom
/// marshaler; the specified return type is not what an interop client sees.
/// </para>
/// </remarks>
[NotNull]
public StringCollection ParseRelative([NotNull] string value)
{
    ContractUtils.RequiresNotNull(value, "value");
    ContractUtils.EnsuresNotNullResult<StringCollection>();

    return default(StringCollection);
}

/// <summary>
/// Tries to parse the relative browse path passed as a string.
/// </summary>
/// <param name="value">String to be parsed.</param>
/// <param name="browseNames">BrowsePath, only valid is the possible output parameter of the method.</param>
/// <returns>Null in case of well-parsed string, or a format error otherwise.</returns>
/// <remarks>
/// <para>
/// In case of COM interoperability, this property or method is exposed specially by the custom
/// marshaler; the specified return type is not what an interop client sees.
/// </para>
/// </remarks>
[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[CanBeNull]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public IStringParsingError TryParseRelative([NotNull] string value, [NotNull] StringCollection browseNames)
{
    // Errors are returned rather than thrown; browseNames holds usable names only when the result
    // is null.
    ContractUtils.RequiresNotNull(value, "value");
    ContractUtils.RequiresNotNull(browseNames, "browseNames");

    return default(IStringParsingError);
}
#endregion

#region _BrowsePathParser Members

string _BrowsePathParser.DisplayString
{
    get
    {
        return ToString();
    }
}

bool _BrowsePathParser.IsAbsolute(string value)
{
    // COM clients may pass a null string; it is mapped to an empty string to satisfy the non-null
    // requirement of the public methods.
    return IsAbsolute(value ?? "");
}

BrowsePath _BrowsePathParser.Parse(string value)
{
    return Parse(value ?? "");
}

StringCollection _BrowsePathParser.ParseRelative(string value)
{
    return ParseRelative(value ?? "");
}

StringParsingError _BrowsePathParser.TryParseRelative(string value, object stringCollection)
{
    // The collection comes in as object for COM and must be a StringCollection, or the cast throws
    // InvalidCastException.
    return (StringParsingError) TryParseRelative(value ?? "", (StringCollection)stringCollection);
}

// Re-exposes GetType to COM clients through the interface.
Type _BrowsePathParser.GetType()
{
    return GetType();
}

#endregion

#region Private Methods

[System.Diagnostics.Contracts.Pure]
[JetBrains.Annotations.Pure]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
private bool Equals([NotNull] BrowsePathParser other)
{
    ContractUtils.RequiresNotNull(other, "other");

    return default(bool);
}

#endregion

#region Private Fields

[CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
private BrowsePath _basePath;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int _maximumParentDepth;

#endregion

#region Object Invariant

[ContractInvariantMethod]
[UsedImplicitly]
private void ObjectInvariant()
{
    // Mirrors the check in the constructor and in the interface setter contract: the depth limit
    // is never negative.
    System.Diagnostics.Contracts.Contract.Invariant(_maximumParentDepth >= 0);
}

#endregion
}
}
