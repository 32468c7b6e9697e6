/*
 * Provides the subscription side of the PubSub point connectivity for UAPubSubDataSetFieldPoint
 * only: it reports that type as supported, names its argument and parameter types, and creates
 * point subscribers bound to the owning connectivity. A licensing failure while constructing a
 * subscriber does not propagate; it becomes a subscriber that reports the error through the result
 * arguments.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation
{
    internal class UAPubSubSubscribePointService : UAPubSubConnectivityInnerService, ISubscribePointService
    {
        #region Construction and Destruction

        public UAPubSubSubscribePointService([NotNull] UAPubSubConnectivity pubSubConnectivity)
            : base(Check.PassThroughNonNull(pubSubConnectivity, nameof(pubSubConnectivity)))
        {
        }

        #endregion

        #region Public Methods
        public bool Supports(Type pointType)
        {
            return pointType == typeof(UAPubSubDataSetFieldPoint);
        }

        public IPointSubscriber CreateSubscriber()
        {
            try
            {
                return new UAPubSubPointSubscriber(PubSubConnectivity);
            }
            catch (LicensingException licensingException)
            {
                // The captured exception is assigned to each argument object handed to this
                // failing subscriber; the cast requires those objects to be ResultArguments.
                return new FailingPointSubscriber((o) => ((ResultArguments)o).Assign(licensingException));
            }
        }
        
        public Type GetArgumentsType(Type pointType)
        {
            if (pointType == typeof(UAPubSubDataSetFieldPoint))
                return typeof(UAPubSubDataSetFieldPointSubscribeArguments);

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "OPC-UA PubSub connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".", pointType));
        }
        
        public Type GetParametersType(Type pointType)
        {
            // Points of this type take no subscribe parameters, hence VoidObject.
            if (pointType == typeof(UAPubSubDataSetFieldPoint))
                return typeof(VoidObject);

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "OPC-UA PubSub connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".", pointType));
        }
        
        public bool Succeeded(object point, object arguments)
        {
            // The point itself is not consulted. Success means no exception was recorded, so
            // arguments filled by the failing subscriber above always count as failures.
            return ((ResultArguments)arguments).Exception == null;
        }
        #endregion
    }
}
