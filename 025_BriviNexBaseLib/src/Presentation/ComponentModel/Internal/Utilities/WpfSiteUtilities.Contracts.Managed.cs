#pragma warning disable 1591

#define CODE_ANALYSIS
#define CONTRACTS_FULL

using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// Contract surface for the site helpers: each body states only argument and result rules, so
    /// the null checks here are the whole of what these members enforce.
    /// </summary>
    internal static class WpfSiteUtilities
    {
        /// <summary>
        /// Sets the presentation context of a component.
        /// </summary>
        /// <param name="component">Component.</param>
        /// <param name="presentationContext">Presentation context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetPresentationContext([NotNull] System.ComponentModel.IComponent component, [CanBeNull] IPresentationContext presentationContext)
        {
            // The presentation context itself may be null; only the component is required.
            ContractUtils.RequiresNotNull(component, "component");
        }

        /// <summary>
        /// Returns the presentation context of a component.
        /// </summary>
        /// <param name="component">Component.</param>
        /// <returns> Presentation context.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static IPresentationContext GetPresentationContext([NotNull] System.ComponentModel.IComponent component)
        {
            // The null return only satisfies the compiler; callers must still treat the result as
            // possibly null, as the annotation says.
            ContractUtils.RequiresNotNull(component, "component");
            return null;
        }

        /// <summary>
        /// Sets the name of a component.
        /// </summary>
        /// <param name="component">Component.</param>
        /// <param name="name">Name.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetName([NotNull] System.ComponentModel.IComponent component, [NotNull] string name)
        {
            // Both the component and the name are required; an empty name is not rejected here.
            ContractUtils.RequiresNotNull(component, "component");
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Sets the name to components.
        /// </summary>
        /// <param name="namedElements">The named elements.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetNameToComponents([NotNull] System.Collections.Generic.IEnumerable<NamedElement> namedElements)
        {
            // Only the sequence is checked, not its items, so null entries are not ruled out by
            // this contract.
            ContractUtils.RequiresNotNull(namedElements, "namedElements");
        }

        /// <summary>
        /// Sets the name to a components.
        /// </summary>
        /// <param name="component">Component.</param>
        /// <param name="name">Name.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetNameToComponent([NotNull] System.ComponentModel.IComponent component, [NotNull] string name)
        {
            ContractUtils.RequiresNotNull(component, "component");
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Unlike the public getters, this one promises a non-null site, so callers need no null
        /// check on its result.
        /// </summary>
        [return: NotNull]
        private static WpfSite CreateWpfSite([NotNull] System.ComponentModel.IComponent component)
        {
            ContractUtils.RequiresNotNull(component, "component");
            // The ensures call must come before the return so the contract rewriter can bind it to
            // the result.
            ContractUtils.EnsuresNotNullResult<WpfSite>();
            return default(WpfSite);
        }
    }
}
