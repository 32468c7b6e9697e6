using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Specifies the <see cref="EasyUAClient.AttributePointChanged"/> event arguments class.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
	[CLSCompliant(true)]
    [ComVisible(false)]
    public sealed class UAAttributePointChangedEventArgs :
        PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>
    {
        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="state">The user state; can be <c>null</c>.</param>
        /// <param name="itemPoint">The changed item point.</param>
        /// <param name="itemPointSubscribeParameters">The item point subscribe parameters.</param>
        /// <param name="itemPointSubscribeArguments">The item point subscribe arguments.</param>
        public UAAttributePointChangedEventArgs([CanBeNull] object state, [NotNull] UAAttributePoint itemPoint,
            [NotNull] UAAttributePointSubscribeParameters itemPointSubscribeParameters,
            [NotNull] UAAttributePointSubscribeArguments itemPointSubscribeArguments)
            : base(state, Always.PassThroughNonNull(itemPoint, nameof(itemPoint)),
                Always.PassThroughNonNull(itemPointSubscribeParameters, nameof(itemPointSubscribeParameters)),
                Always.PassThroughNonNull(itemPointSubscribeArguments, nameof(itemPointSubscribeArguments)))
        {
        }
    }
}
