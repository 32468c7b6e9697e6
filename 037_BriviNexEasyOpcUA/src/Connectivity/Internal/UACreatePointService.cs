using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{

using BaseLib.Connectivity;

/// <summary>
/// OPC-UA connectivity Create point service.
/// </summary>
internal class UACreatePointService : InnerService, ICreatePointService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UACreatePointService([NotNull] UAConnectivity connectivity)
        : base(Check.PassThroughNonNull(connectivity, nameof(connectivity)))
    {
    }

    /// <summary>
    /// Types of objects that can be created.
    /// </summary>
    [Description("Types of points that can be created.")]
    [Editor("System.ComponentModel.Design.CollectionEditor, System.Design",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public IEnumerable<Type> Types
    {
        // Must list exactly the types that CreateObject accepts below.
        get { return new Type[] {typeof(UAAttributePoint)}; }
    }

    /// <summary>
    /// Creates an object of type specified by <paramref name="type" />.
    /// </summary>
    public object CreateObject(Type type)
    {
        // Exact type comparison: a subclass of UAAttributePoint is rejected.
        if (type == typeof(UAAttributePoint))
            return new UAAttributePoint();

        // Null type also ends here and is formatted as an empty name in the message.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity create point service cannot create a point of type \"{0}\".",
                type));
    }
}

} // namespace BriviNex.EasyOpc.UA.Connectivity.Internal
