using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Resources;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a column of <see cref="DataGridViewRichTextBoxCell"/> cells that are displayed in a
    /// <see cref="DataGridView"/> control.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5208:ToolboxBitmapImpliesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [ToolboxBitmap(typeof(RichTextBox))]
    internal class DataGridViewRichTextBoxColumn : DataGridViewColumn
    {
        #region Constructors and Destructor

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
        /// <param name="detectUrls">
        /// Detect URLs in cell content.
        /// </param>
        /// <param name="allowSelectContentPart">
        /// Allow user select part of cell content.
        /// </param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataGridViewRichTextBoxColumn(bool detectUrls,
          bool allowSelectContentPart)
          : base(new DataGridViewRichTextBoxCell())
        {
            // Both flags are written through the column properties, which forward them to the
            // template. The parameterless constructor passes true for both, matching the
            // DefaultValue attributes.
            AllowSelectContentPart = allowSelectContentPart;
            DetectUrls = detectUrls;

            // The column starts as NotSortable to match the DefaultValue declared on SortMode
            // below.
            this.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        }
        #endregion

        #region Public instance properties

        /// <summary>
        /// Gets or sets a value indicating whether to allow detect URL without hyperlink.
        /// </summary>
        [DefaultValue(true)]
        [ReferencedDescription(typeof(RichTextBox), "DetectUrls")]
        public bool DetectUrls
        {
            get
            {
                if (RichTextBoxCellTemplate == null)
                {
                    // With no template this reports false even though the designer default is
                    // true. Setting false without a template is then a no-op.
                    return false;
                }
                else
                {
                    return RichTextBoxCellTemplate.DetectUrls;
                }
            }
            set
            {
                // Nothing happens when the value is unchanged, so rows are not walked needlessly.
                if (DetectUrls != value)
                {
                    if (RichTextBoxCellTemplate != null)
                    {
                        RichTextBoxCellTemplate.DetectUrls = value;
                    }
                    // Update each current cell in other rows.
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;

                        // The row count is read once, before the loop starts.
                        for (int i = 0, count = rows.Count; i < count; i++)
                        {
                            // SharedRow returns the row without unsharing it. A change to the cell
                            // of a shared row affects every row that shares it.
                            DataGridViewRow dataGridViewRow = rows.SharedRow(i);
                            if (dataGridViewRow != null)
                            {
                                // Cells in this column of another type are skipped rather than
                                // rejected.
                                DataGridViewRichTextBoxCell dataGridViewRichTextBoxCell
                                  = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (dataGridViewRichTextBoxCell != null)
                                {
                                    dataGridViewRichTextBoxCell.DetectUrls = value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow user to select part of content.
        /// </summary>
        [DefaultValue(true)]
        [Description("Allow select part of content.")]
        public bool AllowSelectContentPart
        {
            get
            {
                if (RichTextBoxCellTemplate == null)
                {
                    return false;
                }
                else
                {
                    return RichTextBoxCellTemplate.AllowSelectContentPart;
                }
            }
            set
            {
                if (AllowSelectContentPart != value)
                {
                    if (RichTextBoxCellTemplate != null)
                    {
                        RichTextBoxCellTemplate.AllowSelectContentPart = value;
                    }
                    // Update each current cell in other rows.
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;

                        for (int i = 0, count = rows.Count; i < count; i++)
                        {
                            DataGridViewRow dataGridViewRow = rows.SharedRow(i);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell dataGridViewRichTextBoxCell
                                  = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (dataGridViewRichTextBoxCell != null)
                                {
                                    dataGridViewRichTextBoxCell.AllowSelectContentPart = value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to read-only the content.
        /// </summary>
        [DefaultValue(true)]
        [ReferencedDescription(typeof(RichTextBox), "ReadOnly")]
        public bool ContentReadOnly
        {
            get
            {
                if (RichTextBoxCellTemplate == null)
                {
                    return false;
                }
                else
                {
                    return RichTextBoxCellTemplate.ContentReadOnly;
                }
            }
            set
            {
                // The row update only runs when the template value actually changes. Cells changed
                // one by one may still differ from the template after a no-op set.
                if (ContentReadOnly != value)
                {
                    if (RichTextBoxCellTemplate != null)
                    {
                        RichTextBoxCellTemplate.ContentReadOnly = value;
                    }
                    // Update each current cell in other rows.
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;

                        for (int i = 0, count = rows.Count; i < count; i++)
                        {
                            DataGridViewRow dataGridViewRow = rows.SharedRow(i);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell dataGridViewRichTextBoxCell
                                  = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (dataGridViewRichTextBoxCell != null)
                                {
                                    dataGridViewRichTextBoxCell.ContentReadOnly = value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the shortcut menu for the cell.
        /// </summary>
        /// <value>
        /// The shortcut menu associated with this cell. The default is a null reference (<see langword="Nothing"/> in Visual
        /// Basic .NET).
        /// </value>
        [CanBeNull]
        public ContextMenuStrip CellContextMenuStrip
        {
            get
            {
                if (RichTextBoxCellTemplate == null)
                {
                    return null;
                }
                else
                {
                    return RichTextBoxCellTemplate.CellContextMenuStrip;
                }
            }
            set
            {
                // The menu is compared and assigned by reference, so every cell refers to the same
                // ContextMenuStrip instance.
                if (CellContextMenuStrip != value)
                {
                    if (RichTextBoxCellTemplate != null)
                    {
                        RichTextBoxCellTemplate.CellContextMenuStrip = value;
                    }
                    // Update each current cell in other rows.
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;

                        for (int i = 0, count = rows.Count; i < count; i++)
                        {
                            DataGridViewRow dataGridViewRow = rows.SharedRow(i);
                            if (dataGridViewRow != null)
                            {
                                DataGridViewRichTextBoxCell dataGridViewRichTextBoxCell
                                  = dataGridViewRow.Cells[this.Index] as DataGridViewRichTextBoxCell;
                                if (dataGridViewRichTextBoxCell != null)
                                {
                                    dataGridViewRichTextBoxCell.CellContextMenuStrip = value;
                                }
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
                // This is a hard cast. The CellTemplate setter admits only null or this cell type,
                // so values set through it never fail here.
                return (DataGridViewRichTextBoxCell)CellTemplate;
            }
        }

        #endregion

        #region Public instance methods

        /// <summary>Retrieves a string representation of this <see cref="DataGridViewRichTextBoxColumn"/>.</summary>
        /// <returns>A string that represents this <see cref="DataGridViewRichTextBoxColumn"/>.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
            stringBuilder.Append("DataGridViewRichTextBoxColumn { Name=");
            stringBuilder.Append(this.Name);
            stringBuilder.Append(", Index=");
            stringBuilder.Append(this.Index.ToString(System.Globalization.CultureInfo.CurrentCulture));
            stringBuilder.Append(" }");
            return stringBuilder.ToString();
        }
        #endregion

        #region ICloneable implementation

        // Patterned after the implementation from the DataGridViewComboBoxColumn.
        [NotNull]
        public override object Clone()
        {
            // The template is replaced last with a clone of this template. The new column's
            // settings therefore come from that template, and ContentReadOnly comes only from it.
            DataGridViewRichTextBoxColumn column = base.Clone() as DataGridViewRichTextBoxColumn;
            if (column == null)
            {
                throw new InvalidCastException();
            }
            column.DetectUrls = this.DetectUrls;
            column.AllowSelectContentPart = this.AllowSelectContentPart;
            // The menu is shared by reference with the source column.
            column.CellContextMenuStrip = this.CellContextMenuStrip;

            // The column ContentReadOnly is based on column cell template, not this cell instance.
            column.CellTemplate = this.CellTemplate != null
                ? this.CellTemplate.Clone() as DataGridViewRichTextBoxCell
                : null;

            return column;
        }
        #endregion

        #region DataGridViewColumn Overrides

        /// <summary>
        /// Gets or sets the cell template used to create new cells.
        /// </summary>
        /// <value>
        /// The cell used as a template when new <see cref="DataGridViewRow"/> objects are created. The default is a null
        /// reference (<see langword="Nothing"/> in Visual Basic .NET).
        /// </value>
        /// <exception cref="InvalidCastException">
        /// The cell assigned for the <see cref="CellTemplate"/> property is not an instance of <b>DataGridViewRichTextBoxCell</b>.
        /// </exception>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                // Null is allowed. Any other cell type is rejected before it reaches the base.
                if (value != null && !(value is DataGridViewRichTextBoxCell))
                {
                    throw new InvalidCastException();
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets a value determining the conditions under which an entire column is automatically sorted when the values
        /// of its individual cells are updated.
        /// </summary>
        /// <value>
        /// A <see cref="DataGridViewColumnSortMode"/> value indicating that columns of this type are not
        /// sortable. The default is <b>NotSortable</b>.
        /// </value>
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
        #endregion

    } // class DataGridViewRichTextBoxColumn
}
