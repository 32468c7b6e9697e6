/*
 * Implements the Read, Release, ReleaseAll, ViewArguments and Write commands, which the command
 * target finds through their attributes. The command names match the Tag values of the context
 * menu items. Each Execute method runs its Enable check again first, so a stale enabled state
 * cannot run a command. ReadRows and WriteRows send each supported row to the reader or writer in
 * one batch, switch the row's displayed arguments and redraw it. They refresh command states only
 * when some row's overridden state changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition.Utilities;
using BriviNex.BaseLib.Connectivity.Point.Internal.Extensions;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	public partial class LivePointDataView
	{
		#region "Read" command implementation

		/// <summary>
		/// Enabled when a read service exists and the selection, or the current row, yields at
		/// least one row.
		/// </summary>
		[UICheckCommandEnabled("Read")]
		protected bool EnableRead()
		{
			if (this.ReadPointService is null)
				return false;

			var enumerable = GetRowsInSelectionOrCurrent();
			return enumerable.Any();
		}

		[UsedImplicitly]
		[UIExecuteCommand("Read")]
		protected void ExecuteRead()
		{
			if (!EnableRead())
				return;
			var dataRowEntries = GetRowsInSelectionOrCurrent();
			this.ReadRows(dataRowEntries);
		}

		/// <summary>
		/// Raised to obtain parameters for the Read operation.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised to obtain parameters for the Read operation."), DisplayName("Read Parameters Needed")]
		public event EventHandler<ParametersNeededEventArgs> ReadParametersNeeded;
		#endregion

		#region "Release" command implementation

		/// <summary>
		/// Enabled only when at least one of the chosen rows is overridden.
		/// </summary>
		[UICheckCommandEnabled("Release")]
		protected bool EnableRelease()
		{
			if (this.ReadPointService is null && this.WritePointService is null)
				return false;

			var enumerable = GetRowsInSelectionOrCurrent();
			var enumerable2 = enumerable.Where(entry => entry.IsOverriden);
			return enumerable2.Any();
		}

		[UsedImplicitly]
		[UIExecuteCommand("Release")]
		protected void ExecuteRelease()
		{
			if (!EnableRelease())
				return;
			var dataRowEntries = GetRowsInSelectionOrCurrent();
			this.ReleaseRows(dataRowEntries);
		}
		#endregion

		#region "ReleaseAll" command implementation

		[UICheckCommandEnabled("ReleaseAll")]
		protected bool EnableReleaseAll()
		{
			if (this.ReadPointService is null && this.WritePointService is null)
				return false;

			// Checks every row, not just the selection.
			var enumerable = _virtualDataRowEntryArray.Where(entry => entry.IsOverriden);
			return enumerable.Any();
		}

		[UsedImplicitly]
		[UIExecuteCommand("ReleaseAll")]
		protected void ExecuteReleaseAll()
		{
			if (!EnableReleaseAll())
				return;
			this.ReleaseRows(_virtualDataRowEntryArray);
		}
		#endregion

		#region "ViewArguments" command implementation

		[UICheckCommandEnabled("ViewArguments")]
		protected bool EnableViewArguments()
		{
			// Check whether arguments object can be opened
			var dataRowEntries = GetRowsInSelectionOrCurrent();
			return dataRowEntries.Any();
		}

		[UsedImplicitly]
		[UIExecuteCommand("ViewArguments")]
		protected void ExecuteViewArguments()
		{
			if (!EnableViewArguments())
				return;

			var argumentsArray = GetRowsInSelectionOrCurrent().Select(entry => entry.Arguments);
			// Two or more chosen rows are shown as a sequence. A single row shows its current
			// arguments, which may be null.
			if (argumentsArray.HasLengthAtLeast(2))
			{
				WindowsFormsInteractionProvider.UserDriven.ViewSequence(ServiceProvider, argumentsArray, "View Live Point Arguments");
				return;
			}

			WindowsFormsInteractionProvider.UserDriven.ViewValue(ServiceProvider, argumentsArray.FirstOrDefault(), "View Live Point Arguments");
		}
		#endregion

		#region "Write" command implementation

		[UICheckCommandEnabled("Write")]
		protected bool EnableWrite()
		{
			if (this.WritePointService is null)
				return false;

			// Rows that are showing their own write arguments are the ones a write would send.
			var enumerable = GetRowsOverridenForWrite();
			return enumerable.Any();
		}

		[UsedImplicitly]
		[UIExecuteCommand("Write")]
		protected void ExecuteWrite()
		{
			if (!EnableWrite())
				return;

			// Make sure any lately added cell values will be committed
			var currentDataGridViewCell = dataGridView.CurrentCell;
			// Clearing and then resetting the current cell ends any edit in progress. That runs
			// CellValidating, which stores the typed value into the write arguments before they
			// are sent.
			dataGridView.CurrentCell = null;
			dataGridView.CurrentCell = currentDataGridViewCell;

			var dataRowEntries = GetRowsOverridenForWrite();
			this.WriteRows(dataRowEntries);
		}

		/// <summary>
		/// Raised to obtain parameters for the Write operation.
		/// </summary>
		[field: NonSerialized]
		[Description("Raised to obtain parameters for the Write operation."), DisplayName("Write Parameters Needed")]
		public event EventHandler<ParametersNeededEventArgs> WriteParametersNeeded;
		#endregion

		#region Read/write/release rows

		private void ReadRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
		{
			// The list is materialized because the selection query is lazy and its count is needed
			// before the batch starts.
			var dataRowEntryList = dataRowEntries.ToList();
			var updateUICommandState = false;
			_pointReader.OptimizedFreezePerformAndThaw(dataRowEntryList.Count,
			() =>
			{
				foreach (var dataRowEntry in dataRowEntryList)
				{
					var pointSourceDescriptor = dataRowEntry.Definition.SourceDescriptor;
					var point = pointSourceDescriptor.Point;
					var pointType = point.GetType();
					// Rows whose point type the read service does not support are skipped
					// silently.
					if (!ReadPointService.Supports(pointType))
						continue;

					var parametersNeeded = new ParametersNeededEventArgs(pointSourceDescriptor);
					var readParametersNeeded = ReadParametersNeeded;
					readParametersNeeded?.Invoke(this, parametersNeeded);

					var parameters = parametersNeeded.Parameters;
					// Parameters come from ReadParametersNeeded handlers. When no handler sets
					// them, a default instance of the service's parameters type is created.
					parameters ??= ObjectFactoryServiceUtilities.Instantiate(ReadPointService.GetParametersType(pointType), _createParametersService);

					var arguments = dataRowEntry.ReadArguments;
					// The result goes into the row's read arguments object, which
					// RowEnterReadState then makes the displayed one.
					_pointReader.Read(point, parameters, arguments);

					var status = RowEnterReadState(dataRowEntry);
					// A changed overridden state needs the whole row redrawn, because cell fonts
					// depend on it; otherwise only the arguments cells are invalidated.
					UpdateDataGridRow(dataRowEntry, !status);

					updateUICommandState |= status;
				}
			}
			);

			if (updateUICommandState)
				UICommandStateDirty();
		}

		/// <summary>
		/// Acts only on overridden rows. Each row returns to its stashed arguments, and any invalid
		/// value kept for its cells is discarded.
		/// </summary>
		private void ReleaseRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
		{
			// This is necessary so that if we were typing into cells, the values do not appear when we will start typing into them again
			dataGridView.EndEdit();

			var dataRowEntryList = dataRowEntries.Where(entry => entry.IsOverriden).ToList();
			var updateUICommandState = false;

			// 1. Modify the data

			foreach (var dataRowEntry in dataRowEntryList)
			{
				var status = RowLeaveSpecialStates(dataRowEntry);
				this.UpdateDataGridRow(dataRowEntry, false);

				updateUICommandState |= status;

				// Remove potential entered cell values
				var dataGridViewRow = dataGridView.Rows[dataRowEntry.RowIndex];
				// ResetCellError also clears the error text shown on each cell of the row.
				for (int columnIndex = 0; columnIndex < dataGridViewRow.Cells.Count; columnIndex++)
					ResetCellError(dataRowEntry.RowIndex, columnIndex);
			}

			if (updateUICommandState)
				UICommandStateDirty();
		}

		/// <summary>
		/// Works like ReadRows, but uses the writer, WriteParametersNeeded and each row's write
		/// arguments.
		/// </summary>
		private void WriteRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
		{
			var dataRowEntryList = dataRowEntries.ToList();
			var updateUICommandState = false;
			this._pointWriter.OptimizedFreezePerformAndThaw(dataRowEntryList.Count,
			() =>
			{
				foreach (var dataRowEntry in dataRowEntryList)
				{
					var pointSourceDescriptor = dataRowEntry.Definition.SourceDescriptor;
					var point = pointSourceDescriptor.Point;
					var pointType = point.GetType();
					if (!WritePointService.Supports(pointType))
						continue;

					var parametersNeeded = new ParametersNeededEventArgs(pointSourceDescriptor);
					var writeParametersNeeded = WriteParametersNeeded;

					writeParametersNeeded?.Invoke(this, parametersNeeded);

					var parameters = parametersNeeded.Parameters;
					parameters ??= ObjectFactoryServiceUtilities.Instantiate(WritePointService.GetParametersType(pointType), _createParametersService);

					var arguments = dataRowEntry.WriteArguments;
					_pointWriter.Write(point, parameters, arguments);

					var status = RowEnterWriteState(dataRowEntry);
					UpdateDataGridRow(dataRowEntry, !status);

					updateUICommandState |= status;
				}
			}
			);

			if (updateUICommandState)
				UICommandStateDirty();
		}
		#endregion
	}
}
