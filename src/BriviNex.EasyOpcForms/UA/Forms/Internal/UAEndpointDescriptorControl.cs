using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    /// <summary>
    /// A control to set/get an instance of <see cref="UAEndpointDescriptor"/> class.
    /// </summary>
    [Designable(false), ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
          + "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAEndpointDescriptorControl : EndpointDescriptorControl
    {
        /// <summary>
        /// Gets or sets the <see cref="UAEndpointDescriptor"/>.
        /// </summary>
        /// <returns>
        /// <see cref="UAEndpointDescriptor"/>, or null.
        /// </returns>
        [CanBeNull,
         DebuggerBrowsable(DebuggerBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new UAEndpointDescriptor Value
        {
            // The new property hides the base Value rather than overriding it, so the base can be
            // given any descriptor. The cast throws InvalidCastException if the base holds a type
            // other than UAEndpointDescriptor. Null passes through.
            get => (UAEndpointDescriptor) base.Value;
            set => base.Value = value;
        }

        #region ' Component Designer generated code '

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAEndpointDescriptorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (disposing && (components != null))
            {
                // Frees the designer container's components before the base class disposes the
                // control itself.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        [CanBeNull]
        private IContainer components;

        #endregion
    }
}
