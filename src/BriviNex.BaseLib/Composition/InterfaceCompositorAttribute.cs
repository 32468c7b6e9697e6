/*
 * Marks an interface with the compositor to use for it. The compositor is stored as a type name,
 * which AttributeBasedInterfaceCompositorFactory resolves and instantiates. A flag says whether
 * that compositor's constructor receives the IServiceProvider. The Type-taking constructors reduce
 * to the name-taking ones, so equality and hashing work on the stored name and flag, not on Type
 * objects.
 */
using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition;

[ComVisible(false)]
[AttributeUsage(AttributeTargets.Interface)]
public sealed class InterfaceCompositorAttribute : Attribute
{
    [NotNull]
    public string CompositorTypeName { get; }

    public bool WithServiceProvider { get; }

    public InterfaceCompositorAttribute([NotNull] string compositorTypeName)
        : this(Always.PassThroughNonNull(compositorTypeName, nameof(compositorTypeName)), false)
    {
    }

    public InterfaceCompositorAttribute([NotNull] string compositorTypeName, bool withServiceProvider)
    {
        Always.RequiresNotNull(compositorTypeName, nameof(compositorTypeName));

        CompositorTypeName = compositorTypeName;
        WithServiceProvider = withServiceProvider;
    }

    /// <summary>
    /// Stores the assembly-qualified name so the factory can load the type again by name; a type
    /// that has none falls back to an empty name.
    /// </summary>
    public InterfaceCompositorAttribute([NotNull] Type compositorType)
        : this(Always.PassThroughNonNull(compositorType, nameof(compositorType)).AssemblyQualifiedName ?? "")
    {
    }

    public InterfaceCompositorAttribute([NotNull] Type compositorType, bool withServiceProvider)
        : this(Always.PassThroughNonNull(compositorType, nameof(compositorType)).AssemblyQualifiedName ?? "",
            withServiceProvider)
    {
    }

    /// <summary>Implements the operator ==.</summary>
    public static bool operator ==([CanBeNull] InterfaceCompositorAttribute left,
        [CanBeNull] InterfaceCompositorAttribute right)
    {
        return Equals(left, right);
    }

    /// <summary>Implements the operator !=.</summary>
    public static bool operator !=([CanBeNull] InterfaceCompositorAttribute left,
        [CanBeNull] InterfaceCompositorAttribute right)
    {
        return !Equals(left, right);
    }

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        // The operators go through the static object.Equals, which handles null on either side
        // before calling this; a non-attribute object is never equal.
        return (obj is not null) && (ReferenceEquals(this, obj) || (obj is InterfaceCompositorAttribute attribute && Equals(attribute)));
    }

    /// <summary>Serves as a hash function for a particular type.</summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the base attribute hash with the name. WithServiceProvider is left out, but
            // attributes that are equal still hash equally, because the name is part of equality.
            int result = base.GetHashCode();
            result = (result * 397) ^ CompositorTypeName.GetHashCode();
            return result;
        }
    }

    private bool Equals([NotNull] InterfaceCompositorAttribute other)
    {
        // Attribute's own equality plus explicit checks of both properties, so two attributes
        // naming the same compositor but differing in the flag are unequal.
        return
            base.Equals(other) &&
            CompositorTypeName == other.CompositorTypeName &&
                WithServiceProvider == other.WithServiceProvider;
    }
}
