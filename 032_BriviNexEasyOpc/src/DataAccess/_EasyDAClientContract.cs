/*
 * States code contracts for the _EasyDAClient members. CONTRACTS_FULL is defined so the
 * conditional Contract.Requires calls in this file are compiled in. Getters promise non-null
 * results, while setters and WriteItem reject null arguments. Update rates go through
 * DAUtilities.ValidateUpdateRate, the pull-queue capacity must be zero or more, and
 * PullItemChanged needs a timeout that TimeoutUtilities.IsValidTimeout accepts.
 */
#define CODE_ANALYSIS
#define CONTRACTS_FULL

namespace BriviNex.EasyOpc.DataAccess
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.Engine;

    //
    // Code contract for _EasyDAClient
    //
    [ContractClassFor(typeof (_EasyDAClient))]
    internal abstract class _EasyDAClientContract : _EasyDAClient
    {
        /// <summary>
        /// Left abstract because no condition is stated for these members.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract string CustomReference { get; set; }

        public EasyDAInstanceParameters InstanceParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAInstanceParameters>();
                return default(EasyDAInstanceParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public EasyDAAdaptableParameters IsolatedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                return default(EasyDAAdaptableParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary>();
                return default(BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary);
            }
        }

        public int PullItemChangedQueueCapacity
        {
            // Zero is allowed. A negative value such as -1 throws ArgumentOutOfRangeException.
            set { Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0); }
        }

        public void ChangeItemSubscription(int handle, int requestedUpdateRate)
        {
            // Uses the same rate check as SubscribeItem, so a rate rejected when subscribing is
            // also rejected when changing a subscription.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }

        public DAVtq ReadItem(string machineName, string serverClass, string itemId)
        {
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            return default(DAVtq);
        }

        public int SubscribeItem(string machineName, string serverClass, string itemId, int requestedUpdateRate)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            return default(int);
        }

        public void WriteItem(string machineName, string serverClass, string itemId, object value,
            System.DateTime timestamp, DAQualities quality)
        {
            // Only quality is checked here; value may be null.
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        public OperationModel.EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // A timeout that IsValidTimeout rejects raises ArgumentException before the queue is
            // consulted.
            Contract.Requires<System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            return default(OperationModel.EasyDAItemChangedEventArgs);
        }

        /// <summary>
        /// Explicit interface member that forwards to object.GetType, so calls made through the
        /// interface return the runtime type of the implementing object.
        /// </summary>
        System.Type _EasyDAClient.GetType()
        {
            return GetType();
        }
    }
}
