using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="System.ComponentModel.IComponent"/>
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IComponentExtension
    {
        /// <summary>
        /// Notifies the design service that the specified design component was changed.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If you change an instance of a design component at design time,
        /// you should call this method to notify the design service that
        /// your change occurred.
        /// Altering property values on a design component without calling <b>NotifyDesignerOfChange</b>
        /// will not take effect properly at design time because the underlying component is
        /// never actually altered.</para>
        /// 
        /// <para>
        /// This method does nothing if the <paramref name="component"/>
        /// is not currently sited, or if the component is not hosted in the designer.
        /// This makes the method safe to use both at design-time and at run-time.</para>
        /// </remarks>
        /// <seealso cref="IComponentChangeService.OnComponentChanging"/>
        /// <seealso cref="IComponentChangeService.OnComponentChanged"/>
        /// <exception cref="System.ArgumentNullException"><P>
        /// If <b>component</b> is <b>null</b>.</P>
        /// </exception> 
        [Throws(typeof(ArgumentNullException))]
        public static void NotifyDesignerOfChange([NotNull] this IComponent component)
        {
            // Only a null component throws; every other failure to find a service ends silently.
            Always.RequiresNotNull(component, nameof(component));

            // With no site, or a site that offers no designer host, the component is running
            // outside the designer, so the method returns without effect.
            IDesignerHost designerHost = component.GetSiteService<IDesignerHost>();
            if (designerHost == null)
                return;

            // A host may still lack the change service; in that case there is no one to notify,
            // and returning quietly keeps the call harmless.
            IComponentChangeService componentChangeService = designerHost.GetService<IComponentChangeService>();
            if (componentChangeService == null)
                return;

            // Changing must be raised before Changed, because the designer pairs the two to record
            // the edit and mark the document dirty. The null member means the whole component
            // changed, not a single property.
            componentChangeService.OnComponentChanging(component, null);
            componentChangeService.OnComponentChanged(component, null, null, null);
        }
    }
}
