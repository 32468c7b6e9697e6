/*
 * Supplies Code Contracts conditions for the _UAAttributeOperand interface. The ContractClassFor
 * attribute ties this abstract class to that interface, and each member body only states what
 * callers may pass in or can expect back. The placeholder default values are returned only so the
 * bodies compile.
 */
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Abstract, so it is never created. DisplayString and TotalElements stay abstract because no
    /// conditions are stated for them.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_UAAttributeOperand))]
    internal abstract class _UAAttributeOperandContract : _UAAttributeOperand
    {
        #region _UAAttributeOperand implementation

        /// <summary>
        /// Returns the runtime type, which satisfies the interface's own GetType member.
        /// </summary>
        System.Type _UAAttributeOperand.GetType()
        {
            return GetType();
        }
        public abstract string DisplayString { get; }
        public abstract int TotalElements { get; }

        public object Clone()
        {
            // Any implementation of Clone must return a non-null object.
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public string AliasName
        {
            get
            {
                // AliasName promises a non-null result, but its setter states no precondition. The
                // setters of IndexRangeList, RelativePath and TypeId, by contrast, reject null.
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        public string ArgumentString
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public UAAttributeId AttributeId
        {
            get
            {
                // AttributeId and IsNull carry no conditions, since enum and bool values cannot be
                // null.
                return default(UAAttributeId);
            }
            set
            {
            }
        }

        public UAIndexRangeList IndexRangeList
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                return default(UAIndexRangeList);
            }
            set
            {
                // Null index range lists are rejected, which is what the getter's promise of a
                // non-null result relies on.
                BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public bool IsNull
        {
            get { return default(bool); }
        }

        public UABrowsePathElementCollection RelativePath
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();
                return default(UABrowsePathElementCollection);
            }
            set
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public UANodeDescriptor TypeId
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return default(UANodeDescriptor);
            }
            set
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion
    }
}
