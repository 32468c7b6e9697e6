/*
 * Queues writes to OPC-DA item points and carries them out as batched client calls. Write and
 * IPointWriter.Write check that the point is a DAItemPoint and pass the request to the inherited
 * Act. PerformActs later receives the collected act records, splits them by ValueOnly into a
 * value-only batch and a value/timestamp/quality batch, and runs at most one client call per
 * batch. Each item's OperationResult carries the caller's DAItemPointWriteArguments as its state,
 * and ProcessResult hands the result back to that object, so callers read the outcome from the
 * arguments they passed in.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion

/// <summary>
///   A point writer object that works with OPC-DA.
/// </summary>
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class DAPointWriter: CumulativePointActor, IPointWriter, IPointActor
{
    /// <summary>
    /// Must stay non-null, as ObjectInvariant states; it is assigned only through the private
    /// Client setter.
    /// </summary>
    private IEasyDAClient client;

    #region Private Helpers

    /// <summary>
    /// Runs once per item result from either batch call in PerformActs.
    /// </summary>
    private static void ProcessResult([NotNull] OperationResult operationResult)
    {
        Contract.Requires<ArgumentNullException>(operationResult != null, "operationResult");

        // The state is the DAItemPointWriteArguments passed as the last constructor argument when
        // the batch entries were built, so this cast recovers the caller's own arguments object.
        var arguments = (DAItemPointWriteArguments)operationResult.State;
        Contract.Assume(arguments != null, "Null result arguments in OPC-DA point writer.");

        arguments.Assign(operationResult);
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   An object that performs the writing by using EasyDAClient.
    /// </summary>
    [NotNull]
    public IEasyDAClient Client
    {
        // The contract promises callers a non-null client, which relies on the invariant on the
        // backing field.
        get { Contract.Ensures(Contract.Result<IEasyDAClient>() != null); return this.client; }
        private set { Contract.Requires(value != null); this.client = value; }
    }

    #endregion

    #region Writing

    /// <summary>
    ///   Writes to the specified OPC-DA item value and obtains individual status informations.
    /// </summary>
    /// <param name="point">Item point.</param>
    /// <param name="itemPointWriteParameters">Item point write parameters.</param>
    /// <param name="itemPointWriteArguments">Item point write arguments.</param>
    public void Write(
        [NotNull] DAItemPoint point, [NotNull] DAItemPointWriteParameters itemPointWriteParameters,
        [NotNull] DAItemPointWriteArguments itemPointWriteArguments)
    {
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(itemPointWriteParameters != null, "itemPointWriteParameters");
        Contract.Requires<ArgumentNullException>(itemPointWriteArguments != null, "itemPointWriteArguments");

        ((IPointWriter)this).Write(point, itemPointWriteParameters, itemPointWriteArguments);
    }

    /// <summary>
    ///   Writes to the specified point, which must be an OPC-DA item point.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    void IPointWriter.Write(object point, object parameters, object arguments)
    {
        // These checks come before the type test, so a null point raises ArgumentNullException
        // rather than NotSupportedException.
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // Only the point type is checked here; the parameters and arguments are cast to their
        // OPC-DA types later, in PerformActs.
        if (!(point is DAItemPoint))
            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The OPC-DA point writer does not support writing to a point of type \"{0}\".", point.GetType()));

        // The request is handed to the inherited actor rather than written at once; the write
        // takes place when PerformActs receives it among the act records.
        base.Act(point, parameters, arguments);
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///   Performs all the specified actions, each in possibly multiple "related" calls.
    /// </summary>
    /// <param name="acts">All actions that match this actor and should be performed now.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void PerformActs(IEnumerable<ActRecord> acts)
    {
        // Each record's point, parameters and arguments are cast to their OPC-DA types, so every
        // record reaching here must have come through IPointWriter.Write.
        Contract.Requires<ArgumentNullException>(acts != null, "acts");

        // Assemble batches for OPC calls.
        var itemValueArgumentsList = new List<DAItemValueArguments>();
        // Each list becomes the input of a single client call, so one batch of records costs at
        // most two calls however many items it holds.
        var itemVtqArgumentsList = new List<DAItemVtqArguments>();
        foreach (var actRecord in acts)
        {
            Contract.Assert(actRecord != null);
            var itemPoint = (DAItemPoint)actRecord.Point;
            var itemPointWriteParameters = (DAItemPointWriteParameters)actRecord.Parameters;
            var itemPointWriteArguments = (DAItemPointWriteArguments)actRecord.Arguments;

            // ValueOnly picks the call: for three records where two are value-only, the value list
            // gets two entries and the VTQ list one, giving two client calls.
            if (itemPointWriteParameters.ValueOnly)
            {
                var itemValueArguments = new DAItemValueArguments(
                    itemPoint.ServerDescriptor, itemPoint.ItemDescriptor,
                    itemPointWriteArguments.Value, itemPointWriteArguments);
                // Passing the arguments object as the entry's state is what lets ProcessResult
                // find it again in the result.
                itemValueArgumentsList.Add(itemValueArguments);
            }
            else
            {
                var itemVtqArguments = new DAItemVtqArguments(
                    itemPoint.ServerDescriptor, itemPoint.ItemDescriptor,
                    itemPointWriteArguments.Vtq, itemPointWriteArguments);
                itemVtqArgumentsList.Add(itemVtqArguments);
            }
        }

        // Start batch calls, in parallel if possible
        var operationList = new List<Action>();
        // An empty list adds no operation, so a batch with no records of one kind makes no call
        // for it; with no records at all, an empty array is passed to OptimizedInvoke.
        if (itemValueArgumentsList.Count != 0)
        {
            operationList.Add(() =>
            {
                // Item values, without quality and timestamps
                var itemValueArguments = itemValueArgumentsList.ToArray();
                // Results are processed as they are enumerated, each one written back into its own
                // item's arguments object.
                Client.WriteMultipleItemValues(itemValueArguments).ForEach(ProcessResult);
            });
        }

        if (itemVtqArgumentsList.Count != 0)
        {
            operationList.Add(() =>
            {
                // Item values, with quality and timestamps
                var itemVtqArguments = itemVtqArgumentsList.ToArray();
                // Writes the full value, timestamp and quality from the Vtq property instead of
                // only the bare value.
                Client.WriteMultipleItems(itemVtqArguments).ForEach(ProcessResult);
            });
        }

        // Now do both things in parallel (if we have more than one)
        BriviNex.BaseLib.Threading.Tasks.ParallelUtilities.OptimizedInvoke(operationList.ToArray());
    }
    #endregion

    [ContractInvariantMethod]
    [ContractVerification(true)]
    // ReSharper disable once UnusedMember.Local
    private new void ObjectInvariant()
    {
        // Keeps the client reference set for the object's whole lifetime, which both the Client
        // getter and PerformActs depend on.
        Contract.Invariant(this.client != null);
    }
}


} // namespace
