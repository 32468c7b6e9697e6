/*
 * Code Contracts contract class for ITagVTQ, the value/quality/time record returned by reads. Only
 * ItemID carries conditions. The other members are abstract, so their values, including Quality,
 * Timestamp and a null Value or Error, are unconstrained.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    ///<summary>
    /// Value, quality and time information exposed by OPC DA Simplified.
    ///</summary>
    [ContractClassFor(typeof(ITagVTQ))]
    internal abstract class ITagVTQContract : ITagVTQ
    {
        /// <summary>
        /// Abstract members add no contract; an implementation may hold any deadband.
        /// </summary>
        public abstract float Deadband { get; set; }

        public abstract Exception Error { get; set; }

        public string ItemID
        {
            get
            {
                // Getter postcondition: an implementation never returns a null item ID.
                ContractUtils.EnsuresNotNullResult<string>();
#pragma warning disable 162
                string result = default(string);
#pragma warning restore 162
                return result;}
            set
            {
                // Setter precondition: a null item ID is rejected, which keeps the getter's
                // non-null promise consistent.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract int Quality { get; set; }

        public abstract int ScanRate { get; set; }

        public abstract DateTime Timestamp { get; set; }

        public abstract object Value { get; set; }
    }
}
