using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <content>
    /// Contains the designer-generated code.
    /// </content>
    partial class PointEditorDialog
    {
        [CanBeNull] 
        private IContainer components;

        private void InitializeComponent()
        {
            components = new Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
