/*
 * Supplies the OPC-UA connectivity's parameter objects for reading, subscribing and writing
 * attribute points. Types lists the three creatable parameter types. CreateObject builds a fresh
 * instance of one of them, seeded from the matching template held by the connectivity. Callers
 * should therefore ask only for a type that Types returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{

using BaseLib.Connectivity;

/// <summary>
/// OPC-UA connectivity Create parameters service.
/// </summary>
internal class UACreateParametersService : InnerService, ICreateParametersService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UACreateParametersService([NotNull] UAConnectivity connectivity)
        : base(Check.PassThroughNonNull(connectivity, nameof(connectivity)))
    {
    }

    /// <summary>
    /// Types of objects that can be created.
    /// </summary>
    public IEnumerable<Type> Types
    {
        // Each get builds a new array, so a change made to one result never reaches later callers.
        get
        {
            return new Type[]
            {
                typeof(UAAttributePointReadParameters),
                typeof(UAAttributePointSubscribeParameters),
                typeof(UAAttributePointWriteParameters)
            };
        }
    }

    /// <summary>
    /// Creates an object of type specified by <paramref name="type" />.
    /// </summary>
    public object CreateObject(Type type)
    {
        // Types are matched by exact identity, so a subclass of a listed parameter type is
        // rejected.
        if (type == typeof(UAAttributePointReadParameters))
            return new UAAttributePointReadParameters(this.Connectivity.AttributeReadParametersTemplate);
        if (type == typeof(UAAttributePointSubscribeParameters))
            return new UAAttributePointSubscribeParameters(this.Connectivity.AttributeSubscribeParametersTemplate);
        if (type == typeof(UAAttributePointWriteParameters))
            return new UAAttributePointWriteParameters(this.Connectivity.AttributeWriteParametersTemplate);

        // Any other type, null included, falls through to this ArgumentException.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture,
                "OPC-UA connectivity create parameters service cannot create parameters of type \"{0}\".",
                type));
    }
}

} // namespace BriviNex.EasyOpc.UA.Connectivity.Internal
