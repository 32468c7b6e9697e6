/*
 * Keeps the grid's columns in step with the column definition collection and grows that collection
 * from point metadata. Edits to _dataColumnDefinitionCollection raise CollectionChanged, and
 * AddColumns and RemoveColumns mirror them as grid column inserts and removals at the same
 * indexes. Moves are ignored, so apart from those, collection index and grid column index stay
 * equal. When rows are added, ManageDataColumns reflects over the point, parameters and arguments
 * types and adds one definition per displayable member. It then drops the placeholder definition
 * of that kind that InitializeDataColumns recorded. Each grid column carries its definition in
 * Tag, and the rest of the control reads it from there.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	public partial class LivePointDataView
	{
		#region Data columns

		/// <summary>
		/// Read by ManageDataColumns(object) when rows are added. When set, arguments columns are
		/// generated from the arguments types of the subscribe, read and write services. The
		/// constructor sets it to true.
		/// </summary>
		[DefaultValue(true)]
		[Description(
			 "Determines whether adding rows causes the appropriate arguments columns be configured as well."
		 )]
		[DisplayName("Auto-manage Arguments Columns")]
		public bool AutoManageArgumentsColumns { get; set; }

		/// <summary>
		/// When set, parameters columns are generated only from the subscribe service's parameters
		/// type; the read and write services are not consulted.
		/// </summary>
		[DefaultValue(false)]
		[Description(
			 "Determines whether adding rows causes the appropriate parameters columns be configured as well."
		 )]
		[DisplayName("Auto-manage Parameters Columns")]
		public bool AutoManageParametersColumns { get; set; }

		/// <summary>
		/// When set, point columns are generated from the public data members of each added point's
		/// own runtime type.
		/// </summary>
		[DefaultValue(false)]
		[Description(
			 "Determines whether adding rows causes the appropriate point columns be configured as well."
		 )]
		[DisplayName("Auto-manage Point Columns")]
		public bool AutoManagePointColumns { get; set; }

		/// <summary>
		/// Read only by MakeDataColumn when a column is created, so changing it later leaves
		/// existing columns in their old size mode.
		/// </summary>
		[DefaultValue(false)]
		[Description(
			 "Determines whether the column widths adjust to fit the contents."
		 )]
		[DisplayName("Auto-Size Columns")]
		public bool AutoSizeColumns { get; set; }

		#region Defaults

		/// <summary>
		/// Builds a new collection on every get, holding a Point, a SubscribeParameters and an
		/// Arguments definition in that order, each with an empty selector. InitializeDataColumns
		/// copies it, and ShouldSerializeDataColumnDefinitionCollection compares against it.
		/// </summary>
		[NotNull, ItemNotNull]
		public static
			PointDataColumnDefinitionCollection
			DefaultDataColumnDefinitionCollection
		{
			get { return new PointDataColumnDefinitionCollection()
				{
					DefaultPointDataColumnDefinition,
					DefaultParametersDataColumnDefinition,
					DefaultArgumentsDataColumnDefinition,
				}; }
		}

		/// <summary>
		/// Each get returns a fresh instance. The third constructor argument is the minimum width,
		/// in the same position as in ManageDataColumns.
		/// </summary>
		[NotNull]
		private static PointDataColumnDefinition DefaultArgumentsDataColumnDefinition
		{
			get
			{
				return new PointDataColumnDefinition(PointDataColumnKind.Arguments, "", 702, "Results/Outputs");
			}
		}

		[NotNull]
		private static PointDataColumnDefinition DefaultParametersDataColumnDefinition
		{
			get
			{
				return new PointDataColumnDefinition(PointDataColumnKind.SubscribeParameters, "", 138, "Parameters");
			}
		}

		[NotNull]
		private static PointDataColumnDefinition DefaultPointDataColumnDefinition
		{
			get
			{
				return new PointDataColumnDefinition(PointDataColumnKind.Point, "", 390, "Point");
			}
		}

		#endregion

		/// <summary>
		/// Inserts one grid column per definition at consecutive indexes, beginning at the
		/// collection's starting index, so the grid keeps the collection order.
		/// </summary>
		private void AddColumns(
			[NotNull, ItemNotNull] PointDataColumnDefinition[] dataColumnDefinitionArray,
			int startingIndex)
		{
			foreach (var dataColumnDefinition in dataColumnDefinitionArray)
			{
				var column = MakeDataColumn(dataColumnDefinition);
				dataGridView.Columns.Insert(startingIndex, column);
				startingIndex++;

				// This must be at the VERY end of this update method - the row count currently seems not to be allowed to be smaller than it was
				if (_dataRowCountBeforeColumnsCleared >= 0)
				{
					// A row count saved by RemoveAllColumns is put back once a column exists
					// again. The marker then returns to -1, so later inserts leave RowCount alone.
					dataGridView.RowCount = _dataRowCountBeforeColumnsCleared;
					_dataRowCountBeforeColumnsCleared = -1;
				}
			}
		}

		/// <summary>
		/// Mirrors collection edits onto grid columns. Replace is handled as a remove followed by
		/// an add at the reported indexes, and Reset clears every grid column. Move is ignored, so
		/// moving a definition leaves the grid columns where they were.
		/// </summary>
		private void DataColumnDefinitionCollectionOnCollectionChanged(
			[NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			switch (notifyCollectionChangedEventArgs.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddColumns(notifyCollectionChangedEventArgs.NewItems.Cast<PointDataColumnDefinition>().ToArray(),
						notifyCollectionChangedEventArgs.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveColumns(notifyCollectionChangedEventArgs.OldItems.Cast<PointDataColumnDefinition>().ToArray(),
						notifyCollectionChangedEventArgs.OldStartingIndex);
					break;
				case NotifyCollectionChangedAction.Replace:
					RemoveColumns(notifyCollectionChangedEventArgs.OldItems.Cast<PointDataColumnDefinition>().ToArray(),
						notifyCollectionChangedEventArgs.OldStartingIndex);
					AddColumns(notifyCollectionChangedEventArgs.NewItems.Cast<PointDataColumnDefinition>().ToArray(),
						notifyCollectionChangedEventArgs.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Reset:
					RemoveAllColumns();
					break;
				case NotifyCollectionChangedAction.Move:
					break;
			}
		}

		/// <summary>
		/// Runs when the user drags a column header, which AllowUserToOrderColumns permits. The new
		/// position is written back into the definition held in the column's Tag.
		/// </summary>
		private void dataGridView_ColumnDisplayIndexChanged(
			[NotNull] object sender, [NotNull] DataGridViewColumnEventArgs e)
		{
			var column = e.Column;

			var newDisplayIndex = column.DisplayIndex;

			// Store the setting with the PointDataColumnDefinition object
			var dataColumnDefinition = (PointDataColumnDefinition)column.Tag;
			dataColumnDefinition.DisplayIndex = newDisplayIndex;
		}

		/// <summary>
		/// Returns the display position for a new column: the first position, in display order,
		/// whose definition has a larger Order, or the end if there is none. Example: with columns
		/// of Order 10, 20 and 30, a new Order of 25 gives 2, and an equal Order of 20 also gives
		/// 2, so ties go after the existing columns.
		/// </summary>
		private int DetermineDisplayIndex(int order)
		{
			var array = dataGridView.Columns.GetSortedByDisplayIndex();

			for (int index = 0; index < array.Length; index++)
			{
				var tag = array[index].Tag;
				var dataColumnDefinition = (PointDataColumnDefinition)tag;
				// Columns without a definition in Tag are skipped and never end the search.
				if (dataColumnDefinition is not null)
				{
					if (dataColumnDefinition.Order > order)
						return index;
				}
			}

			return array.Length;
		}

		/// <summary>
		/// Clearing raises Reset, which removes all grid columns, and each default Add then creates
		/// its grid column through the CollectionChanged handler. The three placeholders are looked
		/// up afterwards by kind and by a null-or-empty selector, so ManageDataColumns can remove
		/// them once generated columns of that kind exist.
		/// </summary>
		private void InitializeDataColumns()
		{
			this._dataColumnDefinitionCollection.Clear();

			// Forgetting the managed types lets rows added later generate their columns again.
			_dataColumnsAlreadyManagedTypes.Clear();

			foreach (var dataColumnDefinition in DefaultDataColumnDefinitionCollection)
			{
				_dataColumnDefinitionCollection.Add(dataColumnDefinition);
			}

			_initialArgumentsDataColumnDefinition = _dataColumnDefinitionCollection.FirstOrDefault(
				definition => (definition.ColumnKind == PointDataColumnKind.Arguments) &&
					String.IsNullOrEmpty(definition.ResultValueSelector));
			_initialParametersDataColumnDefinition = _dataColumnDefinitionCollection.FirstOrDefault(
				definition => (definition.ColumnKind == PointDataColumnKind.SubscribeParameters) &&
					String.IsNullOrEmpty(definition.ResultValueSelector));
			_initialPointDataColumnDefinition = _dataColumnDefinitionCollection.FirstOrDefault(
				definition => (definition.ColumnKind == PointDataColumnKind.Point) &&
					String.IsNullOrEmpty(definition.ResultValueSelector));
		}

		/// <summary>
		/// Builds the grid column for a definition. The cell template is tagged with the
		/// definition, only Arguments columns are editable, and the display position comes from the
		/// definition's Order.
		/// </summary>
		[NotNull]
		private DataGridViewColumn MakeDataColumn([NotNull] PointDataColumnDefinition dataColumnDefinition)
		{
			var autoSizeMode = AutoSizeColumns ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.None;
			var cell = new LivePointDataCell(this) { Tag = dataColumnDefinition };
			var displayIndex = DetermineDisplayIndex(dataColumnDefinition.Order);
			var isReadOnly = ( dataColumnDefinition.ColumnKind != PointDataColumnKind.Arguments );

			return new DataGridViewColumn
			{
				AutoSizeMode = autoSizeMode,
				CellTemplate = cell,
				DisplayIndex = displayIndex,
				HeaderText = dataColumnDefinition.HeaderText,
				MinimumWidth = dataColumnDefinition.MinimumWidth,
				ReadOnly = isReadOnly,
				Tag = dataColumnDefinition,
				ToolTipText = dataColumnDefinition.TooltipText,
				Visible = dataColumnDefinition.Visible,
			};
		}

		/// <summary>
		/// Generates arguments columns only when a service is present and reports that it supports
		/// the point type.
		/// </summary>
		private void ManageArgumentsDataColumns(
			[NotNull] Type pointType, [CanBeNull] IOperatePointService? operatePointService)
		{
			if (operatePointService is not null && operatePointService.Supports(pointType))
			{
				var argumentsType = operatePointService.GetArgumentsType(pointType);
				ManageDataColumns(argumentsType, PointDataColumnKind.Arguments, false, false);
			}
		}

		/// <summary>
		/// Called once for each added row's point. ManageDataColumns(Type, ...) skips types it has
		/// already seen, so a second service that returns the same arguments type adds nothing.
		/// </summary>
		private void ManageDataColumns([NotNull] object point)
		{
			var pointType = point.GetType();

			if (this.AutoManagePointColumns)
				ManageDataColumns(pointType, PointDataColumnKind.Point, false, false);

			if (this.AutoManageParametersColumns)
				ManageParametersDataColumns(pointType, this.SubscribePointService);

			if (this.AutoManageArgumentsColumns)
			{
				ManageArgumentsDataColumns(pointType, this.SubscribePointService);
				ManageArgumentsDataColumns(pointType, this.ReadPointService);
				ManageArgumentsDataColumns(pointType, this.WritePointService);
			}
		}

		/// <summary>
		/// Adds a definition for each displayable member of the type, unless one with the same kind
		/// and selector already exists. Visibility comes from DisplayAttribute.AutoGenerateField
		/// when it is set, otherwise from defaultAutoGenerated. The minimum width defaults to 100
		/// pixels, and the order defaults to the kind's default order.
		/// </summary>
		private void ManageDataColumns(
			[NotNull] Type type, PointDataColumnKind columnKind, bool defaultDisplay, bool defaultAutoGenerated)
		{
			// No need to manage the columns if we already did
			if (_dataColumnsAlreadyManagedTypes.Contains(type))
				return;

			// Redundant, but do it anyway
			_dataColumnsAlreadyManagedTypes.AddNew(type);

			var properties = GetDisplayFields(type, defaultDisplay);
			bool columnAdded = false;
			foreach (var memberInfo in properties)
			{
				// For Arguments columns the selector may carry a fallback part after ';' (see
				// MakeResultValueSelector). The duplicate test below compares the whole selector
				// string.
				var resultValueSelector = MakeResultValueSelector(type, memberInfo, columnKind, "\"\"");

				// Is this field already managed?
				var alreadyExists = _dataColumnDefinitionCollection.Any(
					definition => (definition.ColumnKind == columnKind) && (definition.ResultValueSelector == resultValueSelector));

				if (!alreadyExists)
				{
					// No, add the column
					bool autoGenerateField = defaultAutoGenerated;
					var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(true);
					// ReSharper disable once MergeIntoPattern
					if (displayAttribute is not null)
					{
						var displayAutoGenerateField = displayAttribute.GetAutoGenerateField();
						if (displayAutoGenerateField.HasValue)
							autoGenerateField = displayAutoGenerateField.Value;
					}

					var minimumWidth = GetMinimumWidth(memberInfo, 100);
					var headerText = GetHeaderText(memberInfo);
					var order = GetOrder(memberInfo, PointDataColumnDefinition.GetDefaultOrder(columnKind));
					var tooltipText = GetTooltipText(memberInfo);

					var dataColumnDefinition = new PointDataColumnDefinition(columnKind, resultValueSelector, minimumWidth, headerText)
					{
						Order = order,
						TooltipText = tooltipText,
						Visible = autoGenerateField,
					};
					_dataColumnDefinitionCollection.Add(dataColumnDefinition);
					columnAdded = true;
				}
			}

			// The placeholder of this kind is removed only when at least one column was generated,
			// so a type with no displayable members keeps its placeholder.
			if (columnAdded)
			{
				// Remove the initial default column of this kind, it is no longer needed
				switch (columnKind)
				{
					case PointDataColumnKind.Point:
						if (_initialPointDataColumnDefinition is not null)
						{
							_dataColumnDefinitionCollection.Remove(_initialPointDataColumnDefinition);
							_initialPointDataColumnDefinition = null;
						}
						break;
					case PointDataColumnKind.SubscribeParameters:
						if (_initialParametersDataColumnDefinition is not null)
						{
							_dataColumnDefinitionCollection.Remove(_initialParametersDataColumnDefinition);
							_initialParametersDataColumnDefinition = null;
						}
						break;
					case PointDataColumnKind.Arguments:
						if (_initialArgumentsDataColumnDefinition is not null)
						{
							_dataColumnDefinitionCollection.Remove(_initialArgumentsDataColumnDefinition);
							_initialArgumentsDataColumnDefinition = null;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Unlike the arguments path, no Supports check is made before asking for the parameters
		/// type.
		/// </summary>
		private void ManageParametersDataColumns(
			[NotNull] Type pointType, [CanBeNull] IOperatePointService? operatePointService)
		{
			if (operatePointService is not null)
			{
				var parametersType = operatePointService.GetParametersType(pointType);
				ManageDataColumns(parametersType, PointDataColumnKind.SubscribeParameters, false, false);
			}
		}

		/// <summary>
		/// The row count is saved before Columns.Clear so that AddColumns can restore it once
		/// columns exist again. Cached invalid cell values are dropped along with the columns.
		/// </summary>
		private void RemoveAllColumns()
		{
			_dataRowCountBeforeColumnsCleared = this.DataRowCount;

			dataGridView.Columns.Clear();

			_cellInvalidFormattedValueDictionary.Clear();
		}

		/// <summary>
		/// Removes the grid column at the same starting index once per definition, because each
		/// removal shifts the following columns down by one. Example: removing two definitions at
		/// index 1 from columns A, B, C, D removes B and then C.
		/// </summary>
		private void RemoveColumns(
			[NotNull, ItemNotNull] PointDataColumnDefinition[] dataColumnDefinitionArray,
			int startingIndex)
		{
			foreach (var dataColumnDefinition in dataColumnDefinitionArray)
			{
				var column = dataGridView.Columns[startingIndex];
				dataGridView.Columns.RemoveAt(startingIndex);
			}

			// Invalid values entered into cells of the removed definitions are dropped. The key
			// list is copied first so the dictionary can be changed inside the loop.
			var removedDataColumnDefinitionSet = new HashSet<PointDataColumnDefinition>(dataColumnDefinitionArray);
			foreach (var key in _cellInvalidFormattedValueDictionary.Keys.ToList())
			{
				if (removedDataColumnDefinitionSet.Contains(key.Item2))
					_cellInvalidFormattedValueDictionary.RemoveExisting(key);
			}
		}
		#endregion
	}
}
