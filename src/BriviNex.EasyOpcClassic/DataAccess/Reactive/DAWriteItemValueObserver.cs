/*
 * Generic factory methods build a DAWriteItemValueObserver<TValue> for one OPC item. Each overload
 * ends up with a DAItemArguments: either the one passed in, one built from server and item
 * descriptors, or one built from machine name, server class and item ID. It pairs that with the
 * default client selector and alias provider taken from DAClientReactive.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    /// <summary>
    /// Static class with methods to create typed <b>DAWriteItemValueObserver</b> in various ways.
    /// </summary>
    [ComVisible(false)]
    [Description("Static class with methods to create typed DAWriteItemValueObserver in various ways.")]
    public static class DAWriteItemValueObserver
    {
        [NotNull]
        public static DAWriteItemValueObserver<TValue> Create<TValue>([NotNull] DAItemArguments itemArguments)
        {
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));

            // The given arguments object is passed on as it is. Only the client selector and alias
            // provider come from the DAClientReactive defaults.
            return new DAWriteItemValueObserver<TValue>(DAClientReactive.DefaultClientSelector, DAClientReactive.DefaultAliasProvider, itemArguments);
        }

        [NotNull]
        public static DAWriteItemValueObserver<TValue> Create<TValue>([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            // The two descriptors are combined into a new DAItemArguments before the observer is
            // built.
            return new DAWriteItemValueObserver<TValue>(DAClientReactive.DefaultClientSelector, DAClientReactive.DefaultAliasProvider, new DAItemArguments(serverDescriptor, itemDescriptor));
        }

        [NotNull]
        public static DAWriteItemValueObserver<TValue> Create<TValue>([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // The three strings go straight into a new DAItemArguments. The ValueDomain attribute
            // marks machineName as a UNC or DNS computer name, but this method itself only checks
            // it for null.
            return new DAWriteItemValueObserver<TValue>(DAClientReactive.DefaultClientSelector, DAClientReactive.DefaultAliasProvider, new DAItemArguments(machineName, serverClass, itemId));
        }
    }
}
