using JetBrains.Annotations;
namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
    /// <summary>
    /// Defines aggregate algorithms to be used with <see cref="UADataSetHeader"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataSetHeaderAggregateAlgorithms : UAPubSubHeaderAggregateAlgorithms
    {
        /// <summary>
        /// The constructor is private, so the only instance is Instance below. The inherited header
        /// algorithms are exposed through it together with DataSetHeaderStatistics.
        /// </summary>
        private UADataSetHeaderAggregateAlgorithms() { }
    
        /// <summary>
        /// A singleton instance.
        /// </summary>
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly UADataSetHeaderAggregateAlgorithms Instance = new UADataSetHeaderAggregateAlgorithms();
    
        /// <summary>
        /// A sequence aggregate algorithm that calculates statistics on <see cref="UADataSetHeader.ConfigurationVersion"/>,
        /// <see cref="UADataSetHeader.DataSetClassId"/>, <see cref="UADataSetHeader.DataSetWriterName"/>,
        /// <see cref="UADataSetHeader.DataSetWriterId"/>, <see cref="UADataSetHeader.PublisherId"/>,
        /// <see cref="UADataSetHeader.WriterGroupId"/>, and <see cref="UADataSetHeader.WriterGroupName"/>.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Header Statistics")]
        [NotNull]
        public BriviNex.BaseLib.Algorithms.Internal.ISequenceAggregateAlgorithm<UADataSetHeader, float, System.Collections.Generic.SortedDictionary<UADataSetHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
            DataSetHeaderStatistics { get; } =
            new BriviNex.BaseLib.Algorithms.Internal.FunctionDefinedSequenceAggregateAlgorithm<UADataSetHeader, float, System.Collections.Generic.SortedDictionary<UADataSetHeader, BriviNex.BaseLib.Algorithms.Internal.TemporalSequenceStatisticsEntry>>
                (() => new BriviNex.BaseLib.Algorithms.Internal.OrderedDistinctInputStatisticsSequenceAggregator<UADataSetHeader>());
    }
}
