/*
 * Code Contracts contract class for ISwtbOPCDABasic. It is tied to the interface by
 * ContractClassFor, so the checks in its members are the interface's preconditions and
 * postconditions. Every read, write, subscribe and async overload requires non-null pc, opc and
 * itemId strings. The async overloads also require a callback. The browse and synchronous read
 * methods promise non-null results, while Write promises nothing about its int. The Obsolete mark
 * makes any use of the type raise a compiler warning.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    ///<summary>
    /// OPC DA (Simplified).
    ///</summary>
    [ContractClassFor(typeof(ISwtbOPCDABasic))]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    internal abstract class ISwtbOPCDABasicContract : ISwtbOPCDABasic
    {
        /// <summary>
        /// networkToSearch must be non-null; an empty string passes this check.
        /// </summary>
        public string[] BrowseComputers(string networkToSearch)
        {
            ContractUtils.RequiresNotNull(networkToSearch, "networkToSearch");
            // Implementations must return an array, possibly empty, never null.
            ContractUtils.EnsuresNotNullResult<string[]>();
#pragma warning disable 162
            string[] result = null;
#pragma warning restore 162
            return result;
        }

        /// <summary>
        /// The parameterless browse has no precondition, but it carries the same non-null-array
        /// postcondition as the other browse methods.
        /// </summary>
        public string[] BrowseServers()
        {
            ContractUtils.EnsuresNotNullResult<string[]>();
#pragma warning disable 162
            string[] result = null;
#pragma warning restore 162
            return result;
        }

        public string[] BrowseServers(string computerName)
        {
            ContractUtils.RequiresNotNull(computerName, "computerName");
            ContractUtils.EnsuresNotNullResult<string[]>();
#pragma warning disable 162
            string[] result = null;
#pragma warning restore 162
            return result;
        }

        /// <summary>
        /// The checks run in the order pc, opc, itemId. Callers must supply all three strings; none
        /// of them may be null, though empty strings pass.
        /// </summary>
        public ITagVTQ Read(string pc, string opc, string itemId)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Implementations must always return an ITagVTQ object, even when the read fails, so
            // callers can skip null checks.
            ContractUtils.EnsuresNotNullResult<ITagVTQ>();
#pragma warning disable 162
            ITagVTQ result = null;
#pragma warning restore 162
            return result;
        }

        public ITagVTQ Read(string pc, string opc, string itemId, Common.DataLocation location)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<ITagVTQ>();
#pragma warning disable 162
            ITagVTQ result = null;
#pragma warning restore 162
            return result;
        }

        /// <summary>
        /// secondsTimeout has no range check here, so zero or negative values are not rejected by
        /// the contract.
        /// </summary>
        public ITagVTQ Read(string pc, string opc, string itemId, Common.DataLocation location, int secondsTimeout)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<ITagVTQ>();
#pragma warning disable 162
            ITagVTQ result = null;
#pragma warning restore 162
            return result;
        }

        /// <summary>
        /// Besides the three identifying strings, callbackMethod must be non-null. The tag object
        /// and the timeout carry no condition, so tag may be null.
        /// </summary>
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod, Common.DataLocation location, int secondsTimeout, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }

        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod, Common.DataLocation location, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }

        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }

        /// <summary>
        /// Abstract, so the contract adds no conditions: a null callback is not rejected here.
        /// </summary>
        public abstract void SetSubscriptionCallback(Common.NewDataEvent callback);

        /// <summary>
        /// scanRate has no range condition, and no callback is required at subscribe time. Data
        /// delivery goes through whatever SetSubscriptionCallback registered.
        /// </summary>
        public void Subscribe(string pc, string opc, string itemId, int scanRate, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// deadband is unchecked, so negative or NaN values pass the contract.
        /// </summary>
        public void Subscribe(string pc, string opc, string itemId, int scanRate, float deadband, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Unsubscribe is keyed by the same pc/opc/itemId strings as Subscribe, plus a tag object
        /// that the contract does not check.
        /// </summary>
        public void Unsubscribe(string pc, string opc, string itemId, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// value may be null, and the int result has no postcondition, so any code, including zero,
        /// is allowed.
        /// </summary>
        public int Write(string pc, string opc, string itemId, object value)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
#pragma warning disable 162
            int result = default(int);
#pragma warning restore 162
            return result;
        }

        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
#pragma warning disable 162
            int result = default(int);
#pragma warning restore 162
            return result;
        }

        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location, int secondsTimeout)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
#pragma warning disable 162
            int result = default(int);
#pragma warning restore 162
            return result;
        }

        /// <summary>
        /// As with ReadAsync, the callback is required. The value, location, timeout and tag carry
        /// no condition.
        /// </summary>
        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod, Common.DataLocation location, int secondsTimeout, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }

        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod, Common.DataLocation location, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }

        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod, object tag)
        {
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(callbackMethod, "callbackMethod");
        }
    }
}
