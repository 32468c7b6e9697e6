using System.Collections.ObjectModel;
using System.Xml.Linq;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Reflection;

/// <summary>
/// Represents an "assemblyBinding" element in an application configuration file.
/// </summary>
[Annotations.Designable(false)]
[DisplayName(@"Assembly Binding Element")]
internal class AssemblyBindingElement : Info
{
    /// <summary>
    /// Gets or sets the "dependentAssembly" element's (encapsulated in a collection).
    /// </summary>
    [DisplayName(@"Dependent Assembly Element Collection")]
    [NotNull]
    [ItemNotNull]
    public Collection<DependentAssemblyElement> DependentAssemblyElementCollection { get; } = [];

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyBindingElement"/> class.
    /// </summary>
    public AssemblyBindingElement()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyBindingElement"/> class as a deep copy of another instance.
    /// </summary>
    /// <param name="assemblyBindingElement">The object to make a copy of.</param>
    public AssemblyBindingElement([NotNull] AssemblyBindingElement assemblyBindingElement)
    {
        // Each dependent element is cloned, so the copy shares no DependentAssemblyElement
        // instances with the source. Changing one never affects the other.
        DependentAssemblyElementCollection.AddRange(
            assemblyBindingElement.DependentAssemblyElementCollection.Select(element =>
                element.TypedClone()));
    }

    //  '==' and '!=' operators ____________________________________________________________________
    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="left">Left object to check.</param>
    /// <param name="right">Right object to check.</param>
    /// <returns>
    /// <b>true</b> if the operands are equal, <b>false</b> otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] AssemblyBindingElement left,
        [CanBeNull] AssemblyBindingElement right)
    {
        // The static object.Equals returns true for two nulls or the same reference and false when
        // only one side is null. Otherwise it calls the overridden Equals, so these operators
        // never throw on null.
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
    public static bool operator !=([CanBeNull] AssemblyBindingElement left,
        [CanBeNull] AssemblyBindingElement right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Creates an instance of the <see cref="AssemblyBindingElement"/> class from the "assemblyBinding" element of an application
    /// configuration file.
    /// </summary>
    /// <param name="xElement">Input XML element.</param>
    /// <returns><see cref="AssemblyBindingElement"/></returns>
    [NotNull]
    public static AssemblyBindingElement FromXElement([NotNull] XElement xElement)
    {
        // Only direct children named "dependentAssembly" in the asm.v1 namespace are read.
        // Elements without that namespace are ignored, so such input yields an empty collection
        // rather than an error.
        var result = new AssemblyBindingElement();

        // "dependentAssembly" element.
        result.DependentAssemblyElementCollection.AddRange(
            xElement.Elements(XName.Get("dependentAssembly",
                "urn:schemas-microsoft-com:asm.v1")).Select(DependentAssemblyElement.FromXElement));

        return result;
    }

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
        // The exact runtime type must match, so a derived instance never equals a base instance.
        // This keeps equality symmetric.
        if (obj.GetType() != GetType()) return false;
        return Equals((AssemblyBindingElement)obj);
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
        return base.GetHashCode() * 397 ^
            DependentAssemblyElementCollection.HashCodeOfElements();
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // This returns a deep copy through the copy constructor, not a memberwise clone.
        return DeepClone();
    }

    //  Internal functionality _____________________________________________________________________
    /// <summary>
    /// Determines whether the specified <see cref="AssemblyBindingElement"/> is equal to the current
    /// <see cref="AssemblyBindingElement"/>.
    /// </summary>
    /// <param name="other">The <see cref="AssemblyBindingElement"/> to compare with the current
    /// <see cref="AssemblyBindingElement"/>.
    /// </param>
    /// <returns>
    /// <b>true</b> if the specified <see cref="AssemblyBindingElement"/> is equal to the current
    /// <see cref="AssemblyBindingElement"/>; otherwise, <b>false</b>.
    /// </returns>
    protected bool Equals([NotNull] AssemblyBindingElement other)
    {
        // SequenceEqual is order-sensitive. Two bindings holding the same dependent elements in a
        // different order are unequal, which must stay consistent with the hash of elements.
        return base.Equals(other) &&
            DependentAssemblyElementCollection.SequenceEqual(other.DependentAssemblyElementCollection);
    }

    /// <summary>
    /// Creates a structure that is a deep copy of the current structure.
    /// </summary>
    /// <returns>AssemblyBindingElement</returns>
    [NotNull]
    private AssemblyBindingElement DeepClone()
    {
        return new AssemblyBindingElement(this);
    }
}
