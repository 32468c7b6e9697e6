using System;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Subscribe point service that does not support subscribing to any points.
/// </summary>
/// <threadsafety
/// static="true"
/// instance="true"
/// />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EmptySubscribePointService : ISubscribePointService
{
#region ISubscribePointService Members

    /// <summary>
    /// Determines whether the specified point type is supported by the point service.
    /// </summary>
    /// <param name="pointType">Type of the point.</param>
    /// <returns>
    ///   <b>True</b> if the specified point type is supported by the point service; otherwise, <b>false</b>.
    /// </returns>
    /// <threadsafety
    /// static="true"
    /// instance="false"
    /// />
    public bool Supports(Type pointType)
    {
        // No type is supported; a null type still throws the usual argument error.
        Always.RequiresNotNull(pointType, nameof(pointType));
        return false;
    }

    /// <summary>
    /// Gets the type of the arguments for the specified point type.
    /// </summary>
    /// <param name="pointType">Type of the point.</param>
    /// <returns>Argument type.</returns>
    /// <threadsafety
    /// static="true"
    /// instance="false"
    /// />
    public Type GetArgumentsType(Type pointType)
    {
        Always.RequiresNotNull(pointType, nameof(pointType));

        // For a non-null type this always throws, because there are no argument types to report.
        throw new ArgumentException(
            string.Format(CultureInfo.CurrentCulture, "Empty subscribe point service cannot get arguments type for a point of type \"{0}\".", pointType)).
            SetErrorId("BriviNex.{0E32962B}");
    }

    /// <summary>
    /// Gets the type of the parameters for the specified point type.
    /// </summary>
    /// <param name="pointType">Type of the point.</param>
    /// <returns>Parameter type.</returns>
    /// <threadsafety
    /// static="true"
    /// instance="false"
    /// />
    public Type GetParametersType(Type pointType)
    {
        Always.RequiresNotNull(pointType, nameof(pointType));

        // For a non-null type this always throws, because there are no parameter types to report.
        throw new ArgumentException(
            string.Format(CultureInfo.CurrentCulture, "Empty subscribe point service cannot get parameters type for a point of type \"{0}\".", pointType)).
            SetErrorId("BriviNex.{7C7C3ED4}");
    }

    /// <summary>
    /// Determines whether the specified arguments, returned from a read, a subscribe or a write, indicates success.
    /// </summary>
    /// <param name="point">The point object.</param>
    /// <param name="arguments">The arguments of the point.</param>
    /// <returns>
    /// <b>True</b> if the specified arguments indicate success; otherwise, <b>false</b>.
    /// </returns>
    /// <threadsafety
    /// static="true"
    /// instance="false"
    /// />
    public bool Succeeded(object point, object arguments)
    {
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(arguments, nameof(arguments));
        // No result is ever treated as success, so every read, subscribe or write outcome counts
        // as a failure.
        return false;
    }

    /// <summary>
    /// Creates a new unique subscriber for electronic subscription to changes of points.
    /// </summary>
    /// <returns>
    /// The subscriber.
    /// </returns>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    public IPointSubscriber CreateSubscriber()
    {
        // A new subscriber is returned on every call. Its failure action does nothing, so
        // Subscribe leaves the arguments unchanged, raises PointChanged and returns a null handle.
        return new FailingPointSubscriber(_ => { });
    }

#endregion
}
