using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IdentityModel.Metadata;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.ComObject;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text.Expansions;
using BriviNex.BaseLib.Variant;


namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
/// <summary>
/// Composite point actor is an abstract class that provides by itself ability to compose
/// multiple point service objects, and keeps all actor objects
/// corresponding with these point services, and pass commands on to all of them uniformly.</summary>
/// <typeparam name="TOperatePointService">Interface of the operate point services that is to be composed.</typeparam>
/// <typeparam name="TPointActor">Interface of the point actors.</typeparam>
[CLSCompliant(true), ComVisible(false)]
[ContractClass(typeof(CompositePointActorContract<,>))]
[InheritTesters(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public abstract class CompositePointActor<TOperatePointService, TPointActor> : PointActor
    where TOperatePointService : IOperatePointService
    where TPointActor : IPointActor
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serviceCompositor">Service compositor.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected CompositePointActor([NotNull] PointServiceCompositor<TOperatePointService> serviceCompositor)
    {
        // The compositor is checked here; derived constructors may repeat the check for their own
        // parameter name.
        ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
        ServiceCompositor = serviceCompositor;
    }

    /// <summary>
    /// Keyed by service reference, so two services that compare equal still keep separate freeze
    /// counts.
    /// </summary>
    [NotNull]
    private readonly Dictionary<TOperatePointService, int> _delayedFreezeCountDictionary = new Dictionary<TOperatePointService, int>(ReferenceEqualityComparer<TOperatePointService>.Instance);

    /// <summary>
    /// Holds at most one actor per service instance, compared by reference.
    /// </summary>
    [NotNull]
    private readonly Dictionary<TOperatePointService, TPointActor> _pointActorDictionary = new Dictionary<TOperatePointService, TPointActor>(ReferenceEqualityComparer<TOperatePointService>.Instance);

    /// <summary>
    /// Must return a non-null actor for the given non-null service, as the contract class requires.
    /// </summary>
    [NotNull]
    protected abstract TPointActor CreateActor([NotNull] TOperatePointService operatePointService);

    /// <summary>
    /// Callers may enumerate the result without a null check.
    /// </summary>
    [NotNull]
    protected IEnumerable<TPointActor> PointActors
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<TPointActor>>();

            return default(IEnumerable<TPointActor>);
        }
    }

    [NotNull]
    protected PointServiceCompositor<TOperatePointService> ServiceCompositor
    {
        get;
        private set;
    }

    /// <summary>
    /// Guarantees that additional fields are set in initialization.
    /// </summary>
    [UsedImplicitly, ContractInvariantMethod]
    private void ObjectInvariant()
    {
        Contract.Invariant(_delayedFreezeCountDictionary != null);
        Contract.Invariant(_pointActorDictionary != null);
        Contract.Invariant(ServiceCompositor != null);
    }

    /// <summary>
    /// Get a factory for an actor for a given point.
    /// </summary>
    /// <param name="pointType">Point type</param>
    /// <returns>Factory for an actor for a given point.</returns>
    [NotNull]
    protected Func<TPointActor> GetPointActorFunc([NotNull] Type pointType)
    {
        ContractUtils.RequiresNotNull(pointType, "pointType");
        ContractUtils.EnsuresNotNullResult<Func<TPointActor>>();

        return default(Func<TPointActor>);
    }
}

/// <summary>
/// Holds only the contract conditions for CreateActor; it is never used as a real actor.
/// </summary>
[ContractClassFor(typeof(CompositePointActor<,>))]
public abstract class CompositePointActorContract<TOperatePointService, TPointActor> : CompositePointActor<TOperatePointService, TPointActor>
    where TOperatePointService : IOperatePointService
    where TPointActor : IPointActor
{
    protected CompositePointActorContract([NotNull] PointServiceCompositor<TOperatePointService> serviceCompositor)
        :
        base(serviceCompositor)
    { }

    /// <summary>
    /// Implementations may assume a non-null service and must not return null.
    /// </summary>
    protected override TPointActor CreateActor(TOperatePointService operatePointService)
    {
        ContractUtils.RequiresNotNull(operatePointService, "operatePointService");
        ContractUtils.EnsuresNotNullResult<TPointActor>();

        return default(TPointActor);
    }
}

/// <summary>
/// Composite point reader.
/// </summary>
[InheritTesters(false)]
[CLSCompliant(true), ComVisible(false)]
public class CompositePointReader : CompositePointActor<IReadPointService, IPointReader>, IPointReader
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public CompositePointReader([NotNull] ReadPointServiceCompositor serviceCompositor)
        : base(serviceCompositor)
    {
        // Checked again so a null argument is reported against this constructor.
        ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override IPointReader CreateActor(IReadPointService operatePointService)
    {
        // A null reader from the service would break the non-null result rule of CreateActor.
        return operatePointService.CreateReader();
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Composition
