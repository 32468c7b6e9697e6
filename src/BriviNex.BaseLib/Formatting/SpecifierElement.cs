using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Formatting;

// ReSharper disable once MemberHidesStaticFromOuterClass
/// <summary>
///    Information about format passed.
/// </summary>
[Description("Information about the specifier element in the format string.")]
[DisplayName("Specifier Element")]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class SpecifierElement : Info
{
    #region Constructors

    /// <summary>
    ///    Constructor.
    /// </summary>
    public SpecifierElement()
    {
    }

    /// <summary>
    ///    Constructor.
    /// </summary>
    /// <param name="specifierElement">
    ///    <see cref="SpecifierElement"/> to use as a base for the new object.
    /// </param>
    public SpecifierElement([NotNull] SpecifierElement specifierElement)
    {
        // A field-by-field copy. Every field is a string, int? or bool, so the new instance shares
        // no mutable state with the source.
        Always.RequiresNotNull(specifierElement, nameof(specifierElement));

        _defaultCardinal = specifierElement._defaultCardinal;
        _defaultParameter = specifierElement._defaultParameter;
        _format = specifierElement._format;
        HasCardinal = specifierElement.HasCardinal;
        HasParameter = specifierElement.HasParameter;
        SingleOccurrence = specifierElement.SingleOccurrence;
    }

    /// <summary>
    /// The serialization constructor. It reads the same keys that GetObjectData writes; a renamed
    /// key breaks existing serialized data.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    private SpecifierElement([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // A null DefaultCardinal was written as an object, so it is read back as int? rather than
        // through GetInt32.
        _defaultCardinal = info.GetObject<int?>("DefaultCardinal");
        _defaultParameter = info.GetStringNotNull("DefaultParameter");
        _format = info.GetStringNotNull("Format");
        HasCardinal = info.GetBoolean("HasCardinal");
        HasParameter = info.GetBoolean("HasParameter");
        SingleOccurrence = info.GetBoolean("SingleOccurrence");
    }

    #endregion

    #region Operators

    /// <summary>
    ///    Determines whether first <see cref="SpecifierElement"/> object is equal to the second object,
    ///    field by field.
    /// </summary>
    /// <param name="left">
    ///     Object to compare.
    /// </param>
    /// <param name="right">
    ///     Object to compare.
    /// </param>
    /// <returns>
    ///    True if equal, false if not equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] SpecifierElement left, [CanBeNull] SpecifierElement right)
    {
        // Goes through object.Equals(object, object), which handles nulls and then calls the
        // override.
        return Equals(left, right);
    }

    /// <summary>
    ///    Determines whether first <see cref="SpecifierElement"/> object is not equal to the second object,
    ///    field by field.
    /// </summary>
    /// <param name="left">
    ///     Object to compare.
    /// </param>
    /// <param name="right">
    ///     Object to compare.
    /// </param>
    /// <returns>
    ///    True if not equal, false if equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] SpecifierElement left, [CanBeNull] SpecifierElement right)
    {
        // Defined through ==, so the two can never disagree.
        return !Equals(left, right);
    }

    #endregion

    #region Type Methods

    /// <summary>
    ///    Parses a simple string and initializes the specifier accordingly.
    /// </summary>
    /// <param name="specifier">
    ///    String to parse. Its syntax is one of
    ///    <code>
    /// FORMAT
    /// FORMAT#
    /// FORMATCARDINAL
    /// </code>
    ///    optionally followed by a parenthesized (PARAMETER), and optionally prefixed with '!'.
    /// </param>
    /// <returns>
    ///    Initialized specifier.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       <i>FORMAT</i> stands for the format string fragment. It starts with '@', a letter or underscore,
    ///       and continues with further such characters.
    ///    </para>
    ///    <para>
    ///       <i>CARDINAL</i> stands for an integer decimal representation of the default cardinal. A '#' instead
    ///       of it marks a cardinal without a default value.
    ///    </para>
    ///    <para>
    ///       <i>PARAMETER</i> stands for the default parameter, enclosed in parentheses that must end the string.
    ///    </para>
    ///    <para>
    ///       The '!' prefix marks the specifier as <see cref="SingleOccurrence"/>.
    ///    </para>
    /// </remarks>
    [NotNull]
    public static SpecifierElement Parse([NotNull] string specifier)
    {
        // ToString builds the same syntax, so Parse(x.ToString()) rebuilds an equal element for
        // any element Parse produced.
        Always.RequiresNotNull(specifier, nameof(specifier));

        // An empty string fails before indexing; a lone "!" is caught by the next check.
        if (specifier.IsEmpty())
            throw new FormatException("Formatting specifier must not be empty.").SetErrorId("BriviNex.{0A5ED293}");

        int index = 0;

        // Single Occurrence Only?
        var singleOccurrence = false;
        // At most one leading '!' is taken; "!!a" fails the start-character check.
        if (specifier[index] == '!')
        {
            singleOccurrence = true;
            ++index;
        }

        // This is the case of specifier "!" with nothing after it.
        if (index >= specifier.Length)
            throw new FormatException("Format in specifier element must not be empty.").SetErrorId("BriviNex.{234E1447}");
        // Digits and '#' cannot start a format, which keeps the format apart from the cardinal
        // that follows.
        if (!IsFormatStartCharacter(specifier[index]))
            throw new FormatException("Format in specifier element must start with '@', a letter or underscore.").SetErrorId("BriviNex.{042EEA0A}");

        // First, "Format"
        int start = index;
        // The first character was checked as a start character; the loop checks the characters
        // after it.
        ++index;
        // Stops at the first digit, '#', '(' or other character. "ab12(x)" gives the format "ab".
        for (; index < specifier.Length; ++index)
        {
            // IsFormatPartCharacter accepts the same characters as IsFormatStartCharacter, so no
            // digits may appear within the format.
            if (!IsFormatPartCharacter(specifier[index]))
                break;
        }
        // The format always has at least one character.
        string format = specifier.Mid(start, index - start);

        // Second, "Cardinal"
        var hasCardinal = false;
        // Stays null for '#' or when no cardinal is given; HasCardinal tells these two apart.
        int? defaultCardinal = null;
        // '#' means a cardinal that must be given in the format string, with no default.
        if (index < specifier.Length && specifier[index] == '#')
        {
            ++index;
            hasCardinal = true;
        }
        else if (index < specifier.Length && char.IsDigit(specifier, index))
        {
            start = index;
            // Entered on a digit, so at least one digit is consumed.
            do
            {
                ++index;
            } while (index < specifier.Length && char.IsDigit(specifier, index));

            // A digit run too long for int makes int.Parse throw OverflowException. Only digits
            // are read, so the value is never negative.
            defaultCardinal = int.Parse(specifier.Mid(start, index - start), CultureInfo.InvariantCulture);
            hasCardinal = true;
        }

        // Third, "DefaultParameter"
        var hasParameter = false;
        // Stays empty when there is no parameter.
        var defaultParameter = "";
        // Any characters left must be "(...)"; other trailing text throws.
        if (index < specifier.Length)
        {
            // A second '#' or digits after a '#', as in "a#5", end up here and throw.
            if (specifier[index] != '(')
                throw new FormatException("Expected '(' in specifier element.").SetErrorId("BriviNex.{70BD2C9E}");
            // The last character closes the parameter, so a ')' in the middle stays in the value:
            // "a(x)y)" gives "x)y".
            if (specifier[^1] != ')')
                throw new FormatException("Default parameter in a formatting specifier is not closed.").SetErrorId("BriviNex.{7663C9E9}");

            // Exclude the '(' and ')' characters
            defaultParameter = specifier.Substring(index + 1, specifier.Length - index - 2);
            // "a()" gives an empty default parameter but still sets HasParameter.
            hasParameter = true;
        }

        // Create and return the new object
        var result = new SpecifierElement
        {
            DefaultCardinal = defaultCardinal,
            DefaultParameter = defaultParameter,
            Format = format,
            HasCardinal = hasCardinal,
            HasParameter = hasParameter,
            SingleOccurrence = singleOccurrence,
        };
        // The object initializer goes through the property setters, so their checks apply here
        // too.
        return result;
    }

    /// <summary>
    /// This adds nothing beyond IsFormatStartCharacter; the two sets are the same.
    /// </summary>
    private static bool IsFormatPartCharacter(char c) => IsFormatStartCharacter(c) || char.IsLetter(c) || c == '_';

    /// <summary>
    /// char.IsLetter accepts any Unicode letter, not only ASCII.
    /// </summary>
    private static bool IsFormatStartCharacter(char c) => c == '@' || char.IsLetter(c) || c == '_';

    #endregion

    #region Public Properties

    /// <summary>
    ///    Default value of the cardinal associated with the specifier element, if any.
    /// </summary>
    /// <value>
    ///    Default value of the cardinal associated with the specifier element, if any. The default is <see langword="null"/>.
    /// </value>
    /// <exception cref="ArgumentException">
    ///    Attempting to assign a negative cardinal.
    /// </exception>
    [DefaultValue(null)]
    [Description("Default value of the cardinal associated with the specifier element, if any.")]
    [DisplayName("Default Cardinal")]
    [PropertyBehavior(true)]
    public int? DefaultCardinal
    {
        // The default is null. When HasCardinal is true, null means the format string must give a
        // cardinal.
        get => _defaultCardinal;
        set
        {
            // Parse can only give non-negative values, and this keeps a negative default from
            // being set by hand.
            Always.Requires(value == null || value >= 0, nameof(value));

            _defaultCardinal = value;
        }
    }

    /// <summary>
    ///    Default value of the parameter associated with the specifier element.
    /// </summary>
    /// <value>
    ///    Default value of the parameter associated with the specifier element. The default is <see cref="string.Empty"/>.
    /// </value>
    /// <exception cref="ArgumentNullException">
    ///    Attempting to assign a <see langword="null"/> value.
    /// </exception>
    [DefaultValue("")]
    [Description("Default value of the parameter associated with the specifier element.")]
    [DisplayName("Default Parameter")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string DefaultParameter
    {
        get => _defaultParameter;
        // It is never null, so ToString and equality need no null check.
        set => _defaultParameter = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    ///    The format of the specifier element.
    /// </summary>
    /// <value>
    ///    The format of the specifier element. The default value is <see cref="string.Empty"/>
    /// </value>
    /// <exception cref="ArgumentNullException">
    ///    Attempting to assign a <see langword="null"/> value.
    /// </exception>
    [DefaultValue("")]
    [Description("The format of the specifier element.")]
    [DisplayName("Format")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string Format
    {
        get => _format;
        // Only null is rejected; an empty or out-of-syntax format is accepted. The parser would
        // then match an empty format at every position.
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _format = value;
        }
    }

    /// <summary>
    ///    Determines whether there is a cardinal associated with the specifier element.
    /// </summary>
    /// <value>
    ///    True if there is a cardinal associated with the specifier element; false otherwise.
    ///    The default value is <see langword="false"/>.
    /// </value>
    [DefaultValue(false)]
    [Description("Determines whether there is a cardinal associated with the specifier element.")]
    [DisplayName("Has Cardinal")]
    [PropertyBehavior(true)]
    public bool HasCardinal { get; set; }

    /// <summary>
    ///    Determines whether there is a parameter associated with the specifier element.
    /// </summary>
    /// <value>
    ///    True if there is a parameter associated with the specifier element; false otherwise.
    ///    The default value is <see langword="false"/>.
    /// </value>
    [DefaultValue(false)]
    [Description("Determines whether there is a parameter associated with the specifier element.")]
    [DisplayName("Has Parameter")]
    [PropertyBehavior(true)]
    public bool HasParameter { get; set; }

    /// <summary>
    ///    Determines whether only a single occurrence of the specifier element is allowed.
    /// </summary>
    /// <value>
    ///    True if only a single occurrence of the specifier element is allowed; false otherwise.
    ///    The default value is <see langword="false"/>.
    /// </value>
    [DefaultValue(false)]
    [Description("Determines whether only a single occurrence of the specifier element is allowed.")]
    [DisplayName("Single Occurrence")]
    [PropertyBehavior(true)]
    public bool SingleOccurrence { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    ///    <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The ReferenceEquals check keeps a fast path for the same object before the field
        // comparison.
        return ReferenceEquals(this, obj) || obj is SpecifierElement other && Equals(other);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Only base and Format are hashed. Elements that are equal have equal formats, so the hash
        // stays consistent with Equals.
        return (base.GetHashCode() * 397) ^ _format.GetHashCode();
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // Builds the text in Parse's syntax: '!' if SingleOccurrence, then the format, then the
        // cardinal or '#', then "(param)".
        var result = "";
        if (SingleOccurrence)
            result += "!";
        result += _format;
        if (HasCardinal)
            result += (_defaultCardinal == null) ? "#" : _defaultCardinal.Value.ToString(CultureInfo.InvariantCulture);
        if (HasParameter)
            result += FormattableString.Invariant($"({_defaultParameter})");
        return result;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Clone and the copy constructor give the same result.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first, matching the base constructor call in the deserializing
        // constructor.
        base.GetObjectData(info, context);
        info.AddValue("DefaultCardinal", DefaultCardinal);
        info.AddValue("DefaultParameter", DefaultParameter);
        info.AddValue("Format", Format);
        info.AddValue("HasCardinal", HasCardinal);
        info.AddValue("HasParameter", HasParameter);
        info.AddValue("SingleOccurrence", SingleOccurrence);
    }

    #endregion

    #region Auxiliary Methods

    [NotNull]
    private SpecifierElement DeepClone()
    {
        // The copy constructor also copies the fields held by Info.
        return new SpecifierElement(this);
    }

    private bool Equals([NotNull] SpecifierElement other)
    {
        // Every field is compared, including base state; the hash uses only some of them.
        return base.Equals(other) && _defaultCardinal == other._defaultCardinal &&
            _defaultParameter == other._defaultParameter && _format == other._format && HasCardinal == other.HasCardinal &&
            HasParameter == other.HasParameter && SingleOccurrence == other.SingleOccurrence;
    }

#pragma warning disable IDE0051 // Remove unused private members
    /// <summary>
    /// Empty on purpose; it is marked as used so the IDE0051 suppression stays meaningful.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#pragma warning restore IDE0051 // Remove unused private members

    #endregion

    /// <summary>
    /// Set through the DefaultCardinal property, it is always null or non-negative.
    /// </summary>
    private int? _defaultCardinal;
    /// <summary>
    /// Starts as "" so a default-constructed element never holds a null parameter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _defaultParameter = "";
    /// <summary>
    /// Starts as "", which the setter would also accept. Parse never produces it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _format = "";
}
