/*
 * States the postconditions of the two abstract members of AbstractMappingProvider for the
 * code-contracts tools; the class is abstract and tied to the provider through ContractClass, so
 * its bodies never run as provider code.
 */
namespace BriviNex.BaseLib.LiveMapping
{
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="AbstractMappingProvider"/> class.
    /// </summary>
    [ContractClassFor(typeof(AbstractMappingProvider))]
    internal abstract class AbstractMappingProviderContract : AbstractMappingProvider
    {
        [NotNull]
        public override AbstractMappingContext CreateMappingContext([CanBeNull] AbstractMappingContext mappingContextTemplate)
        {
            // Every override must return a non-null context, which MapMember and MapThroughMember
            // then use without a null check.
            ContractUtils.EnsuresNotNullResult<AbstractMappingContext>();
            return default(AbstractMappingContext);
        }

        [NotNull]
        public override AbstractTypeMappingDefinition NewTypeMappingDefinition()
        {
            ContractUtils.EnsuresNotNullResult<AbstractTypeMappingDefinition>();
            return default(AbstractTypeMappingDefinition);
        }
    }
}
