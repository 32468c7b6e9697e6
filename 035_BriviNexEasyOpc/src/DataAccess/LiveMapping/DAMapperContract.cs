/*
 * Declares the Code Contracts preconditions and postconditions for the abstract factory methods of
 * DAMapper, which names this class in its ContractClass attribute. The contract rewriter applies
 * these checks to every concrete override, so only the contract calls at the top of each body
 * matter. The mapping factories demand a non-null attribute and promise a non-null result. The
 * source factories demand a context with a server descriptor and a member definition.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Code contract for <see cref="DAMapper"/>.
    /// </summary>
    [ContractClassFor(typeof(DAMapper))]
    internal abstract class DAMapperContract : DAMapper
    {
        #region Constructors

        /// <summary>
        /// DAMapper declares only protected constructors that take parameters, so this class must
        /// chain to one of them; it is private because the abstract class exists only to carry
        /// contracts.
        /// </summary>
        private DAMapperContract([NotNull] DAMappingProvider mappingProvider, [CanBeNull] DAMappingContext mappingContextTemplate)
            : base(mappingProvider, mappingContextTemplate)
        {
            ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
        }

        #endregion

        #region Implementation of abstract methods

        /// <summary>
        /// The parent is not checked, so a null parent passes; only the folder attribute is
        /// required.
        /// </summary>
        protected internal override DAFolderMapping CreateFolderMapping(AbstractMapping parent,
            DAFolderAttribute folderAttribute)
        {
            ContractUtils.RequiresNotNull(folderAttribute, "folderAttribute");
            ContractUtils.EnsuresNotNullResult<DAFolderMapping>();

            return default(DAFolderMapping);
        }

        protected internal override DAFolderSource CreateFolderSource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            // The preceding check already rejects a null context, so the null branch here never
            // decides the outcome; in effect this requires the context's ServerDescriptor to be
            // set and throws ArgumentNullException otherwise.
            Contract.Requires<System.ArgumentNullException>(mappingContext == null || mappingContext.ServerDescriptor != null,
                "ServerDescriptor is not null in the MappingContext.");
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");

            return default(DAFolderSource);
        }

        protected internal override DAItemMapping CreateItemMapping([CanBeNull] AbstractMapping parent,
            DAItemAttribute itemAttribute)
        {
            ContractUtils.RequiresNotNull(itemAttribute, "itemAttribute");
            ContractUtils.EnsuresNotNullResult<DAItemMapping>();

            return default(DAItemMapping);
        }

        /// <summary>
        /// Unlike the mapping factories, no non-null postcondition is stated, so overrides may
        /// return null, matching the CanBeNull on the abstract declaration.
        /// </summary>
        protected internal override DAItemSource CreateItemSource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            Contract.Requires<System.ArgumentNullException>(mappingContext == null || mappingContext.ServerDescriptor != null,
                "ServerDescriptor is not null in the MappingContext.");
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");

            return default(DAItemSource);
        }

        protected internal override DAPropertyMapping CreatePropertyMapping([CanBeNull] AbstractMapping parent,
            DAPropertyAttribute propertyAttribute)
        {
            ContractUtils.RequiresNotNull(propertyAttribute, "propertyAttribute");
            ContractUtils.EnsuresNotNullResult<DAPropertyMapping>();

            return default(DAPropertyMapping);
        }

        protected internal override DAPropertySource CreatePropertySource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            Contract.Requires<System.ArgumentNullException>(mappingContext == null || mappingContext.ServerDescriptor != null,
                "ServerDescriptor is not null in the MappingContext.");
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");

            return default(DAPropertySource);
        }

        #endregion
    }
}
