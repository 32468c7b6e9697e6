using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A data subscription that forwards everything to another data subscription.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAForwardingDataSubscription : IUADataSubscription
{
    #region Data

    /// <summary>
    /// Clones share this inner subscription rather than copying it, so interval and state changes
    /// made through any clone reach all of them.
    /// </summary>
    [NotNull]
    private readonly IUADataSubscription _innerDataSubscription;

    #endregion

    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerDataSubscription"> inner dataSubscription. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UAForwardingDataSubscription([NotNull] IUADataSubscription innerDataSubscription)
    {
        // Not null-checked; a null argument only fails later, on first use.
        _innerDataSubscription = innerDataSubscription;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copy constructor, used to provide polymorphic cloning (from Clone method).
    /// </summary>
    /// <param name="forwardingDataSubscription"> UAForwardingDataSubscription to copy from. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UAForwardingDataSubscription([NotNull] UAForwardingDataSubscription forwardingDataSubscription)
    {
        // Not null-checked; a null source fails here with NullReferenceException.
        _innerDataSubscription = forwardingDataSubscription._innerDataSubscription;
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

    public virtual object Clone()
    {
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

    public virtual void OnNext(UAAttributeData value)
    {
        // Null is passed through unchanged; whether it is dropped depends on the inner
        // subscription.
        _innerDataSubscription.OnNext(value);
    }

    #endregion

    #region IUADataSubscription

    /// <summary>
    /// Every member reads or writes through to the inner subscription, so this wrapper holds no
    /// interval or state of its own.
    /// </summary>
    public virtual int SamplingInterval =>
        _innerDataSubscription.SamplingInterval;


    public virtual object State
    {
        get => _innerDataSubscription.State;
        set => _innerDataSubscription.State = value;
    }


    /// <summary>
    /// Public here, whereas UADataSubscription implements this explicitly, so the limit of 1 upward
    /// is left to the inner implementation.
    /// </summary>
    public virtual void SetSamplingInterval([UnitOfMeasure("ms")] [ValueLimits(1, int.MaxValue)] int samplingInterval)
    {
        _innerDataSubscription.SetSamplingInterval(samplingInterval);
    }

    #endregion

    #endregion

    #region Non-public members

    #region Cloning

    [NotNull, ThrowsNothing]
    private UAForwardingDataSubscription DeepClone()
    {
        return new UAForwardingDataSubscription(this);
    }

    #endregion

    #endregion
}

}
