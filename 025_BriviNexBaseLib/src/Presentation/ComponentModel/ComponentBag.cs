/*
 * Holds a set of components and a set of extender property values in two collections exposed
 * through get-only properties, so markup and designers add to the existing collections instead of
 * replacing them. The ContentProperty attribute sends child elements written in XAML into
 * Components. Disposing empties both collections, and the ShouldSerialize methods keep empty
 * collections out of serialized output.
 */
namespace BriviNex.BaseLib.Presentation.ComponentModel
{
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Markup;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

    /// <summary>
    /// Represents a component bag. A component bag is a container of of component and
    /// extender provider values.
    /// </summary>
    [Serializable]
    [Designable]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A component bag. Contains a collection of components.")]
    [ContentProperty("Components")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ComponentBag : IDisposable
    {
        #region Private fields

        private readonly ObservableCollection<IComponent> _components;

        private readonly ComponentExtensionCollection _extensions;

        private bool _disposed;

        #endregion

        #region Constructor

        #endregion

        #region Internal properties

        /// <summary>
        /// Content visibility makes the designer serializer write the items of this collection
        /// instead of the collection object itself.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gets a collection of components.")]
        [NotNull]
        public ObservableCollection<IComponent> Components
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return this._components; }
        }


        /// <summary>
        /// Hidden from the property grid but still serialized item by item, like Components.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gets a collection of extender property values.")]
        [Browsable(false)]
        [NotNull]
        public ComponentExtensionCollection Extensions
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return this._extensions; }
        }

        [CanBeNull]
        internal FrameworkElement Owner { get; set; }

        #endregion

        #region Public instance methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // The format string from the resource file receives the component count, so the text
            // reflects the bag's size at the time of the call.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ComponentBag_ToStringTextFormat, this.Components.Count);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleans up all resources held by this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing more: the collections are cleared at most once,
            // and only if the first call passes true.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Clearing drops the bag's references to its components and extensions; the
                    // items themselves are not disposed here.
                    this.Components.Clear();
                    this.Extensions.Clear();
                }
            }
            this._disposed = true;
        }


        /// <summary>
        /// Cleans up all resources held by this object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        public void Dispose()
        {
            // The public Dispose always takes the managed-cleanup path.
            this.Dispose(true);
        }


        #endregion

        #region Object invariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Components != null);
            Contract.Invariant(this.Extensions != null);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Found by name through the component model's ShouldSerialize convention; returning false
        /// for an empty collection leaves the property out of serialized output.
        /// </summary>
        private bool ShouldSerializeComponents()
        {
            return this.Components.Count > 0;
        }


        private bool ShouldSerializeExtensions()
        {
            return this.Extensions.Count > 0;
        }

        #endregion
    }
}
