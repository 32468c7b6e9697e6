/*
 * Contract class for _EasyDAClient, the interface with read, write, subscribe and pull operations
 * that take a machine name, server class and item ID. Its checks cover parameter objects, update
 * rates, queue capacity, write quality and the pull timeout. The string arguments have no
 * preconditions here. GetPropertyValue, ReadItemValue, WriteItemValue, the unsubscribe methods,
 * Isolated and CustomReference are abstract and carry no conditions.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Threading.Utilities;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.Build;
    using BriviNex.EasyOpc.DataAccess.Engine;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_EasyDAClient))]
    internal abstract class _EasyDAClientContract : _EasyDAClient
    {
        /// <summary>
        /// Unqualified GetType binds to Object.GetType, so this explicit member doesn't recurse.
        /// </summary>
        Type _EasyDAClient.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        /// <summary>
        /// Instance parameters may be replaced, but only with a value, and every read must produce
        /// one.
        /// </summary>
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

        public abstract bool Isolated { get; set; }

        /// <summary>
        /// IsolatedParameters follows the InstanceParameters pattern. The Isolated flag itself is
        /// unchecked.
        /// </summary>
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

        /// <summary>
        /// LicenseInfo is read-only, and reads must produce a dictionary.
        /// </summary>
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        public int PullItemChangedQueueCapacity
        {
            set
            {
                // Zero is an accepted capacity. Any negative value, for example -1, throws
                // ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public abstract string CustomReference { get; set; }

        /// <summary>
        /// Only requestedUpdateRate is checked; the handle has no condition here.
        /// </summary>
        public void ChangeItemSubscription(int handle, int requestedUpdateRate)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }

        public abstract object GetPropertyValue(string machineName, string serverClass, string itemId, int propertyId);

        /// <summary>
        /// Every ReadItem call must produce a DAVtq, unlike ReadItemValue, which is abstract and
        /// unconstrained.
        /// </summary>
        public DAVtq ReadItem(string machineName, string serverClass, string itemId)
        {
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            return default(DAVtq);
        }

        public abstract object ReadItemValue(string machineName, string serverClass, string itemId);

        /// <summary>
        /// The update rate is checked the same way as in ChangeItemSubscription. The returned int
        /// is a placeholder with no stated condition.
        /// </summary>
        public int SubscribeItem(string machineName, string serverClass, string itemId, int requestedUpdateRate)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            return default(int);
        }

        public abstract void UnsubscribeAllItems();

        public abstract void UnsubscribeItem(int handle);

        public void WriteItem(string machineName, string serverClass, string itemId, object value, DateTime timestamp, DAQualities quality)
        {
            // quality is the only argument checked; value and timestamp are unconstrained.
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        public abstract void WriteItemValue(string machineName, string serverClass, string itemId, object value);

        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // A timeout for which TimeoutUtilities.IsValidTimeout returns false throws
            // ArgumentException. Unlike ReadItem, no condition is placed on the returned event
            // arguments.
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            return default(EasyDAItemChangedEventArgs);
        }
    }
}
