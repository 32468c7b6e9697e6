using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.PubSub
{
    /// <summary>
    /// Displays the fields of a dataset: for each field its name and the data value columns chosen.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAFieldDataDictionaryControl : UserValueControl
    {
        public UAFieldDataDictionaryControl()
        {
            InitializeComponent();
            RefreshColumns();
        }

        /// <summary>
        /// The data value columns shown beside the field name.
        /// </summary>
        [DefaultValue(UADataValueColumns.Value)]
        public UADataValueColumns FieldDataColumns
        {
            get => _fieldDataColumns;
            set
            {
                if (value == _fieldDataColumns)
                    return;
                _fieldDataColumns = value;
                RefreshColumns();
                RefreshRows();
            }
        }

        /// <summary>
        /// Determines whether the timestamps are shown with fractions of a second.
        /// </summary>
        [DefaultValue(false)]
        public bool PreciseTimeFormat
        {
            get => _preciseTimeFormat;
            set
            {
                if (value == _preciseTimeFormat)
                    return;
                _preciseTimeFormat = value;
                RefreshRows();
            }
        }

        /// <summary>
        /// The fields shown, by name. Assigning the same instance again rebuilds the rows, as its fields may have changed.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UAStringDataSetFieldDataDictionary Value
        {
            get => _value;
            set
            {
                _value = value;
                RefreshRows();
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => false;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAStringDataSetFieldDataDictionary)value;

        // The columns chosen, in their order.
        [NotNull]
        private (UADataValueColumns Column, string Title, System.Func<UADataSetFieldData, bool, string> Text)[] ChosenColumns =>
            Columns.Where(column => (_fieldDataColumns & column.Column) != 0).ToArray();

        private void RefreshColumns()
        {
            listView1.BeginUpdate();
            listView1.Columns.Clear();
            listView1.Columns.Add("Name", 120);
            foreach (var column in ChosenColumns)
                listView1.Columns.Add(column.Title, 140);
            listView1.EndUpdate();
        }

        private void RefreshRows()
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (_value != null)
            {
                var columns = ChosenColumns;
                foreach (var pair in _value.OrderBy(pair => pair.Key))
                {
                    var item = new ListViewItem(pair.Key);
                    foreach (var column in columns)
                        item.SubItems.Add(pair.Value == null ? "" : column.Text(pair.Value, _preciseTimeFormat));
                    listView1.Items.Add(item);
                }
            }
            listView1.EndUpdate();
        }

        /// <summary>
        /// Formats a timestamp: precisely (with fractions of a second, and the picoseconds), or in the current culture's
        /// general format.
        /// </summary>
        [NotNull]
        internal static string FormatTimestamp(System.DateTime dateTime, int picoseconds, bool precise) =>
            precise ? UAPubSubUtilities.FormatTimestampAndPicoseconds(dateTime, picoseconds) : dateTime.ToString(CultureInfo.CurrentCulture);

        // The columns in their order, with their titles and texts.
        [NotNull]
        private static readonly (UADataValueColumns Column, string Title, System.Func<UADataSetFieldData, bool, string> Text)[] Columns =
        {
            (UADataValueColumns.Value, "Value", (data, precise) => System.Convert.ToString(data.Value, CultureInfo.CurrentCulture)),
            (UADataValueColumns.SourceTimestamp, "Source timestamp (UTC)",
                (data, precise) => data.HasSourceTimestamp ? FormatTimestamp(data.SourceTimestamp, data.SourcePicoseconds, precise) : ""),
            (UADataValueColumns.SourceTimestampLocal, "Source timestamp",
                (data, precise) => data.HasSourceTimestamp ? FormatTimestamp(data.SourceTimestampLocal, data.SourcePicoseconds, precise) : ""),
            (UADataValueColumns.ServerTimestamp, "Server timestamp (UTC)",
                (data, precise) => data.HasServerTimestamp ? FormatTimestamp(data.ServerTimestamp, data.ServerPicoseconds, precise) : ""),
            (UADataValueColumns.ServerTimestampLocal, "Server timestamp",
                (data, precise) => data.HasServerTimestamp ? FormatTimestamp(data.ServerTimestampLocal, data.ServerPicoseconds, precise) : ""),
            (UADataValueColumns.StatusCode, "Status code", (data, precise) => data.StatusCode.ToString()),
        };

        private void InitializeComponent()
        {
            listView1 = new ListView
            {
                Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable,
                Name = "listView1", TabIndex = 0, View = View.Details
            };
            SuspendLayout();
            Controls.Add(listView1);
            Name = "UAFieldDataDictionaryControl";
            Size = new System.Drawing.Size(670, 161);
            ResumeLayout(false);
        }

        private UADataValueColumns _fieldDataColumns = UADataValueColumns.Value;

        private bool _preciseTimeFormat;

        [CanBeNull]
        private UAStringDataSetFieldDataDictionary _value;

        [NotNull]
        private ListView listView1;
    }
}
