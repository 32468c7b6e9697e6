/*
 * Exposes the row context menu event and a service provider, and ties the Online state to
 * initialization and teardown. Online is set to false on Dispose and on handle destruction, so
 * subscriptions end with the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	public partial class LivePointDataView
    {
        #region Definition lists

        /// <summary>
        /// Handlers return extra menu items for a row. GetDynamicRowContextMenuItems collects them
        /// each time the row menu opens.
        /// </summary>
        [Description("Creates the row context menu items."), DisplayName("Create Row Context Menu Items")]
        [field: NonSerialized]
        public event EventHandler<FunctionEventArgs<PointDataRowDefinition, IEnumerable<ToolStripItem>>>
            CreateRowContextMenuItems;

        /// <summary>
        /// Builds a new provider on each get. It wraps the parent's runtime provider, or a null
        /// provider when there is no parent, so that OverrideServices can supply its own services
        /// first.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public IServiceProvider ServiceProvider
        {
            get
            {
                // Find out about the parent's service provider
                IServiceProvider? serviceProvider = Parent?.FindRuntimeServiceProvider();
                serviceProvider ??= NullServiceProvider.Instance;

                // Create a new service provider that uses the original one (parent's) as a fallback
                var overridingServiceProvider = new OverridingServiceProvider(serviceProvider);

                // Override additional services
                this.OverrideServices(overridingServiceProvider);

                return overridingServiceProvider;
            }
        }

        #endregion

        public void BeginInit()
        {
        }

        /// <summary>
        /// Online takes OnlineDesign in the designer and OnlineRuntime otherwise, once
        /// ISupportInitialize callers have set the properties.
        /// </summary>
        public void EndInit()
        {
            Online = this.DesignMode ? this.OnlineDesign : this.OnlineRuntime;
        }

        protected override void Dispose(bool disposing)
        {
            // Going offline before disposal unsubscribes every row while the subscriber still
            // exists.
            this.Online = false;

            if (disposing && (components is not null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnHandleDestroyed([NotNull] EventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            this.Online = false;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Adds an editor service bound to this control. Derived controls can add further
        /// overrides.
        /// </summary>
        protected virtual void OverrideServices([NotNull] OverridingServiceProvider overridingServiceProvider)
        {
            Always.RequiresNotNull(overridingServiceProvider, nameof(overridingServiceProvider));

            IWindowsFormsEditorService windowsFormsEditorService = new WindowsFormsEditorService(this);
            overridingServiceProvider.AddServiceOverride(typeof(IWindowsFormsEditorService), windowsFormsEditorService);
        }
    }
}
