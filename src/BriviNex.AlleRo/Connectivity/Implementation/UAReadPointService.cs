using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA read-point service.
    /// </summary>
    internal class UAReadPointService : UAConnectivityInnerService, IReadPointService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UAReadPointService([NotNull] UAConnectivityCore connectivity)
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
            // Exact type match; must agree with GetArgumentsType and GetParametersType.
            return pointType == typeof(UAAttributePoint);
        }


        /// <summary>
        /// Creates a point reader.
        /// </summary>
        /// <returns>Newly created point-reader object.</returns>
        public IPointReader CreateReader()
        {
            // Constructing the reader can fail on licensing.
            try
            {
                // A new reader each call; each one gets its own client.
                return new UAPointReader(Connectivity);
            }
            catch (LicensingException licensingException)
            {
                // In this strange way, we pass an exception to the caller of the reader.
                return new FailingPointReader(o => ((ResultArguments)o).Assign(licensingException));
            }
        }


        /// <summary>
        /// Gets an operation-arguments type for a particular point type.
        /// </summary>
        /// <param name="pointType">Point type to get the operation-arguments type for.</param>
        /// <returns>Operation-arguments type for the point type.</returns>
        public Type GetArgumentsType(Type pointType)
        {
            if (pointType == typeof(UAAttributePoint))
            {
                return typeof(UAAttributePointReadArguments);
            }
            // Any point type other than the attribute point, including null, ends here.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity read point service cannot provide arguments type for a point of type \"{0}\".", pointType)).
                SetErrorId("BriviNex.{A924BFBB}");
        }


        /// <summary>
        /// Gets the parameters type for a particular point type.
        /// </summary>
        /// <param name="pointType">Point type to get the parameters type for.</param>
        /// <returns>Parameters type for the point type.</returns>
        public Type GetParametersType(Type pointType)
        {
            if (pointType == typeof(UAAttributePoint))
            {
                return typeof(UAAttributePointReadParameters);
            }
            // Same set of supported types as GetArgumentsType.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity read point service cannot provide parameters type for a point of type \"{0}\".", pointType)).
                SetErrorId("BriviNex.{B093B039}");
        }


        /// <summary>
        /// Returns whether a read was successful.
        /// </summary>
        /// <param name="point">Id of the point that was read.</param>
        /// <param name="arguments">Arguments of the point that was read.</param>
        /// <returns>True if the operation was successful; false otherwise.</returns>
        public bool Succeeded(object point, object arguments)
        {
            // Arguments must derive from ResultArguments, otherwise the cast throws.
            var resultArguments = (ResultArguments)arguments;
            // Success means no exception was recorded; the value itself is not examined.
            return resultArguments.Exception == null;
        }
    }
}
