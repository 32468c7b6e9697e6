/*
 * Holds an observable list of element extensions and acts as one extension itself, so one owner
 * assignment reaches every child. SetOwner stores the component collection and owner, then raises
 * a synthetic Reset through the collection-changed handler, which pushes the owner to every
 * current child. After that, added children receive the owner and removed children are detached
 * with nulls. Every list change also raises property-changed notifications. Clone builds a copy
 * whose children come from ObjectUtilities.WeakClone.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.BaseLib.Presentation.ComponentModel
{
    /// <summary>
    /// Contains a collection of element extensions.
    /// </summary>
    /// <remarks>
    /// Corresponds to lib.base's <see cref="BriviNex.BaseLib.ComponentModel.ExtensionCollection"/>.
    /// </remarks>
    [CLSCompliant(true), ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverterWpf))]
    [ContentProperty("Extensions")]
    [Serializable]
    [DisplayName("Element Extensions")]
    [Description("Contains a collection of element extensions.")]
    public sealed class ElementExtensions : IElementExtension, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a collection of extensions held in this element extensions.
        /// </summary>
        [Description("Gets a collection of extensions held in this element extensions.")]
        [NotNull, ItemNotNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CollectionConverter))]
        public ObservableCollection<IElementExtension> Extensions { [Pure]get; }


        /// <summary>
        /// Gets the owner (i.e. the component that contains this extension).
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComponent Owner
        {
            [Pure]
            get { return _owner; }

            // Private, so the owner changes only through SetOwner or the copy constructor.
            private set
            {
                _owner = value;
                // The flag is set before the handler runs, because the handler pushes owners only
                // once it is true. Children added before any owner was set receive nothing until
                // this Reset reaches them.
                _ownerIsSet = true;
                // Setting an owner is something similar to adding an extension.
                // Redirect to the extension added handler.
                Extensions_CollectionChanged(Extensions, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }


        /// <summary>
        /// Indicates whether there are no extensions in this element extensions.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Indicates whether there are no extensions in this element extensions.")]
        [DisplayName("Is Empty")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            // A new instance is empty, which matches the DefaultValue(true) declared above.
            [Pure]
            get { return (Extensions.Count <= 0); }
        }


        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <returns>
        /// The count of extensions in this element extensions.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Yields just the count, for example "3" for three extensions.
            return (Extensions.Count.ToString(System.Globalization.CultureInfo.CurrentCulture));
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public ElementExtensions()
        {
            var extensions = new ObservableCollection<IElementExtension>();
            // The handler is attached before the collection is published, so no change to it can
            // escape owner propagation.
            extensions.CollectionChanged += new NotifyCollectionChangedEventHandler(Extensions_CollectionChanged);
            Extensions = extensions;
        }


        /// <summary>
        /// Private; reached only through Clone and DeepClone. Chaining to this() creates and
        /// subscribes the collection before any item is added.
        /// </summary>
        ElementExtensions([NotNull] ElementExtensions elementExtensions)
            : this()
        {
            // Assigning through the setter marks the owner as set even when the source owner is
            // null. Only the owner is carried over, so _components stays null and copied children
            // receive a null component collection.
            Owner = elementExtensions.Owner;
            foreach (IElementExtension elementExtension in elementExtensions.Extensions)
            {
                // Items whose clone comes back null are skipped, so the copy can hold fewer
                // extensions than the source.
                IElementExtension clonedElementExtension = ObjectUtilities.WeakClone(elementExtension);
                if (clonedElementExtension != null)
                    Extensions.Add(clonedElementExtension);
            }
        }


        #region IElementExtension Members

        /// <summary>
        /// Marks a component as being owned by this extension.
        /// </summary>
        void IElementExtension.SetOwner(IComponent component, ComponentCollection components)
        {
            // The argument is checked before any field is written.
            Always.RequiresNullOrAllNotNull(components, "components");

            // Must precede the Owner assignment, because the setter's Reset handler passes
            // _components on to every child.
            _components = components;
            Owner = component;
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            return DeepClone();
        }

        #endregion


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        private void OnAllExtensionsChanged()
        {
            // Two notifications are raised, Extensions first.
            OnPropertyChanged("Extensions");
            OnPropertyChanged("");
        }


        private void OnPropertyChanged([NotNull] string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            PropertyChangedEventHandler h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }


        [NotNull]
        private ElementExtensions DeepClone()
        {
            // call copy constructor
            return new ElementExtensions(this);
        }


        /// <summary>
        /// Runs for real list changes and for the synthetic Reset from the Owner setter. Move sets
        /// no flag, so it only raises notifications.
        /// </summary>
        private void Extensions_CollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            // Decipher the action.
            bool added = false;
            bool removed = false;
            bool allCollection = false;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    added = true;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    removed = true;
                    break;
                // A replacement both attaches the new item and detaches the old one.
                case NotifyCollectionChangedAction.Replace:
                    added = true;
                    removed = true;
                    break;
                // A Reset carries no NewItems, so the whole collection is re-walked instead. For
                // example, with three children, setting the owner calls SetOwner on all three.
                case NotifyCollectionChangedAction.Reset:
                    added = true;
                    allCollection = true;
                    break;
            }

            // Take action.
            if (added && _ownerIsSet)
            {
                // For Reset, the sender is the collection itself. After a Clear() it is empty, so
                // nothing is attached.
                IList newItems = (!allCollection) ? e.NewItems : (sender as ObservableCollection<IElementExtension>);
                if (newItems != null)
                    foreach (object newItem in newItems)
                    {
                        if (newItem is IElementExtension elementExtension)
                        {
                            // Children receive the same component collection this object was
                            // given, so nested ElementExtensions propagate further down.
                            elementExtension.SetOwner(_owner, _components);
                        }
                    }
            }
            if (removed && _ownerIsSet)
            {
                IList oldItems = e.OldItems;
                if (oldItems != null)
                    foreach (object oldItem in oldItems)
                    {
                        if (oldItem is IElementExtension elementExtension)
                        {
                            // Detached children are cleared with nulls, but only once an owner has
                            // been set. Before that, removal leaves them untouched.
                            elementExtension.SetOwner(null, null);
                        }
                    }
            }

            // Notifications are raised for every action, even when no owner is set yet.
            OnAllExtensionsChanged();
        }


        /// <summary>
        /// Found by the designer serializer through the ShouldSerialize naming pattern. An empty
        /// list is left out of the serialized output.
        /// </summary>
        private bool ShouldSerializeExtensions()
        {
            return (!IsEmpty);
        }


        #region Private and Private fields and properties

        /// <summary>
        /// Not serialized, so a deserialized instance has a null component collection until
        /// SetOwner is called again.
        /// </summary>
        [NonSerialized]
        [CanBeNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ComponentCollection _components;


        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _owner;

        /// <summary>
        /// Separates "owner never assigned" from "owner assigned as null". The latter still
        /// detaches removed children and pushes null owners to added ones.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ownerIsSet;

        #endregion


        #region Object Invariant

        /// <summary>
        /// Checks invariant. Intentionally empty.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // no invariant
        }

        #endregion


    }
}
