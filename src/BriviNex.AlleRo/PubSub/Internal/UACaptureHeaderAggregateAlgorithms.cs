/*
 * Builds the named statistics algorithms that aggregate a sequence of UACaptureHeader values.
 * Every algorithm starts from the same factory, an
 * OrderedDistinctInputStatisticsSequenceAggregator, whose result is a SortedDictionary that maps
 * each distinct header to its TemporalSequenceStatisticsEntry. The algorithms differ only in how
 * they reshape that dictionary. They can reduce each input header before counting, reorder the
 * pairs, or turn them into a forest of UACaptureHeaderStatisticsForestNode paths that
 * GroupedPathForestTraverser merges into a tree. MakeObjectIdsPath supplies the publisher, writer
 * group and data set writer levels for the object Ids tree.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Extensions;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Internal;

/// <summary>
/// Various implicit <b>UACaptureHeader</b> aggregate algorithms.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UACaptureHeaderAggregateAlgorithms : UAPubSubHeaderAggregateAlgorithms
{
    /// <summary>
    /// Shared instance. The constructor is protected, so outside code reaches these algorithms
    /// through this field or through a derived class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly UACaptureHeaderAggregateAlgorithms Instance = new UACaptureHeaderAggregateAlgorithms();

    /// <summary>
    /// Counts each distinct full header separately, with no mapping of the input or of the result.
    /// </summary>
    [DisplayName2("Capture Header Statistics")]
    [NotNull]
    public ISequenceAggregateAlgorithm<UACaptureHeader, float, SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>
        CaptureHeaderStatistics { get; } = new FunctionDefinedSequenceAggregateAlgorithm<UACaptureHeader, float,
            SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>(() => new OrderedDistinctInputStatisticsSequenceAggregator<UACaptureHeader>());

    /// <summary>
    /// Each input is replaced by a new header with only CaptureType copied and all other properties
    /// left at their defaults. Headers that differ only in publisher, writer or origin therefore
    /// collapse into one dictionary entry per capture type.
    /// </summary>
    [DisplayName2("Capture Type Statistics")]
    [NotNull]
    public ISequenceAggregateAlgorithm<UACaptureHeader, float, SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>
        CaptureTypeStatistics { get; } = new FunctionDefinedSequenceAggregateAlgorithm<UACaptureHeader, float,
            SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>(() => new OrderedDistinctInputStatisticsSequenceAggregator<UACaptureHeader>())
        .MapInput(
            (UACaptureHeader header) => new UACaptureHeader {CaptureType = header.CaptureType});

    /// <summary>
    /// Each entry is re-keyed by its origin, and the inner header is copied with Origin replaced by
    /// VoidObject.Instance so the origin is not shown twice. The result is only sorted with
    /// OriginComparer, not grouped, so equal origins end up adjacent while each one keeps its own
    /// entry.
    /// </summary>
    [DisplayName2("Group By Origin")]
    [NotNull]
    public ISequenceAggregateAlgorithm<UACaptureHeader, float, IOrderedEnumerable<KeyValuePair<object, KeyValuePair<UACaptureHeader, TemporalSequenceStatisticsEntry>>>>
        GroupByOrigin { get; } = new FunctionDefinedSequenceAggregateAlgorithm<UACaptureHeader, float,
            SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>(() => new OrderedDistinctInputStatisticsSequenceAggregator<UACaptureHeader>())
        .MapAggregate(
            aggregate => (from pair in aggregate
                select new KeyValuePair<object, KeyValuePair<UACaptureHeader, TemporalSequenceStatisticsEntry>>(
                    pair.Key.Origin, new KeyValuePair<UACaptureHeader, TemporalSequenceStatisticsEntry>(
                        new UACaptureHeader(pair.Key) {Origin = BaseLib.Internal.VoidObject.Instance}, pair.Value)))
                .OrderBy(pair => pair.Key, UAPubSubHeader.OriginComparer));

    /// <summary>
    /// The OrderBy steps are stable, so the last one applied is the primary key: pairs end up
    /// ordered by publisher, then group, then writer Id, then writer name.
    /// GroupedPathForestTraverser groups path elements by node key; equal prefixes must be adjacent
    /// for grouping to merge them.
    /// </summary>
    [DisplayName2("Hierarchize By Object Ids")]
    [NotNull]
    public ISequenceAggregateAlgorithm<UACaptureHeader, float, ITreeTraversable<UACaptureHeaderStatisticsForestNode>>
        HierarchizeByObjectIds { get; } = new FunctionDefinedSequenceAggregateAlgorithm<UACaptureHeader, float,
            SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>(() => new OrderedDistinctInputStatisticsSequenceAggregator<UACaptureHeader>())
            // Hierarchize Publisher/WriterGroup/DataSetWriter stats, independently of origin object Ids
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.DataSetWriterName))
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.DataSetWriterId))
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.WriterGroupId))
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.PublisherId))
            .MapAggregate(pairs => new ForestTraverserCreatorForestTraversable<UACaptureHeaderStatisticsForestNode>(
                () => new GroupedPathForestTraverser<UACaptureHeaderStatisticsForestNode>(
                    pairs.Select(pair => MakeObjectIdsPath(pair.Key, pair.Value)),
                    new SelectorDefinedEqualityComparer<UACaptureHeaderStatisticsForestNode, object>(node => node.Key),
                    prefix => ObjectUtilities.NullOrClone(prefix.LastOrDefault()))))
            .MapAggregate(forestTraversable => forestTraversable.ToTreeTraversable(null));

    /// <summary>
    /// Pairs end up ordered by transport mapping name first, then by origin, since the later stable
    /// sort takes priority. Each element of TransportAndOriginPath becomes one level of the tree.
    /// </summary>
    [DisplayName2("Hierarchize By Origin Path")]
    [NotNull]
    public ISequenceAggregateAlgorithm<UACaptureHeader, float, ITreeTraversable<UACaptureHeaderStatisticsForestNode>>
        HierarchizeByOriginPath { get; } = new FunctionDefinedSequenceAggregateAlgorithm<UACaptureHeader, float,
            SortedDictionary<UACaptureHeader, TemporalSequenceStatisticsEntry>>(() => new OrderedDistinctInputStatisticsSequenceAggregator<UACaptureHeader>())
            // Hierarchize origin object types stats
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.Origin, UAPubSubHeader.OriginComparer))
            .MapAggregate(pairs => pairs.OrderBy(pair => pair.Key.TransportMappingName))
            .MapAggregate(pairs => new ForestTraverserCreatorForestTraversable<UACaptureHeaderStatisticsForestNode>(
                () => new GroupedPathForestTraverser<UACaptureHeaderStatisticsForestNode>(
                    pairs.Select(pair => from element in pair.Key.TransportAndOriginPath
                        select new UACaptureHeaderStatisticsForestNode(element, pair.Key,
                            pair.Value, new UACaptureHeader(pair.Key) {Origin = BaseLib.Internal.VoidObject.Instance, TransportMappingName = string.Empty})),
                    new SelectorDefinedEqualityComparer<UACaptureHeaderStatisticsForestNode, object>(node => node.Key),
                    prefix => ObjectUtilities.NullOrClone(prefix.LastOrDefault()))))
            .MapAggregate(forestTraversable => forestTraversable.ToTreeTraversable(null));

    /// <summary>
    /// Intentionally empty. The algorithms are property initializers and need no constructor
    /// arguments.
    /// </summary>
    protected UACaptureHeaderAggregateAlgorithms()
    {
    }

    /// <summary>
    /// Lazily yields the path of one statistics entry, from publisher down to data set writer. The
    /// path is enumerated when GroupedPathForestTraverser reads it, and that traverser merges the
    /// nodes whose Key values are equal at the same level.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private static IEnumerable<UACaptureHeaderStatisticsForestNode> MakeObjectIdsPath(
        [NotNull] UACaptureHeader captureHeader, [NotNull] TemporalSequenceStatisticsEntry temporalSequenceStatisticsEntry)
    {
        // A capture type with the NetworkTraffic bit set gets a single level, the publisher. Every
        // other type gets three levels. Only the comparison with 1 matters below.
        int depth = (captureHeader.CaptureType & Services.UAPubSubCaptureTypes.NetworkTraffic) != 0 ? 1 : 3;
        // Keys in the "object Ids path" are derived from original properties, but we need a reduced (summary) header.
        var reducedCaptureHeader = new UACaptureHeader(captureHeader)
        {
            PublisherId = UAPublisherId.Null,
            WriterGroupId = 0,
            DataSetWriterId = 0,
            DataSetWriterName = "",
        };
        // Each node carries the full header and the same statistics entry, plus a reduced header
        // whose identifying fields are cleared. The first level is keyed by PublisherId.
        yield return new UACaptureHeaderStatisticsForestNode(captureHeader.PublisherId, captureHeader,
            temporalSequenceStatisticsEntry, reducedCaptureHeader);
        // Stops here for network traffic captures, so those entries hang directly under their
        // publisher node.
        if (depth <= 1) yield break;
        // The second level is keyed by WriterGroupId, so writer groups with the same Id under one
        // publisher merge into a single node.
        yield return new UACaptureHeaderStatisticsForestNode(captureHeader.WriterGroupId, captureHeader,
            temporalSequenceStatisticsEntry, reducedCaptureHeader);
        // The third level uses the writer name only when the Id is 0 and a name exists. For
        // example, Id 0 with name "W1" gives the key "W1", while Id 5 gives the key 5 whatever the
        // name is. When both the Id and the name are empty, the key is 0.
        yield return new UACaptureHeaderStatisticsForestNode(
            captureHeader.DataSetWriterId == 0 && !string.IsNullOrEmpty(captureHeader.DataSetWriterName)
                ? captureHeader.DataSetWriterName
                : captureHeader.DataSetWriterId,
            captureHeader, temporalSequenceStatisticsEntry, reducedCaptureHeader);
    }
}
