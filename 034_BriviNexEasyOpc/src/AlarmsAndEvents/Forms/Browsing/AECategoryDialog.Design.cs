using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    public partial class AECategoryDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private global::System.ComponentModel.IContainer components;

        [NotNull]
        private global::BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient easyAEClient1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components may be null when disposal happens before InitializeComponent completed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always reached, so base cleanup runs even when disposing is false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.easyAEClient1 = new global::BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient(this.components);
        }
        #endregion
    }
}
