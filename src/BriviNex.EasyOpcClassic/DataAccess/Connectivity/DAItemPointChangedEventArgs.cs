using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Contains information for events fired when data of an OPC Classic item changed.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public sealed class DAItemPointChangedEventArgs :
        PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="state">An object that will be supplied back to the caller.</param>
        /// <param name="itemPoint">Item point.</param>
        /// <param name="itemPointSubscribeParameters">Subscribe parameters.</param>
        /// <param name="itemPointSubscribeArguments">Subscribe arguments.</param>
        public DAItemPointChangedEventArgs(
            [CanBeNull] object state, [NotNull] DAItemPoint itemPoint,
            [NotNull] DAItemPointSubscribeParameters itemPointSubscribeParameters,
            [NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
            : base(
                state, itemPoint.PassThroughNonNull(nameof(itemPoint)),
                itemPointSubscribeParameters.PassThroughNonNull(nameof(itemPointSubscribeParameters)),
                itemPointSubscribeArguments.PassThroughNonNull(nameof(itemPointSubscribeArguments)))
        {
        }
    }
}
