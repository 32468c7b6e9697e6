/*
 * Provides a drop button that lists the designer verbs of the object in Value and runs one of them
 * as its main command. A Value change enables or disables the button, creates a designer for the
 * new value to get its verbs, marks the menu for rebuilding, and picks the default verb. The
 * default verb is the one matching DefaultCommandID, or the first verb when no ID is set.
 * ValueNeeded is raised before the menu opens and before the default verb runs, so the host can
 * update Value first. Unless FixedDefaultVerb is set, choosing a verb from the menu also makes it
 * the new default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Design.Utilities;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Forms.Design.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	[ComVisible(false)]
	#region Test Method Attributes
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	#endregion
	[ToolboxItem(false)]
	public class DesignerVerbsDropButton : UserControl
	{
		public DesignerVerbsDropButton()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set whenever Value changes, and cleared once the menu has been rebuilt on opening.
		/// </summary>
		private bool _menuItemsDirty; // The content of the menu needs to be recreated.
		[CanBeNull]
		private object _value;
		[CanBeNull]
		private CommandID _defaultCommandID;
		[CanBeNull]
		private DesignerVerb _defaultVerb;
		[CanBeNull]
		[ItemNotNull]
		private DesignerVerbCollection _designerVerbs;
		/// <summary>
		/// When set, the next read of DesignerVerbs creates a fresh designer for the current value.
		/// </summary>
		private bool _designerVerbsDirty;

		[NotNull]
		protected System.IServiceProvider ServiceProvider
			=> Parent?.FindRuntimeServiceProvider() ?? NullServiceProvider.Instance;

		private void kryptonContextMenu1_Opening([NotNull] object sender, [NotNull] System.ComponentModel.CancelEventArgs e)
		{
			// Raised first because a handler may change Value, which marks the verbs and menu
			// dirty so they are rebuilt below.
			OnValueNeeded();

			if (_menuItemsDirty)
			{
				var items = kryptonContextMenuItems1.Items;
				items.Clear();

				var designerVerbs = DesignerVerbs;
				if (designerVerbs != null)
				{
					IEnumerable<KryptonContextMenuItemBase> kryptonContextMenuItems
						= designerVerbs.ToKryptonContextMenuItems(
							FixedDefaultVerb
							? null
							: new Action<DesignerVerb>(verb => DefaultVerb = verb));
					items.AddRange(kryptonContextMenuItems.ToArray());
				}

				_menuItemsDirty = false;
			}

			// An object without a designer or without verbs produces no items, so no empty menu is
			// shown.
			if (kryptonContextMenuItems1.Items.Count == 0)
				e.Cancel = true; // Cancel showing the context menu if no menu items exist.
		}

		[CanBeNull]
		public CommandID DefaultCommandID
		{
			get { return _defaultCommandID; }
			set
			{
				if (CommandIDUtilities.AreEqual(value, _defaultCommandID))
					return;

				var oldValue = _defaultCommandID;
				_defaultCommandID = value;
				OnDefaultCommandIDChanged(oldValue);
			}
		}

		public bool FixedDefaultVerb { get; set; }

		[CanBeNull]
		public object Value
		{
			get { return _value; }
			set
			{
				if (value == _value)
					return;

				var oldValue = _value;
				_value = value;
				OnValueChanged(oldValue);
			}
		}

		[field: NonSerialized()]
		public event EventHandler ValueNeeded;

		[CanBeNull]
		[ItemNotNull]
		protected DesignerVerbCollection DesignerVerbs
		{
			get
			{
				if (_designerVerbsDirty)
				{
					var designer = GetDesigner();
					// A null designer leaves the verb collection null, which callers treat as
					// having no verbs.
					_designerVerbs = designer?.Verbs;
					_designerVerbsDirty = false;
				}
				return _designerVerbs;
			}
		}

		[CanBeNull]
		protected IDesigner GetDesigner()
		{
			if (_value == null)
				return null;

			return TypeDescriptorUtilities.CreateAndInitializeDesignerForValue(_value, typeof(IDesigner), ServiceProvider);
		}

		[CanBeNull]
		private DesignerVerb DefaultVerb
		{
			get { return _defaultVerb; }
			set
			{
				if (value == _defaultVerb)
					return;

				var oldValue = _defaultVerb;
				_defaultVerb = value;
				OnDefaultVerbChanged(oldValue);
			}
		}

		private void OnDefaultVerbChanged([CanBeNull] DesignerVerb oldValue)
		{
			KryptonCommand kryptonCommand = null;

			if (DefaultVerb != null)
			{
				kryptonCommand = new KryptonCommand
				{
					Text = Width <= 48 ? "..." : DefaultVerb.Text
				};

				kryptonCommand.Execute += (_, _) =>
				{
					OnValueNeeded();
					// Reads DefaultVerb again after ValueNeeded, because a Value change in that
					// handler may have replaced it with a verb from a new designer.
					DefaultVerb?.Invoke();
				};
			}

			// A null command removes the main action when there are no verbs or no verb matches.
			kryptonDropButton1.KryptonCommand = kryptonCommand;
		}

		private void OnValueNeeded()
		{
			ValueNeeded?.Invoke(this, EventArgs.Empty);
		}

		private void OnDefaultCommandIDChanged([CanBeNull] CommandID oldValue)
		{
			RefreshDefaultCommand();
		}

		private void OnValueChanged([CanBeNull] object oldValue)
		{
			// The button is clickable only when there is an object to offer verbs for.
			kryptonDropButton1.Enabled = (_value != null);
			_designerVerbsDirty = true;
			_menuItemsDirty = true;
			// Reading DesignerVerbs inside RefreshDefaultCommand happens after the dirty flag is
			// set, so the designer is created right away on each Value change.
			RefreshDefaultCommand();
		}

		private void RefreshDefaultCommand()
		{
			if (_defaultCommandID == null)
			{
				var commands = DesignerVerbs;
				DefaultVerb = commands?.Cast<DesignerVerb>().FirstOrDefault();
			}
			else
			{
				var commands = DesignerVerbs;
				// If no verb carries the requested CommandID, the default becomes null and the
				// button loses its command.
				DesignerVerb verb = commands?.Cast<DesignerVerb>().FirstOrDefault(verb
					=> CommandIDUtilities.AreEqual(verb.CommandID, _defaultCommandID));
				DefaultVerb = verb;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.kryptonDropButton1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDropButton();
            this.kryptonContextMenu1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItems();
            this.SuspendLayout();
            // 
            // kryptonDropButton1
            // 
            this.kryptonDropButton1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonDropButton1.KryptonContextMenu = this.kryptonContextMenu1;
            this.kryptonDropButton1.Location = new System.Drawing.Point(0, 0);
            this.kryptonDropButton1.Name = "kryptonDropButton1";
            this.kryptonDropButton1.Size = new System.Drawing.Size(150, 24);
            this.kryptonDropButton1.TabIndex = 0;
            this.kryptonDropButton1.Values.Text = "";
            // 
            // kryptonContextMenu1
            // 
            this.kryptonContextMenu1.Items.AddRange(new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.kryptonContextMenu1.Opening += kryptonContextMenu1_Opening;
            // 
            // DesignerVerbsDropButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonDropButton1);
            this.Name = "DesignerVerbsDropButton";
            this.Size = new System.Drawing.Size(150, 24);
            this.ResumeLayout(false);
        }

		#endregion

		[NotNull]
		private KryptonDropButton kryptonDropButton1;
		[NotNull]
		private KryptonContextMenu kryptonContextMenu1;
		[NotNull]
		private KryptonContextMenuItems kryptonContextMenuItems1;
	}
}
