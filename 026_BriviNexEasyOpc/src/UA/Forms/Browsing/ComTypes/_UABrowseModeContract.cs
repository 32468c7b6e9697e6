/*
 * Code Contracts class for the browse mode interface. Its one property rule is on
 * NodeBrowseFilter: the getter promises a non-null filter and the setter refuses null. Clone
 * promises a non-null result, and the other settings stay abstract with no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseMode))]
    internal abstract class _UABrowseModeContract : _UABrowseMode
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        public abstract bool ManualNodes { get; set; }


        /// <summary>
        /// Determines whether multiple nodes can be selected.
        /// </summary>
        public abstract bool MultiSelect { get; set; }


        public abstract bool ShowListBranches { get; set; }


        /// <summary>
        /// The browse filter to apply for browsing.
        /// </summary>
        public UANodeBrowseFilter NodeBrowseFilter
        {
            get
            {
                // The default return only satisfies the compiler; the postcondition above is what
                // binds implementers.
                ContractUtils.EnsuresNotNullResult<UANodeBrowseFilter>();
                return default(UANodeBrowseFilter);
            }
            // Assigning null breaks the precondition, so implementations may rely on always
            // holding a filter.
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract UANodeClass SelectableNodeClasses { get; set; }

        public abstract UAElementType AnchorElementType { get; set; }


        public abstract UAElementType SelectElementType { get; set; }

        Type _UABrowseMode.GetType()
        {
            return GetType();
        }
    }
}
