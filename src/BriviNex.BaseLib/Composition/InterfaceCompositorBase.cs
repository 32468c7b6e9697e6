using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Composition;

/// <summary>
/// A compositor of interfaces of generic type.
/// </summary>
/// <typeparam name="TInterface"> The type of the interface to compose. </typeparam>
[ComVisible(false)]
[Designable(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public abstract class InterfaceCompositorBase<TInterface> : Object2, IAccumulate<TInterface>, IInterfaceCompositor, IReadOnlyList<TInterface>

{
    /// <summary>
    /// Tries to add an interface to the collection and fires the associated events.
    /// </summary>
    /// <param name="service"> The object represented by the interface. </param>
    /// <returns>
    /// True if the interface was added, false if it already existed in the collection.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool TryAdd([NotNull] TInterface service)
    {
        // Cannot add null
        Always.RequiresNotNull(service, nameof(service));

        // The duplicate check, the two hooks and the list change all run under one lock, so two
        // threads adding the same reference cannot both pass the check and insert it twice.
        lock (_synchronize)
        {
            // Check for duplicity
            if (_interfaces.ContainsReference(service))
                return false;

            // BeforeAdd runs while the lock is held and before the list changes; an exception
            // thrown there leaves the collection unchanged and skips AfterAdd.
            BeforeAdd(service);
            // Membership is by reference, so two distinct objects that compare equal can both be
            // stored.
            _interfaces.AddNewReference(service);
            // AfterAdd also runs inside the lock, so an override that calls back into this
            // instance from another thread and waits on it will deadlock.
            AfterAdd(service);

            return true;
        }
    }

    /// <summary>
    /// Tries to remove an interface from the collection and fires the associated events.
    /// </summary>
    /// <param name="service"> The object represented by the interface. </param>
    /// <returns>
    /// True if the interface was removed, false if it did not exist in the collection.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool TryRemove([NotNull] TInterface service)
    {
        // Cannot remove null
        Always.RequiresNotNull(service, nameof(service));

        // The same lock as TryAdd keeps the existence check and the removal atomic against
        // concurrent adds and removes.
        lock (_synchronize)
        {
            // Check whether is not there
            if (!_interfaces.ContainsReference(service))
                return false;

            // BeforeRemove runs before the list changes; if it throws, the service stays in the
            // collection and AfterRemove is not called.
            BeforeRemove(service);
            _interfaces.RemoveExistingReference(service);
            AfterRemove(service);

            return true;
        }
    }

    /// <summary>
    /// Adds an interface to the collection and fires the associated events.
    /// </summary>
    /// <param name="value"> The object represented by the interface. </param>
    [Throws(typeof(ArgumentNullException))]
    public void Add(TInterface value)
    {
        // The null check is repeated here so the exception names "value" rather than the parameter
        // name used inside TryAdd.
        Always.RequiresNotNull(value, nameof(value));

        // The result is dropped, so adding a reference that is already present is silently ignored
        // instead of raising an error.
        TryAdd(value);
    }

    /// <summary>
    /// Gets the number of elements in this instance.
    /// </summary>
    public int Count
    {
        [ThrowsNothing]
        get
        {
            // The count is read under the lock so it never observes a list in the middle of an add
            // or remove.
            lock (_synchronize)
            {
                return _interfaces.Count;
            }
        }
    }

    /// <summary>
    /// Gets an element from the collection at the specified index.
    /// </summary>
    /// <param name="index"> The zero-based index of the element to get. </param>
    [NotNull]
    public TInterface this[int index]
    {
        [ThrowsNothing]
        get
        {
            // An index outside 0..Count-1 throws from the list even though the getter is marked as
            // throwing nothing.
            lock (_synchronize)
            {
                // ReSharper disable once ExceptionNotDocumentedOptional
                return _interfaces[index];
            }
        }
    }

    #region IEnumerable<TInterface> Members

    /// <summary>
    /// Gets an enumerator that is used to iterate through the collection.
    /// </summary>
    [ThrowsNothing]
    public IEnumerator<TInterface> GetEnumerator()
    {
        // The lock only covers creating the enumerator; iteration runs afterwards without it, so
        // an add or remove during a foreach can make the list enumerator throw. Interfaces and
        // SingleInterface take the same route.
        lock (_synchronize)
        {
            return _interfaces.GetEnumerator();
        }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Gets an enumerator that is used to iterate through the collection.
    /// </summary>
    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    /// <summary>
    /// Gets an explicit type of the interface this instance composes.
    /// </summary>
    public Type ComposedInterfaceType
    {
        [ThrowsNothing]
        get => typeof(TInterface);
    }

    /// <summary>
    /// Gets a value indicating whether this instance contains no interfaces.
    /// </summary>
    [ThrowsNothing]
    public bool IsEmpty => _interfaces.Count == 0;

    #region IInterfaceCompositor members

    /// <summary>
    /// Tries to add an interface to the collection and fires the associated events.
    /// </summary>
    /// <param name="item"> The service object to be added. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]

    void IInterfaceCompositor.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));

        // The pattern match rejects objects that do not implement TInterface before they reach the
        // typed Add, so the list only ever holds TInterface instances.
        if (item is not TInterface service)
            throw new ArgumentException($@"Cannot add a service of type ""{item.GetType()}"" to an interface compositor base for interface ""{typeof(TInterface)}"".").SetErrorId("BriviNex.{4CDB20A0}");

        Add(service);
    }

    /// <summary>
    /// Tries to remove an interface from the collection and fires the associated events.
    /// </summary>
    /// <param name="item"> The service object to be removed. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    bool IInterfaceCompositor.Remove(object item)
    {
        Always.RequiresNotNull(item, nameof(item));

        // Unlike Add, a mismatched type throws here rather than returning false, so callers can
        // tell a wrong type apart from an absent item.
        if (item is not TInterface service)
            throw new ArgumentException($@"Cannot remove a service of type ""{item.GetType()}"" from an interface compositor base for interface ""{typeof(TInterface)}"".").SetErrorId("BriviNex.{C9CC50D5}");

        return TryRemove(service);
    }

    #endregion

    /// <summary>
    /// Gets a read-only collection of interfaces contained in this instance.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public ReadOnlyCollection<TInterface> Interfaces
    {
        [ThrowsNothing]
        get
        {
            lock (_synchronize)
            {
                // AsReadOnly wraps the live list rather than copying it, so later adds and removes
                // show up through the returned collection.
                return _interfaces.AsReadOnly();
            }
        }
    }

    /// <summary>
    /// Gets the only interface contained in this instance or null when zero interfaces or more than 1 present
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public TInterface SingleInterface => Interfaces.SoloElementOrDefault();

    /// <summary>
    /// Returns a human-readable string representation of this object.
    /// </summary>
    [ThrowsNothing]
    public override String ToString()
    {
// ReSharper disable once LocalizableElement - string resource is taken directly from source code
        return string.Format(CultureInfo.CurrentCulture, "Count = {0}", _interfaces.Count);
    }

    /// <summary>
    /// A template method that is called after new interface has been added.
    /// </summary>
    /// <param name="service"> The service interface that has been added. </param>
    [Throws(typeof(ArgumentNullException))]
    protected virtual void AfterAdd([NotNull] TInterface service)
    {
        // The base hooks only check the argument; an override can skip calling them without losing
        // any other behaviour.
        Always.RequiresNotNull(service, nameof(service));
    }

    /// <summary>
    /// A template method that is called after existing interface has been removed.
    /// </summary>
    /// <param name="service"> The service interface that has been removed. </param>
    [Throws(typeof(ArgumentNullException))]
    protected virtual void AfterRemove([NotNull] TInterface service)
    {
        Always.RequiresNotNull(service, nameof(service));
    }

    /// <summary>
    /// A template method that is called before new interface is added.
    /// </summary>
    /// <param name="service"> The service interface that is about to be added. </param>
    [Throws(typeof(ArgumentNullException))]
    protected virtual void BeforeAdd([NotNull] TInterface service)
    {
        Always.RequiresNotNull(service, nameof(service));
    }

    /// <summary>
    /// A template method that is called before existing interface is removed.
    /// </summary>
    /// <param name="service"> The service interface that is about to be removed. </param>
    [Throws(typeof(ArgumentNullException))]
    protected virtual void BeforeRemove([NotNull] TInterface service)
    {
        Always.RequiresNotNull(service, nameof(service));
    }

    /// <summary>
    /// Finds the index of the given service interface.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected int FindIndex([NotNull] TInterface service)
    {
        // Cannot search for null
        Always.RequiresNotNull(service, nameof(service));

        // IndexOf uses the default equality comparer, unlike the reference checks in TryAdd and
        // TryRemove, so a type that overrides Equals may report the index of a different instance.
        lock (_synchronize)
        {
            return _interfaces.IndexOf(service);
        }
    }

    /// <summary>
    /// Every element is non-null because TryAdd and the typed-check Add overload reject null first.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private readonly List<TInterface> _interfaces = new();

    /// <summary>
    /// This is a private lock object, so outside code cannot take the same lock and block the
    /// collection.
    /// </summary>
    [NotNull]
    private readonly object _synchronize = new();

    #region Object invariant

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
