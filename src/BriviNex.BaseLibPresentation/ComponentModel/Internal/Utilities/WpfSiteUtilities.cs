using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// WPF component Site utilities.
    /// </summary>
    internal static class WpfSiteUtilities
    {
        /// <summary>
        /// Sets the WPF presentation context of the component.
        /// </summary>
        public static void SetPresentationContext([NotNull] IComponent component, [CanBeNull] IPresentationContext presentationContext)
        {
            // Replaces any non-WpfSite site on the component, keeping its name, before the context
            // is stored.
            var site = CreateWpfSite(component);
            site.PresentationContext = presentationContext;

            // Retrieve the name of the component from the name scope, if there.
            if (string.IsNullOrEmpty(site.Name))
            {
                // A name already on the site is kept; only an unnamed site is filled from the name
                // scope, and an empty lookup leaves it unnamed.
                var name = NameScopeHelper.GetRegisteredName(component, site);

                if (!string.IsNullOrEmpty(name))
                {
                    site.Name = name;
                }
            }
        }

        /// <summary>
        /// Returns the WPF presentation context of the component.
        /// </summary>
        [CanBeNull]
        public static IPresentationContext GetPresentationContext([NotNull] IComponent component)
        {
            // Returns null for components whose site is missing or is not a WpfSite; this getter
            // never creates a site.
            return (component.Site as WpfSite)?.PresentationContext;
        }

        /// <summary>
        /// Sets the WPF name of the component.
        /// </summary>
        public static void SetName([NotNull] IComponent component, [NotNull] string name)
        {
            var site = CreateWpfSite(component);
            site.Name = name;
        }

        /// <summary>
        /// Sets the Site.Name to all components specified by the specified <see cref="NamedElement" />s.
        /// </summary>
        public static void SetNameToComponents([NotNull] System.Collections.Generic.IEnumerable<NamedElement> namedElements)
        {
            foreach (var namedElement in namedElements)
            {
                if (namedElement?.Element is IComponent component)
                {
                    SetNameToComponent(component, namedElement.Name);
                }
            }
        }

        /// <summary>
        /// Sets the <c>Site.Name</c> of the specified <see cref="IComponent" />.
        /// </summary>
        public static void SetNameToComponent([NotNull] IComponent component, [NotNull] string name)
        {
            // Ordinal comparison skips the write when the name is unchanged, so a component with a
            // foreign site keeps that site when no rename is needed.
            if (!string.Equals(name, component.Site?.Name, StringComparison.Ordinal))
            {
                SetName(component, name);
            }
        }

        [NotNull]
        private static WpfSite CreateWpfSite([NotNull] IComponent component)
        {
            // An existing WpfSite is reused, so its presentation context survives repeated calls.
            if (!(component.Site is WpfSite site))
            {
                var existingName = component.Site?.Name;
                site = new WpfSite(component);
                // Prevent potential overwriting the existing name.
                if (!string.IsNullOrEmpty(existingName))
                {
                    site.Name = existingName;
                }
                // Assigning the new site replaces the previous one; only its name is carried over,
                // any other service it offered is not.
                component.Site = site;
            }

            return site;
        }
    }
}
