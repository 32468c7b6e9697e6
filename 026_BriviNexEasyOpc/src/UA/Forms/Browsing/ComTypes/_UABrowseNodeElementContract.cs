/*
 * Code Contracts class for the browse node element interface; its only condition is a non-null
 * result from Clone, while the application, host and node element properties stay abstract and
 * unconstrained.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseNodeElement))]
    internal abstract class _UABrowseNodeElementContract : _UABrowseNodeElement
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public abstract UAApplicationElement ApplicationElement { get; set; }

        public abstract HostElement HostElement { get; set; }

        public abstract UANodeElement NodeElement { get; set; }

        /// <summary>
        /// Forwards to Object.GetType, giving the runtime type.
        /// </summary>
        Type _UABrowseNodeElement.GetType()
        {
            return GetType();
        }
    }
}
