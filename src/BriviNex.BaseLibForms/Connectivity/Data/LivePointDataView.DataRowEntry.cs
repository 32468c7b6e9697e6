/*
 * Tracks, for each grid row, which arguments object the row currently shows and whether its last
 * operation succeeded. The read, write and subscribe arguments are created once per row, and the
 * Signal methods switch Arguments to one of them. When a switch makes the row overridden, the
 * previously shown values are stashed so Release can restore them. Example: subscribe arguments S
 * are shown, the user starts editing, and SignalWriteUpdate shows W while stashing S. Later
 * subscription updates refresh the stash, and Release shows S again.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    public partial class LivePointDataView
	{
		internal class DataRowEntry
		{
			public DataRowEntry([NotNull] PointDataRowDefinition definition, [CanBeNull] object? readArguments,
				[CanBeNull] object? writeArguments, [CanBeNull] object? subscribeArguments)
			{
				this.Definition = definition;

				this.ReadArguments = readArguments;
				this.WriteArguments = writeArguments;
				this.SubscribeArguments = subscribeArguments;

				// -1 means the row is not in the grid. RemoveRows and RemoveAllRows set it back to
				// -1, and UpdateDataGridRow skips such rows.
				this.RowIndex = -1;
			}

			[CanBeNull]
			public object? Arguments { get; private set; }

			[NotNull]
			public PointDataRowDefinition Definition { get; private set; }

			/// <summary>
			/// With subscribe arguments, the row is overridden when it shows any other non-null
			/// object. Without them, it is overridden when read arguments exist and it shows
			/// something else. With neither, it is never overridden.
			/// </summary>
			public bool IsOverriden
			{
				[Pure]
				get
				{
					if (this.SubscribeArguments is not null)
						return (this.Arguments is not null) && !ReferenceEquals(Arguments, SubscribeArguments);
					return (this.ReadArguments is not null) && (this.Arguments is not null) &&
						!ReferenceEquals(this.Arguments, this.ReadArguments);
				}
			}

			[CanBeNull]
			public object? ReadArguments { get; private set; }

			public int RowIndex { get; set; }

			[CanBeNull]
			public object? SubscribeArguments { get; private set; }

			public bool Success { get; private set; }

			[CanBeNull]
			public object? WriteArguments { get; private set; }

			[MustUseReturnValue]
			public override string ToString()
			{
				return $"{GetType().Name}: {RowIndex}";
			}

			/// <summary>
			/// Restores the stashed arguments and success flag. The stash itself is kept, so a
			/// second Release gives the same result.
			/// </summary>
			internal void Release()
			{
				this.Arguments = this._argumentsToBeReleased;
				this.Success = this._successToBeReleased;
			}

			internal void SignalReadUpdate([NotNull] IReadPointService readPointService)
			{
				var oldIsOverriden = this.IsOverriden;
				var oldArguments = this.Arguments;
				var oldSuccess = this.Success;

				this.Arguments = ReadArguments;
				this.Success = readPointService.Succeeded(this.Definition.SourceDescriptor.Point, this.ReadArguments);

				// Was it overriden before?
				if (this.IsOverriden && !oldIsOverriden)
				{
					this._argumentsToBeReleased = oldArguments;
					this._successToBeReleased = oldSuccess;
				}
			}

			/// <summary>
			/// While the row is overridden, a new subscription result goes only into the stash, so
			/// the user's read or written values stay on screen until Release.
			/// </summary>
			internal void SignalSubscribeUpdate([NotNull] ISubscribePointService subscribePointService)
			{
				var success = subscribePointService.Succeeded(this.Definition.SourceDescriptor.Point, SubscribeArguments);

				// Was it overriden before?
				if (this.IsOverriden)
				{
					this._argumentsToBeReleased = this.SubscribeArguments;
					this._successToBeReleased = success;
				}
				else
				{
					this.Arguments = this.SubscribeArguments;
					this.Success = success;
				}
			}

			internal void SignalWriteUpdate([NotNull] IWritePointService writePointService)
			{
				var oldIsOverridden = this.IsOverriden;
				var oldArguments = this.Arguments;
				var oldSuccess = this.Success;

				this.Arguments = this.WriteArguments;
				this.Success = writePointService.Succeeded(this.Definition.SourceDescriptor.Point, this.WriteArguments);

				// Was it overriden before?
				if (this.IsOverriden && !oldIsOverridden)
				{
					this._argumentsToBeReleased = oldArguments;
					this._successToBeReleased = oldSuccess;
				}
			}

			[UsedImplicitly]
			private void ObjectInvariant()
			{
			}

			private bool _successToBeReleased;

			[CanBeNull]
			private object? _argumentsToBeReleased;
		}
	}
}
