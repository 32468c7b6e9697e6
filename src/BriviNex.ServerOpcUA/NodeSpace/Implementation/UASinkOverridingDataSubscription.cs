using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A data subscription that forwards everything to another data subscription, with an overriding sink action.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UASinkOverridingDataSubscription : UAForwardingDataSubscription
{
    #region Data

    /// <summary>
    /// Receives the value and a delegate to the default forwarding; the action decides whether to
    /// forward, change, or drop the value.
    /// </summary>
    [NotNull]
    private readonly Action<UAAttributeData, Action<UAAttributeData>> _onNextOverridingAction;

    #endregion

    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerDataSubscription"> inner dataSubscription. </param>
    /// <param name="onNextOverridingAction"> The on overriding next action. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UASinkOverridingDataSubscription([NotNull] IUADataSubscription innerDataSubscription,
        [NotNull] Action<UAAttributeData, Action<UAAttributeData>> onNextOverridingAction)
        : base(Check.PassThroughNonNull(innerDataSubscription, nameof(innerDataSubscription)))
    {
        // Not null-checked, although the inner subscription is checked through the base
        // constructor.
        _onNextOverridingAction = onNextOverridingAction;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copy constructor, used to provide polymorphic cloning (from Clone method).
    /// </summary>
    /// <param name="sinkOverridingDataSubscription"> UASinkOverridingDataSubscription to copy from. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UASinkOverridingDataSubscription([NotNull] UASinkOverridingDataSubscription sinkOverridingDataSubscription)
        : base(Check.PassThroughNonNull(sinkOverridingDataSubscription, nameof(sinkOverridingDataSubscription)))
    {
        // The clone shares the overriding delegate and, through the base copy constructor, the
        // same inner subscription.
        _onNextOverridingAction = sinkOverridingDataSubscription._onNextOverridingAction;
    }

    #endregion

    #region Data subscription related members

    #region Object members

    // Do not override ToString()

    #endregion

    #region ICloneable

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Polymorphic deep clone operation. Returns a deep copy of itself.
    /// </summary>
    /// <returns>
    /// The polymorphic clone of this object.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override object Clone()
    {
        // Overridden so cloning keeps the overriding action; the base Clone would return a plain
        // forwarding subscription.
        return DeepClone();
    }

    #endregion

    #region ISink<UAAttributeData>

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sends the next value to the sink, e.g. registers an event, or raises an event.
    /// </summary>
    /// <remarks>
    /// This method is called by the object that receives the value.
    /// </remarks>
    /// <param name="value"> Value to process. May be null if nothing is to be sent. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override void OnNext(UAAttributeData value)
    {
        // base.OnNext is bound to this instance and calls the inner subscription directly, without
        // going back through the override, so the action can forward without recursing.
        _onNextOverridingAction.Invoke(value, base.OnNext);
    }

    #endregion

    #endregion

    #region Non-public members

    #region Cloning

    [NotNull, ThrowsNothing]
    private UASinkOverridingDataSubscription DeepClone()
    {
        return new UASinkOverridingDataSubscription(this);
    }

    #endregion

    #endregion
}

}
