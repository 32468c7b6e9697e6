#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Editor of <see cref="StringObjectDictionary"/> values.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public partial class StringObjectDictionaryView : UserValueControl
    {
        #region Public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public StringObjectDictionaryView() : base()
        {
            this.InitializeComponent();
            // Columns come only from KeyColumn and ValueColumn, bound by their "Key" and "Value"
            // property names, so the grid must not add a column for every other public property of
            // the bound items. This is set before any DataSource is assigned.
            this.dataGridView1.AutoGenerateColumns = false;
            // Rows auto-size to their cells, and this keeps each row at least 28 pixels high when
            // the content is smaller.
            this.dataGridView1.RowTemplate.MinimumHeight = 28;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value (<see cref="StringObjectDictionary"/>).
        /// </summary>
        [CanBeNull, ElementsCanBeNull]
        public StringObjectDictionary Value
        {
            get => this._value;
            set
            {
                this._value = value;
                if (this._value == null)
                {
                    // With no dictionary, the rows are cleared and editing is blocked until a new
                    // value is set.
                    this.dataGridView1.DataSource = null;
                    this.dataGridView1.Enabled = false;
                }
                else
                {
                    // A new binding list is built on every assignment, so setting the same
                    // dictionary again still rebinds the grid.
                    MutableDictionaryBindingList<string, object> dictionaryBindingList =
                        new MutableDictionaryBindingList<string, object>(_value, "");
                    this.dataGridView1.DataSource = dictionaryBindingList;
                    this.dataGridView1.Enabled = true;
                }
            }
        }

        #endregion

        #region IUserValueControl interface

        /// <summary>
        /// Gets a value indicating whether the edited property is nullable.
        /// </summary>
        // ReSharper disable once MemberCanBeMadeStatic.Global
        // ReSharper disable once UnusedMember.Global - Called from other projects
        public override bool IsNullable => false;

        /// <summary>
        /// Gets a value indicating whether the edited property is polymorphic.
        /// </summary>
        // ReSharper disable once MemberCanBeMadeStatic.Global
        // ReSharper disable once UnusedMember.Global - Called from other projects
        public override bool IsPolymorphic => false;

        /// <summary>
        /// Gets a value indicating whether this control allows reading from, and writing to the edited property.
        /// </summary>
        [DisplayName(@"Is Read-Write")]
        // ReSharper disable once MemberCanBeMadeStatic.Global
        // ReSharper disable once UnusedMember.Global - Called from other projects
        public override bool IsReadWrite => true;

        /// <summary>
        /// Returns the experimental value in the editor.
        /// </summary>
        /// <returns>
        /// The editor's value.
        /// </returns>
        [CanBeNull]
        public override object GetControlValue()
        {
            // Returns the stored dictionary itself, or null when none is set.
            return this.Value;
        }

        /// <summary>
        /// Sets the experimental value in the editor.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public override void SetControlValue(object value)
        {
            // A null argument clears and disables the grid, and any object that isn't a
            // StringObjectDictionary throws InvalidCastException here.
            this.Value = (StringObjectDictionary) value;
        }

        /// <summary>
        /// Conversion and validation failures from the cells end up here and are reported in an
        /// error box.
        /// </summary>
        private void dataGridView1_DataError([NotNull] object sender, [NotNull] DataGridViewDataErrorEventArgs e)
        {
            // No "using" for "ex" here - the exception may be used later.
            Exception ex = e.Exception;
#pragma warning disable CC0022 // Should dispose object. No, we should not!
            ErrorBox.ShowException(this, "Data Error", ex);
#pragma warning restore CC0022 // Should dispose object.
        }

        #endregion

        #region Invariant mechanism

        [UsedImplicitly, BaseLib.Diagnostics.ObjectInvariantMethod]
        private void ObjectInvariant()
        {
            Invariant.For(this);
        }

        #endregion
    }
}
