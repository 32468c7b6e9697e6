namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Site that provides a licensing context; <c>ILicensingContextHolder</c> is implemented explicitly.
    /// </summary>
    [global::System.CLSCompliant(true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class LicensingSite : global::BriviNex.BaseLib.Licensing.ILicensingContextHolder, global::System.ComponentModel.ISite
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLib.ComponentModel.Internal.LicensingSite"/> class.
        /// </summary>
        public LicensingSite([global::JetBrains.Annotations.NotNull] global::System.ComponentModel.IComponent component, [global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.Licensing.LicensingContext context)
        {
            // Both arguments are checked before any field is set, so a failed check leaves no
            // half-built site.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(component, nameof(component));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(context, nameof(context));

            // Component is fixed for the life of the site; only the context can be replaced later,
            // and only through the explicitly implemented interface.
            this.Component = component;
            ((global::BriviNex.BaseLib.Licensing.ILicensingContextHolder)this).Context = context;
        }

        /// <summary>
        /// _Context.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::JetBrains.Annotations.NotNull]
        private global::BriviNex.BaseLib.Licensing.LicensingContext _context;

        /// <summary>
        /// Gets the value of <c>Context</c>
        /// </summary>
        global::BriviNex.BaseLib.Licensing.LicensingContext global::BriviNex.BaseLib.Licensing.ILicensingContextHolder.Context
        {
            get
            {
                return this._context;
            }
            set
            {
                // The context may be swapped, but never to null, so the getter never hands out a
                // null context once construction succeeds.
                global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

                this._context = value;
            }
        }

        /// <summary>
        /// Gets the value of <c>Component</c>.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        public global::System.ComponentModel.IComponent Component { get; }

        /// <summary>
        /// Gets the value of <c>Container</c>.
        /// </summary>
        public global::System.ComponentModel.IContainer Container
        {
            get
            {
                // This site has no container and never reports design mode; it exists only to
                // carry the licensing context to the component.
                return null!;
            }
        }

        /// <summary>
        /// Gets the value of <c>DesignMode</c>.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the value of <c>Name</c>.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        public string Name { get; set; }

        /// <summary>
        /// GetService.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        public object GetService([global::JetBrains.Annotations.NotNull] global::System.Type serviceType)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Only an exact request for the context holder type is answered; every other service
            // type yields null, including base or derived interfaces.
            if (serviceType == typeof(global::BriviNex.BaseLib.Licensing.ILicensingContextHolder))
            {
                return this;
            }
            return null!;
        }

        /// <summary>
        /// Asserts that the object invariant holds.
        /// </summary>
        [global::JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
