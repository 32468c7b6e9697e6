/*
 * Declares the Code Contracts conditions for the _AEEventsSubscriptionArguments interface. The
 * ContractClassFor attribute binds this abstract class to the interface, so the conditions in its
 * member bodies apply to every implementation. Members left abstract carry no condition. Only
 * Clone and the ServerDescriptor and SubscriptionParameters accessors state one: a non-null result
 * when reading, or a non-null value when writing.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contract class for the <see cref="_AEEventsSubscriptionArguments"/> interface.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[ContractClassFor(typeof(_AEEventsSubscriptionArguments))]
internal abstract class AEEventsSubscriptionArgumentsContract : _AEEventsSubscriptionArguments
{
    #region 'Object members' region

    public abstract string DisplayString { get; }

    #endregion

    #region 'ICloneable members' region

    public object Clone()
    {
        // Postcondition: any implementation's Clone must return a non-null object.
        ContractUtils.EnsuresNotNullResult<object>();
        return default(object);
    }

    #endregion

    #region 'Event data collection properties' region

    public abstract object State { get; set; }
    public abstract void SetState(object state);

    #endregion

    #region 'Connection properties' region

    public ServerDescriptor ServerDescriptor
    {
        get
        {
            // Implementations must never return a null descriptor from this getter.
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return default(ServerDescriptor);
        }
        set
        {
            // Precondition on the setter: assigning null breaks the contract, which keeps the
            // getter's non-null promise consistent.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    #endregion

    #region 'Object parameters' region

    public AESubscriptionParameters SubscriptionParameters
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();
            return default(AESubscriptionParameters);
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    #endregion

    #region 'EasyOpc state' region

    public abstract bool RefreshWhenActive { get; set; }

    #endregion

    #region 'Type-related methods' region

    /// <summary>
    /// Explicit implementation. Inside it, this.GetType() binds to the public Object.GetType rather
    /// than back to this member, so it returns the runtime type without recursing.
    /// </summary>
    Type _AEEventsSubscriptionArguments.GetType()
    {
        return this.GetType();
    }
}

#endregion

}
