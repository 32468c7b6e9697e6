namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;

#endregion

/// <summary>
/// This class extends the general <see cref="PointActor"/> class with functionality that accumulates individual
/// reads or writes ("acts" in general) in a stack when the actor is frozen, and performs them all at once upon thawing.
/// This results in a performance gain in cases when a server benefits from being called once for multiple nodes,
/// rather than called for multiple nodes one by one.
/// </summary>
/// <remarks>
/// Depending on the implementation of the actor in derived classes, acts can be either executed using a single
/// multi-element operation (such as non-administrative <b>IOPCSyncIO</b> or <b>IOPCSyncIO2</b>
/// interfaces under Data Access specification), or accumulated and executed in a loop
/// (such the administrative interface under Data Access specification).
/// </remarks>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class CumulativePointActor : PointActor
{
	#region Template Methods

	/// <summary>
	/// Perform the acts themselves.
	/// </summary>
	/// <param name="actRecords">
	/// Sequence of <see cref="ActRecord"/> objects, each one uniquely identifying the act to perform and containing
	/// its parameters.
	/// </param>
	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not licensed.
	/// </exception>
	[Throws(typeof(LicensingException))]
	protected abstract void PerformActs([NotNull] IEnumerable<ActRecord> actRecords);

	#endregion

	#region Public Static Methods

	/// <summary>
	/// Performs "read-modify-write" operation for multiple items.
	/// </summary>
	/// <typeparam name="TPointWriteArguments">Type of the arguments of "read-modify-write".</typeparam>
	/// <typeparam name="TReadValueArguments">Type of the arguments for reading in the "read-modify-write".</typeparam>
	/// <typeparam name="TWriteArguments">Type of the arguments for writing used in the "read-modify-write".</typeparam>
	/// <typeparam name="TWriteResult">Type of the result of the write step for a single item.</typeparam>
	/// <param name="actRecords">Sequence of <see cref="ActRecord" /> instances to perform the operation on.</param>
	/// <param name="pointUsesClientElementExtractionFunc">Function to determine if a point uses client-side-only element extraction.</param>
	/// <param name="pointAllowReadModifyAndWriteFunc">Function to determine if a point allows "read-modify-write".</param>
	/// <param name="createReadValueArgumentsFunc">Function to create value read arguments from an <see cref="ActRecord" /> instance.</param>
	/// <param name="pointWriteArgumentsAssignExceptionAction">Function to assign an exception to a point write arguments object.</param>
	/// <param name="readMultipleValuesFunc">Function to perform multiple reads.</param>
	/// <param name="createWriteArgumentsFunc">Function to create point write arguments.</param>
	/// <param name="writeMultipleFunc">Function to perform multiple writes.</param>
	/// <param name="processWriteResultAction">Function to process the result of a write step, if any ("write through").</param>
	// ReSharper disable once TooManyArguments
	public static void ReadModifyWrite<TPointWriteArguments, TReadValueArguments, TWriteArguments, TWriteResult>(
		[NotNull] IEnumerable<ActRecord> actRecords,
		[NotNull] Func<object, bool> pointUsesClientElementExtractionFunc,
		[NotNull] Func<object, bool> pointAllowReadModifyAndWriteFunc,
		[NotNull] Func<ActRecord, TReadValueArguments> createReadValueArgumentsFunc,
		[NotNull] Action<TPointWriteArguments, Exception> pointWriteArgumentsAssignExceptionAction,
		[NotNull] Func<TReadValueArguments[], IEnumerable<ValueResult>> readMultipleValuesFunc,
		[NotNull] Func<ActRecord, object, Tuple<Exception, TWriteArguments>> createWriteArgumentsFunc,
		[NotNull] Func<TWriteArguments[], IEnumerable<TWriteResult>> writeMultipleFunc,
		[NotNull] Action<TWriteResult> processWriteResultAction)
	{
		#region Requires

		// Every delegate is checked before any record is enumerated, so a null callback fails
		// before any read or write reaches the server.
		Always.RequiresNotNull(actRecords, nameof(actRecords));
		Always.RequiresNotNull(pointUsesClientElementExtractionFunc, nameof(pointUsesClientElementExtractionFunc));
		Always.RequiresNotNull(pointAllowReadModifyAndWriteFunc, nameof(pointAllowReadModifyAndWriteFunc));
		Always.RequiresNotNull(createReadValueArgumentsFunc, nameof(createReadValueArgumentsFunc));
		Always.RequiresNotNull(pointWriteArgumentsAssignExceptionAction, nameof(pointWriteArgumentsAssignExceptionAction));
		Always.RequiresNotNull(readMultipleValuesFunc, nameof(readMultipleValuesFunc));
		Always.RequiresNotNull(createWriteArgumentsFunc, nameof(createWriteArgumentsFunc));
		Always.RequiresNotNull(writeMultipleFunc, nameof(writeMultipleFunc));
		Always.RequiresNotNull(processWriteResultAction, nameof(processWriteResultAction));

		#endregion

		// Construct read value arguments list
		var readValueArgumentsList = new List<TReadValueArguments>();
		// Construct write values list, joined with the act record
		var actRecordJoinedWriteValueList = new List<Tuple<ActRecord, object>>();
		// The sequence is enumerated exactly once. Each record takes one of three routes: it is
		// rejected at once, queued for the bulk read, or joined with a null value so it goes
		// straight to the modify step.
		foreach (var actRecord in actRecords)
		{
			// Shortcut
			var point = actRecord.Point;
			// If the point uses Client-side-only Element Extraction
			if (pointUsesClientElementExtractionFunc(point))
			{
				// If the point does not allow Read-Modify-Write
				if (!pointAllowReadModifyAndWriteFunc(point))
					// Pretend it failed with an appropriate exception
					pointWriteArgumentsAssignExceptionAction((TPointWriteArguments) actRecord.Arguments,
						new CustomException(Resource1.CumulativePointActor_ReadModifyWrite_NotAllowed));
				else
				{
					// Construct server read arguments for it
					var readValueArguments = createReadValueArgumentsFunc(actRecord);
					// Append to the end of the list
					readValueArgumentsList.Add(readValueArguments);
				}
			}
			// Else point does not use element extraction
			else
				// Append a joined entry with write value set to null
				actRecordJoinedWriteValueList.Add(new Tuple<ActRecord, object>(actRecord, null));
		}

		// If there is at least one point which uses Client-side-only Element Extraction
		if (readValueArgumentsList.Count != 0)
		{
			// Read values in bulk
			var readValueResults = readMultipleValuesFunc(readValueArgumentsList.ToArray());
			// For each result
			foreach (var item in readValueResults)
			{
				// Shortcut
				var actRecord = (ActRecord) item.State;
				// If the read result is "failed"
				if (!item.Succeeded)
				{
					// The read result's State is cast back to ActRecord, so
					// createReadValueArgumentsFunc must build read arguments whose result carries
					// the originating ActRecord as State. Each record's Arguments must also be
					// castable to TPointWriteArguments.
					var exception = item.Exception;
					exception.AddDetail("The error occurred during the read step of the read/modify/write algorithm.");
					// Set exception to the point arguments instead
					pointWriteArgumentsAssignExceptionAction((TPointWriteArguments) actRecord.Arguments, exception);
				}
				// Else read result is "succeeded"
				else
				{
					// Get read value
					var readValue = item.Value;
					// Append new joined record to the join list
					actRecordJoinedWriteValueList.Add(new Tuple<ActRecord, object>(actRecord, readValue));
				}
			}
		}

		// Construct write arguments list
		var writeArgumentsList = new List<TWriteArguments>();
		// The join list holds the records that need no read first, in input order, followed by
		// successfully read records in the order readMultipleValuesFunc yields them. For input A
		// (extracted), B (plain), C (extracted), the modify order is B, A, C. Results are handed
		// to processWriteResultAction as they come, not matched back by position.
		foreach (var actRecordJoinedWriteValue in actRecordJoinedWriteValueList)
		{
			// Shortcuts
			var actRecord = actRecordJoinedWriteValue.Item1;
			// Call the callback
			var tuple = createWriteArgumentsFunc(actRecord, actRecordJoinedWriteValue.Item2);
			// Shortcut
			var exception = tuple.Item1;
			// If the result is "failed"
			if (exception != null)
			{
				// A failed modify step removes the record from the bulk write. Its error reaches
				// the caller only through the point write arguments, never as a thrown exception.
				exception.AddDetail("The error occurred during the modify step of the read/modify/write algorithm.");
				// Set exception to the point arguments instead
				pointWriteArgumentsAssignExceptionAction((TPointWriteArguments) actRecord.Arguments, exception);
			}
			// Else the result is "succeeded"
			else
				writeArgumentsList.Add(tuple.Item2);
		}

		// Write values in bulk
		var results = writeMultipleFunc(writeArgumentsList.ToArray());
		// Process results
		results.ForAll(processWriteResultAction);
	}

	#endregion

	#region Implementation of PointActor

	/// <summary>
	/// Performs the act itself.
	/// </summary>
	/// <param name="point">Point specification. Must not be a null reference.</param>
	/// <param name="parameters">Parameters of the operation. Must not be a null reference.</param>
	/// <param name="arguments">Arguments of the operation. Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="point" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="parameters" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="arguments" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(LicensingException))]
	protected void Act([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
	{
		#region Requires

		// An unfrozen call runs as a one-element batch, so PerformActs sees the same sequence
		// shape whether the act was queued or not.
		Always.RequiresNotNull(point, nameof(point));
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(arguments, nameof(arguments));

		#endregion

		// Construct the entry
		var actRecord = new ActRecord(point, parameters, arguments);
		// If the object has been frozen
		if (IsFrozen)
			// Add the entry
			_actRecordList.Add(actRecord);
		else
			// Act
			PerformActs(EnumerableUtilities.One(actRecord));
	}

	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not presently licensed.
	/// </exception>
	protected override void OnFreeze()
	{
		// Call base class
		base.OnFreeze();
		// Construct the stack
		_actRecordList = new List<ActRecord>();
	}

	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not presently licensed.
	/// </exception>
	protected override void OnThaw()
	{
		// Call base class
		base.OnThaw();
		// Perform the stack
		PerformActs(_actRecordList);
		// Discard it
		_actRecordList = null;
	}

	#endregion

	#region Private Fields

	/// <summary>
	/// Non-null only between OnFreeze and OnThaw. Act relies on IsFrozen being true exactly while
	/// this list exists.
	/// </summary>
	[CanBeNull]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[ElementsNotNull]
	private List<ActRecord> _actRecordList;

	#endregion

	#region Object Invariant

	/// <summary>
	/// This method is required by the Microsoft Code Contracts for .NET.
	/// </summary>
	[UsedImplicitly]
	void ObjectInvariant()
	{
	}

	#endregion
}

}
