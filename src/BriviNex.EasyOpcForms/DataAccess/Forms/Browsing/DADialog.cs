/*
 * Completes the COM-facing interface by forwarding its type, tag and size-factor members to the
 * inherited dialog.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    public partial class DADialog
    {
        #region ComTypes._DADialog Members

        Type ComTypes._DADialog.GetType() => base.GetType();

        /// <summary>
        /// The cast makes both accessors use CommonDialog's Tag, so COM callers and the dialog
        /// share one value.
        /// </summary>
        object ComTypes._DADialog.Tag { get => ((CommonDialog)this).Tag; set => ((CommonDialog)this).Tag = value; }

        string ComTypes._DADialog.SizeFactorName { get => base.SizeFactorName; set => base.SizeFactorName = value; }

        #endregion ComTypes._DADialog Members
    }
}
