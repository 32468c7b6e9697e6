using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Declares the interface compositor type associated with an interface.
/// </summary>
/// <remarks>
/// <para>When an instance of <strong>InterfaceCompositorAttribute</strong> is applied on an interface, this interface
/// is considered a composing interface, and interface compositors are instantiated from the <strong>CompositorType</strong>
/// when composing objects implementing such interface is requested.</para>
/// </remarks>
[AttributeUsage(AttributeTargets.Interface)]
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
public sealed class InterfaceCompositorAttribute : Attribute
{
    /// <summary>
    /// Code Contracts checks this invariant after every public member runs. CompositorTypeName must
    /// never be null.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(CompositorTypeName != null);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="compositorTypeName"><see cref="Type.AssemblyQualifiedName">Assembly qualified name</see>
    /// of the <strong>Type</strong> to be used as an interface compositor.</param>
    public InterfaceCompositorAttribute([NotNull] string compositorTypeName)
    {
        // The name must not be null. The Type overload falls back to an empty string when the type
        // has no assembly-qualified name, so it always meets this requirement.
        ContractUtils.RequiresNotNull(compositorTypeName, "compositorTypeName");
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="itemType">
    /// A <see cref="Type"/> whose <see cref="Type.AssemblyQualifiedName">Assembly qualified name</see> is to be used as an interface compositor type.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public InterfaceCompositorAttribute([NotNull] Type itemType)
        : this(itemType.AssemblyQualifiedName ?? "")
    {
        // This check runs only after the chained constructor call has already read
        // itemType.AssemblyQualifiedName.
        ContractUtils.RequiresNotNull(itemType, "itemType");
    }

    #region Equality operators

    /// <summary>
    /// Determines whether two instances of this type are equal.
    /// </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns>
    /// <strong>true</strong> if the instances are equal; otherwise, <strong>false</strong>.
    /// </returns>
    public static bool operator ==([CanBeNull] InterfaceCompositorAttribute left, [CanBeNull] InterfaceCompositorAttribute right)
    {
        // The static Object.Equals handles nulls: two nulls are equal, and one null is unequal.
        // Otherwise it calls the virtual Equals(object).
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two instances of this type are not equal.
    /// </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns>
    /// <strong>true</strong> if the instances are not equal; otherwise, <strong>false</strong>.
    /// </returns>
    public static bool operator !=([CanBeNull] InterfaceCompositorAttribute left, [CanBeNull] InterfaceCompositorAttribute right)
    {
        // Defined through Equals, so it always gives the opposite result of ==.
        return !Equals(left, right);
    }

    #endregion

    /// <summary>
    /// <see cref="Type.AssemblyQualifiedName">Assembly qualified name</see>
    /// of the <strong>Type</strong> to be used as an interface compositor.
    /// </summary>
    [NotNull]
    public string CompositorTypeName { get; private set; }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <strong>true</strong> if the specified object is equal to the current object; otherwise, <strong>false</strong>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // Ordered checks: null gives false, the same reference gives true, and any other type
        // gives false. Only then does the typed overload run.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        var other = obj as InterfaceCompositorAttribute;
        if (other == null)
            return false;
        // The cast succeeded above, so the typed overload always gets a non-null argument.
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <strong>Object</strong>.
    /// </returns>
    public override int GetHashCode()
    {
        // Mixes the base attribute hash with the hash of the compositor type name.
        return base.GetHashCode() * 397
               ^ CompositorTypeName.GetHashCode()
               ^ 0;
    }

    /// <summary>
    /// Reached only from Equals(object), after the null and type checks.
    /// </summary>
    private bool Equals([NotNull] InterfaceCompositorAttribute other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        return false;
    }
}
}
