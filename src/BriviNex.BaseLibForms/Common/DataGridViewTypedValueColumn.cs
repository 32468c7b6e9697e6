using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Implements a <see cref="DataGridView"/> column that is meant to contain objects parsed from typed text.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataGridViewTypedValueColumn : DataGridViewColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTypedValueColumn"/> class.
        /// </summary>
        public DataGridViewTypedValueColumn() : base(new DataGridViewTypedValueCell())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewTypedValueColumn"/> class.
        /// </summary>
        /// <param name="dataGridViewTypedValueColumn">A column to initialize from.</param>
        public DataGridViewTypedValueColumn([NotNull] DataGridViewTypedValueColumn dataGridViewTypedValueColumn) :
            base((DataGridViewCell)Always.PassThroughNonNull(dataGridViewTypedValueColumn, nameof(dataGridViewTypedValueColumn))
                .CellTemplate?.Clone())
        {
            this.Name = dataGridViewTypedValueColumn.Name;
            this.HeaderText = dataGridViewTypedValueColumn.HeaderText;
            this.DataPropertyName = dataGridViewTypedValueColumn.DataPropertyName;
            this.Width = dataGridViewTypedValueColumn.Width;
        }

        /// <summary>
        /// Gets or sets the cell template for the column.
        /// </summary>
        [CanBeNull]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Check for the correct type
                Always.Requires(value == null || value is DataGridViewTypedValueCell, nameof(value));
                // The type check runs before assignment, so a rejected template leaves the current
                // one in place. Null is accepted.
                base.CellTemplate = value;
            }
        }

        /// <summary>Returns an exact copy of this column.</summary>
        /// <returns>A <see cref="DataGridViewTypedValueColumn"/> that represents an exact copy of this
        /// instance.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor instead of base.Clone. That constructor
            // passes a copy of this column's CellTemplate to the base constructor.
            return this.DeepClone();
        }

        [NotNull]
        private DataGridViewTypedValueColumn DeepClone()
        {
            // The copy constructor rejects a null source before the template is read.
            return new DataGridViewTypedValueColumn(this);
        }
    }
}
