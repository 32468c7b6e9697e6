namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Using Directives
    // ReSharper disable RedundantUsingDirective
    using BriviNex.EasyOpc.UA.ComplexTypes;
    using System;
    // ReSharper restore RedundantUsingDirective
    #endregion

    /// <summary>
    /// A filter operand.
    /// Contract class for the _UAFilterOperand interface.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassForAttribute(typeof(_UAFilterOperand))]
    internal abstract class _UAFilterOperandContract : _UAFilterOperand
    {
        #region _UAFilterOperand Members

        #region System.ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Every implementation of Clone must return a non-null copy; callers may use the
            // result without a null check.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            // The return value is never used at run time; a contract class body only carries the
            // contract and exists to satisfy the compiler.
            return default(object);
        }

        #endregion

        /// <summary>
        /// A string representing the content of the object in a form useful for display in Graphical User Interface. 
        /// Short.
        /// </summary>
        public abstract string DisplayString { get; }

        #endregion

        /// <summary>
        /// Explicit implementation of the interface member, so callers holding the interface get
        /// the concrete runtime type.
        /// </summary>
        System.Type _UAFilterOperand.GetType()
        {
            // Binds to object.GetType, not to this explicit member, so it does not recurse.
            return this.GetType();
        }
    }
}
