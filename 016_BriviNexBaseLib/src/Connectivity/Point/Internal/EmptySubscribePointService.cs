/*
 * Gives a subscribe point service that supports no point types, for use where no real one is
 * configured. Support and success queries answer false, and both type lookups always throw.
 * CreateSubscriber hands out a FailingPointSubscriber whose action does nothing.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// This implementation of a point subscribe service supports no types and is normally only used as a default.
[CLSCompliant(true)]
[ComVisible(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EmptySubscribePointService : ISubscribePointService
{
    public bool Supports(Type pointType)
    {
        // Code Contracts
        Always.RequiresNotNull(pointType, nameof(pointType));

        return false;
    }

    /// <summary>
    /// Never returns a type: after the null check it throws an ArgumentException naming the point
    /// type with its own error id. GetParametersType follows the same pattern with a different id.
    /// </summary>
    public Type GetArgumentsType(Type pointType)
    {
        // Code Contracts
        Always.RequiresNotNull(pointType, nameof(pointType));

        // Always throw.
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
            "Empty subscribe point service cannot get arguments type for a point of type \"{0}\".", pointType))
            .SetErrorId("BriviNex.{0E32962B}");
    }

    public Type GetParametersType(Type pointType)
    {
        // Code Contracts
        Always.RequiresNotNull(pointType, nameof(pointType));

        // Always throw.
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
            "Empty subscribe point service cannot get parameters type for a point of type \"{0}\".", pointType))
            .SetErrorId("BriviNex.{7C7C3ED4}");
    }

    public bool Succeeded(object point, object arguments)
    {
        // Code Contracts
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Both inputs must be non-null even though the answer is always false.
        return false;
    }
    
    public IPointSubscriber CreateSubscriber()
    {
        // Because the action does nothing, a subscribe through this subscriber raises PointChanged
        // at once with the given arguments and yields a null handle.
        return new FailingPointSubscriber(_ => {});
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
