// Stand-in for Krypton.Toolkit: the Krypton data grid view, its columns and cells, as the plain WinForms ones;
// the grid style settings are kept.
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Krypton.Toolkit;

public enum DataGridViewStyle
{
	Mixed,
	Sheet,
}

public enum GridStyle
{
	Custom,
	Sheet,
}

/// <summary>Style settings of a <see cref="KryptonDataGridView"/>.</summary>
public class DataGridViewStyles
{
	internal DataGridViewStyles()
	{
	}

	public DataGridViewStyle Style { get; set; }
	public PaletteBackStyle StyleBackground { get; set; }
	public GridStyle StyleColumn { get; set; }
	public GridStyle StyleDataCells { get; set; }
	public GridStyle StyleRow { get; set; }
}

public class KryptonDataGridView : DataGridView
{
	public DataGridViewStyles GridStyles { get; } = new();
}

public class KryptonDataGridViewTextBoxCell : DataGridViewTextBoxCell
{
}

public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
{
	public KryptonDataGridViewTextBoxColumn()
	{
		CellTemplate = new KryptonDataGridViewTextBoxCell();
	}
}

public class KryptonDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
{
}
