using System;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Runtime;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess.Forms
{
	/// <summary>
	/// Presents user interface to edit OPC components server registration information.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DisplayName("OPC-DA Class Registration Form")]
	[GeneratedTestCategory("OpcDataAccess")]
	[GeneratedTestCategory("OpcClassic")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal sealed class DAClassRegistrationForm : ComClassRegistrationForm
	{
		#region Private Fields

		[NotNull]
		private readonly string _initialTitle;

		[CanBeNull]
		private readonly string _initialText;
		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public DAClassRegistrationForm()
		{
			InitializeComponent();
			// Both values are read after InitializeComponent, so they hold the title applied from
			// resources. _initialText keeps a possible null for the reset and serialization
			// comparisons.
			_initialText = this.Text;
			// Null becomes "" here so the read-only format and the plain title always have a
			// string.
			_initialTitle = this.Text ?? "";
		}

		#endregion
		#region Public properties

		/// <summary>
        /// Gets or sets a vendor name.
        /// </summary>
        /// <remarks>
        /// This value must be a non-empty string for some operations to succeed.
        /// </remarks>
        [Description("Gets or sets a vendor name.")]
        [DisplayName("Vendor")]
        [DefaultValue("")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
        public string Vendor
        {
            // A null box text is read as "".
            get => vendorTextBox.Text ?? "";
			set 
			{
				vendorTextBox.Text = value;
			}
        }

		#endregion
		#region Overridden members

		/// <summary>
		/// Overridden to notify the label and text box of change in the <see cref="ComClassRegistrationForm.ReadOnly" /> property
		/// </summary>
		/// <param name="oldValue">Old value</param>
		protected override void OnReadOnlyChange(bool oldValue)
		{
			// Do the base thing.
			base.OnReadOnlyChange(oldValue);
			// Notify the textboxes
			var title = ReadOnly ?
				string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.DAClassRegistrationForm_ReadOnlyTitleFormat, _initialTitle) :
				_initialTitle;

			// The title is always rebuilt from the initial title. Toggling ReadOnly repeatedly
			// therefore never nests the read-only wrapper.
			this.Text = title;
			vendorTextBox.ReadOnly = ReadOnly;
		}
		#endregion
		#region Invariants

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// empty
		}
		#endregion

		[UsedImplicitly]
		private void ResetText()
		{
            // set to default
            Text = _initialText;
        }

		/// <summary>
		/// The designer persists Text only when it differs from the title captured in the
		/// constructor. ResetText restores that same value.
		/// </summary>
		[UsedImplicitly]
		private bool ShouldSerializeText()
		{
			return Text != _initialText;
		}

		#region Private Fields

		[CanBeNull]
		private System.ComponentModel.IContainer components;

		[NotNull]
		private System.Windows.Forms.Label vendorLabel;

		[NotNull]
		private System.Windows.Forms.TextBox vendorTextBox;
		#endregion

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components may never have been created, so it is disposed only when present.
				if (!(components is null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DAClassRegistrationForm));
			this.vendorLabel = new System.Windows.Forms.Label();
			this.vendorTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// vendorLabel
			// 
			resources.ApplyResources(this.vendorLabel, "vendorLabel");
			this.vendorLabel.Name = "vendorLabel";
			// 
			// vendorTextBox
			// 
			resources.ApplyResources(this.vendorTextBox, "vendorTextBox");
			this.vendorTextBox.Name = "vendorTextBox";
			// 
			// DAClassRegistrationForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.vendorTextBox);
			this.Controls.Add(this.vendorLabel);
			this.Controls.SetChildIndex(this.vendorLabel, 0);
			this.Controls.SetChildIndex(this.vendorTextBox, 0);
			this.Name = "DAClassRegistrationForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
