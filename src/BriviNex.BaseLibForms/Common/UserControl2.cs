/*
 * Passes the control's own ContextMenuStrip on to its direct child controls. When a menu is
 * assigned, children without a menu get one shared LinkedContextMenuStrip, and when it is cleared
 * those children lose it again. Each time the shared menu opens, it records the control that
 * caused it in ContextMenuSourceControl, so menu handlers can tell which child was right-clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>A `UserControl` that adds some basic functionality not provided by the Framework itself.</summary>
    [Designable(true)]
    [DisplayName("User Control 2")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UserControl2 : UserControl
    {
        /// <summary>Initializes a new instance.</summary>
        public UserControl2()
        {
            // Linking happens only when ContextMenuStrip changes. It visits the top-level children
            // in Controls as they are at that moment.
            this.ContextMenuStripChanged += UserControl2_ContextMenuStripChanged;
        }

        /// <summary>Gets the last control that caused ContextMenuStrip to be displayed.</summary>
        [Browsable(false)]
        [Description("Gets the last control that caused ContextMenuStrip to be displayed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Control ContextMenuSourceControl { get; private set; }

        /// <summary>
        /// Created on first need and then kept, so the same instance is reused if the menu is
        /// cleared and set again.
        /// </summary>
        [CanBeNull]
        private LinkedContextMenuStrip _linkedContextMenuStrip;

        private void UserControl2_ContextMenuStripChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var removeContextMenuStrip = (this.ContextMenuStrip == null);

            foreach (Control childControl in this.Controls)
            {
                if (removeContextMenuStrip)
                {
                    // The reference comparison leaves alone any menus that children had of their
                    // own.
                    if (ReferenceEquals(childControl.ContextMenuStrip, _linkedContextMenuStrip))
                        childControl.ContextMenuStrip = null;
                }
                else
                {
                    // Only touch controls which do not already have a `ContextMenuStrip` assigned.
                    if (childControl.ContextMenuStrip == null)
                    {
                        if (_linkedContextMenuStrip == null)
                        {
                            _linkedContextMenuStrip = new LinkedContextMenuStrip(this);
                            _linkedContextMenuStrip.Opening +=
                                (_, _) =>
                                {
                                    // SourceControl is read when the menu opens, before any item
                                    // is clicked, so ContextMenuSourceControl is already set when
                                    // item handlers run.
                                    this.ContextMenuSourceControl = _linkedContextMenuStrip.SourceControl;
                                };
                        }

                        childControl.ContextMenuStrip = _linkedContextMenuStrip;
                    }
                }
            }
        }
    }
}
