using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{

using BaseLib.Connectivity;
using BriviNex.EasyOpc.UA.Connectivity.Implementation;
using Licensing = BriviNex.BaseLib.Licensing;
using Transfer = BriviNex.BaseLib.Transfer;

/// <summary>
/// OPC-UA connectivity Subscribe point service.
/// </summary>
internal class UASubscribePointService : UAConnectivityInnerService, ISubscribePointService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UASubscribePointService([NotNull] UAConnectivityCore connectivity)
        : base(Check.PassThroughNonNull(connectivity, nameof(connectivity)))
    {
    }

    #region Implementation of IPointService

    /// <summary>
    /// Determines whether this service supports the specified point type.
    /// </summary>
    public bool Supports(Type pointType)
    {
        return (pointType == typeof(UAAttributePoint));
    }
    #endregion

    #region Implementation of ISubscribePointService

    /// <summary>
    /// Creates a new point subscriber.
    /// </summary>
    public IPointSubscriber CreateSubscriber()
    {
        try
        {
            // Constructing the subscriber may throw a licensing exception; any other exception
            // propagates to the caller.
            return new UAPointSubscriber(this.Connectivity);
        }
        catch (Licensing.LicensingException exception)
        {
            // A licensing failure does not throw here: the returned subscriber stores the
            // exception into each result argument it gets, so every subscription reports it and
            // Succeeded returns false.
            return new FailingPointSubscriber(delegate(Object o) { ((Transfer.ResultArguments) o).Assign(exception); });
        }
    }
    #endregion

    #region Implementation of IOperatePointService

    /// <summary>
    /// Gets type of the point arguments that are associated with the specified point type.
    /// </summary>
    public Type GetArgumentsType(Type pointType)
    {
        if (pointType == typeof(UAAttributePoint))
            return typeof(UAAttributePointSubscribeArguments);

        // Kept consistent with Supports: any point type it rejects throws here.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".", pointType));
    }


    /// <summary>
    /// Gets type of the point parameters that are associated with the specified point type.
    /// </summary>
    public Type GetParametersType(Type pointType)
    {
        if (pointType == typeof(UAAttributePoint))
            return typeof(UAAttributePointSubscribeParameters);

        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".", pointType));
    }

    /// <summary>
    /// Determines whether the specified operation succeeded.
    /// </summary>
    public bool Succeeded(Object point, Object arguments)
    {
        // Arguments must be ResultArguments or the cast throws; the point is ignored and success
        // means no stored exception.
        return ((Transfer.ResultArguments) arguments).Exception == null;
    }
    #endregion
}

} // namespace BriviNex.EasyOpc.UA.Connectivity.Internal
