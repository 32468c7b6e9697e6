/*
 * Minimal ISite that binds one component to a service provider. GetService forwards to the
 * provider, Container is always null, DesignMode is always false, and Name is a plain settable
 * property that starts as null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class Site : ISite
    {
        public Site([NotNull] IServiceProvider serviceProvider, [NotNull] IComponent component)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(component, nameof(component));

            Component = component;
            _serviceProvider = serviceProvider;
        }

        #region IServiceProvider Members

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // The argument is checked, then forwarded unchanged to the provider given to the
            // constructor; the site adds no services of its own.
            return _serviceProvider.GetService(serviceType.PassThroughNonNull(nameof(serviceType)));
        }

        #endregion IServiceProvider Members

        #region ISite Members

        /// <summary>
        /// Set only by the constructor, which rejects null, so it is non-null on every Site.
        /// </summary>
        [CanBeNull]
        public IComponent Component { get; }

        public IContainer Container { get; } = null;

        public bool DesignMode { get; } = false;

        [CanBeNull]
        public string Name { get; set; } = null;

        #endregion ISite Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly IServiceProvider _serviceProvider;
    }
}
