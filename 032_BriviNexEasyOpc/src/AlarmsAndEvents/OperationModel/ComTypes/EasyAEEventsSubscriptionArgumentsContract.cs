/*
 * Declares the Code Contracts conditions for the _EasyAEEventsSubscriptionArguments interface,
 * bound to it through ContractClassFor. Unlike the _AEEventsSubscriptionArguments contract, every
 * property here is abstract. So ServerDescriptor and SubscriptionParameters carry no non-null
 * condition, and Clone's non-null result is the only condition stated.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contract class for the <see cref="_EasyAEEventsSubscriptionArguments"/> interface.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[ContractClassFor(typeof(_EasyAEEventsSubscriptionArguments))]
// ReSharper disable once InconsistentNaming
internal abstract class EasyAEEventsSubscriptionArgumentsContract : _EasyAEEventsSubscriptionArguments
{
    #region 'Object members' region

    public abstract string DisplayString { get; }

    #endregion

    #region 'ICloneable members' region

    public object Clone()
    {
        // Implementations must return a non-null clone.
        ContractUtils.EnsuresNotNullResult<object>();
        return default(object);
    }

    #endregion

    #region 'Event data collection properties' region

    public abstract object State { get; set; }
    public abstract void SetState(object state);

    #endregion

    #region 'ServerDescriptor' region

    /// <summary>
    /// Abstract, so this contract does not reject a null descriptor, unlike the matching property
    /// in the _AEEventsSubscriptionArguments contract.
    /// </summary>
    public abstract ServerDescriptor ServerDescriptor { get; set; }

    #endregion

    #region 'SubscriptionParameters' region

    public abstract AESubscriptionParameters SubscriptionParameters { get; set; }

    #endregion

    #region 'RefreshWhenActive' region

    public abstract bool RefreshWhenActive { get; set; }

    #endregion

    #region 'Type-related methods' region

    /// <summary>
    /// As in the other contract classes, this.GetType() binds to Object.GetType and returns the
    /// runtime type without recursing.
    /// </summary>
    Type _EasyAEEventsSubscriptionArguments.GetType()
    {
        return this.GetType();
    }
}

#endregion

}
