namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Using Directives
    // ReSharper disable RedundantUsingDirective
    using BriviNex.EasyOpc.UA.ComplexTypes;
    using BriviNex.EasyOpc.UA.Filtering;
    using System;
    // ReSharper restore RedundantUsingDirective
    #endregion

    /// <summary>
    /// An element in the UAContentFilter.
    /// Contract class for the _UAContentFilterElement interface.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassForAttribute(typeof(_UAContentFilterElement))]
    internal abstract class _UAContentFilterElementContract : _UAContentFilterElement
    {
        #region _UAContentFilterElement Members

        #region System.ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Clone must always return a non-null copy of the filter element.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        #endregion

        /// <summary>
        /// Determines whether the element is cyclic.
        /// </summary>
        public abstract bool IsCyclic { get; }

        /// <summary>
        /// A collection of filter operands for this element.
        /// </summary>
        public UAFilterOperandCollection FilterOperands
        {
            // Every element always exposes a collection, possibly empty, so callers can iterate
            // FilterOperands without a null check.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAFilterOperandCollection>(); return default(UAFilterOperandCollection); }
            // Null is refused; to remove all operands, clear the collection or assign an empty
            // one.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// The <see cref="UAFilterOperator"/> specifying the operator of this filter element.
        /// </summary>
        public abstract UAFilterOperator FilterOperator { get; set; }

        /// <summary>
        /// A string representing the content of the object in a form useful for display in Graphical User Interface. 
        /// Short.
        /// </summary>
        public abstract string DisplayString { get; }

        /// <summary>
        /// The total number of encodeable logical items directly contained inside this instance.
        /// </summary>
        public abstract int TotalElements { get; }
        #endregion

        /// <summary>
        /// Explicit interface member returning the concrete runtime type.
        /// </summary>
        System.Type _UAContentFilterElement.GetType()
        {
            // Resolves to object.GetType, so it does not recurse.
            return this.GetType();
        }
    }
}
