using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

/// <summary>
/// <b>UAPubSubConnectivity</b> service implementing the <see cref="ICreatePointService"/> pattern.
/// </summary>
[ComVisible(false)]
public class UAPubSubCreatePointService : UAPubSubConnectivityInnerService, ICreatePointService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConnectivity">Connectivity reference. It will be also made available as the
    /// <see cref="UAPubSubConnectivityInnerService.PubSubConnectivity"/> property.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="pubSubConnectivity"/> argument is <b>null</b>.</exception>
    public UAPubSubCreatePointService([NotNull] UAPubSubConnectivityCore pubSubConnectivity)
        : base(Always.PassThroughNonNull(pubSubConnectivity, nameof(pubSubConnectivity)))
    { }

    /// <summary>
    /// Retrieves the types of points that can be created.
    /// </summary>
    [Description("Types of points that can be created.")]
    [Editor(
        "System.ComponentModel.Design.CollectionEditor, System.Design",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, " +
        "PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual IEnumerable<Type> Types
    {
        get
        {
            // This list must stay in step with CreateObject below; a type listed here that
            // CreateObject does not handle would throw when the designer tries to create it.
            return new[]
            {
                typeof(UAPubSubDataSetFieldPoint),
            };
        }
    }

    /// <summary>
    /// Creates a new (non-initialized) object of the specified type.
    /// </summary>
    /// <param name="type">Requested type.</param>
    /// <returns>The new <see cref="System.Object"/>.</returns>
    /// <exception cref="ArgumentNullException">The <paramref name="type"/> argument is <b>null</b>.</exception>
    /// <exception cref="ArgumentException">The type cannot be created by this service.</exception>
    public virtual object CreateObject(Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        if (type == typeof(UAPubSubDataSetFieldPoint))
        {
            // The point is returned without a subscription or field descriptor; the caller has to
            // fill it in before use.
            return new UAPubSubDataSetFieldPoint();
        }

        // Any type other than UAPubSubDataSetFieldPoint lands here, including types derived from
        // it, because the test above is an exact type match.
        throw new ArgumentException(
            $@"OPC-UA PubSub connectivity create point service cannot create a point of type ""{type}"".")
            .SetErrorId("BriviNex.{663703F5}");
    }
}
