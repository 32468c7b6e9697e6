using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// A cumulative point actor. An act is not performed, until this instance is thawed.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class CumulativePointActor : PointActor
{
    #region Private Fields

    /// <summary>
    /// The list is non-null only between OnFreeze and OnThaw. Act relies on this whenever IsFrozen
    /// is true.
    /// </summary>
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull]
    private List<ActRecord> _actRecordList;
    #endregion

    #region Protected Methods

    /// <summary>
    /// Performs given acts. Used to implement <see cref="Act"/>.
    /// </summary>
    [Throws(typeof(Licensing.LicensingException))]
    protected abstract void PerformActs([NotNull] IEnumerable<ActRecord> actRecords);

    /// <summary>
    /// For each record: Read value, modify it, and then write it back (unless possibly volatile).
    /// </summary>
#pragma warning disable MA0051 // Method too long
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
        // Every delegate is checked before anything else, so an invalid call fails before any read
        // or write is issued.
        Always.RequiresNotNull(actRecords, nameof(actRecords));
        Always.RequiresNotNull(pointUsesClientElementExtractionFunc, nameof(pointUsesClientElementExtractionFunc));
        Always.RequiresNotNull(pointAllowReadModifyAndWriteFunc, nameof(pointAllowReadModifyAndWriteFunc));
        Always.RequiresNotNull(createReadValueArgumentsFunc, nameof(createReadValueArgumentsFunc));
        Always.RequiresNotNull(pointWriteArgumentsAssignExceptionAction, nameof(pointWriteArgumentsAssignExceptionAction));
        Always.RequiresNotNull(readMultipleValuesFunc, nameof(readMultipleValuesFunc));
        Always.RequiresNotNull(createWriteArgumentsFunc, nameof(createWriteArgumentsFunc));
        Always.RequiresNotNull(writeMultipleFunc, nameof(writeMultipleFunc));
        Always.RequiresNotNull(processWriteResultAction, nameof(processWriteResultAction));

        // Local variables
        var readValueArgumentsList = new List<TReadValueArguments>();
        var actRecordValueList = new List<Tuple<ActRecord, object>>();

        // Read (bunches)
        foreach (var actRecord in actRecords)
        {
            // A record follows exactly one of three paths: written without a read, failed at once,
            // or queued for a batched read.
            var point = actRecord.Point;

            // Check whether the given record requires any reading
            if (!pointUsesClientElementExtractionFunc(point))
            {
                // It does not => just populate the act-record-value pair list We'll process it later
                actRecordValueList.Add(new Tuple<ActRecord, object>(actRecord, null));

                // These records keep a null value and go straight to the write step.
                // createWriteArgumentsFunc must accept that null.
                continue;
            }

            // Check whether the point supports read-modify-write
            if (!pointAllowReadModifyAndWriteFunc(point))
            {
                // It does not: Prepare an exception resulting from the fact, which is a requirement for read-modify-write

                var exception = new CustomException("The point cannot be written to, because it uses a client-side element extraction, and the read/modify/write algorithm on the point is not allowed.")
                    .SetErrorId("BriviNex.{4B9653B0}");

                // Assign the exception to write arguments
                var pointWriteArguments = (TPointWriteArguments)actRecord.Arguments;
                // Arguments must be of type TPointWriteArguments. If not, the cast throws and the
                // records not yet handled in this loop are abandoned.
                pointWriteArgumentsAssignExceptionAction(pointWriteArguments, exception);

                // Next instance
                continue;
            }

            // Create read arguments
            var readArguments = createReadValueArgumentsFunc(actRecord);

            // Add it to the list to be populated later
            readValueArgumentsList.Add(readArguments);
        }

        // Perform the read (if needed)
        if (readValueArgumentsList.Count != 0)
        {
            // Supposed to be synchronous
            var valueResults = readMultipleValuesFunc(readValueArgumentsList.ToArray());

            // Each result's State is cast to ActRecord, so readMultipleValuesFunc must put the
            // source record in State. A failed read contributes no write.
            foreach (var valueResult in valueResults)
            {
                // Get the act record from the result
                var actRecord = (ActRecord)valueResult.State;

                // Check if it succeeded
                if (!valueResult.Succeeded)
                {
                    // Return the exception to the point arguments so that the actor can notice it
                    var exception = valueResult.Exception;
                    // Adds a detail to the exception coming from the read result, which tells the
                    // caller which step failed.
                    exception.AddDetail("The error occurred during the read step of the read/modify/write algorithm.");
                    var pointWriteArguments = (TPointWriteArguments)actRecord.Arguments;
                    pointWriteArgumentsAssignExceptionAction(pointWriteArguments, exception);

                    // Process next instance
                    continue;
                }

                // Populate the pair with the read value so the write step can process it
                actRecordValueList.Add(new Tuple<ActRecord, object>(actRecord, valueResult.Value));
            }
        }

        // Write
        var writeArgumentsList = new List<TWriteArguments>();
        // Pairs that skipped the read come first in this list, followed by read results in the
        // order they were returned.
        foreach (var actRecordValuePair in actRecordValueList)
        {
            // Unpack
            var actRecord = actRecordValuePair.Item1;
            var value = actRecordValuePair.Item2;

            // Create it
            var p = createWriteArgumentsFunc(actRecord, value);
            // Item1 is the exception and Item2 the write arguments. Only Item1 is looked at when
            // it is non-null.
            var exception = p.Item1;

            // Check if an exception occurred
            if (exception != null)
            {
                // Return the exception to the point arguments so that the actor can notice it
                exception.AddDetail("The error occurred during the modify step of the read/modify/write algorithm.");
                // A failure here excludes only this one record; the remaining records are still
                // written.
                var pointWriteArguments = (TPointWriteArguments)actRecord.Arguments;
                pointWriteArgumentsAssignExceptionAction(pointWriteArguments, exception);

                // Process next instance
                continue;
            }

            // Add to a list; we need them as a bunch
            writeArgumentsList.Add(p.Item2);
        }

        // Call the point functions with that bunch
        var writeResults = writeMultipleFunc(writeArgumentsList.ToArray());

        // Notify results so that user can process them, e.g. assign to method arguments
        writeResults.ForAll(processWriteResultAction);
    }
#pragma warning restore MA0051
    #endregion

    #region Package Methods

    /// <summary>
    /// Performs a possible point act over a particular point with given parameters.
    /// </summary>
    /// <remarks>
    /// <p>
    /// An act is not performed, until this instance is thawed.
    /// </p>
    /// <p>
    /// The given <paramref name="arguments"/> instance is stored in an instance-specific data structure,
    /// which is then in turn available as the <strong>Arguments</strong> property of the respective
    /// <strong>PointChanged</strong> event.
    /// </p>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// One of the arguments is <strong>null</strong>.
    /// </exception>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// Current license does not license use of this component.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Licensing.LicensingException))]
    protected void Act([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        // Records are validated before being queued, so a bad call fails right away rather than
        // when the instance is thawed.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Construct a subscribe record
        var actRecord = new ActRecord(point, parameters, arguments);

        // When frozen, the record is only queued. It will be performed by OnThaw, which passes the
        // whole batch to PerformActs together.
        if (this.IsFrozen)
        {
            // Add the subscribe record to the list of the subscribes requested when in unfrozen state
            _actRecordList!.Add(actRecord);
        }
        else
        {
            // Perform the act immediately
            this.PerformActs(EnumerableUtilities.One(actRecord));
        }
    }
    #endregion

    #region Private Methods

    /// <inheritdoc/>
    protected override void OnFreeze()
    {
        // The list is created after the base freeze has run, and is replaced by a new empty one on
        // every freeze.
        base.OnFreeze();
        _actRecordList = new List<ActRecord>();
    }

    /// <inheritdoc/>
    protected override void OnThaw()
    {
        // The base thaw runs first. PerformActs then gets the records in the order they were
        // queued.
        base.OnThaw();

        // Perform the acts
        this.PerformActs(_actRecordList!);
        // The list is dropped even when it holds nothing. If PerformActs throws, this line is
        // skipped and the list stays in place.
        _actRecordList = null;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
}
