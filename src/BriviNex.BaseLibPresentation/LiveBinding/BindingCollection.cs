using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Presentation.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.LiveBinding
{
    /// <summary>
    /// Binding Collection.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [TypeConverter(typeof(CollectionConverter))]
    [DisplayName(@"Binding Collection")]
    public class BindingCollection : ObservableCollection<IAbstractBinding>, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        public BindingCollection()
            : this(null, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        /// <param name="bindingCollection">The binding collection used to initialize the new instance.</param>
        public BindingCollection([NotNull] [ItemNotNull] BindingCollection bindingCollection)
            : this(Always.PassThroughAllNonNull(bindingCollection, nameof(bindingCollection)).ToArray(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        /// <param name="bindings">The bindings added to the collection.</param>
        /// <param name="cloneItems">Determines whether the <paramref name="bindings"/> are to be cloned before adding.</param>
        private BindingCollection([CanBeNull] [ItemNotNull] IAbstractBinding[] bindings, bool cloneItems)
        {
            // Subscribed before the initial items are added, but the handler ignores every change
            // until SetOwner runs. Items added here get their target from the Reset that SetOwner
            // raises.
            CollectionChanged += BindingCollection_CollectionChanged;

            if (bindings != null)
            {
                if (cloneItems)
                {
                    // When copying another collection, the elements go through WeakCloneElements
                    // before being added, rather than the source instances being added as they
                    // are.
                    bindings = bindings.WeakCloneElements().ToArray();
                }

                this.AddRange(bindings);
            }
        }

        /// <summary>
        /// Converts this object's internal representation to a <see cref="BindingBag"/> instance that
        /// holds the bindings of the collection.
        /// </summary>
        /// <returns>A <see cref="BindingBag"/> instance.</returns>
        [NotNull]
        public BindingBag ToBindingBag()
        {
            // ToArray takes a snapshot, so bindings added to or removed from this collection later
            // do not show up in the returned bag.
            return new BindingBag(null, this.ToArray());
        }

        /// <summary>
        /// Sets the owner (the component holding the binding collection) so that each binding can be provided with the
        /// right target component.
        /// </summary>
        /// <param name="component">The owner component.</param>
        public void SetOwner([CanBeNull] IComponent component)
        {
            // Set before the synthetic Reset is raised; otherwise the handler would return early.
            // A null component still counts as set, and the Reset then sets every point binding's
            // target to null.
            _ownerIsSet = true;
            _targetElement = component;
            // A Reset has no NewItems, so the handler walks the whole collection instead. This
            // points every current binding at the new owner.
            BindingCollection_CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        #region ICloneable Interface Implementation

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public virtual object Clone()
        {
            return this.DeepClone();
        }

        #endregion

        /// <summary>
        /// Deep clones this instance to a new instance of <see cref="BindingCollection"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="BindingCollection"/>.</returns>
        [NotNull]
        [ItemNotNull]
        private BindingCollection DeepClone()
        {
            // The copy starts with no owner, so its bindings get no target component until
            // SetOwner is called on the copy.
            return new BindingCollection(this);
        }

        #region CollectionChanged event handler

        /// <summary>
        /// Null until an owner is given, or when the owner was given as null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _targetElement;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ownerIsSet;

        /// <summary>
        /// Handles the system.Collections.Specialized.notifycollectionchangedeventhandler event of the bindingcollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void BindingCollection_CollectionChanged([NotNull] object sender, [NotNull] System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Without an owner there is nothing to point the bindings at, so changes made before
            // SetOwner are left for its Reset to pick up.
            if (!this._ownerIsSet)
                return;

            bool doAdd = false;
            bool doRemove = false;
            bool replaceAll = false;

            // Move only reorders items and sets no flag, so targets stay as they are.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    doAdd = true;
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    doRemove = true;
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    doAdd = true;
                    doRemove = true;
                    break;

                // A Reset carries no OldItems, so only the bindings still in the collection are
                // touched. After a Clear that means none.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    doAdd = true;
                    replaceAll = true;
                    break;
            }

            // Additions are handled before removals, so for a Replace the new item is pointed
            // first and the old one is cleared afterwards.
            if (doAdd)
            {
                // The sender is this collection for both real and synthetic events.
                System.Collections.IList items = replaceAll ? sender as ObservableCollection<IAbstractBinding> : e.NewItems;
                if (items != null)
                {
                    foreach (object abstractBinding in items)
                    {
                        // Only point bindings carry a value target; other binding kinds are
                        // skipped.
                        PointBinding pointBinding = abstractBinding as PointBinding;
                        if (pointBinding != null)
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            pointBinding.ValueTarget.TargetComponent = this._targetElement;
                        }
                    }
                }
            }

            if (doRemove)
            {
                System.Collections.IList items = e.OldItems;
                if (items != null)
                {
                    foreach (object abstractBinding in items)
                    {
                        PointBinding pointBinding = abstractBinding as PointBinding;
                        if (pointBinding != null)
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            pointBinding.ValueTarget.TargetComponent = null;
                        }
                    }
                }
            }
        }

        #endregion // CollectionChanged event handler
    }
}
