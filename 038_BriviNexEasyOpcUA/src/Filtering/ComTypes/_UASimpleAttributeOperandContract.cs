namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Using Directives
    // ReSharper disable RedundantUsingDirective
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.ComplexTypes;
    using System;
    // ReSharper restore RedundantUsingDirective
    #endregion

    /// <summary>
    /// A filter operand representing a simple attribute.
    /// Contract class for the _UASimpleAttributeOperand interface.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassForAttribute(typeof(_UASimpleAttributeOperand))]
    internal abstract class _UASimpleAttributeOperandContract : _UASimpleAttributeOperand
    {
        #region _UASimpleAttributeOperand Members

        #region System.ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Clone must always return a non-null copy of the attribute operand.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        #endregion

        /// <summary>
        /// A string containing OPC arguments of the operand in a form they are usually sent to the server.
        /// </summary>
        public string ArgumentString
        {
            // The argument string must never be null; an operand with no arguments gives a
            // non-null result rather than null.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
        }

        /// <summary>
        /// The <see cref="UAAttributeId"/> specifying the targeted attribute of the node.
        /// </summary>
        public abstract UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// The index range, to be specified when the node attribute is an array.
        /// </summary>
        public UAIndexRangeList IndexRangeList
        {
            // The getter must never be null; "no range" has to be an empty list.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAIndexRangeList>(); return default(UAIndexRangeList); }
            // Null is refused, so consumers can read IndexRangeList without a null check.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Determines whether the operand is null.
        /// </summary>
        public abstract bool IsNull { get; }

        /// <summary>
        /// A collection of <see cref="UAQualifiedName"/> defining the path of subtype to the node.
        /// May be an empty collection.
        /// </summary>
        public UAQualifiedNameCollection QualifiedNames
        {
            // The collection may be empty but never null, in both directions.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAQualifiedNameCollection>(); return default(UAQualifiedNameCollection); }
            // Use an empty collection, not null, to express an empty path.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// The <see cref="UANodeDescriptor"/> specifying the type of event.
        /// </summary>
        public UANodeDescriptor TypeId
        {
            // The event type descriptor must always be present; the getter never returns null.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UANodeDescriptor>(); return default(UANodeDescriptor); }
            // Null is refused; the type is replaced with a descriptor, not cleared.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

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

        System.Type _UASimpleAttributeOperand.GetType()
        {
            return this.GetType();
        }
    }
}
