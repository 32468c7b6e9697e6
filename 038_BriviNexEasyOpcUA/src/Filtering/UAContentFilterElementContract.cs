/*
 * Declares Code Contracts contract classes for five filter interfaces: content filter element,
 * filter operand, operand collection, literal operand and simple attribute operand.
 * ContractClassFor ties each abstract class to its interface, so the contracts tooling applies the
 * Requires and Ensures calls written here to implementations of that interface. Members left
 * abstract carry no contract. Members with bodies reject null on setters and arguments and promise
 * non-null on getters and results. The default(...) returns exist only so the bodies compile,
 * because the tooling uses the contract calls and does not run these bodies as implementations.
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

    /// <summary>
    /// FilterOperands is the only element member with a contract; DisplayString, Clone, IsCyclic,
    /// FilterOperator and TotalElements stay abstract and unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UAContentFilterElement))]
    internal abstract class _UAContentFilterElementContract : _UAContentFilterElement
    {
        #region Optional
        public abstract string DisplayString { get; }
        #endregion

        public abstract UAFilterOperand Clone();

        public abstract bool IsCyclic { get; }

        public UAFilterOperandCollection FilterOperands
        {
            [ContractVerification(true)]
            get
            {
                // Callers are promised a non-null collection, so an implementation with no
                // operands must return an empty collection rather than null.
                ContractUtils.EnsuresNotNullResult<UAFilterOperandCollection>();

                return default(UAFilterOperandCollection);
            }

            [ContractVerification(true)]
            set
            {
                // Rejecting null here means assignment cannot break the non-null state that the
                // getter promises.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract UAFilterOperator FilterOperator { get; set; }

        public abstract int TotalElements { get; }

        protected _UAContentFilterElementContract()
        {
        }

        /// <summary>
        /// The interface declares its own GetType. This explicit implementation satisfies it by
        /// forwarding to object.GetType on the runtime instance.
        /// </summary>
        Type _UAContentFilterElement.GetType()
        {
            return GetType();
        }
    }

    [ContractClassFor(typeof(_UAFilterOperand))]
    internal abstract class _UAFilterOperandContract : _UAFilterOperand
    {
        #region Optional
        public abstract string DisplayString { get; }
        #endregion

        /// <summary>
        /// Clone is the only operand member with a contract: implementations must return a non-null
        /// operand.
        /// </summary>
        public UAFilterOperand Clone()
        {
            ContractUtils.EnsuresNotNullResult<UAFilterOperand>();
            return default(UAFilterOperand);
        }

        protected _UAFilterOperandContract()
        {
        }

        Type _UAFilterOperand.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// Only the operations that take an item carry a contract, and each rejects a null item. The
    /// indexer, Count, GetEnumerator, Clear and RemoveAt stay unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UAFilterOperandCollection))]
    internal abstract class UAFilterOperandCollectionContract : _UAFilterOperandCollection
    {
        public abstract UAFilterOperand this[int index] { get; set; }

        public abstract int Count { get; }

        public abstract System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// A null operand cannot be added through this call; the item is typed object, and only its
        /// nullness is checked.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void Clear();

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(int);
        }

        /// <summary>
        /// Only the item is checked; validating the index range is left to the implementation.
        /// </summary>
        public void Insert(int index, object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        public abstract void RemoveAt(int index);

        protected UAFilterOperandCollectionContract()
        {
        }
    }

    /// <summary>
    /// The contracted members are ValueType, ValueTypeFullName and ValueTypeCode; Value, SetValue,
    /// Clone and TotalElements declare no conditions.
    /// </summary>
    [ContractClassFor(typeof(_UALiteralOperand))]
    internal abstract class _UALiteralOperandContract : _UALiteralOperand
    {
        #region Optional
        public abstract string DisplayString { get; }
        #endregion

        /// <summary>
        /// Null is rejected in both directions: assigning null fails, and the getter promises a
        /// non-null Type.
        /// </summary>
        public System.Type ValueType
        {
            [ContractVerification(true)]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }

            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<System.Type>();

                return default(System.Type);
            }
        }

        public string ValueTypeFullName
        {
            // Unlike ValueType, this setter states no precondition, yet the getter still promises
            // a non-null string, even after null has been assigned.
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
        /// Assigning TypeCode.Empty throws ArgumentException,
        /// while every other TypeCode, including DBNull and Object, is accepted.
        /// </summary>
        public System.TypeCode ValueTypeCode
        {
            // The getter has no postcondition, so any TypeCode value may be returned, including
            // Empty.
            [ContractVerification(true)]
            get { return default(TypeCode); }
            [ContractVerification(true)]
            set
            {
                Contract.Requires<ArgumentException>(value != TypeCode.Empty, "value != TypeCode.Empty");
            }
        }

        public abstract object Value { get; set; }

        public abstract void SetValue(object value);

        public abstract int TotalElements { [ContractVerification(true)]get; }

        protected _UALiteralOperandContract()
        {
        }

        Type _UALiteralOperand.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// ArgumentString, IndexRangeList, QualifiedNames and TypeId carry contracts; AttributeId,
    /// IsNull, Clone and TotalElements stay abstract.
    /// </summary>
    [ContractClassFor(typeof(_UASimpleAttributeOperand))]
    internal abstract class _UASimpleAttributeOperandContract : _UASimpleAttributeOperand
    {
        #region Optional
        public abstract string DisplayString { get; }
        #endregion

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

        /// <summary>
        /// A null range list cannot be assigned, and reads are promised a non-null list.
        /// </summary>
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
        /// Follows the same pattern as IndexRangeList: null cannot be assigned, and reads are
        /// promised a non-null collection.
        /// </summary>
        public UAQualifiedNameCollection QualifiedNames
        {
            [ContractVerification(true)]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQualifiedNameCollection>();

                return default(UAQualifiedNameCollection);
            }

            [ContractVerification(true)]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract UAFilterOperand Clone();

        public abstract int TotalElements { [ContractVerification(true)] get; }

        /// <summary>
        /// The node descriptor must be non-null on both assignment and read.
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

        protected _UASimpleAttributeOperandContract()
        {
        }

        /// <summary>
        /// Forwards the interface's own GetType to object.GetType.
        /// </summary>
        Type _UASimpleAttributeOperand.GetType()
        {
            return GetType();
        }
    }
}
