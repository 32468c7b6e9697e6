using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel
{
/// <summary>
/// A component bag. Contains a collection of components.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[TypeConverter(typeof(BriviNex.BaseLib.ComponentModel.Internal.ExpandableObjectConverterWpf))]
[DisplayName("Component Bag")]
[Description("A component bag. Contains a collection of components.")]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ContentProperty(nameof(Components))]
public class ComponentBag : IDisposable
{
    /// <summary>
    /// Created once in the constructor and never replaced, so handlers attached to its change
    /// events stay valid for the bag's lifetime.
    /// </summary>
    [NotNull]
    private readonly ObservableCollection<IComponent> _components;

    /// <summary>
    /// Readonly and non-null, for the same reason as the component list.
    /// </summary>
    [NotNull]
    private readonly ComponentExtensionCollection _extensions;

    #region Constructor

    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    public ComponentBag()
    {
        var components = new ObservableCollection<IComponent>();
        _components = components;
        _extensions = new ComponentExtensionCollection();
    }

    #endregion

    /// <summary>
    /// Gets a collection of components.
    /// </summary>
    [NotNull, ItemNotNull]
    [Description("Gets a collection of components.")]
    [DisplayName("Components")]
    [TypeConverter(typeof(CollectionConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ObservableCollection<IComponent> Components
    {
        [Pure]
        get
        {
            return _components;
        }
    }

    /// <summary>
    /// Gets a collection of extender property values.
    /// </summary>
    [NotNull, ItemNotNull]
    [Description("Gets a collection of extender property values.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false)]
    public ComponentExtensionCollection Extensions
    {
        [Pure]
        get
        {
            return _extensions;
        }
    }

    /// <summary>
    /// Settable only from within this assembly; it may be null, and the bag itself never reads it.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrameworkElement Owner
    {
        get; set;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _disposed;

    #region Other Overridden Methods

    [MustUseReturnValue]
    public override string ToString()
    {
        // The text is filled in with the current component count, so it changes as components are
        // added or removed.
        return string.Format(CultureInfo.CurrentCulture, Resource1.ComponentBag_ToStringTextFormat, Components.Count);
    }

    #endregion

    #region IDisposable members

    /// <summary>
    /// Releases the unmanaged and optionally the managed resources used by this object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls do nothing after the first.
        if (!_disposed)
        {
            if (disposing)
            {
                // Release all managed resources

                // First turn off all the binding extenders
                foreach (IComponent component in Components)
                {
                    // Only components of this type are switched off; all others are just dropped
                    // from the list.
                    var bindingExtender = component as global::BriviNex.BaseLib.LiveBinding.BindingExtender;
                    if (bindingExtender != null)
                    {
                        // Live bindings are taken offline before the list is cleared, because once
                        // cleared the bag can no longer reach them.
                        bindingExtender.Online = false;
                    }
                }
                // Free all the memory
                Components.Clear();
                // Extensions are dropped after the components they belong to, and neither is
                // disposed here.
                Extensions.Clear();
            }

            // Release all resources
            _disposed = true;
        }
    }

    /// <summary>
    /// Releases all managed resources used by this object.
    /// </summary>
    /// <exclude/>
    public void Dispose()
    {
        // There is no finalizer, so only the managed path is ever taken.
        Dispose(true);
    }

    #endregion

    #region Object Invariant

    /// <summary>
    /// Defines the object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Serialization Support Methods

    private bool ShouldSerializeComponents()
    {
        // An empty component list is left out of designer serialization.
        return Components.Count > 0;
    }

    private bool ShouldSerializeExtensions()
    {
        // Likewise, an empty extension list is not written.
        return Extensions.Count > 0;
    }

    #endregion
}
}
