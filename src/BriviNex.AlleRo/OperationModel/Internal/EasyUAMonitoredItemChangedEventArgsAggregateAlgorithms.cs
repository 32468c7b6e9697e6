/*
 * Builds an aggregate algorithm that gathers statistics about the distinct State values carried by
 * monitored item change events. Each event's Arguments.State is wrapped in Wrapper<object> and
 * passed to a distinct-input statistics aggregator, which yields a dictionary mapping each wrapped
 * state to a temporal statistics entry.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Algorithms.Extensions;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.OperationModel.Internal
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class EasyUAMonitoredItemChangedEventArgsAggregateAlgorithms
    {
        /// <summary>
        /// The factory lambda creates a new aggregator each time it is called, and MapInput changes
        /// the input from wrapped states to event arguments.
        /// </summary>
        [DisplayName2("State Statistics")]
        [NotNull]
        public ISequenceAggregateAlgorithm<EasyUAMonitoredItemChangedEventArgs, float, IReadOnlyDictionary<Wrapper<object>, TemporalSequenceStatisticsEntry>> StateStatistics { get; } =
            ((ISequenceAggregateAlgorithm<Wrapper<object>, float, IReadOnlyDictionary<Wrapper<object>, TemporalSequenceStatisticsEntry>>)
                new FunctionDefinedSequenceAggregateAlgorithm<Wrapper<object>, float, IReadOnlyDictionary<Wrapper<object>, TemporalSequenceStatisticsEntry>>(
                    () => new DistinctInputStatisticsSequenceAggregator<Wrapper<object>>()))
            .MapInput((EasyUAMonitoredItemChangedEventArgs eventArgs) => new Wrapper<object>(eventArgs.Arguments.State));

        /// <summary>
        /// The StateStatistics initializer runs once per constructed object, so callers that use
        /// this shared instance reuse one algorithm.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUAMonitoredItemChangedEventArgsAggregateAlgorithms Instance = new EasyUAMonitoredItemChangedEventArgsAggregateAlgorithms();
    } // class EasyUAMonitoredItemChangedEventArgsAggregateAlgorithms
}
