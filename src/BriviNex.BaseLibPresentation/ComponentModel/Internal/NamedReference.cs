using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// A component that stands for an object by its WPF name. The reference is its own site, so the
    /// site name is the referenced name; the referenced object, when known, is the proxied object.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class NamedReference : INamedReference, IComponent, ISite, IObjectProxy, ICloneable
    {
        [NotNull]
        private readonly string _name;

        [CanBeNull]
        private readonly object _reference;

        /// <summary>
        /// Initializes an instance that refers to a name whose object is not known (yet).
        /// </summary>
        /// <param name="name">The referenced name.</param>
        public NamedReference([NotNull] string name)
        {
            _name = Always.PassThroughNonNull(name, nameof(name));
        }

        /// <summary>
        /// Initializes an instance that refers to a name and the object known under it.
        /// </summary>
        /// <param name="name">The referenced name.</param>
        /// <param name="reference">The object referred to; an object proxy stands for its proxied object.</param>
        public NamedReference([NotNull] string name, [NotNull] object reference)
            : this(name)
        {
            _reference = Always.PassThroughNonNull(reference, nameof(reference));
        }

        /// <summary>
        /// Initializes an instance by copying the name and the current object of another named reference.
        /// </summary>
        /// <param name="namedReference">The reference to copy.</param>
        public NamedReference([NotNull] INamedReference namedReference)
            : this(Always.PassThroughNonNull(namedReference, nameof(namedReference)).GetReferenceName())
        {
            _reference = namedReference.GetCurrentReference();
        }

        /// <summary>
        /// Gets the object referred to, or null while it is not known.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ProxiedObject => (_reference as IObjectProxy)?.ProxiedObject ?? _reference;

        /// <inheritdoc />
        public string GetReferenceName() => _name;

        /// <inheritdoc />
        public object GetCurrentReference() => ProxiedObject;

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public virtual object Clone() => new NamedReference(this);

        /// <inheritdoc />
        public override string ToString() => _name;

        #region IComponent and ISite members

        /// <inheritdoc />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISite Site
        {
            get => this;
            set { }
        }

        /// <inheritdoc />
        public event EventHandler Disposed;

        /// <inheritdoc />
        public void Dispose() => Disposed?.Invoke(this, EventArgs.Empty);

        IComponent ISite.Component => this;

        IContainer ISite.Container => null;

        bool ISite.DesignMode => false;

        string ISite.Name
        {
            get => _name;
            set { }
        }

        object IServiceProvider.GetService(Type serviceType) => null;

        #endregion
    }
}
