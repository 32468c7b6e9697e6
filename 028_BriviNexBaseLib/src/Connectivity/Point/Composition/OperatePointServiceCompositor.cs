/*
 * An abstract compositor that hands a point to the first child service whose Supports accepts it.
 * When several children accept the same point, the order of ChildObjects decides which one is
 * used. Supports asks only whether such a child exists. GetInterface throws when none does.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
public abstract class OperatePointServiceCompositor<TInterface>
    : InterfaceCompositorBase<TInterface>, IOperatePointService
    where TInterface : IOperatePointService
{
    public bool Supports(object point)
    {
        return FindInterface(point) != null;
    }


    [CanBeNull]
    public TInterface FindInterface([NotNull] object point)
    {
        ContractUtils.RequiresNotNull(point, "point");

        // FirstOrDefault stops at the first match and returns the default, null for reference
        // types, when no child accepts the point.
        return ChildObjects.FirstOrDefault((@interface) => @interface.Supports(point));
    }


    [NotNull]
    public TInterface GetInterface([NotNull] object point)
    {
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.EnsuresNotNullResult<TInterface>();

        TInterface @interface = FindInterface(point);
        if (@interface == null)
            throw new ServiceSupportException("Interface is not supported by this object.");

        return @interface;
    }
}
}
