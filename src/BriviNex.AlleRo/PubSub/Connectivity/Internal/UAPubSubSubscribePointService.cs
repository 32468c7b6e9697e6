using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Transfer;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal
{
    /// <summary>
    /// OPC-UA PubSub connectivity subscribe point service.
    /// </summary>
    [ComVisible(false)]
    // ReSharper disable once InconsistentNaming
    public class UAPubSubSubscribePointService : UAPubSubConnectivityInnerService, ISubscribePointService
    {
        #region Construction

        /// <summary>
        /// A constructor creating the service instance.
        /// </summary>
        /// <param name="pubSubConnectivity">
        /// OPC-UA PubSub connectivity component that creates the service.
        /// </param>
        public UAPubSubSubscribePointService([NotNull] UAPubSubConnectivityCore pubSubConnectivity)
            : base(Always.PassThroughNonNull(pubSubConnectivity, nameof(pubSubConnectivity)))
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether this point service supports a point type.
        /// </summary>
        /// <param name="pointType">
        /// A type object to test.
        /// </param>
        /// <returns>
        /// True if the service supports the point type; false otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// <i>Implements</i> property <see cref="IPointService.Supports"/>.
        ///</para>
        /// </remarks>
        public virtual bool Supports(Type pointType)
        {
            // Argument validation
            Always.RequiresNotNull(pointType, nameof(pointType));

            // Only the exact type matches; a subclass of UAPubSubDataSetFieldPoint is not
            // supported by this service.
            return pointType == typeof(UAPubSubDataSetFieldPoint);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a subscriber corresponding to the point service.
        /// </summary>
        public IPointSubscriber CreateSubscriber()
        {
            // A new subscriber is created per call because each one holds its own receiver and
            // subscription state.
            try
            {
                // Note: We cannot explicitly <c>return this</c> - rather we need to create a new instance.
                return new Implementation.UAPubSubPointSubscriber(PubSubConnectivity);
            }
            catch (LicensingException licensingException)
            {
                // The licensing failure is reported per operation: each result arguments object
                // receives the caught exception, so Succeeded returns false for it.
                return new FailingPointSubscriber(o => ((ResultArguments) o).Assign(licensingException));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the arguments type corresponding to a point type.
        /// </summary>
        /// <param name="pointType">
        /// The point type to get the arguments type to..
        /// </param>
        /// <returns>
        /// The type object corresponding to the arguments type.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="pointType"/> is null, or it is not supported by this service.</para>
        ///</exception>
        public virtual Type GetArgumentsType(Type pointType)
        {
            // Null is rejected here before any type comparison, so the ArgumentException below is
            // raised only for unsupported non-null types.
            Always.RequiresNotNull(pointType, nameof(pointType));

            // This must stay in step with Supports; a type accepted there but missing here would
            // fail at argument creation.
            if (pointType == typeof(UAPubSubDataSetFieldPoint))
                return typeof(UAPubSubDataSetFieldPointSubscribeArguments);

            // The error id stays fixed so callers can recognize this failure whatever the message
            // culture.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "OPC-UA PubSub connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".", pointType))
                .SetErrorId("BriviNex.{31960420}");
        }

        /// <summary>
        /// Gets the parameters type corresponding to a point type.
        /// </summary>
        /// <param name="pointType">
        /// The point type to get the parameters type to..
        /// </param>
        /// <returns>
        /// The type object corresponding to the parameters type.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="pointType"/> is null, or it is not supported by this service.</para>
        ///</exception>
        public virtual Type GetParametersType(Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // Subscribing to a data set field takes no parameters, so the parameters type is the
            // void placeholder.
            if (pointType == typeof(UAPubSubDataSetFieldPoint))
                return typeof(VoidObject);

            // Unsupported point types fail the same way as in GetArgumentsType.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "OPC-UA PubSub connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".", pointType))
                .SetErrorId("BriviNex.{2A3CCEB5}");
        }

        /// <summary>
        /// Determines whether the result of an operation being attempted was successful.
        /// </summary>
        public bool Succeeded(object point, object arguments)
        {
            // Argument validation
            Always.RequiresNotNull(point, nameof(point));
            // The arguments are cast to ResultArguments below; arguments of any other type throw
            // an InvalidCastException.
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Success means no exception was assigned, whether by a licensing failure or by a
            // received message.
            return ((ResultArguments)arguments).Exception == null;
        }

        #endregion
    }
}
