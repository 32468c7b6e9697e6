using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Exposes members of an interface for composing objects to fulfill the interface functionality.
/// </summary>
/// <remarks>
/// <para>
/// An interface compositor object is normally an internal implementation of a public interface, which provides
/// capabilities that could normally be performed via .NET inheritance. However, unlike with inheritance, the
/// capabilities can be completely or partially provided by separate items. Moreover, the items can be kept e.g.
/// in a standard .NET collection; they can be added or removed at any time.
/// </para>
/// </remarks>
[ComVisible(false)]
public interface IInterfaceCompositor
{
    /// <summary>
    /// Interface being composed.
    /// </summary>
    [NotNull]
    Type ComposedInterfaceType
    {
        // Marked pure, so reading it must not change compositor state and the value stays fixed
        // for the compositor's lifetime.
        [Pure]
        get;
    }

    /// <summary>
    /// Determines whether the interface compositor is empty, i.e. contains no items.
    /// </summary>
    bool IsEmpty
    {
        // True when no items are held; it changes as Add and Remove are called, so callers should
        // recheck it rather than cache it.
        get;
    }

    /// <summary>
    /// Adds an item to the interface compositor.
    /// </summary>
    /// <param name="item">
    /// Item to be added. Cannot be <see langword="null" />. Must be relevant for composing the interface (this is often checked at run-time).
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Argument #1 (<paramref name="item"/>) is <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Argument #1 (<paramref name="item"/>) is not an instance of a class that is relevant for composing the interface.
    /// </exception>
    /// <remarks>
    /// <para>
    /// If the item is already contained in the interface compositor, an exception is thrown.
    /// </para>
    /// <para>
    /// If the operation succeeds, interface compositor receives a "strong reference" to the item, i.e.
    /// the reference counter of the object (if supported) should be increased.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
	void Add([NotNull] object item);

    /// <summary>
    /// Removes the specified item from the interface compositor.
    /// </summary>
    /// <param name="item">
    /// Item to be removed. Cannot be <see langword="null" />. Must be relevant for composing the interface (this is often checked at run-time).
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Argument #1 (<paramref name="item"/>) is <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Argument #1 (<paramref name="item"/>) is not an instance of a class that is relevant for composing the interface.
    /// </exception>
    /// <returns>
    /// <see langword="true" /> if item is successfully removed; otherwise, <see langword="false" />.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The item can be removed from the interface compositor only if the item is contained in the interface compositor.
    /// If an item is provided that is relevant to composing the interface, but not found in the interface compositor,
    /// <see langword="false" /> is returned.
    /// </para>
    /// <para>
    /// If the operation succeeds, interface compositor gives back its "strong reference" to the item, i.e.
    /// the reference counter of the object (if supported) should be decreased.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    bool Remove([NotNull] object item);
}

}
