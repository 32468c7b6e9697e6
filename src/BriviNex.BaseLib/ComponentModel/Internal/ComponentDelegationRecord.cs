/*
 * Pairs operation arguments with the component that delegated them as an immutable record. Its
 * equality combines value equality of the arguments with reference identity of the component.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Represents delegation of actions by a component to process specific arguments.
/// </summary>
/// <typeparam name="TArguments">Type of the arguments.</typeparam>
/// <typeparam name="TComponent">Type of the delegating component.</typeparam>
[System.Runtime.InteropServices.ComVisible(false)]
public class ComponentDelegationRecord<TArguments, TComponent>
where TArguments : OperationArguments
{

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        System.Diagnostics.Debug.Assert(Arguments is not null);
        System.Diagnostics.Debug.Assert(DelegatingComponent is not null);
    }

    public ComponentDelegationRecord([NotNull] TArguments arguments, [NotNull] TComponent delegatingComponent)
    {
        Always.RequiresNotNull(arguments, nameof(arguments));
        Always.RequiresNotNull(delegatingComponent, nameof(delegatingComponent));

        Arguments = arguments;
        DelegatingComponent = delegatingComponent;
    }

    [NotNull]
    public TArguments Arguments { get; }

    [NotNull]
    public TComponent DelegatingComponent { get; }

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly, so a record of a derived class never equals a
        // base-class record with the same contents.
        if (obj.GetType() != GetType())
            return false;
        return Equals((ComponentDelegationRecord<TArguments, TComponent>)obj);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Hashing the arguments alone stays consistent with Equals, because equal records always
        // have equal arguments.
        return Arguments.GetHashCode();
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        // Shows only the arguments' State, so two records differing just in component print alike.
        return $"[{Arguments.State}]";
    }

    private bool Equals([NotNull] ComponentDelegationRecord<TArguments, TComponent> other)
    {
        // The component is compared by reference, so records for equal arguments but distinct
        // component instances are unequal even if those components override Equals.
        return Arguments.Equals(other.Arguments) && ReferenceEquals(DelegatingComponent, other.DelegatingComponent);
    }

}
}
