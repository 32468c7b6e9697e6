/*
 * Hosts at most one content control in an inner panel next to OK and Cancel buttons that the
 * designer code creates. The panel's size right after construction is stored, so the designer can
 * reset PanelSize to it and only writes PanelSize out when it differs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A control that contains other controls, and is intended for displaying in a dialog box.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public partial class DialogControl : UserControl
    {
        // Constructors and finalizer

        /// <summary>
        /// Constructor.
        /// </summary>
        public DialogControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the panel does not exist before then.
            _initialPanelSize = PanelSize;
        }

        // Public properties

        [CanBeNull]
        [DefaultValue(null)]
        [Description("The contents of the dialog.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Control Control
        {
            // Only the first child of the panel counts as the content; an empty panel gives null.
            get { return (customPanel.Controls.Count != 0) ? customPanel.Controls[0] : null; }
            set
            {
                // Removing the earlier content first keeps at most one child; assigning null
                // leaves the panel empty.
                customPanel.Controls.Clear();
                if (value != null)
                {
                    customPanel.Controls.Add(value);
                }
            }
        }


        [Description("The size of the panel that holds the dialog contents.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size PanelSize
        {
            get { return customPanel.Size; }
            set
            {
                // The whole control is resized by the difference, not the panel itself. For
                // example, a 200x100 panel set to 250x120 gives a delta of 50x20, and the control
                // grows by 50x20.
                Size delta = value - customPanel.Size;
                this.Size += delta;
            }
        }

        // Methods

        protected void ResetPanelSize()
        {
            PanelSize = _initialPanelSize;
        }

        /// <summary>
        /// Together with ResetPanelSize, this follows the designer's ShouldSerialize/Reset naming
        /// pattern for PanelSize.
        /// </summary>
        protected bool ShouldSerializePanelSize()
        {
            return (PanelSize != _initialPanelSize);
        }
    }
}
