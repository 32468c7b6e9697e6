#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Represents a column of <see cref="RichTextBox"/> cells.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [ToolboxBitmap(typeof(System.Windows.Forms.RichTextBox))]
    [SuppressMessage("BriviNex.VSI", "CX5208:ToolboxBitmapImpliesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DataGridViewRichTextBoxColumn : DataGridViewColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewRichTextBoxColumn"/> class.
        /// </summary>
        public DataGridViewRichTextBoxColumn()
            : this(true, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewRichTextBoxColumn"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public DataGridViewRichTextBoxColumn(bool detectUrls, bool allowSelectContentPart)
            : base(new DataGridViewRichTextBoxCell())
        {
            // Setting these through the column properties also writes them to the template cell
            // given to the base constructor. At that point no grid holds the column, so only the
            // template changes.
            this.AllowSelectContentPart = allowSelectContentPart;
            this.DetectUrls = detectUrls;

            // Sorting is off by default. SortMode is redeclared below only to give the designer
            // this default.
            this.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Gets or sets if URLs are detected and treated as links.
        /// </summary>
        /// <value>
        /// <b>true</b> if URLs are detected and treated as links.
        /// </value>
        [DefaultValue(true)]
        [ReferencedDescription(typeof(System.Windows.Forms.RichTextBox), "DetectUrls")]
        public bool DetectUrls
        {
            get
            {
                // With no template the getter returns false, even though the declared default is
                // true.
                if (this.RichTextBoxCellTemplate == null)
                    return false;
                return this.RichTextBoxCellTemplate.DetectUrls;
            }
            set
            {
                // Nothing happens when the value is unchanged. Otherwise the template is updated
                // for rows added later, and every existing row's cell is updated as well.
                if (this.DetectUrls != value)
                {
                    if (this.RichTextBoxCellTemplate != null)
                        this.RichTextBoxCellTemplate.DetectUrls = value;
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                        int count = dataGridViewRows.Count;
                        for (int counter = 0; counter < count; counter++)
                        {
                            // SharedRow avoids unsharing rows. A cell in a shared row is also
                            // shared, so one write can change several rows.
                            DataGridViewRow dataGridViewRow = dataGridViewRows.SharedRow(counter);
                            if (dataGridViewRow != null)
                            {
                                // Cells in this column that are not rich text cells are skipped.
                                DataGridViewRichTextBoxCell richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (richTextBoxCell != null)
                                    richTextBoxCell.DetectUrls = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets if allow selected the content is part of the cell.
        /// </summary>
        /// <value>
        /// <b>true</b> if allow selected the content is part of the cell.
        /// </value>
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
                if (this.AllowSelectContentPart != value)
                {
                    if (this.RichTextBoxCellTemplate != null)
                        this.RichTextBoxCellTemplate.AllowSelectContentPart = value;
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                        int count = dataGridViewRows.Count;
                        for (int counter = 0; counter < count; counter++)
                        {
                            DataGridViewRow dataGridViewRow = dataGridViewRows.SharedRow(counter);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (richTextBoxCell != null)
                                    richTextBoxCell.AllowSelectContentPart = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text box is read-only. The default is true.
        /// </summary>
        /// <value>
        /// <b>true</b> if the text box is read-only; otherwise, <b>false</b>. The default is true.
        /// </value>
        [ReferencedDescription(typeof(System.Windows.Forms.RichTextBox), "ReadOnly")]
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
                if (this.ContentReadOnly != value)
                {
                    if (this.RichTextBoxCellTemplate != null)
                        this.RichTextBoxCellTemplate.ContentReadOnly = value;
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                        int count = dataGridViewRows.Count;
                        for (int counter = 0; counter < count; counter++)
                        {
                            DataGridViewRow dataGridViewRow = dataGridViewRows.SharedRow(counter);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (richTextBoxCell != null)
                                    richTextBoxCell.ContentReadOnly = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets default the <see cref="ContextMenuStrip"/> for the cell.
        /// </summary>
        /// <value>
        /// The <see cref="ContextMenuStrip"/> to show when the user right-clicks the cell.
        /// </value>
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
                if (this.CellContextMenuStrip != value)
                {
                    if (this.RichTextBoxCellTemplate != null)
                        this.RichTextBoxCellTemplate.CellContextMenuStrip = value;
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                        int count = dataGridViewRows.Count;
                        for (int counter = 0; counter < count; counter++)
                        {
                            DataGridViewRow dataGridViewRow = dataGridViewRows.SharedRow(counter);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell richTextBoxCell = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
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
            get
            {
                // A direct cast rather than as. The CellTemplate setter only accepts this cell
                // type, so this cast can only fail if the template was set through the base class.
                return (DataGridViewRichTextBoxCell)this.CellTemplate;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(64);
            builder.Append("DataGridViewRichTextBoxColumn { Name=");
            builder.Append(this.Name);
            builder.Append(", Index=");
            builder.Append(this.Index.ToString(System.Globalization.CultureInfo.CurrentCulture));
            builder.Append(" }");
            return builder.ToString();
        }

        /// <summary>
        /// Creates an exact copy of this column.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Object"/> that represents the cloned
        /// <see cref="DataGridViewRichTextBoxColumn"/>.
        /// </returns>
        /// <exception cref="System.InvalidCastException">
        /// If the protected method <see cref="DataGridViewBand.Clone"/> does not return an object
        /// that can be cast to this type of object.
        /// </exception>
        [NotNull]
        public override object Clone()
        {
            DataGridViewRichTextBoxColumn dataGridViewColumn = base.Clone() as DataGridViewRichTextBoxColumn;
            if (dataGridViewColumn == null)
                throw new InvalidCastException();
            // Copy properties
            dataGridViewColumn.DetectUrls = this.DetectUrls;
            dataGridViewColumn.AllowSelectContentPart = this.AllowSelectContentPart;
            dataGridViewColumn.CellContextMenuStrip = this.CellContextMenuStrip;
            // Each column gets its own template instance, so changing the clone does not affect
            // this column's template.
            dataGridViewColumn.CellTemplate = (DataGridViewCell)(this.CellTemplate != null ? this.CellTemplate.Clone() as DataGridViewRichTextBoxCell : null);
            return dataGridViewColumn;
        }

        /// <summary>
        /// Gets or sets the template representing a cell in the column
        /// </summary>
        /// <value>
        /// A <see cref="DataGridViewCell"/> to use as a template
        /// </value>
        /// <exception cref="InvalidCastException">
        /// The cell passed to the property's set accessor is not of type <see cref="DataGridViewRichTextBoxCell"/>.
        /// </exception>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is allowed and clears the template. Any other cell type throws, so
                // RichTextBoxCellTemplate can rely on its cast.
                if (value != null && !(value is DataGridViewRichTextBoxCell))
                {
                    throw new InvalidCastException();
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the column may be sorted and the glyph
        /// representing the sort order.
        /// </summary>
        /// <value>A <see cref="DataGridViewColumnSortMode"/> which indicats whether the column
        /// can be sorted and -if so- contains the bitmap representing the order sort.</value>
        /// <exception cref="System.SystemException">
        /// The specified <see cref="SortMode"/> is not a valid when set.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// Class <see cref="DataGridViewRichTextBoxColumn"/> is unbound (has no
        /// <see cref="DataGridView"/> associated with itself) when set.
        /// </exception>
        [DefaultValue(DataGridViewColumnSortMode.NotSortable)]
        public new DataGridViewColumnSortMode SortMode
        {
            get
            {
                return base.SortMode;
            }
            set
            {
                base.SortMode = value;
            }
        }
    }
}
