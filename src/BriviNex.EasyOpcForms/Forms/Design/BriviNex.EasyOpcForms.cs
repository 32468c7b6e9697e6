/*
 * Provides design-time property-grid support for OPC Classic forms. An element-type editor paints
 * a small icon for each element kind. Two millisecond editors bound a time-span input to the Int32
 * range, with -1 standing for "disabled". Two modal editors each create one browsing dialog
 * lazily, seed it from sibling properties in the edit context and from the current value, and
 * return the user's choice after recording it in RecentValues. OpcBrowseInputs is a serializable
 * settings object with one enum property, value equality and change notification.
 */
namespace BriviNex.EasyOpc.Forms.Design
{
	/// <summary>
	/// Draws a preview glyph for OpcElementType values in the property grid instead of showing only
	/// text.
	/// </summary>
	[global::System.CLSCompliant(false)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class OpcElementTypeEditor : global::BriviNex.BaseLib.Forms.Design.FormsUITypeEditor
	{
		/// <summary>
		/// Reports painting as supported whatever the context, so the paint method below decides
		/// for each value whether to draw an icon or defer to the base painter.
		/// </summary>
		protected override bool UnsafeGetPaintValueSupported(global::System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Maps the value to an icon bitmap and draws it as a square centred in the given bounds.
		/// Every unhandled case falls back to the base implementation: a value that is not an
		/// OpcElementType, an enum member with no icon, or a missing Graphics.
		/// </summary>
		protected override void UnsafePaintValue(global::System.Drawing.Design.PaintValueEventArgs e)
		{
			// Fails fast on a null argument before any of the fallback paths can be reached.
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(e, "e");
			BriviNex.EasyOpc.Forms.Browsing.OpcElementType opcElementType;
			object obj = e.Value;
			// A null value or a value of any other type fails this test and is handed to the base
			// painter unchanged.
			if (obj is BriviNex.EasyOpc.Forms.Browsing.OpcElementType)
				opcElementType = (BriviNex.EasyOpc.Forms.Browsing.OpcElementType)obj;
			else
			{
				base.UnsafePaintValue(e);
				return;
			}
			// Stays null for any enum member not listed in the switch, which routes that member to
			// the base painter below.
			global::System.Drawing.Bitmap bitmap = null;
			switch (opcElementType)
			{
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.Computer:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.Resource1.Computer);
					break;
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.Server:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.Wheel);
					break;
				// Data-access items and their properties get distinct icons, while most cases
				// convert an icon resource into a bitmap through FromIcon.
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.DANode:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.tag_green);
					break;
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.DAProperty:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.Properties);
					break;
				// This resource is assigned directly as a Bitmap, so it is not passed through
				// FromIcon.
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.DAAccessPath:
					bitmap = BriviNex.EasyOpc.Properties.Resources.route;
					break;
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AECategory:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.File_Types_Default_Document);
					break;
				// Category conditions and source conditions share one icon, so the two kinds look
				// the same in the grid.
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AECategoryCondition:
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AESourceCondition:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.flag_orange);
					break;
				// Both subcondition kinds share one bitmap resource, assigned directly without
				// icon conversion.
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AECategorySubcondition:
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AESourceSubcondition:
					bitmap = BriviNex.EasyOpc.Properties.Resources.flag_orange_icon;
					break;
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AEAttribute:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.attributes_display);
					break;
				case BriviNex.EasyOpc.Forms.Browsing.OpcElementType.AENode:
					bitmap = BriviNex.BaseLib.Drawing.Utilities.BitmapUtilities.FromIcon(BriviNex.EasyOpc.Properties.Resources.Chat_orange);
					break;
			}
			// Only reached for enum members the switch does not handle.
			if (bitmap == null)
			{
				base.UnsafePaintValue(e);
				return;
			}
			global::System.Drawing.Rectangle bounds = e.Bounds;
			// Builds a square whose side is the bounds height, shifted right by half the spare
			// width. For example, Left=0, Width=20, Height=14 gives a 14x14 square at Left=3. If
			// Width is smaller than Height, the offset is negative and the square starts left of
			// the bounds.
			bounds = new global::System.Drawing.Rectangle(bounds.Left + (bounds.Width - bounds.Height) / 2, bounds.Top, bounds.Height, bounds.Height);
			// The parameterless GDI+ overload makes the colour of the bitmap's lower-left pixel
			// transparent. It changes the bitmap in place before drawing.
			bitmap.MakeTransparent();
			// Checked after the bitmap is prepared. A host that supplies no Graphics still gets
			// the base behaviour rather than an exception.
			if (e.Graphics == null)
			{
				base.UnsafePaintValue(e);
				return;
			}
			e.Graphics.DrawImage(bitmap, bounds);
		}
	}
}
namespace BriviNex.EasyOpc.Forms.Design
{
	/// <summary>
	/// Milliseconds editor for OPC Int32 timeout-style properties. It only changes how the shared
	/// TimeSpanInput control is configured before editing.
	/// </summary>
	[global::System.CLSCompliant(false)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class OpcMillisecondsInt32Editor : global::BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor
	{
		/// <summary>
		/// Sets the accepted range and the disabled state of the input. The base editor presumably
		/// calls it before showing the control.
		/// </summary>
		protected override void InitializeTimeSpanInput([global::JetBrains.Annotations.NotNull] global::System.ComponentModel.ITypeDescriptorContext context, [global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.Forms.Common.TimeSpanInput timeSpanInput)
		{
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(context, "context");
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(timeSpanInput, "timeSpanInput");
			// The range 0 to 2147483647 (Int32.MaxValue) keeps every value the user can enter
			// convertible to a non-negative Int32.
			timeSpanInput.MinValue = 0D;
			timeSpanInput.MaxValue = 2147483647D;
			// Zero decimal places in the last unit restricts entry to whole milliseconds.
			timeSpanInput.LastUnitDecimalPlaces = 0;
			// When the user disables the input, the edited value becomes -1. That sits outside the
			// 0..MaxValue range, so it cannot be confused with a real duration.
			timeSpanInput.AllowDisabling = true;
			timeSpanInput.DisabledValue = -1D;
		}
	}
}
namespace BriviNex.EasyOpc.Forms.Design
{
	/// <summary>
	/// Same editor, but with zero excluded from the accepted range.
	/// </summary>
	[global::System.CLSCompliant(false)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class OpcNonZeroMillisecondsInt32Editor : BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor
	{
		/// <summary>
		/// Applies the parent's settings first and then raises only the minimum. Reversing that
		/// order would let the parent reset MinValue back to 0.
		/// </summary>
		protected override void InitializeTimeSpanInput([global::JetBrains.Annotations.NotNull] global::System.ComponentModel.ITypeDescriptorContext context, [global::JetBrains.Annotations.NotNull] global::BriviNex.BaseLib.Forms.Common.TimeSpanInput timeSpanInput)
		{
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(context, "context");
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(timeSpanInput, "timeSpanInput");
			base.InitializeTimeSpanInput(context, timeSpanInput);
			// Positive values now start at 1 ms. Disabling, mapped to -1, stays available because
			// the base call enabled it.
			timeSpanInput.MinValue = 1D;
		}
	}
}
namespace BriviNex.EasyOpc.Forms.Design
{
	/// <summary>
	/// Modal editor for a server class string. It lets the user pick an OPC server in a dialog that
	/// is kept and reused between edits.
	/// </summary>
	[global::System.CLSCompliant(false)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class ServerClassEditor : global::BriviNex.BaseLib.Forms.Design.FormsUITypeEditor, global::System.IDisposable
	{
		/// <summary>
		/// Makes a repeated Dispose a no-op.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Created on first edit and reused afterwards. Selections, location and families set on
		/// earlier edits therefore persist unless the next edit overwrites them.
		/// </summary>
		[global::JetBrains.Annotations.CanBeNull]
		private global::BriviNex.EasyOpc.Forms.Browsing.OpcServerDialog _opcServerDialog;

		/// <summary>
		/// Passes false so the dialog, a managed object that may already be finalized, is not
		/// touched from the finalizer thread.
		/// </summary>
		~ServerClassEditor() { Dispose(false); }

		public void Dispose()
		{
			Dispose(true);
			global::System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only an explicit Dispose call releases the dialog. The flag is set either way so later
		/// calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
					_opcServerDialog?.Dispose();
				_disposed = true;
			}
		}

		/// <summary>
		/// Overridable hook, called once right after the dialog is created. It gives the dialog a
		/// LicensingSite whose licensing context is the empty context plus the type returned by
		/// GetStaticType for this editor. An override that skips the base call leaves the dialog
		/// without this site.
		/// </summary>
		protected virtual void InitializeDialog([global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.Forms.Browsing.OpcServerDialog opcServerDialog)
		{
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(opcServerDialog, "opcServerDialog");
			opcServerDialog.Site = (new global::BriviNex.BaseLib.ComponentModel.Internal.LicensingSite(opcServerDialog, global::BriviNex.BaseLib.Licensing.Extensions.LicensingContextExtension.AddContextType(global::BriviNex.BaseLib.Licensing.LicensingContext.Empty, global::BriviNex.BaseLib.Extensions.Internal.ObjectExtension.GetStaticType(this))));
		}

		/// <summary>
		/// Returns null when there is no service provider. Otherwise it seeds the dialog, shows it
		/// modally, and returns either the original value (if cancelled) or the newly chosen server
		/// class.
		/// </summary>
		protected override object UnsafeEditValue(global::System.ComponentModel.ITypeDescriptorContext context, global::System.IServiceProvider provider, object value)
		{
			if (provider == null)
				return null;
			if (_opcServerDialog == null)
			{
				_opcServerDialog = new global::BriviNex.EasyOpc.Forms.Browsing.OpcServerDialog();
				InitializeDialog(_opcServerDialog);
			}
			// DA|Ae is only the starting value for the lookup. The dialog's families change only
			// when the context actually supplies a ServerFamilies property; otherwise the dialog
			// keeps whatever it already had.
			var serverFamilies = BriviNex.EasyOpc.ServerFamilies.DA | BriviNex.EasyOpc.ServerFamilies.Ae;
			if (global::BriviNex.BaseLib.Forms.Design.DesignUtilities.FindPropertyValueInContext<BriviNex.EasyOpc.ServerFamilies>(provider, "ServerFamilies", ref serverFamilies))
				_opcServerDialog.ServerFamilies = serverFamilies;
			// The location starts from the last recently used value. A MachineName property in the
			// context replaces it, and a Location property replaces that in turn, so Location wins
			// when both are present.
			var location = BriviNex.EasyOpc.Forms.Design.RecentValues.Location;
			global::BriviNex.BaseLib.Forms.Design.DesignUtilities.FindPropertyValueInContext<string>(provider, "MachineName", ref location);
			global::BriviNex.BaseLib.Forms.Design.DesignUtilities.FindPropertyValueInContext<string>(provider, "Location", ref location);
			// A null result keeps the dialog's current location, which may come from a previous
			// edit.
			if (location != null)
				_opcServerDialog.Location = location;
			// Only a non-empty string preselects a server. An empty string, null or a non-string
			// value leaves the dialog's previous selection in place.
			string serverClass = value as string;
			if (!string.IsNullOrEmpty(serverClass))
				_opcServerDialog.ServerClass = serverClass;
			// Any result other than OK returns the incoming value untouched, so cancelling never
			// changes the property.
			if (_opcServerDialog.ShowDialog() != global::System.Windows.Forms.DialogResult.OK)
				return value;
			serverClass = _opcServerDialog.ServerClass;
			// Records the accepted choice in the shared recent values before returning it.
			BriviNex.EasyOpc.Forms.Design.RecentValues.ServerProgram = serverClass;
			return serverClass;
		}

		/// <summary>
		/// Modal style makes the grid show an ellipsis button that opens the dialog through the
		/// edit method.
		/// </summary>
		protected override global::System.Drawing.Design.UITypeEditorEditStyle UnsafeGetEditStyle(global::System.ComponentModel.ITypeDescriptorContext context)
		{
			return global::System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}
	}
}
namespace BriviNex.EasyOpc.Forms.Design
{
	/// <summary>
	/// Modal editor for a ServerDescriptor. It lets the user choose both computer and server in one
	/// reusable dialog.
	/// </summary>
	[global::System.CLSCompliant(false)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class ServerDescriptorEditor : global::BriviNex.BaseLib.Forms.Design.FormsUITypeEditor, global::System.IDisposable
	{
		/// <summary>
		/// Makes a repeated Dispose a no-op.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Created lazily on first edit and reused. Unlike the server class editor, no location is
		/// seeded here, so the dialog keeps the computer from its previous use.
		/// </summary>
		[global::JetBrains.Annotations.CanBeNull]
		private global::BriviNex.EasyOpc.Forms.Browsing.OpcComputerAndServerDialog _opcComputerAndServerDialog;

		/// <summary>
		/// Passes false so the dialog is not touched during finalization.
		/// </summary>
		~ServerDescriptorEditor() { Dispose(false); }

		public void Dispose()
		{
			Dispose(true);
			global::System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the dialog only on an explicit Dispose and marks the editor as disposed in
		/// either case.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
					_opcComputerAndServerDialog?.Dispose();
				_disposed = true;
			}
		}

		/// <summary>
		/// Overridable hook, called once after the dialog is created. It attaches a LicensingSite
		/// built from the empty licensing context plus the type returned by GetStaticType for this
		/// editor.
		/// </summary>
		protected virtual void InitializeDialog([global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.Forms.Browsing.OpcComputerAndServerDialog opcComputerAndServerDialog)
		{
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(opcComputerAndServerDialog, "opcComputerAndServerDialog");
			opcComputerAndServerDialog.Site = (new global::BriviNex.BaseLib.ComponentModel.Internal.LicensingSite(opcComputerAndServerDialog, global::BriviNex.BaseLib.Licensing.Extensions.LicensingContextExtension.AddContextType(global::BriviNex.BaseLib.Licensing.LicensingContext.Empty, global::BriviNex.BaseLib.Extensions.Internal.ObjectExtension.GetStaticType(this))));
		}

		/// <summary>
		/// Returns null without a provider. Otherwise it shows the dialog and returns the chosen
		/// descriptor, or the original value when the user cancels.
		/// </summary>
		protected override object UnsafeEditValue(global::System.ComponentModel.ITypeDescriptorContext context, global::System.IServiceProvider provider, object value)
		{
			if (provider == null)
				return null;
			if (_opcComputerAndServerDialog == null)
			{
				_opcComputerAndServerDialog = new global::BriviNex.EasyOpc.Forms.Browsing.OpcComputerAndServerDialog();
				InitializeDialog(_opcComputerAndServerDialog);
			}
			// The families change on the dialog only if the edit context exposes a ServerFamilies
			// property.
			var serverFamilies = BriviNex.EasyOpc.ServerFamilies.DA | BriviNex.EasyOpc.ServerFamilies.Ae;
			if (global::BriviNex.BaseLib.Forms.Design.DesignUtilities.FindPropertyValueInContext<BriviNex.EasyOpc.ServerFamilies>(provider, "ServerFamilies", ref serverFamilies))
				_opcComputerAndServerDialog.ServerFamilies = serverFamilies;
			// A null descriptor, a value of another type, or a descriptor whose IsNull is true
			// leaves the dialog's existing selection.
			BriviNex.EasyOpc.ServerDescriptor serverDescriptor = value as global::BriviNex.EasyOpc.ServerDescriptor;
			if (serverDescriptor != null)
				if (!serverDescriptor.IsNull)
					_opcComputerAndServerDialog.ServerDescriptor = serverDescriptor;
			// A result other than OK hands back the incoming value unchanged.
			if (_opcComputerAndServerDialog.ShowDialog() != global::System.Windows.Forms.DialogResult.OK)
				return value;
			serverDescriptor = _opcComputerAndServerDialog.ServerDescriptor;
			// Stores the accepted descriptor as the most recent one before returning it.
			BriviNex.EasyOpc.Forms.Design.RecentValues.ServerDescriptor = serverDescriptor;
			return serverDescriptor;
		}

		/// <summary>
		/// Modal style so the grid offers an ellipsis button.
		/// </summary>
		protected override global::System.Drawing.Design.UITypeEditorEditStyle UnsafeGetEditStyle(global::System.ComponentModel.ITypeDescriptorContext context)
		{
			return global::System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}
	}
}
namespace BriviNex.EasyOpc.Forms.Browsing
{
	/// <summary>
	/// Fixed GUID keys that identify browsing-view columns. Code that looks up a column compares
	/// against these literals.
	/// </summary>
	[global::BriviNex.BaseLib.Annotations.GeneratedTestCategoryAttribute("OpcClassic")]
	internal static class ColumnGuids
	{
		/// <summary>
		/// Keys the data type column.
		/// </summary>
		public static readonly global::System.Guid DataType = new global::System.Guid("6C0BAD97-15F7-4FB6-8189-1BDF0E1C6995");

		/// <summary>
		/// Keys the description column (of OPC-DA property rows).
		/// </summary>
		public static readonly global::System.Guid Description = new global::System.Guid("0D7E6B5A-2A53-4C55-9C1E-6E0F2B7C4A11");
	}
} // namespace BriviNex.EasyOpc.Forms.Browsing
namespace BriviNex.EasyOpc.Forms.Browsing
{
	internal class NamespaceDoc
	{}
} // namespace BriviNex.EasyOpc.Forms.Browsing
namespace BriviNex.EasyOpc.Forms.Browsing
{
	// Inputs for OPC Classic user browsing. Its whole state is one enum property, and both value
	// equality and serialization are based on it.
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.CLSCompliant(true)]
	[global::System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.EasyOpc.Forms.Browsing.ComTypes._OpcBrowseInputs))]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.ComponentModel.Description("Contains inputs to OPC \"Classic\" user browsing.")]
	[global::BriviNex.BaseLib.Annotations.DesignableAttribute]
	[global::System.ComponentModel.DisplayName("OPC Browse Inputs")]
	[global::BriviNex.BaseLib.Annotations.GeneratedTestCategoryAttribute("OpcClassic")]
	[global::System.Runtime.InteropServices.Guid("03AECA28-CABD-4463-B4B9-FC09E3228B6B")]
	[global::BriviNex.BaseLib.Testing.InstancesAttribute("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseInputsInstances, BriviNex.EasyOpcFactory, Version=5.84." +
        "374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.InstancesAttribute(typeof(BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs))]
	[global::System.Runtime.Serialization.KnownType(typeof(BriviNex.EasyOpc.ServerFamilies))]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.3" +
        "74.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Cu" +
        "lture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Versi" +
        "on=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1," +
        " Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" +
        "5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.37" +
        "4.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, C" +
        "ulture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5." +
        "84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374" +
        ".1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.37" +
        "4.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.37" +
        "4.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.37" +
        "4.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
	public sealed class OpcBrowseInputs : global::BriviNex.BaseLib.Info, BriviNex.EasyOpc.Forms.Browsing.ComTypes._OpcBrowseInputs, global::System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>Default value of the <c>EnabledServerFamilies</c> property.</summary>
		public const BriviNex.EasyOpc.ServerFamilies DefaultEnabledServerFamilies = BriviNex.EasyOpc.ServerFamilies.DA | BriviNex.EasyOpc.ServerFamilies.Ae;

		// Initialized to the default, so the default constructor yields DA|Ae. The copy and
		// deserialization constructors overwrite it through the property setter.
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private BriviNex.EasyOpc.ServerFamilies _enabledServerFamilies = BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs.DefaultEnabledServerFamilies;

		/// <summary>Default instance of the <see cref="T:BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs" /> class.</summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs Default => new OpcBrowseInputs();

		/// <summary>Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs" /> class.</summary>
		public OpcBrowseInputs() {}

		/// <summary>Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs" /> class, copying values from another instance.</summary>
		/// <param name="browseInputs">Instance from which the initial values are to be copied. Must not be <c>null</c>.</param>
		public OpcBrowseInputs([global::JetBrains.Annotations.NotNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs browseInputs)
		{
			// Copies through the setter. A new instance has no subscribers yet, so no event
			// reaches anyone.
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(browseInputs, "browseInputs");
			this.EnabledServerFamilies = browseInputs.EnabledServerFamilies;
		}

		/// <summary>Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs" /> class during deserialization.</summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context from which the object is deserialized.</param>
		private OpcBrowseInputs([global::JetBrains.Annotations.NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, "info"), context)
		{
			// Reads the same key that GetObjectData writes. Renaming either side breaks the binary
			// round-trip.
			this.EnabledServerFamilies = global::BriviNex.BaseLib.Runtime.Serialization.Extensions.SerializationInfoExtension.GetObject<BriviNex.EasyOpc.ServerFamilies>(info, "EnabledServerFamilies");
		}

		// Delegates to object.Equals: two nulls compare equal, one null compares unequal, and
		// otherwise the overridden Equals decides.
		public static bool operator ==([global::JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs left, [global::JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs right)
		{
			return object.Equals(left, right);
		}

		// Exact negation of the equality operator, with the same null handling.
		public static bool operator !=([global::JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs left, [global::JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>The server family or families that can appear in the dialog.</summary>
		[global::System.Runtime.Serialization.DataMember]
		[global::System.ComponentModel.DefaultValue(BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs.DefaultEnabledServerFamilies)]
		[global::System.ComponentModel.Description("The server family or families that can appear in the dialog.")]
		[global::System.ComponentModel.DisplayName("Enabled Server Families")]
		[global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
		[global::BriviNex.BaseLib.Testing.ValidValueAttribute(BriviNex.EasyOpc.ServerFamilies.DA | BriviNex.EasyOpc.ServerFamilies.Ae)]
		[global::BriviNex.BaseLib.Testing.ValidValueAttribute(BriviNex.EasyOpc.ServerFamilies.None)]
		[global::BriviNex.BaseLib.Testing.ValidValueAttribute(BriviNex.EasyOpc.ServerFamilies.Ae)]
		[global::BriviNex.BaseLib.Testing.ValidValueAttribute(BriviNex.EasyOpc.ServerFamilies.DA)]
		public BriviNex.EasyOpc.ServerFamilies EnabledServerFamilies
		{
			get => _enabledServerFamilies;
			set
			{
				// Raises PropertyChanged only when the value really changes. Assigning the current
				// value is silent.
				if (value != _enabledServerFamilies)
				{
					_enabledServerFamilies = value;
					OnPropertyChanged("EnabledServerFamilies");
				}
			}
		}

		/// <summary>
		/// Determines whether this instance has the same value as another instance of the same type.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Exact runtime type match is required before the field comparison.
			if (obj == null)
				return false;
			if (object.ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			return this.Equals((BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs)obj);
		}

		// The hash is the enum's integer value. That matches Equals, which compares only this
		// property, so equal instances always hash alike.
		public override int GetHashCode() => (int)EnabledServerFamilies;

		// Returns a fresh instance through the copy constructor. Event subscribers are not carried
		// over.
		public override object Clone() => DeepClone();

		/// <summary>Serializes data.</summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context from which the object is deserialized.</param>
		[global::System.Security.SecurityCritical]
		public override void GetObjectData([global::JetBrains.Annotations.NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Base data is written first, then the single property under the key the
			// deserialization constructor reads.
			global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			info.AddValue("EnabledServerFamilies", EnabledServerFamilies);
		}

		/// <summary>Occurs when a property value changes.</summary>
		[global::System.ComponentModel.Description("Occurs when a property value changes.")]
		[global::System.ComponentModel.DisplayName("Property Changed")]
		[field: global::System.NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		// COM clients get the same text as ToString.
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		string BriviNex.EasyOpc.Forms.Browsing.ComTypes._OpcBrowseInputs.DisplayString => ToString();

		// Reads base elements before the EnabledServerFamilies element. This order must mirror
		// WriteXmlElement.
		protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
		{
			base.ReadXmlElement(reader);
			EnabledServerFamilies = global::BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension.ReadElementContentAsEnum<BriviNex.EasyOpc.ServerFamilies>(reader, "EnabledServerFamilies", XmlNs);
		}

		// Writes base elements first, then the enum element, in the namespace shared with reading.
		protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			global::BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension.WriteElementStringAsEnum(writer, "EnabledServerFamilies", XmlNs, EnabledServerFamilies);
		}

		// Namespace used for the XML element on both read and write, derived from the type's data
		// contract namespace.
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::JetBrains.Annotations.NotNull]
		private string XmlNs => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace<BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs>(this);

		[global::JetBrains.Annotations.NotNull]
		private BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs DeepClone() => new OpcBrowseInputs(this);

		// Value comparison limited to the one field. It is reached only after the public Equals
		// has checked null, reference and type.
		private bool Equals([global::JetBrains.Annotations.NotNull] BriviNex.EasyOpc.Forms.Browsing.OpcBrowseInputs other) => EnabledServerFamilies == other.EnabledServerFamilies;

		// Skips silently when there are no subscribers. The event's backing field is
		// non-serialized, so deserialized instances start with none.
		private void OnPropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName][global::JetBrains.Annotations.NotNull] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		// Gives COM clients the runtime type through the interface, since the interface's own
		// GetType hides the object method.
		System.Type BriviNex.EasyOpc.Forms.Browsing.ComTypes._OpcBrowseInputs.GetType()
		{
			return this.GetType();
		}
	}
} // namespace BriviNex.EasyOpc.Forms.Browsing
