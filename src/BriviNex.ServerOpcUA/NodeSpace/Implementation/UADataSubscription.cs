using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A data subscription.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ExceptionContractAnnotation(true)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UADataSubscription : IUADataSubscription
{
    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// UADataSubscription constructor.
    /// </summary>
    /// <param name="onNextAction"> The on next action. </param>
    /// <param name="samplingInterval"> The sampling interval. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    public UADataSubscription([NotNull] Action<UAAttributeData> onNextAction, int samplingInterval)
    {
        // Neither argument is checked here; the ValueLimits of 1 and upward on the field are
        // declared, not enforced.
        _onNextAction = onNextAction; 
        _samplingInterval = samplingInterval;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copy constructor, used to provide polymorphic cloning (from Clone method).
    /// </summary>
    /// <param name="dataSubscription"> UADataSubscription to copy from. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    public UADataSubscription([NotNull] UADataSubscription dataSubscription)
        : this(Check.PassThroughNonNull(dataSubscription, nameof(dataSubscription))._onNextAction,
            Check.PassThroughNonNull(dataSubscription, nameof(dataSubscription)).SamplingInterval)
    {
        // State is copied by reference, so a clone and its source share the same state object.
        State = dataSubscription.State;
    }

    #endregion

    #region Data subscription related members

    #region Object members

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a string that represents this object.
    /// </summary>
    /// <returns>
    /// A string that represents this object.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override string ToString()
    {
        // Only the interval in milliseconds is shown, for example "1000"; the action and state do
        // not appear.
        return SamplingInterval.ToString();
    }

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

    [ThrowsNothing]
    public void OnNext(UAAttributeData value)
    {
        // Null values are dropped without error, so the action never receives null.
        if (!(value is null))
            _onNextAction(value);
    }

    #endregion

    #region IUADataSubscription

    [PropertyBehavior(true)]
    [Description("The rate at which the monitored item should be accessed and evaluated (in milliseconds).")]
    [DisplayName("Sampling Interval")]
    [UnitOfMeasure("ms")]
    public int SamplingInterval
    {
        [ThrowsNothing]
        get => _samplingInterval;
    }

    [PropertyBehavior(true)]
    [Description("An arbitrary object associated with the data subscription.")]
    [DisplayName("State")]
    [DefaultValue(null)]
    [ThrowsNothing]
    public object State
    { get; set; }


    /// <summary>
    /// Explicit interface implementation, so only holders of IUADataSubscription can change the
    /// interval; the public surface shows it as read-only.
    /// </summary>
    void IUADataSubscription.SetSamplingInterval([UnitOfMeasure("ms")] [ValueLimits(1, int.MaxValue)] int samplingInterval)
    {
        _samplingInterval = samplingInterval;
    }

    #endregion

    #endregion

    #region Non-public members

    #region Data
    /// <summary>
    /// The same delegate instance is shared by every clone made through the copy constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Action<UAAttributeData> _onNextAction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [UnitOfMeasure("ms")] [ValueLimits(1, int.MaxValue)]
    private int _samplingInterval;
    #endregion

    #region Cloning

    [NotNull, ThrowsNothing]
    private UADataSubscription DeepClone()
    {
        return new UADataSubscription(this);
    }
    #endregion

    #endregion
}

}
