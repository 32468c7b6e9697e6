/*
 * Minimal IComponent holding one non-null object fixed at construction, together with a settable
 * Site and a Disposed event. Disposing follows the usual pattern: the public Dispose calls the
 * virtual Dispose(true) and then suppresses finalization. The only work Dispose(true) does is
 * raise Disposed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    /// <summary>
    /// A component wrapping an untyped value.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable, Designer("BriviNex.BaseLib.Forms.Design.ValueComponentDesigner, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A component wrapping an untyped value."), DisplayName("Value Component")]
    [ToolboxItem(false), TypeConverter(typeof(ExpandableObjectConverter))]
    public class ValueComponent : IComponent
    {
        public ValueComponent([NotNull] object value)
        {
            // Null is rejected, so Value is non-null on every instance.
            Always.RequiresNotNull(value, nameof(value));
            Value = value;
        }

        /// <summary>
        /// <see cref="IComponent"/>.
        /// </summary>
        [NotNull, Description("The value this component represents."), DisplayName("Value")]
        public object Value { get; }

        #region IComponent Members

        /// <summary>
        /// <see cref="IComponent.Site"/>
        /// </summary>
        [CanBeNull, Description("Gets or sets the ISite associated with the IComponent."), DisplayName("Site"), DefaultValue(null)]
        public ISite Site
        { get; set; }

        /// <summary>
        /// <see cref="IComponent.Disposed"/>
        /// </summary>
        [Description("Represents the method that handles the Disposed event of a component."), DisplayName("Disposed")]
        [field: NonSerialized]
        public event EventHandler Disposed;

        #endregion IComponent Members

        #region IDisposable Members

        /// <summary>
        /// <see cref="IDisposable"/>.
        /// </summary>
        public void Dispose()
        {
            // Subclasses that override Dispose(bool) need to call the base version, or Disposed is
            // no longer raised.
            Dispose(true);
            // This class declares no finalizer, so the call matters only for subclasses that add
            // one.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members

        /// <summary>
        /// <see cref="IComponent"/>.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Notify handlers the object is disposed
            OnDisposed();
        }

        private void OnDisposed()
        {
            // Skipped when no handler is attached. The disposing flag is not consulted, and the
            // event is raised on every Dispose call, repeated calls included.
            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }
}
