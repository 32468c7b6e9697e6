/*
 * Supplies the Code Contracts contract class for IUABrowsePathElement. The ContractClassFor
 * attribute ties it to the interface, so the checks in its getters apply to every implementation.
 * The values it returns only let the getters compile. Only ReferenceTypeId and TargetName carry a
 * condition, a non-null result; the boolean and element-type members state none.
 */
namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    /// UABrowsePathElement abstraction.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(IUABrowsePathElement))]
    internal abstract class IUABrowsePathElementContract : IUABrowsePathElement
    {
        #region IUABrowsePathElement Members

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

        #endregion

        #region IUABrowsePathElement Members

        public AddressSpace.UANodeId ReferenceTypeId
        {
            get
            {
                // Declares the postcondition that an implementation's ReferenceTypeId never
                // returns null. The abstract class is never used as a real instance, so the
                // default returned below is not a meaningful result.
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AddressSpace.UANodeId>();
                return default(AddressSpace.UANodeId);
            }
        }

        public AddressSpace.UAQualifiedName TargetName
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AddressSpace.UAQualifiedName>();
                return default(AddressSpace.UAQualifiedName);
            }
        }

        #endregion
    }
}
