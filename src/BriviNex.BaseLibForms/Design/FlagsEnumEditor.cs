/*
 * Edits a flags enum property through a drop-down checked list box that has one entry per
 * browsable enum member. UnsafeEditValue converts the incoming value to the property type and
 * hands it to the nested list box. The list box rebuilds its items and checks each member whose
 * bits are all set. It is then shown through the editor service, and the combined value is read
 * back after the drop-down closes. Clicking an item recomputes the bit mask and re-derives the
 * check marks from it, so composite and zero members stay consistent with the bits they share. The
 * editor owns the list box and disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design;

/// <summary>
/// Flags enum UI editor.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FlagsEnumEditor : FormsUITypeEditor, IDisposable
{
	private bool _disposed;
	/// <summary>
	/// One list box is reused for every edit; the EnumValue setter clears and refills it each time.
	/// </summary>
	[NotNull]
	private readonly FlagCheckedListBox _flagEnumCb;

	/// <summary>
	/// List entry that pairs a member's numeric value with its name; ToString supplies the text the
	/// list box displays.
	/// </summary>
	private class FlagCheckedListBoxItem
	{
		[NotNull]
		private readonly string _caption;

		public readonly int Value;

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		public FlagCheckedListBoxItem(int v, [NotNull] string c)
		{
			Value = v;
			_caption = c;
		}

		[MustUseReturnValue]
		public override string ToString()
		{
			return _caption;
		}
	}

	private class FlagCheckedListBox : CheckedListBox
	{
		/// <summary>
		/// Set while UpdateCheckedItems(int) calls SetItemChecked, which raises ItemCheck again;
		/// OnItemCheck returns early on it so the recomputation does not recurse.
		/// </summary>
		private bool _isUpdatingCheckStates;

		[CanBeNull]
		private Type _enumType;

		[CanBeNull]
		private Enum _enumValue;

		/// <summary>
		/// Gets the value of the flags.
		/// </summary>
		/// <value>
		/// The flags enum value.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[CanBeNull]
		public Enum EnumValue
		{
			// Null while no value is set. Otherwise ORs the values of the checked items and boxes
			// the result as the stored enum type, so it reflects the current check marks rather
			// than the value first assigned.
			get { return _enumType == null ? null : (Enum)Enum.ToObject(_enumType, GetCurrentValue()); }
			set
			{
				Items.Clear();
				_enumValue = value;
				// A null value leaves the list empty and makes the getter return null.
				_enumType = value?.GetType();
				if (_enumType == null)
					return;
				FillEnumMembers();
				ApplyEnumValue();
			}
		}

		public FlagCheckedListBox()
		{
			InitializeComponent();
		}

		protected override void OnItemCheck([NotNull] ItemCheckEventArgs e)
		{
			base.OnItemCheck(e);
			if (_isUpdatingCheckStates)
				return;

			// ItemCheck fires before the clicked item changes state, so the new state is passed
			// along explicitly rather than read from the list.
			var item = (FlagCheckedListBoxItem)Items[e.Index];
			UpdateCheckedItems(item, e.NewValue);
		}

		private void InitializeComponent()
		{
			CheckOnClick = true;
		}

		private void Add(int v, [NotNull] string c)
		{
			var item = new FlagCheckedListBoxItem(v, c);
			Items.Add(item);
		}

		#region Updating checked state of items

		private void UpdateCheckedItems(int value)
		{
			_isUpdatingCheckStates = true;
			for (var i = 0; i < Items.Count; i++)
			{
				var item = (FlagCheckedListBoxItem)Items[i];
				// A zero member cannot be tested by masking, since (0 & v) == 0 for every v; it is
				// checked only when the whole value is zero.
				if (item.Value == 0)
					SetItemChecked(i, value == 0);
				else
					SetItemChecked(i, (item.Value & value) == item.Value);
			}

			_isUpdatingCheckStates = false;
		}

		private void UpdateCheckedItems([NotNull] FlagCheckedListBoxItem composite, CheckState cs)
		{
			// Choosing the zero member clears every flag: all nonzero items are unchecked first,
			// so the mask gathered next comes out zero.
			if (composite.Value == 0)
				UpdateCheckedItems(0);

			// Mask of the items as checked before this click; the clicked item's own change is
			// applied next.
			var v = Items.Cast<FlagCheckedListBoxItem>().Where((_, i) => GetItemChecked(i)).Aggregate(0, (current, item) => current | item.Value);

			// With A = 1, B = 2, AB = 3: value 3 with B unchecked gives 3 & ~2 = 1, so B and AB
			// are unchecked and A stays; value 1 with AB checked gives 1 | 3 = 3, checking all
			// three.
			if (cs == CheckState.Unchecked)
				v &= ~composite.Value;
			else
				v |= composite.Value;

			UpdateCheckedItems(v);
		}

		private int GetCurrentValue()
		{
			return Items.Cast<FlagCheckedListBoxItem>().Where((_, i) => GetItemChecked(i)).Aggregate(0, (current, item) => current | item.Value);
		}

		#endregion Updating checked state of items

		#region Applying enumeration values and attributes

		private void FillEnumMembers()
		{
			var type = _enumType;
			var names = Enum.GetNames(type);
			foreach (var n in names)
			{
				// Members marked Browsable(false) are skipped; members without the attribute are
				// listed.
				var member = type.GetSingleMember(n);
				if (member != null)
				{
					var browsableAttribute = member.GetCustomAttribute<BrowsableAttribute>();
					if (browsableAttribute != null && (!browsableAttribute.Browsable))
						continue;
				}

				// Values pass through int, so they must fit in an int; Convert.ChangeType throws
				// OverflowException for larger ones.
				var v = (int)Convert.ChangeType(Enum.Parse(type, n), typeof(int), CultureInfo.InvariantCulture);
				Add(v, n);
			}
		}

		private void ApplyEnumValue()
		{
			var v = (int)Convert.ChangeType(_enumValue, typeof(int), CultureInfo.InvariantCulture);
			UpdateCheckedItems(v);
		}

		#endregion Applying enumeration values and attributes
	}

	public FlagsEnumEditor()
	{
		_flagEnumCb = new FlagCheckedListBox();
		_flagEnumCb.BorderStyle = BorderStyle.None;
	}

	~FlagsEnumEditor()
	{
		// The finalizer path passes false, so only the flag is set and the managed list box is
		// left alone.
		Dispose(false);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs once; later calls do nothing. The list box is disposed only on the explicit Dispose
	/// path.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				_flagEnumCb?.Dispose();
			}
			_disposed = true;
		}
	}

	protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		// A missing context, instance, property descriptor or provider yields null rather than the
		// original value.
		if (context == null || context.Instance == null || context.PropertyDescriptor == null || provider == null)
			return null;

		var editorService = provider.GetService<IWindowsFormsEditorService>();
		if (editorService == null)
			return null;

		var type = context.PropertyDescriptor.PropertyType;
		var v = (Enum)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		_flagEnumCb.EnumValue = v;
		// Blocks until the drop-down closes; the getter then rebuilds the enum from whatever is
		// checked.
		editorService.DropDownControl(_flagEnumCb);
		return _flagEnumCb.EnumValue;
	}

	protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.DropDown;
	}
}
