/*
 * Reads OPC-DA item and property points on behalf of point bindings. Typed Read overloads and the
 * explicit IPointReader.Read all funnel into the base Act, after checking the point type.
 * PerformActs receives act records, sorts them into three batches (value-only item reads, full
 * item reads, property reads), and issues one bulk client call per non-empty batch. Each returned
 * result finds its way back to the caller's arguments object through its State, and the
 * ProcessResult overloads copy it there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.EasyOpc.DataAccess.Connectivity.Implementation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#pragma warning disable 809 // Ignore obsolete members calling obsolete members

[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InheritTesters(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class DAPointReader : CumulativePointActor, IPointReader
{
    /// <summary>
    /// Serves two batches: value-only item reads, whose State is the ActRecord itself, and property
    /// reads, whose State is the DAPropertyPointReadArguments. Item results also need the point, so
    /// they are assigned through the act record. Any other State throws ArgumentException.
    /// </summary>
    private static void ProcessResult([NotNull] ValueResult valueResult)
    {
        Contract.Requires<ArgumentNullException>(valueResult != null, nameof(valueResult));

        // Item reads carry their act record (5.84 DAItemPointReadArguments.Assign takes the item point too).
        if (valueResult.State is ActRecord actRecord && actRecord.Arguments is DAItemPointReadArguments itemPointReadArguments)
            itemPointReadArguments.Assign(valueResult, (DAItemPoint)actRecord.Point);
        else
        {
            // Property results carry the arguments object directly, because PerformActs passes
            // propertyPointReadArguments as the last constructor argument of DAPropertyArguments.
            DAPropertyPointReadArguments propertyPointReadArguments = valueResult.State as DAPropertyPointReadArguments;
            if (propertyPointReadArguments != null)
                propertyPointReadArguments.Assign(valueResult);
            else
                throw new ArgumentException("Unknown type of read arguments.");
        }
    }

    /// <summary>
    /// Handles only full item reads. Every DAReadItemArguments in that batch is built with its
    /// ActRecord as state, so the casts below rely on PerformActs keeping that pairing; any other
    /// state would fail the cast.
    /// </summary>
    private static void ProcessResult([NotNull] DAVtqResult vtqResult)
    {
        Contract.Requires<ArgumentNullException>(vtqResult != null, nameof(vtqResult));

        var actRecord = (ActRecord)vtqResult.State;
        Contract.Assume(actRecord != null, "Null result arguments in OPC-DA point reader.");
        ((DAItemPointReadArguments)actRecord.Arguments).Assign(vtqResult, (DAItemPoint)actRecord.Point);
    }

    /// <summary>
    /// Constructor; obtains the licensed client of the connectivity, as the point writer and subscriber do.
    /// </summary>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">The connectivity is not licensed (the caller
    /// then creates a failing reader).</exception>
    public DAPointReader([NotNull] DAConnectivityCore connectivity)
    {
        Contract.Requires<ArgumentNullException>(connectivity != null, nameof(connectivity));
        // Client is set only here (private setter), and the object invariant requires it to be
        // non-null for the reader's lifetime.
        Client = connectivity.GetLicensedClient();
    }

    [NotNull]
    public IEasyDAClient Client { get; private set; }

    /// <summary>
    /// Routes through the interface so typed calls get the same point-type check and Act path as
    /// untyped ones.
    /// </summary>
    public void Read([NotNull] DAItemPoint itemPoint, [NotNull] DAItemPointReadParameters itemPointReadParameters, [NotNull] DAItemPointReadArguments itemPointReadArguments)
    {
        Contract.Requires<ArgumentNullException>(itemPoint != null, nameof(itemPoint));
        Contract.Requires<ArgumentNullException>(itemPointReadParameters != null, nameof(itemPointReadParameters));
        Contract.Requires<ArgumentNullException>(itemPointReadArguments != null, nameof(itemPointReadArguments));

        ((IPointReader)this).Read(itemPoint, itemPointReadParameters, itemPointReadArguments);
    }

    /// <summary>
    /// Property reads take no parameters, so the shared empty-parameters instance fills the
    /// parameters slot.
    /// </summary>
    public void Read([NotNull] DAPropertyPoint propertyPoint, [NotNull] DAPropertyPointReadArguments propertyPointReadArguments)
    {
        Contract.Requires<ArgumentNullException>(propertyPoint != null, nameof(propertyPoint));
        Contract.Requires<ArgumentNullException>(propertyPointReadArguments != null, nameof(propertyPointReadArguments));

        ((IPointReader)this).Read(propertyPoint, BaseLib.EmptyParameters.Instance, propertyPointReadArguments);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    void IPointReader.Read(object point, object parameters, object arguments)
    {
        // Rejects any point that is neither an item nor a property point before it reaches Act.
        // PerformActs depends on this, since it handles only these two types.
        if (!(point is DAItemPoint) && !(point is DAPropertyPoint))
            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The OPC-DA point reader does not support reading from a point of type \"{0}\".", point.GetType()));
        base.Act(point, parameters, arguments);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void PerformActs(IEnumerable<ActRecord> acts)
    {
        // One list per bulk client call. Value-only and full item reads both use
        // DAReadItemArguments but go to different calls with different result types.
        var readItemArgumentsList = new List<DAReadItemArguments>();
        var readItemValueArgumentsList = new List<DAReadItemArguments>();
        var getPropertyValueArgumentsList = new List<DAPropertyArguments>();

        foreach (ActRecord actRecord in acts)
        {
            Contract.Assert(actRecord != null);

            DAItemPoint itemPoint = actRecord.Point as DAItemPoint;
            if (itemPoint != null)
            {
                var itemPointReadParameters = (DAItemPointReadParameters)actRecord.Parameters;
                var itemPointReadArguments = (DAItemPointReadArguments)actRecord.Arguments;
                // The ActRecord is passed as the state so the matching result can later reach both
                // its arguments and its point.
                var readItemArguments = new DAReadItemArguments(itemPoint.ServerDescriptor, itemPoint.ItemDescriptor,
                    (DAReadParameters)itemPointReadParameters, actRecord);
                // ValueOnly selects ReadMultipleItemValues, which yields ValueResult, instead of
                // ReadMultipleItems, which yields DAVtqResult; the matching ProcessResult overload
                // is picked by result type.
                if (itemPointReadParameters.ValueOnly)
                    readItemValueArgumentsList.Add(readItemArguments);
                else
                    readItemArgumentsList.Add(readItemArguments);
            }
            else
            {
                DAPropertyPoint propertyPoint = actRecord.Point as DAPropertyPoint;
                if (propertyPoint != null)
                {
                    var propertyPointReadArguments = (DAPropertyPointReadArguments)actRecord.Arguments;
                    // For properties, the arguments object rather than the ActRecord becomes the
                    // state, which is the shape the ValueResult overload expects for property
                    // results.
                    var propertyArguments = new DAPropertyArguments(propertyPoint.ServerDescriptor, propertyPoint.NodeDescriptor,
                        propertyPoint.PropertyDescriptor, propertyPointReadArguments);
                    getPropertyValueArgumentsList.Add(propertyArguments);
                }
                else
                    throw new ArgumentException("Unknown type of point.");
            }
        }

        // Only non-empty batches get an action. For example, two value-only item reads plus one
        // property read produce two actions and two client calls, and no ReadMultipleItems call.
        var actions = new List<Action>();
        if (readItemValueArgumentsList.Count != 0)
            actions.Add(() => BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension.ForEach<ValueResult>(
                Client.ReadMultipleItemValues(readItemValueArgumentsList.ToArray()), ProcessResult));
        if (readItemArgumentsList.Count != 0)
            actions.Add(() => BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension.ForEach<DAVtqResult>(
                Client.ReadMultipleItems(readItemArgumentsList.ToArray()), ProcessResult));
        if (getPropertyValueArgumentsList.Count != 0)
            actions.Add(() => BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension.ForEach<ValueResult>(
                Client.GetMultiplePropertyValues(getPropertyValueArgumentsList.ToArray()), ProcessResult));
        // All lists are complete before the actions run, so each ToArray inside the lambdas
        // snapshots a full batch.
        ParallelUtilities.OptimizedInvoke(actions.ToArray());
    }

    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // Guarantees every bulk call in PerformActs has a client to use.
        Contract.Invariant(Client != null);
    }
}

#pragma warning restore 809 // Warning as error - Obsolete
}
