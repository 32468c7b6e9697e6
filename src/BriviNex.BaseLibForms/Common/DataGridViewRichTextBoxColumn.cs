/*
 * A grid column whose cell template is a DataGridViewRichTextBoxCell. Each of its four settings is
 * read from the template, giving false or null when there is no template. Setting one does nothing
 * when the value is unchanged; otherwise it writes the template and then this column's cell in
 * every row of the grid. Rows are reached through SharedRow, so a write to a shared row reaches
 * every row sharing it. Sorting is off by default, and Clone copies the settings and clones the
 * template.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.Drawing.ToolboxBitmap(typeof (RichTextBox))]
	internal class DataGridViewRichTextBoxColumn : DataGridViewColumn
	{
		/// <summary>
		///   Plain constructor. Uses default true values for DetectUrls and AllowSelectContentPart.
		/// </summary>
		public DataGridViewRichTextBoxColumn()
			: this(true, true)
		{
		}

		/// <summary>
		///   Constructor allowing to initialize DetectUrls and AllowSelectContentPart.
		/// </summary>
		/// <param name="detectUrls"></param>
		/// <param name="allowSelectContentPart"></param>
		public DataGridViewRichTextBoxColumn(bool detectUrls, bool allowSelectContentPart)
			: base(new DataGridViewRichTextBoxCell())
		{
			// NotSortable here matches the DefaultValue on the redeclared SortMode below.
			this.AllowSelectContentPart = allowSelectContentPart;
			this.DetectUrls = detectUrls;
			this.SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		[ReferencedDescription(typeof(RichTextBox), nameof(RichTextBox.DetectUrls))]
		[DefaultValue(true)]
		public bool DetectUrls
		{
			get
			{
				// Without a template the value reads false, even though the designer default is
				// true.
				if (this.RichTextBoxCellTemplate == null)
					return false;
				return this.RichTextBoxCellTemplate.DetectUrls;
			}
			set
			{
				if (this.DetectUrls != value)
				{
					if (this.RichTextBoxCellTemplate != null)
						this.RichTextBoxCellTemplate.DetectUrls = value;
					if (this.DataGridView != null)
					{
						DataGridViewRowCollection rows = this.DataGridView.Rows;
						int rowCount = rows.Count;
						// rows.Count includes the new row when the grid shows one, so its cell
						// gets the value too.
						for (int i = 0; i < rowCount; i++)
						{
							DataGridViewRow dataGridViewRow = rows.SharedRow(i);
							if (dataGridViewRow != null)
							{
								// Cells of other types in this column are skipped.
								var richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
								if (richTextBoxCell != null)
									richTextBoxCell.DetectUrls = value;
							}
						}
					}
				}
			}
		}

		[DefaultValue(true)]
		[Description("Allow select part of content.")]
		public bool AllowSelectContentPart
		{
			get
			{
				if (this.RichTextBoxCellTemplate == null)
					return false;
				return this.RichTextBoxCellTemplate.AllowSelectContentPart;
			}
			set
			{
				// Same update path as DetectUrls.
				if (this.AllowSelectContentPart != value)
				{
					if (this.RichTextBoxCellTemplate != null)
						this.RichTextBoxCellTemplate.AllowSelectContentPart = value;
					if (this.DataGridView != null)
					{
						DataGridViewRowCollection rows = this.DataGridView.Rows;
						int rowCount = rows.Count;
						for (int i = 0; i < rowCount; i++)
						{
							DataGridViewRow dataGridViewRow = rows.SharedRow(i);
							if (dataGridViewRow != null)
							{
								var richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
								if (richTextBoxCell != null)
									richTextBoxCell.AllowSelectContentPart = value;
							}
						}
					}
				}
			}
		}

		[ReferencedDescription(typeof(RichTextBox), nameof(RichTextBox.ReadOnly))]
		[DefaultValue(true)]
		public bool ContentReadOnly
		{
			get
			{
				if (this.RichTextBoxCellTemplate == null)
					return false;
				return this.RichTextBoxCellTemplate.ContentReadOnly;
			}
			set
			{
				// Same update path as DetectUrls.
				if (this.ContentReadOnly != value)
				{
					if (this.RichTextBoxCellTemplate != null)
						this.RichTextBoxCellTemplate.ContentReadOnly = value;
					if (this.DataGridView != null)
					{
						var rows = this.DataGridView.Rows;
						int rowCount = rows.Count;
						for (int i = 0; i < rowCount; i++)
						{
							DataGridViewRow dataGridViewRow = rows.SharedRow(i);
							if (dataGridViewRow != null)
							{
								var richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
								if (richTextBoxCell != null)
									richTextBoxCell.ContentReadOnly = value;
							}
						}
					}
				}
			}
		}

		[CanBeNull]
		public ContextMenuStrip CellContextMenuStrip
		{
			get
			{
				if (this.RichTextBoxCellTemplate == null)
					return null;
				return this.RichTextBoxCellTemplate.CellContextMenuStrip;
			}
			set
			{
				// Compared by reference; every cell ends up sharing the one menu instance.
				if (this.CellContextMenuStrip != value)
				{
					if (this.RichTextBoxCellTemplate != null)
						this.RichTextBoxCellTemplate.CellContextMenuStrip = value;
					if (this.DataGridView != null)
					{
						var rows = this.DataGridView.Rows;
						int rowCount = rows.Count;
						for (int i = 0; i < rowCount; i++)
						{
							DataGridViewRow dataGridViewRow = rows.SharedRow(i);
							if (dataGridViewRow != null)
							{
								var richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
								if (richTextBoxCell != null)
									richTextBoxCell.CellContextMenuStrip = value;
							}
						}
					}
				}
			}
		}

		[CanBeNull]
		private DataGridViewRichTextBoxCell RichTextBoxCellTemplate
		{
			// The direct cast would throw for a template of another type, which the CellTemplate
			// setter prevents.
			get { return (DataGridViewRichTextBoxCell) this.CellTemplate; }
		}

		[MustUseReturnValue]
		public override String ToString()
		{
			var sb = new System.Text.StringBuilder(64);
			sb.Append("DataGridViewRichTextBoxColumn { Name=");
			sb.Append(this.Name);
			sb.Append(", Index=");
			sb.Append(this.Index.ToString(System.Globalization.CultureInfo.CurrentCulture));
			sb.Append(" }");
			return sb.ToString();
		}

		public override object Clone()
		{
			DataGridViewRichTextBoxColumn dataGridViewColumn = base.Clone() as DataGridViewRichTextBoxColumn;
			// ReSharper disable once EventExceptionNotDocumented
			if (dataGridViewColumn == null) throw new InvalidCastException();
			// The settings are written while the clone still holds the base's template, which is
			// then replaced by a clone of this template that carries the same cell settings,
			// ContentReadOnly included.
			dataGridViewColumn.DetectUrls = this.DetectUrls;
			dataGridViewColumn.AllowSelectContentPart = this.AllowSelectContentPart;
			dataGridViewColumn.CellContextMenuStrip = this.CellContextMenuStrip;
			dataGridViewColumn.CellTemplate = this.CellTemplate?.Clone() as DataGridViewRichTextBoxCell;
			return dataGridViewColumn;
		}

		[CanBeNull]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override DataGridViewCell CellTemplate
		{
			[CanBeNull]
			get { return base.CellTemplate; }
			set
			{
				// Null is accepted; any other cell type is rejected.
				if ((value != null) && (!(value is DataGridViewRichTextBoxCell)))
					// ReSharper disable once EventExceptionNotDocumented
					throw new InvalidCastException();
				base.CellTemplate = value;
			}
		}

		/// <summary>
		/// Redeclared only to give the designer a default of NotSortable, so that value is not
		/// serialized.
		/// </summary>
		[DefaultValue(DataGridViewColumnSortMode.NotSortable)]
		public new DataGridViewColumnSortMode SortMode
		{
			get { return base.SortMode; }
			set { base.SortMode = value; }
		}
	}
}
