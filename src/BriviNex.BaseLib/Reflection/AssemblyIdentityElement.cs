using System.Reflection;
using System.Xml.Linq;

using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Linq.Extensions;

namespace BriviNex.BaseLib.Reflection;

/// <summary>
/// Represents an "assemblyIdentity" element in an application configuration file.
/// </summary>
[Annotations.Designable(false)]
[DisplayName(@"Assembly Identity Element")]
internal partial class AssemblyIdentityElement : Info
{
    /// <summary>
    /// This field must never be null. The CultureName setter and ObjectInvariant enforce that.
    /// </summary>
    [NotNull]
    private string _cultureName;

    [NotNull]
    private string _name;

    /// <summary>
    /// Creates an instance of the <see cref="AssemblyIdentityElement"/> class from the "assemblyIdentity" element of an application
    /// configuration file.
    /// </summary>
    /// <param name="xElement">Input XML element.</param>
    /// <returns><see cref="AssemblyIdentityElement"/></returns>
    [NotNull]
    public static AssemblyIdentityElement FromXElement([NotNull] XElement xElement)
    {
        // A missing publicKeyToken attribute gives null, which Match treats as "any token". That
        // is not the same as an empty array.
        var publicKeyToken = xElement.AttributeValueOrDefault("publicKeyToken");
        var publicKeyTokenArray = publicKeyToken == null ? null : ConvertUtilities.FromHexString(publicKeyToken);
        var processorArchitectureString = xElement.AttributeValueOrDefault("processorArchitecture");
        // A missing or empty processorArchitecture attribute maps to None instead of being parsed.
        var processorArchitecture = string.IsNullOrEmpty(processorArchitectureString)
            ? ProcessorArchitecture.None
            : EnumUtilities.Parse<ProcessorArchitecture>(processorArchitectureString);

        // The name attribute is read with AttributeValue, not the OrDefault form, while a missing
        // culture becomes "". Match then treats that "" as any culture.
        return new AssemblyIdentityElement(xElement.AttributeValue("name"), xElement.AttributeValueOrDefault("culture") ?? "",
            publicKeyTokenArray, processorArchitecture);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyIdentityElement"/> class.
    /// </summary>
    public AssemblyIdentityElement() : this("", "", [], ProcessorArchitecture.None)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyIdentityElement"/> class.
    /// </summary>
    /// <param name="assemblyName">The assembly name whose properties will be encapsulated by the object.</param>
    public AssemblyIdentityElement([NotNull] AssemblyName assemblyName) :
        this(Check.PassThroughNonNull(assemblyName).Name ?? "", Check.PassThroughNonNull(assemblyName).CultureName ?? "",
            Check.PassThroughNonNull(assemblyName).GetPublicKeyToken(),
            Check.PassThroughNonNull(assemblyName).ProcessorArchitecture)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyIdentityElement"/> class.
    /// </summary>
    /// <param name="name">The <see cref="AssemblyIdentityElement.Name"/> property.</param>
    /// <param name="cultureName">The <see cref="AssemblyIdentityElement.CultureName"/> property.</param>
    /// <param name="publicKeyToken">The <see cref="AssemblyIdentityElement.PublicKeyToken"/> property.</param>
    /// <param name="processorArchitecture">The <see cref="AssemblyIdentityElement.ProcessorArchitecture"/> property.</param>
    public AssemblyIdentityElement([NotNull] string name, [NotNull] string cultureName, [CanBeNull] byte[] publicKeyToken,
        ProcessorArchitecture processorArchitecture)
    {
        // The constructor assigns the fields directly, bypassing the property null checks. The
        // non-null rule depends on callers honouring [NotNull].
        _cultureName = cultureName;
        _name = name;
        ProcessorArchitecture = processorArchitecture;
        PublicKeyToken = publicKeyToken;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyIdentityElement"/> class as a deep copy of another instance.
    /// </summary>
    /// <param name="other">The instance to copy.</param>
    public AssemblyIdentityElement([NotNull] AssemblyIdentityElement other) :
        base(Check.PassThroughNonNull(other))
    {
        _cultureName = other._cultureName;
        _name = other._name;
        ProcessorArchitecture = other.ProcessorArchitecture;
        PublicKeyToken = (byte[]?)other.PublicKeyToken?.Clone();
    }

    // '==' and '!=' operators ____________________________________________________________________
    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="left">Left object to check.</param>
    /// <param name="right">Right object to check.</param>
    /// <returns>
    /// <b>true</b> if the operands are equal, <b>false</b> otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] AssemblyIdentityElement left,
        [CanBeNull] AssemblyIdentityElement right)
    {
        // Null operands are handled by object.Equals, so comparing against null never throws.
        return Equals(left, right);
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="left">Left object to check.</param>
    /// <param name="right">Right object to check.</param>
    /// <returns>
    /// <b>true</b> if the operands are unequal, <b>false</b> otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] AssemblyIdentityElement left,
        [CanBeNull] AssemblyIdentityElement right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the culture name.
    /// </summary>
    /// <value>
    /// Invariant culture if it is <b>null</b> or empty.
    /// </value>
    [DisplayName(@"Culture Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string CultureName
    {
        get => _cultureName;
        // The setter rejects null to keep the non-null invariant; "" is allowed and means any
        // culture in Match.
        set => _cultureName = Check.PassThroughNonNull(value);
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// Name.
    /// </value>
    [DisplayName(@"Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string Name
    {
        get => _name;
        set => _name = Check.PassThroughNonNull(value);
    }

    /// <summary>
    /// Gets or sets the processor architecture.
    /// </summary>
    /// <value>
    /// The processor architecture.
    /// </value>
    [DisplayName(@"Processor Architecture")]
    [PropertyBehavior(true)]
    public ProcessorArchitecture ProcessorArchitecture { get; set; }

    /// <summary>
    /// Gets or sets the public key token.
    /// </summary>
    /// <value>
    /// The public key token.
    /// </value>
    [CanBeNull]
    [DisplayName(@"Public Key Token")]
    [PropertyBehavior(true)]
    public byte[]? PublicKeyToken { get; set; }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="object"/> to compare with the current <see cref="object"/>.
    /// </param>
    /// <returns>
    /// <b>true</b> if the specified <see cref="object"/> is equal to the current
    /// <see cref="object"/>; otherwise, <b>false</b>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact runtime type must match, so derived instances never equal base instances.
        if (obj.GetType() != GetType()) return false;
        return Equals((AssemblyIdentityElement)obj);
    }

    /// <summary>
    /// Serves as a hash function for this type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyMemberInGetHashCode
        return base.GetHashCode() * 397 ^ StringComparer.OrdinalIgnoreCase.GetHashCode(_name);
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    /// <summary>
    /// Determines whether the specified <see cref="AssemblyName"/> "matches" the identity
    /// represented by the current <see cref="AssemblyIdentityElement"/> object.
    /// </summary>
    /// <param name="assemblyName">The <see cref="AssemblyName"/> to check.</param>
    /// <returns>
    /// <b>true</b> if the assembly name "matches", <b>false</b> otherwise.
    /// </returns>
    public bool Match([NotNull] AssemblyName assemblyName)
    {
        // Both the binding redirection manager and CLR can handle nulls, "" and "neutral" themselves.
        // However, for simplicity of the code generated by the Wire-up Wizard, "neutral" is not compared.
        if (string.IsNullOrEmpty(_name) || string.Equals(_name, assemblyName.Name, StringComparison.OrdinalIgnoreCase))
        {
            // An empty name or culture in this element acts as a wildcard. An assembly with a null
            // or empty culture is compared as "neutral", so an element culture of "neutral"
            // matches it while "de" does not.
            if (string.IsNullOrEmpty(_cultureName) ||
                string.Equals(_cultureName, string.IsNullOrEmpty(assemblyName.CultureName) ? "neutral" : assemblyName.CultureName,
                    StringComparison.OrdinalIgnoreCase))
            {
                // A null token accepts any assembly. A non-null token must equal the assembly's
                // token byte for byte, and a missing assembly token counts as empty. So an
                // empty-array token, as set by the default constructor, matches only assemblies
                // without a token.
                if (PublicKeyToken != null)
                {
                    return PublicKeyToken.SequenceEqual(assemblyName.GetPublicKeyToken() ?? []);
                }
                return true;
            }
        }
        // ProcessorArchitecture is never considered by Match; only name, culture and token decide.
        return false;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    // Internal functionality _____________________________________________________________________
    /// <summary>
    /// Determines whether the specified <see cref="AssemblyIdentityElement"/> is equal to the current
    /// <see cref="AssemblyIdentityElement"/>.
    /// </summary>
    /// <param name="other">The <see cref="AssemblyIdentityElement"/> to compare with the current
    /// <see cref="AssemblyIdentityElement"/>.
    /// </param>
    /// <returns>
    /// <b>true</b> if the specified <see cref="AssemblyIdentityElement"/> is equal to the current
    /// <see cref="AssemblyIdentityElement"/>; otherwise, <b>false</b>.
    /// </returns>
    protected bool Equals([NotNull] AssemblyIdentityElement other)
    {
        // Name and culture compare case-insensitively, consistent with the OrdinalIgnoreCase name
        // hash in GetHashCode. Unlike Match, ProcessorArchitecture and the token both take part
        // here.
        return base.Equals(other) && string.Equals(_cultureName, other._cultureName, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase) &&
            ProcessorArchitecture == other.ProcessorArchitecture &&
            EnumerableUtilities.SequenceEqual(PublicKeyToken, other.PublicKeyToken);
    }

    /// <summary>
    /// Creates a structure that is a deep copy of the current structure.
    /// </summary>
    /// <returns>AssemblyIdentityElement</returns>
    [NotNull]
    private AssemblyIdentityElement DeepClone()
    {
        return new AssemblyIdentityElement(this);
    }

    // ReSharper disable once UnusedMember.Local
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both strings must stay non-null; only the constructors and the property setters write
        // them.
        Invariant.Require(_cultureName is not null);
        Invariant.Require(_name is not null);
    }
}
