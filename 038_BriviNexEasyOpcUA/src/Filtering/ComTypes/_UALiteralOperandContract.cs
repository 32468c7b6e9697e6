namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Using Directives
    // ReSharper disable RedundantUsingDirective
    using BriviNex.EasyOpc.UA.ComplexTypes;
    using System;
    // ReSharper restore RedundantUsingDirective
    #endregion

    /// <summary>
    /// A filter operand that represents a literal value.
    /// Contract class for the _UALiteralOperand interface.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassForAttribute(typeof(_UALiteralOperand))]
    internal abstract class _UALiteralOperandContract : _UALiteralOperand
    {
        #region _UALiteralOperand Members

        #region System.ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Clone must always return a non-null copy of the literal operand.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            // Placeholder result; only the contract above is meaningful.
            return default(object);
        }

        #endregion

        /// <summary>
        /// The .NET Framework System.Type of the underlying variant value as specified
        /// in OPC UA literal information model (see Part 4).
        /// </summary>
        /// <value>
        /// The .NET Framework System.Type of the specified variant value.
        /// </value>
        public Type ValueType
        {
            // Every literal reports a type, so the getter must never return null, even when the
            // value itself is null.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Type>(); return default(System.Type); }
            // The type cannot be cleared; assigning null violates the contract.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// The full name of the .NET Framework System.Type of the underlying variant value as specified
        /// in OPC UA literal information model (see Part 4).
        /// </summary>
        public string ValueTypeFullName
        {
            // The getter must return a non-null name; the setter carries no contract, so any null
            // check there rests with the implementation.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
            set { }
        }

        /// <summary>
        /// The .NET Framework System.TypeCode of the underlying variant value as specified
        /// in OPC UA literal information model (see Part 4).
        /// </summary>
        public TypeCode ValueTypeCode
        {
            // TypeCode.Empty is rejected with an ArgumentException; a literal's type code must
            // name an actual type, DBNull included.
            get { return default(TypeCode); }
            set { System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(value != TypeCode.Empty); }
        }

        /// <summary>
        /// Underlying variant value as specified in OPC UA literal information model (see Part 4).
        /// </summary>
        public abstract object Value { get; set; }

        /// <summary>
        /// Sets the underlying literal filter operand value.
        /// </summary>
        /// <param name="value">
        /// Value to set. A null reference indicates a null value of any type.
        /// </param>
        public abstract void SetValue(object value);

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
        System.Type _UALiteralOperand.GetType()
        {
            // Resolves to object.GetType, so it does not recurse.
            return this.GetType();
        }
    }
}
