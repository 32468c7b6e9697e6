using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Extensions;
namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
    /// <summary>
    /// Defines aggregate algorithms to be used with <see cref="UAPubSubHeader"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAPubSubHeaderAggregateAlgorithms
    {
        /// <summary>
        /// A sequence aggregate algorithm that calculates statistics on <see cref="UAPubSubHeader.DataSetWriterName"/> and <see cref="UAPubSubHeader.DataSetWriterId"/>.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Writer Statistics")]
        [NotNull]
        public BriviNex.BaseLib.Algorithms.Internal.ISequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
            DataSetWriterStatistics { get; } =
            new BriviNex.BaseLib.Algorithms.Internal.FunctionDefinedSequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
                (() => new BriviNex.BaseLib.Algorithms.Internal.OrderedDistinctInputStatisticsSequenceAggregator<UAPubSubHeader>()).MapInput((UAPubSubHeader header) => new UAPubSubHeader()
                    { DataSetWriterId = header.DataSetWriterId, DataSetWriterName = header.DataSetWriterName, PublisherId = header.PublisherId });
    
        /// <summary>
        /// A sequence aggregate algorithm that calculates statistics on <see cref="UAPubSubHeader.Origin"/>.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Origin Statistics")]
        [NotNull]
        public BriviNex.BaseLib.Algorithms.Internal.ISequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
            OriginStatistics { get; } =
            new BriviNex.BaseLib.Algorithms.Internal.FunctionDefinedSequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
                (() => new BriviNex.BaseLib.Algorithms.Internal.OrderedDistinctInputStatisticsSequenceAggregator<UAPubSubHeader>()).MapInput((UAPubSubHeader header) => new UAPubSubHeader()
                    { Origin = header.Origin });
    
        /// <summary>
        /// A sequence aggregate algorithm that calculates statistics on <see cref="UAPubSubHeader.PublisherId"/>.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Publisher Statistics")]
        [NotNull]
        public BriviNex.BaseLib.Algorithms.Internal.ISequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
            PublisherStatistics { get; } =
            new BriviNex.BaseLib.Algorithms.Internal.FunctionDefinedSequenceAggregateAlgorithm<UAPubSubHeader, float, System.Collections.Generic.SortedDictionary<UAPubSubHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
                (() => new BriviNex.BaseLib.Algorithms.Internal.OrderedDistinctInputStatisticsSequenceAggregator<UAPubSubHeader>()).MapInput((UAPubSubHeader header) => new UAPubSubHeader()
                    { PublisherId = header.PublisherId });
    }
}
