using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA inspect-point service.
    /// </summary>
    internal class UAInspectPointService : UAConnectivityInnerService, IInspectPointService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UAInspectPointService([NotNull] UAConnectivityCore connectivity)
            : base(Check.PassThroughNonNull(connectivity, "connectivity"))
        {
        }


        /// <summary>
        /// Test whether it supports a particular point type.
        /// </summary>
        /// <param name="pointType">Point type to test.</param>
        /// <returns>True if it supports it; false otherwise.</returns>
        public bool Supports(Type pointType)
        {
            // Exact type match only; derived types are reported as unsupported.
            return pointType == typeof(UAAttributePoint);
        }


        /// <summary>
        /// Determines whether a point is a demo.
        /// </summary>
        /// <param name="point">Point to get the information about.</param>
        /// <returns>True if the point is a demo point; false otherwise.</returns>
        public bool IsDemo(object point)
        {
            // Accepts any UAPoint, which covers more than the attribute point type reported by
            // Supports.
            var uaPoint = point as UAPoint;
            if (uaPoint == null)
            {
                // Thrown for null as well as for non-UA points.
                throw new NotSupportedException().SetErrorId("BriviNex.{D94B5AFB}");
            }

            // Exact, case-sensitive string comparison: a differing scheme, port, case or trailing
            // slash does not count as a demo.
            var descriptor = uaPoint.EndpointDescriptor;
            // The sample server is recognised on its HTTP, HTTPS and opc.tcp endpoints.
            if (descriptor.UrlString == "http://testbed.example:51211/UA/SampleServer"
                || descriptor.UrlString == "https://testbed.example:51212/UA/SampleServer/"
                || descriptor.UrlString== "opc.tcp://testbed.example:51210/UA/SampleServer")
            {
                return true;
            }

            // The discovery server is recognised on its HTTPS and opc.tcp endpoints.
            if (descriptor.UrlString == "https://testbed.example:58812/GlobalDiscoveryServer/"
                || descriptor.UrlString == "opc.tcp://testbed.example:58810/GlobalDiscoveryServer")
            {
                return true;
            }

            // The alarm-condition server is recognised on its HTTP and opc.tcp endpoints.
            if (descriptor.UrlString == "http://testbed.example:62543/Quickstarts/AlarmConditionServer"
                || descriptor.UrlString == "opc.tcp://testbed.example:62544/Quickstarts/AlarmConditionServer")
            {
                return true;
            }

            // Every other endpoint is treated as a non-demo.
            return false;
        }
    }
}
