namespace BriviNex.BaseLib.LiveMapping
{
    using System;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    internal static class MappingDefinitionStore
    {
        /// <summary>
        /// A null result means no definition was loaded for the type. Both arguments must be
        /// non-null.
        /// </summary>
        [CanBeNull]
        public static AbstractTypeMappingDefinition LoadTypeMappingDefinition(
            [NotNull] Type type, [NotNull] AbstractMappingProvider mappingProvider)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
            ContractUtils.RequiresNotNull(mappingProvider, nameof(mappingProvider));

            // The provider's definition decides whether the type is one it maps (e.g. by a type
            // attribute); a type it does not take has no definition.
            AbstractTypeMappingDefinition typeMappingDefinition = mappingProvider.NewTypeMappingDefinition();
            if (!typeMappingDefinition.ShouldLoadFromType(type))
                return null;

            typeMappingDefinition.LoadFromType(type, mappingProvider);
            return typeMappingDefinition;
        }
    }
}
