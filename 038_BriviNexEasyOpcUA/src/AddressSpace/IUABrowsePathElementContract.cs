/*
 * Code Contracts contract class for the browse path element interface. The ContractClassFor
 * attribute lets the contract tools attach its conditions to every implementation. The getters
 * return placeholder defaults, and only the postconditions they declare carry meaning.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Using Directives

    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Represents an element in the OPC-UA browse path.
    /// </summary>
    [ContractClassFor(typeof(IUABrowsePathElement))]
    internal abstract class IUABrowsePathElementContract : IUABrowsePathElement
    {
        public UABrowsePathElementType ElementType
        {
            get { return default(UABrowsePathElementType); }
        }

        public bool IncludeSubtypes
        {
            get { return default(bool); }
        }

        public bool IsConfigured
        {
            get { return default(bool); }
        }

        public bool IsNull
        {
            get { return default(bool); }
        }

        public bool IsSimple
        {
            get { return default(bool); }
        }

        public bool ReferenceIsInverse
        {
            get { return default(bool); }
        }

        public bool ReferenceTypeImplied
        {
            get { return default(bool); }
        }

        /// <summary>
        /// Implementations must never return a null reference type id.
        /// </summary>
        public UANodeId ReferenceTypeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }

        /// <summary>
        /// The target name must never be null either; the formatting extensions rely on this when
        /// they call Format on it directly.
        /// </summary>
        public UAQualifiedName TargetName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
                return default(UAQualifiedName);
            }
        }
    }
}
