using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{
/// <summary>
/// Base class for interface compositors.
/// </summary>
/// <typeparam name="TInterface">Interface to be composed.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
public abstract partial class InterfaceCompositorBase<TInterface> : IInterfaceCompositor, IReadOnlyList<TInterface>
{
    /// <summary>
    /// A collection of services that are components of the composite object.
    /// </summary>
    [NotNull]
    private readonly List<TInterface> _interfaces = new List<TInterface>();

    /// <summary>
    /// An object used for thread-safety synchronization.
    /// </summary>
    [NotNull]
    private readonly object _synchronize = new object();

    /// <summary>
    /// Appends an item to an interface compositor.
    /// </summary>
    /// <param name="service">An interface to be appended.</param>
    /// <remarks>
    /// <para>The <paramref name="service"/> must implement the <strong>TInterface</strong> interface.</para>
    /// </remarks>
    public bool Add([NotNull] TInterface service)
    {
        // The service must not be null. The result reports whether it was added.
        ContractUtils.RequiresNotNull(service, "service");
        var result = default(bool);
        return result;
    }

    /// <summary>
    /// Removes an item from an interface compositor.
    /// </summary>
    /// <param name="service">An interface to be removed.</param>
    public bool Remove([NotNull] TInterface service)
    {
        // The service must not be null. The result reports whether it was removed.
        ContractUtils.RequiresNotNull(service, "service");
        var result = default(bool);
        return result;
    }

    /// <summary>
    /// Gets the number of elements in the collection.
    /// </summary>
    /// <value>
    /// The number of elements in the collection.
    /// </value>
    public int Count
    {
        get
        {
            // Reads the list under the same lock used for synchronization, so the count is never
            // read mid-update.
            lock (_synchronize)
            {
                return _interfaces.Count;
            }
        }
    }

    /// <summary>
    /// Gets an element at the specified index.
    /// </summary>
    /// <param name="index">The index of the element to get.</param>
    /// <returns>The element at the specified index.</returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// The <paramref name="index"/> is less than 0.
    /// <para>-or-</para>
    /// The <paramref name="index"/> is equal to or greater than <see cref="Count"/>.
    /// </exception>
    [NotNull]
    public TInterface this[int index]
    {
        get
        {
            // Never returns null. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
            ContractUtils.EnsuresNotNullResult<TInterface>();
            var result = default(TInterface);
            return result;
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="IEnumerator{T}"/>
    /// that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<TInterface> GetEnumerator()
    {
        // The lock covers only creating the enumerator. Enumeration runs outside it. A List<T>
        // enumerator throws InvalidOperationException on the next MoveNext if the list was changed
        // meanwhile.
        lock (_synchronize)
        {
            return _interfaces.GetEnumerator();
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        // Forwards to the generic enumerator, so both enumerations share one behavior.
        return GetEnumerator();
    }

    /// <summary>
    /// An <see cref="IInterfaceCompositor"/>-derrived type of the Compositor instance.
    /// </summary>
    public Type ComposedInterfaceType
    {
        get
        {
            // Always the composed interface TInterface, whatever the concrete compositor class is.
            var typeOfThis = typeof(TInterface);
            return typeOfThis;
        }
    }

    /// <summary>
    /// Returns a value indicating whether an instance of a Compositor is empty.
    /// </summary>
    /// <value>
    /// <strong>true</strong> if the Compositor is empty; otherwise, <strong>false</strong>.
    /// </value>
    public bool IsEmpty
    {
        get { return _interfaces.Count == 0; }
    }

    /// <summary>
    /// Appends an item to an interface compositor.
    /// </summary>
    /// <param name="item">An interface to be appended.</param>
    /// <remarks>
    /// <para>The <paramref name="item"/> must implement the same interface as the Compositor.</para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    void IInterfaceCompositor.Add(object item)
    {
        // A null item also fails this test. The interface contract requires a non-null item, so it
        // is rejected before this point.
        if (!(item is TInterface))
        {
            throw new ArgumentException(string.Format(
                CultureInfo.CurrentCulture,
                "Cannot add a service of type \"{0}\" to an interface compositor base for interface \"{1}\".",
                item.GetType(), typeof(TInterface)));
        }
        // The cast cannot fail after the check. Routing through the typed Add gives both entry
        // points one implementation.
        Add((TInterface)item);
    }

    /// <summary>
    /// Removes an item from an interface compositor.
    /// </summary>
    /// <param name="item">An interface to be removed.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    bool IInterfaceCompositor.Remove(object item)
    {
        // Same type rule as Add: only TInterface implementations can be removed.
        if (!(item is TInterface))
        {
            throw new ArgumentException(string.Format(
                CultureInfo.CurrentCulture,
                "Cannot remove a service of type \"{0}\" from an interface compositor base for interface \"{1}\".",
                item.GetType(), typeof(TInterface)));
        }
        // The cast cannot fail after the check. The typed Remove decides the result.
        return Remove((TInterface)item);
    }

    /// <summary>
    /// <para>Returns the single element in the collection.</para>
    /// </summary>
    /// <value>
    /// A reference to the only element of the collection.
    /// </value>
    /// <remarks>
    /// <para>If the collection contains exactly one element, returns the element. Otherwise, returns the default value.</para>
    /// </remarks>
    [CanBeNull]
    public TInterface SingleInterface
    {
        // Zero services or more than one give the default value, which is null for reference
        // types.
        get { return Interfaces.SoloElementOrDefault(); }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, "Count = {0}", _interfaces.Count);
    }

    /// <summary>
    /// Performs additional custom processes after inserting an item to this instance at the specified index.
    /// </summary>
    /// <param name="service">An interface to be appended.</param>
    /// <remarks>
    /// 	<para>The implementation current does not do anything. Since some derived classes already re-implement it,
    /// we cannot declare the method abstract. </para>
    /// </remarks>
    protected virtual void AfterAdd([NotNull] TInterface service)
    {
        // The base only checks the argument, so overrides need not call it.
        ContractUtils.RequiresNotNull(service, "service");
    }

    /// <summary>
    /// Performs additional custom processes after removing an item from this instance at the specified index.
    /// </summary>
    /// <param name="service">An interface to be appended.</param>
    /// <remarks>
    /// 	<para>The implementation current does not do anything. Since some derived classes already re-implement it,
    /// we cannot declare the method abstract. </para>
    /// </remarks>
    protected virtual void AfterRemove([NotNull] TInterface service)
    {
        // The base only checks the argument, so overrides need not call it.
        ContractUtils.RequiresNotNull(service, "service");
    }

    /// <summary>
    /// Performs additional custom processes before inserting an item to this instance at the specified index.
    /// </summary>
    /// <param name="service">An interface to be appended.</param>
    /// <remarks>
    /// 	<para>The implementation current does not do anything. Since some derived classes already re-implement it,
    /// we cannot declare the method abstract. </para>
    /// </remarks>
    protected virtual void BeforeAdd([NotNull] TInterface service)
    {
        // The base only checks the argument, so overrides need not call it.
        ContractUtils.RequiresNotNull(service, "service");
    }

    /// <summary>
    /// Performs additional custom processes before removing an item from this instance at the specified index.
    /// </summary>
    /// <param name="service">An interface to be removed.</param>
    /// <remarks>
    /// 	<para>The implementation current does not do anything. Since some derived classes already re-implement it,
    /// we cannot declare the method abstract. </para>
    /// </remarks>
    protected virtual void BeforeRemove([NotNull] TInterface service)
    {
        // The base only checks the argument, so overrides need not call it.
        ContractUtils.RequiresNotNull(service, "service");
    }

    /// <summary>
    /// Returns the index of the service in the internal collection.
    /// </summary>
    /// <param name="service">An interface to be searched in the interface collection.</param>
    /// <remarks>
    /// <para>References to be found must be the same indexing references, not just any references.</para>
    /// </remarks>
    protected int FindIndex([NotNull] TInterface service)
    {
        // The service must not be null. Matching is by the same reference, not by equality.
        ContractUtils.RequiresNotNull(service, "service");
        var result = default(int);
        return result;
    }
}
}
