using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// A two-dimensional table whose rows and columns are addressed by keys. Every row has a cell for every column;
/// a cell that has not been set holds <c>default(TValue)</c>.
/// </summary>
/// <typeparam name="TRowKey">The type of the row keys.</typeparam>
/// <typeparam name="TColumnKey">The type of the column keys.</typeparam>
/// <typeparam name="TValue">The type of the cell values.</typeparam>
/// <remarks>
/// Rows and columns keep the order in which they were added. The enumerations returned are snapshots, so the
/// matrix may be changed while they are enumerated.
/// </remarks>
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
public class AssociativeMatrix<TRowKey, TColumnKey, TValue>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AssociativeMatrix{TRowKey,TColumnKey,TValue}"/> class.
	/// </summary>
	/// <param name="rowKeyComparer">The comparer of row keys, or <c>null</c> for the default one.</param>
	/// <param name="columnKeyComparer">The comparer of column keys, or <c>null</c> for the default one.</param>
	public AssociativeMatrix([CanBeNull] IEqualityComparer<TRowKey> rowKeyComparer,
		[CanBeNull] IEqualityComparer<TColumnKey> columnKeyComparer)
	{
		_rowIndexDictionary = new Dictionary<TRowKey, int>(rowKeyComparer ?? EqualityComparer<TRowKey>.Default);
		_columnIndexDictionary = new Dictionary<TColumnKey, int>(columnKeyComparer ?? EqualityComparer<TColumnKey>.Default);
	}

	/// <summary>
	/// Gets the keys of the columns, in the order they were added.
	/// </summary>
	[NotNull]
	public IEnumerable<TColumnKey> ColumnKeys => _columnKeys.ToList();

	/// <summary>
	/// Gets the keys of the rows, in the order they were added.
	/// </summary>
	[NotNull]
	public IEnumerable<TRowKey> RowKeys => _rowKeys.ToList();

	/// <summary>
	/// Gets or sets the value of a cell. Setting a cell of a row or column that is not in the matrix adds the row
	/// or column.
	/// </summary>
	/// <exception cref="KeyNotFoundException">Getting a cell of a row or column that is not in the matrix.</exception>
	[CanBeNull]
	public TValue this[[NotNull] TRowKey rowKey, [NotNull] TColumnKey columnKey]
	{
		get
		{
			Always.RequiresNotNull(rowKey, nameof(rowKey));
			Always.RequiresNotNull(columnKey, nameof(columnKey));
			return _rows[GetRowIndex(rowKey)][GetColumnIndex(columnKey)];
		}
		set
		{
			Always.RequiresNotNull(rowKey, nameof(rowKey));
			Always.RequiresNotNull(columnKey, nameof(columnKey));
			AddRow(rowKey);
			AddColumn(columnKey);
			_rows[_rowIndexDictionary[rowKey]][_columnIndexDictionary[columnKey]] = value;
		}
	}

	/// <summary>
	/// Adds a column with all its cells set to <c>default(TValue)</c>.
	/// </summary>
	/// <returns><c>true</c> if the column has been added, <c>false</c> if it was already there.</returns>
	public bool AddColumn([NotNull] TColumnKey columnKey)
	{
		Always.RequiresNotNull(columnKey, nameof(columnKey));
		if (_columnIndexDictionary.ContainsKey(columnKey))
			return false;
		_columnIndexDictionary.Add(columnKey, _columnKeys.Count);
		_columnKeys.Add(columnKey);
		foreach (List<TValue> row in _rows)
			row.Add(default);
		return true;
	}

	/// <summary>
	/// Adds a row with all its cells set to <c>default(TValue)</c>.
	/// </summary>
	/// <returns><c>true</c> if the row has been added, <c>false</c> if it was already there.</returns>
	public bool AddRow([NotNull] TRowKey rowKey)
	{
		Always.RequiresNotNull(rowKey, nameof(rowKey));
		if (_rowIndexDictionary.ContainsKey(rowKey))
			return false;
		_rowIndexDictionary.Add(rowKey, _rowKeys.Count);
		_rowKeys.Add(rowKey);
		_rows.Add(Enumerable.Repeat(default(TValue), _columnKeys.Count).ToList());
		return true;
	}

	/// <summary>
	/// Determines whether the matrix has a column with the given key.
	/// </summary>
	public bool ContainsColumnKey([NotNull] TColumnKey columnKey)
	{
		Always.RequiresNotNull(columnKey, nameof(columnKey));
		return _columnIndexDictionary.ContainsKey(columnKey);
	}

	/// <summary>
	/// Determines whether the matrix has a row with the given key.
	/// </summary>
	public bool ContainsRowKey([NotNull] TRowKey rowKey)
	{
		Always.RequiresNotNull(rowKey, nameof(rowKey));
		return _rowIndexDictionary.ContainsKey(rowKey);
	}

	/// <summary>
	/// Gets the values of a column, in the order of the rows.
	/// </summary>
	/// <exception cref="KeyNotFoundException">There is no such column.</exception>
	[NotNull]
	public IEnumerable<TValue> GetColumnValues([NotNull] TColumnKey columnKey)
	{
		Always.RequiresNotNull(columnKey, nameof(columnKey));
		int columnIndex = GetColumnIndex(columnKey);
		return _rows.Select(row => row[columnIndex]).ToList();
	}

	/// <summary>
	/// Gets the cells of a row, as pairs of the column key and the value, in the order of the columns.
	/// </summary>
	/// <exception cref="KeyNotFoundException">There is no such row.</exception>
	[NotNull]
	public IEnumerable<KeyValuePair<TColumnKey, TValue>> GetRow([NotNull] TRowKey rowKey)
	{
		Always.RequiresNotNull(rowKey, nameof(rowKey));
		return MakeRow(GetRowIndex(rowKey));
	}

	/// <summary>
	/// Removes a row, if it is there.
	/// </summary>
	public void RemoveRow([NotNull] TRowKey rowKey)
	{
		Always.RequiresNotNull(rowKey, nameof(rowKey));
		if (!_rowIndexDictionary.TryGetValue(rowKey, out int rowIndex))
			return;
		_rowKeys.RemoveAt(rowIndex);
		_rows.RemoveAt(rowIndex);
		_rowIndexDictionary.Remove(rowKey);
		// The rows after the removed one move up by one.
		for (int index = rowIndex; index < _rowKeys.Count; index++)
			_rowIndexDictionary[_rowKeys[index]] = index;
	}

	/// <summary>
	/// Sets the cells of a column from pairs of the row key and the value, adding the column, and the rows that are
	/// not in the matrix yet. The cells of rows not given keep their values.
	/// </summary>
	public void SetColumn([NotNull] TColumnKey columnKey, [NotNull] IEnumerable<KeyValuePair<TRowKey, TValue>> column)
	{
		Always.RequiresNotNull(columnKey, nameof(columnKey));
		Always.RequiresNotNull(column, nameof(column));
		AddColumn(columnKey);
		foreach (KeyValuePair<TRowKey, TValue> pair in column)
			this[pair.Key, columnKey] = pair.Value;
	}

	/// <summary>
	/// Gets the cells of a row, if there is such a row.
	/// </summary>
	/// <param name="rowKey">The key of the row.</param>
	/// <param name="row">The pairs of the column key and the value, in the order of the columns; or <c>null</c>.</param>
	/// <returns><c>true</c> if the row has been found.</returns>
	public bool TryGetRow([NotNull] TRowKey rowKey, [CanBeNull] out IEnumerable<KeyValuePair<TColumnKey, TValue>> row)
	{
		Always.RequiresNotNull(rowKey, nameof(rowKey));
		if (!_rowIndexDictionary.TryGetValue(rowKey, out int rowIndex))
		{
			row = null;
			return false;
		}
		row = MakeRow(rowIndex);
		return true;
	}

	/// <inheritdoc />
	public override string ToString() =>
		string.Format(CultureInfo.InvariantCulture, "Counts = {0},{1}", _rowKeys.Count, _columnKeys.Count);

	#region Private

	private int GetColumnIndex([NotNull] TColumnKey columnKey) =>
		_columnIndexDictionary.TryGetValue(columnKey, out int columnIndex)
			? columnIndex
			: throw new KeyNotFoundException("The matrix has no column with the given key.");

	private int GetRowIndex([NotNull] TRowKey rowKey) =>
		_rowIndexDictionary.TryGetValue(rowKey, out int rowIndex)
			? rowIndex
			: throw new KeyNotFoundException("The matrix has no row with the given key.");

	[NotNull]
	private List<KeyValuePair<TColumnKey, TValue>> MakeRow(int rowIndex)
	{
		List<TValue> row = _rows[rowIndex];
		return _columnKeys.Select((columnKey, columnIndex) => new KeyValuePair<TColumnKey, TValue>(columnKey, row[columnIndex])).ToList();
	}

	[NotNull]
	private readonly Dictionary<TColumnKey, int> _columnIndexDictionary;

	[NotNull]
	private readonly List<TColumnKey> _columnKeys = new();

	[NotNull]
	private readonly Dictionary<TRowKey, int> _rowIndexDictionary;

	[NotNull]
	private readonly List<TRowKey> _rowKeys = new();

	/// <summary>
	/// The cells, by row index and then by column index.
	/// </summary>
	[NotNull]
	private readonly List<List<TValue>> _rows = new();

	#endregion
}
