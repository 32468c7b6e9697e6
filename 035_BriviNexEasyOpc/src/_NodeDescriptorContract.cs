/*
 * Declares the Code Contracts specification for _NodeDescriptor, where only Match carries a
 * condition and the other members stay abstract.
 */
#define CONTRACTS_FULL

using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// This class is a contract for the <see cref="_NodeDescriptor"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_NodeDescriptor))]
    internal abstract class _NodeDescriptorContract : _NodeDescriptor
    {
        public abstract string ArgumentString { get; }

        public abstract BriviNex.BaseLib.Browsing.BrowsePath BrowsePath { get; set; }

        public abstract bool IsNull { get; }

        public abstract bool IsRoot { get; }

        public bool Match(object other)
        {
            // Match requires a non-null argument. The default(bool) result is a placeholder and
            // not a matching rule.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        public abstract string NodeId { get; }

        public abstract string NodePath { get; set; }

        public abstract string DisplayString { get; }

        System.Type _NodeDescriptor.GetType()
        {
            return GetType();
        }
    }
}
