/*
 * Declares the Code Contracts obligations for the abstract factory methods of DAMapper, so every
 * override inherits them without restating the checks. Mapping factories require their attribute
 * and promise a non-null result. Source factories require a mapping context that has a server
 * descriptor and a member mapping definition, and may return null. The bodies hold only contract
 * calls followed by a default return.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

#region Using Directives

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.LiveMapping;


#endregion

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	#region Contracts for class DAMapper

	/// <summary>
	/// Linked to DAMapper through its ContractClass attribute; being abstract with a private
	/// constructor, it cannot be instantiated or subclassed elsewhere.
	/// </summary>
	[ContractClassFor(typeof(DAMapper))]
	internal abstract class DAMapperContract : DAMapper
	{
		#region Private Constructor (to prevent others from inheriting from this class)

		private DAMapperContract([NotNull] DAMappingProvider mappingProvider, [CanBeNull] DAMappingContext mappingContextTemplate)
			: base(mappingProvider, mappingContextTemplate)
		{
			ContractUtils.RequiresNotNull(mappingProvider, nameof(mappingProvider));
		}

		#endregion

		#region Overridable Methods

		protected internal override DAFolderMapping CreateFolderMapping(AbstractMapping parent, DAFolderAttribute folderAttribute)
		{
			ContractUtils.RequiresNotNull(folderAttribute, nameof(folderAttribute));
			// Unlike the source factories, which declare no result guarantee, each mapping factory
			// promises a non-null result.
			ContractUtils.EnsuresNotNullResult<DAFolderMapping>();
			return default;
		}

		protected internal override DAFolderSource CreateFolderSource(DAMappingContext mappingContext,
			DAMemberMappingDefinition memberMappingDefinition)
		{
			ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
			// The null arm keeps this test from dereferencing a null context; that case is already
			// rejected by the preceding check, so this line only adds the ServerDescriptor rule.
			Contract.Requires<ArgumentNullException>((mappingContext == null) || (mappingContext.ServerDescriptor != null),
				"ServerDescriptor is not null in the MappingContext.");
			ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
			return default;
		}

		/// <summary>
		/// The parent argument carries no requirement, so overrides must accept null for it.
		/// </summary>
		protected internal override DAItemMapping CreateItemMapping(AbstractMapping parent, DAItemAttribute itemAttribute)
		{
			ContractUtils.RequiresNotNull(itemAttribute, nameof(itemAttribute));
			ContractUtils.EnsuresNotNullResult<DAItemMapping>();
			return default;
		}

		protected internal override DAItemSource CreateItemSource(DAMappingContext mappingContext,
			DAMemberMappingDefinition memberMappingDefinition)
		{
			ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
			Contract.Requires<ArgumentNullException>((mappingContext == null) || (mappingContext.ServerDescriptor != null),
				"ServerDescriptor is not null in the MappingContext.");
			ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
			return default;
		}

		protected internal override DAPropertyMapping CreatePropertyMapping(AbstractMapping parent, DAPropertyAttribute propertyAttribute)
		{
			ContractUtils.RequiresNotNull(propertyAttribute, nameof(propertyAttribute));
			ContractUtils.EnsuresNotNullResult<DAPropertyMapping>();
			return default;
		}

		protected internal override DAPropertySource CreatePropertySource(DAMappingContext mappingContext,
			DAMemberMappingDefinition memberMappingDefinition)
		{
			// Same preconditions as the folder and item source factories.
			ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
			Contract.Requires<ArgumentNullException>((mappingContext == null) || (mappingContext.ServerDescriptor != null),
				"ServerDescriptor is not null in the MappingContext.");
			ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
			return default;
		}
		#endregion
	}

	#endregion
}
