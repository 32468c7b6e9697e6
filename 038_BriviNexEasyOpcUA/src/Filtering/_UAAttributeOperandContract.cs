/*
 * Declares the Code Contracts contract class for the attribute operand interface, attached to its
 * implementations through ContractClassFor. It follows the simple attribute operand contract but
 * adds AliasName and uses a RelativePath of browse path elements in place of qualified names.
 * Collection and descriptor properties reject null on assignment and promise non-null on read. The
 * string properties only promise non-null on read.
 */
namespace BriviNex.EasyOpc.UA.Filtering
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.ComplexData;
#pragma warning disable 1591 // no documentation warnings for COM-visible code

    [ContractClassFor(typeof(_UAAttributeOperand))]
    internal abstract class _UAAttributeOperandContract : _UAAttributeOperand
    {
        #region Optional
        public abstract string DisplayString { get; }
        #endregion

        public string AliasName
        {
            // This setter has no precondition, so implementations must still return a non-null
            // string after null has been assigned.
            [ContractVerification(true)]
            set { }
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        public abstract UAFilterOperand Clone();

        /// <summary>
        /// The property is read-only, so only the non-null result guarantee applies.
        /// </summary>
        public string ArgumentString
        {
            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        public abstract UAAttributeId AttributeId { get; set; }

        public UAIndexRangeList IndexRangeList
        {
            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();

                return default(UAIndexRangeList);
            }

            [ContractVerification(true)]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool IsNull { get; }

        /// <summary>
        /// Null is rejected on assignment and ruled out on read, so an operand without a path holds
        /// an empty collection rather than null.
        /// </summary>
        public UABrowsePathElementCollection RelativePath
        {
            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();

                return default(UABrowsePathElementCollection);
            }

            [ContractVerification(true)]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract int TotalElements { get; }

        /// <summary>
        /// TypeId must be non-null both when assigned and when read.
        /// </summary>
        public UANodeDescriptor TypeId
        {
            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

                return default(UANodeDescriptor);
            }

            [ContractVerification(true)]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        protected _UAAttributeOperandContract()
        {
        }

        /// <summary>
        /// Forwards the interface's own GetType to object.GetType on the runtime instance.
        /// </summary>
        Type _UAAttributeOperand.GetType()
        {
            return GetType();
        }
    }
}
