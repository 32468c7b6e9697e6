/*
 * Defines the base pieces for point services. PointActor keeps a frozen flag behind one private
 * lock and runs a hook on each real freeze or thaw. CumulativePointSubscriber builds on PointActor
 * with bookkeeping for bulk subscribes and unsubscribes, which subclasses carry out through
 * PerformSubscribes and PerformUnsubscribes. SubscribeRecord captures the arguments of one
 * subscribe call for those batches. The internal contract classes attach null checks to the
 * interfaces and abstract members they name. The remaining services either forward every browse
 * call to another service or answer with nothing and refuse to create points.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IdentityModel.Metadata;
using System.Linq;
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


namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// Implementation of the <see cref ="IPointSubscriber"/>
/// interface that performs subscribes and unsubscribes in bulk.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
[CLSCompliant(true), ComVisible(false)]
[ContractClass(typeof(CumulativePointSubscriberContract))]
public abstract class CumulativePointSubscriber : PointActor, IPointSubscriber
{
    /// <summary>Constructor.</summary>
    protected CumulativePointSubscriber()
    {
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly, ContractInvariantMethod]
    private void ObjectInvariant()
    {
        Contract.Invariant(_handleDictionary != null);
        // The pending-subscribe dictionary must be non-null exactly while the actor is frozen and
        // null while thawed, so any code that freezes or thaws this actor has to allocate or drop
        // it in step with IsFrozen.
        Contract.Invariant((_subscribeDictionary != null) == IsFrozen);
    }

    /// <summary>
    /// Holds SubscribeRecord values keyed by object; the invariant ties its lifetime to the frozen
    /// state.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [CanBeNull]
    private Dictionary<object, SubscribeRecord> _subscribeDictionary;

    /// <summary>
    /// Nullable list of objects queued for unsubscribing; unlike the subscribe dictionary, no
    /// invariant ties it to IsFrozen.
    /// </summary>
    [CanBeNull]
    private List<object> _unsubscribeList;

    /// <summary>
    /// Receives a whole batch of subscribe records in one call and must return a non-null sequence,
    /// as the contract class requires.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected abstract IEnumerable<object> PerformSubscribes([NotNull] IEnumerable<SubscribeRecord> subscribes);

    /// <summary>
    /// Receives a batch of objects to unsubscribe in one call; the sequence itself must not be
    /// null.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected abstract void PerformUnsubscribes([NotNull] IEnumerable<object> unsubscribes);

    /// <summary>
    /// The field target puts NonSerialized on the event's backing delegate, so attached handlers
    /// are not serialized with the object and are absent after deserialization.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs> PointChanged;

    /// <summary>
    /// Compares keys by reference, so two distinct objects that are Equal by value still get
    /// separate entries; it is allocated once and never replaced.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [NotNull]
    private readonly Dictionary<object, object> _handleDictionary = new Dictionary<object, object>(ReferenceEqualityComparer<object>.Instance);

    protected bool IsSubscribed
    {
        get
        {
            // True while the handle dictionary holds at least one entry; an empty dictionary gives
            // false.
            return _handleDictionary.Count != 0;
        }
    }

    /// <summary>
    /// Invoked when the first subscription is made.
    /// </summary>
    protected virtual void OnFirstSubscribe()
    {
    }

    /// <summary>
    /// Allows an invocation of the <see cref="PointChanged"/> event.
    /// </summary>
    protected void OnPointChanged([NotNull] PointChangedEventArgs e)
    {
        // A null argument is rejected before anything else in the method runs.
        ContractUtils.RequiresNotNull(e, "e");
    }

    /// <summary>
    /// Invoked when the last subscription is removed.
    /// </summary>
    protected virtual void OnLastUnsubscribe()
    {
    }
}

/// <summary>
/// Carries the conditions for CumulativePointSubscriber's abstract members; the method bodies exist
/// only to state those conditions.
/// </summary>
[ContractClassFor(typeof(CumulativePointSubscriber))]
internal abstract class CumulativePointSubscriberContract : CumulativePointSubscriber
{
    protected override IEnumerable<object> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
    {
        // Every PerformSubscribes override may assume a non-null batch and must return a non-null
        // sequence.
        ContractUtils.RequiresNotNull(subscribes, "subscribes");
        ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

        // The default value only lets the method compile; the conditions above are the content.
        return default(IEnumerable<object>);
    }

    protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
    {
        // Every PerformUnsubscribes override may assume a non-null batch.
        ContractUtils.RequiresNotNull(unsubscribes, "unsubscribes");
    }
}

/// <summary>
/// Base class for point actors.
/// </summary>
[CLSCompliant(true), ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class PointActor : IPointActor
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public PointActor()
    {
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly, ContractInvariantMethod]
    private void ObjectInavraint()
    {
        // The lock object is created in the field initializer and is readonly, so this holds from
        // construction on.
        Contract.Invariant(_serialize != null);
    }

    /// <summary>
    /// Starts as false, so a new actor is thawed until Freeze is called.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _frozen;

    /// <summary>
    /// A private dedicated lock object; outside code cannot take it, and only subclasses can reach
    /// it, through Serialize.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    public bool IsFrozen
    {
        get
        {
            return _frozen;
        }

        private set
        {
            // Returning on an unchanged value means the hooks fire only on a real transition:
            // calling Freeze twice runs OnFreeze once, and Thaw on a thawed actor runs nothing.
            if (value == _frozen)
                return;

            // The flag is updated before the hook runs, so OnFreeze and OnThaw overrides already
            // see the new IsFrozen value.
            _frozen = value;
            if (_frozen)
            {
                OnFreeze();
                return;
            }

            OnThaw();
        }
    }

    public void Freeze()
    {
        // The setter runs inside this lock, so OnFreeze overrides execute while the lock is held;
        // an override that blocks holds up every other Freeze, Thaw or Serialize-locked caller.
        lock (_serialize)
        {
            IsFrozen = true;
        }
    }

    public void Thaw()
    {
        // Same lock as Freeze, so a freeze and a thaw never interleave and the two hooks never run
        // at the same time.
        lock (_serialize)
        {
            IsFrozen = false;
        }
    }

    /// <summary>
    /// Exposes the freeze/thaw lock so subclasses can guard their own state against concurrent
    /// transitions with the same object.
    /// </summary>
    [NotNull]
    protected object Serialize
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return _serialize;
        }
    }

    /// <summary>
    /// Called once per false-to-true transition, under the lock.
    /// </summary>
    protected virtual void OnFreeze()
    {
    }

    /// <summary>
    /// Called once per true-to-false transition, under the lock.
    /// </summary>
    protected virtual void OnThaw()
    {
    }
}

/// <summary>
/// Represents a single call of the Subscribe method of a point service.
/// </summary>
[Serializable, CLSCompliant(true), ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.SubscribeRecordInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class SubscribeRecord : ActRecord
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="state">State parameter, or null if none provided.</param>
    /// <param name="point">@Point parameter.</param>
    /// <param name="parameters">@Parameters parameter.</param>
    /// <param name="arguments">@Arguments parameter.</param>
    public SubscribeRecord([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        : base(point, parameters, arguments)
    {
        // C# runs the base constructor first, so ActRecord receives the arguments before these
        // null checks run.
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.RequiresNotNull(parameters, "parameters");
        ContractUtils.RequiresNotNull(arguments, "arguments");
        // State is optional and may stay null; its setter is private, so it is fixed after
        // construction.
        State = state;
    }

    /// <summary>
    /// State parameter.
    /// </summary>
    [CanBeNull]
    public object State
    {
        get;
        private set;
    }

    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
    public override string ToString()
    {
        // Uses the current culture for formatting; a record whose State is 42 gives
        // "SubscribeRecord - 42", and a null State renders as empty, giving "SubscribeRecord - ".
        return string.Format("{0} - {1}", "SubscribeRecord", State);
    }
}

[ContractClassFor(typeof(IPointReader))]
internal abstract class IPointReaderContract : IPointReader
{
    public abstract bool IsFrozen { get; }

    public abstract void Freeze();
    
    public abstract void Thaw();

    /// <summary>
    /// Every IPointReader.Read implementation may assume point, parameters and arguments are all
    /// non-null.
    /// </summary>
    public void Read(object point, object @parameters, object arguments)
    {
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.RequiresNotNull(@parameters, "parameters");
        ContractUtils.RequiresNotNull(arguments, "arguments");
    }
}

[ContractClassFor(typeof(IPointSubscriber))]
internal abstract class IPointSubscriberContract : IPointSubscriber
{
    public abstract bool IsFrozen { get; }

    public abstract void Freeze();

    public abstract void Thaw();

    /// <summary>
    /// Every Subscribe implementation may assume point, parameters and arguments are non-null;
    /// state is deliberately left unchecked and may be null.
    /// </summary>
    public object Subscribe(object state, object point, object @parameters, object arguments)
    {
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.RequiresNotNull(@parameters, "parameters");
        ContractUtils.RequiresNotNull(arguments, "arguments");

        // The returned default only satisfies the compiler and places no condition on the handle.
        return default(object);
    }

    public abstract void Unsubscribe(object handle);

    /// <summary>
    /// Declared only so the class implements the interface.
    /// </summary>
    public event EventHandler<PointChangedEventArgs> PointChanged;
}

[ContractClassFor(typeof(IPointWriter))]
internal abstract class IPointWriterContract : IPointWriter
{
    public abstract bool IsFrozen { get; }

    public abstract void Freeze();

    public abstract void Thaw();

    public void Write(object point, object @parameters, object arguments)
    {
        // The same three non-null preconditions apply to every IPointWriter.Write implementation.
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.RequiresNotNull(@parameters, "parameters");
        ContractUtils.RequiresNotNull(arguments, "arguments");
    }
}

[ContractClassFor(typeof(IBrowsePointService))]
internal abstract class BrowsePointServiceContract : IBrowsePointService
{
    public abstract bool Supports([NotNull] Type pointType);

    public IBrowseable CreateBrowseable(object rootNode)
    {
        // Implementations may assume a non-null root node and must return a non-null browseable.
        ContractUtils.RequiresNotNull(rootNode, "rootNode");
        ContractUtils.EnsuresNotNullResult<IBrowseable>();

        return default(IBrowseable);
    }

    public bool IsPointNode(object node)
    {
        // Only a non-null node is required; the boolean result is unconstrained.
        ContractUtils.RequiresNotNull(node, "node");

        return default(bool);
    }

    public abstract void Dispose();
}

[ContractClassFor(typeof(IOperatePointService))]
internal abstract class IOperatePointServiceContract : IOperatePointService
{
    public abstract bool Supports(Type pointType);

    public Type GetArgumentsType(Type pointType)
    {
        // Implementations receive a non-null point type and must return a non-null arguments type.
        ContractUtils.RequiresNotNull(pointType, "pointType");
        ContractUtils.EnsuresNotNullResult<Type>();

        return default(Type);
    }

    public Type GetParametersType(Type pointType)
    {
        // Same rule for the parameters type: non-null in, non-null out.
        ContractUtils.RequiresNotNull(pointType, "pointType");
        ContractUtils.EnsuresNotNullResult<Type>();

        return default(Type);
    }

    public bool Succeeded(object point, object arguments)
    {
        // Both the point and its arguments must be non-null; the result may be either value.
        ContractUtils.RequiresNotNull(point, "point");
        ContractUtils.RequiresNotNull(arguments, "arguments");

        return default(bool);

    }
}

[ContractClassFor(typeof(IReadPointService))]
internal abstract class ReadPointServiceContract : IReadPointService
{
    public abstract bool Supports(System.Type pointType);

    public abstract Type GetArgumentsType(Type pointType);

    public abstract Type GetParametersType(Type pointType);

    public abstract bool Succeeded(object point, object arguments);

    public IPointReader CreateReader()
    {
        // No preconditions, but every reader factory must return a non-null reader.
        ContractUtils.EnsuresNotNullResult<IPointReader>();

        return default(IPointReader);
    }

    public abstract void Dispose();
}

[ContractClassFor(typeof(ISubscribePointService))]
internal abstract class SubscribePointServiceContract : ISubscribePointService
{
    public abstract bool Supports(System.Type pointType);

    public abstract Type GetArgumentsType(Type pointType);

    public abstract Type GetParametersType(Type pointType);

    public abstract bool Succeeded(object point, object arguments);

    public IPointSubscriber CreateSubscriber()
    {
        // Every subscriber factory must return a non-null subscriber.
        ContractUtils.EnsuresNotNullResult<IPointSubscriber>();

        return default(IPointSubscriber);
    }

    public abstract void Dispose();
}

[ContractClassFor(typeof(IWritePointService))]
internal abstract class WritePointServiceContract : IWritePointService
{
    public abstract bool Supports(System.Type pointType);

    public abstract Type GetArgumentsType(Type pointType);

    public abstract Type GetParametersType(Type pointType);

    public abstract bool Succeeded(object point, object arguments);

    public IPointWriter CreateWriter()
    {
        // Every writer factory must return a non-null writer.
        ContractUtils.EnsuresNotNullResult<IPointWriter>();

        return default(IPointWriter);
    }

    public abstract void Dispose();
}

/// <summary>
/// Delegating browse point service - browse point service that delegates to a base browse point service.
/// </summary>
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[ComVisible(false)]
public class DelegatingBrowsePointService : IBrowsePointService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseBrowsePointService">Base browse point service.</param>
    public DelegatingBrowsePointService([NotNull] IBrowsePointService baseBrowsePointService)
    {
        // The null check happens before the assignment, so the invariant below holds once
        // construction completes.
        ContractUtils.RequiresNotNull(baseBrowsePointService, "baseBrowsePointService");
        BaseBrowsePointService = baseBrowsePointService;
    }

    public bool Supports(Type pointType)
    {
        // Each member forwards its arguments unchanged and returns the base service's result
        // unchanged, so this class adds no behavior of its own.
        return BaseBrowsePointService.Supports(pointType);
    }

    public IBrowseable CreateBrowseable(object rootNode)
    {
        return BaseBrowsePointService.CreateBrowseable(rootNode);
    }

    public bool IsPointNode(object node)
    {
        return BaseBrowsePointService.IsPointNode(node);
    }

    public IEnumerable<object> NodePathFromPoint(object point)
    {
        // Forwarded like the others.
        return BaseBrowsePointService.NodePathFromPoint(point);
    }

    public object PointFromNodePath(IEnumerable<object> nodePath)
    {
        return BaseBrowsePointService.PointFromNodePath(nodePath);
    }

    /// <summary>
    /// The setter is private and only the constructor assigns it, so the wrapped service never
    /// changes.
    /// </summary>
    [NotNull]
    private IBrowsePointService BaseBrowsePointService
    {
        get;
        set;
    }

    /// <summary>
    /// Guarantees that additional fields are set in initialization.
    /// </summary>
    [UsedImplicitly, ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // Holds because the constructor rejects null and nothing else assigns the property.
        Contract.Invariant(BaseBrowsePointService != null);
    }
}

/// <summary>
/// Browse point service that does not do anything.
/// </summary>
/// <remarks>
/// Used as a default service in Browseable implementation.
/// </remarks>
[Serializable, CLSCompliant(true), ComVisible(false)]
[TestOption("UnequalTest", false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyBrowsePointServiceInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

public class EmptyBrowsePointService : IBrowsePointService
{
    public bool Supports(Type pointType)
    {
        // Reports no point type as supported, whatever argument is passed, including null.
        return false;
    }

    public IBrowseable CreateBrowseable(object rootNode)
    {
        // Ignores rootNode and returns a new EmptyBrowseable on every call, so two calls never
        // share an instance.
        return new EmptyBrowseable();
    }

    public bool IsPointNode(object node)
    {
        // No node counts as a point node.
        return false;
    }

    public IEnumerable<object> NodePathFromPoint(object point)
    {
        // Returns an empty sequence rather than null, so callers can enumerate the result without
        // a null check.
        return Enumerable.Empty<object>();
    }

    public object PointFromNodePath(IEnumerable<object> nodePath)
    {
        // Unlike NodePathFromPoint, this returns null for every path, so callers must handle a
        // null point.
        return null;
    }

    public EmptyBrowsePointService()
    {
    }
}


/// <summary>
/// Create point service that cannot create any points.
/// </summary>
[ComVisible(false), CLSCompliant(true)]
[TestOption("UnequalTest", false)]
[Serializable]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyCreatePointServiceInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EmptyCreatePointService : ICreatePointService
{
    public IEnumerable<Type> Types
    {
        get
        {
            // No types are advertised, so enumerating Types yields nothing.
            return Enumerable.Empty<Type>();
        }
    }

    public object CreateObject(Type type)
    {
        // Always throws, formatting the message with the current culture; a null type renders as
        // empty quotes in the message.
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Empty create point service cannot create a point of type \"{0}\".", type));
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point
