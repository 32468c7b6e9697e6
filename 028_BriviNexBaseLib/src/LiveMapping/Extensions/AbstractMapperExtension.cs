/*
 * Adds a FilterMappings extension to AbstractMapper that picks mappings of a given type from the
 * owner of the mapper's root linking target. It joins three tests into one predicate (the
 * mapping's type, a caller's test on its tags, and an optional BelongsTo check against a target
 * object) and passes that predicate, with the recurse flag, to the owner's FilterMappings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping.Extensions
{

#region Public Types

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// Extensions methods of the <see cref="AbstractMapper"/> class.
/// </summary>
[ComVisible(false)]
public static class AbstractMapperExtension
{
    /// <summary>
    /// A null targetObject skips the ownership test, so every TMapping whose tags pass the
    /// predicate is returned. The recurse flag goes both to the owner's search and to BelongsTo.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
    [NotNull]
    public static IEnumerable<TMapping> FilterMappings<TMapping>([NotNull] this AbstractMapper mapper,
        [CanBeNull] object targetObject, [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        where TMapping : class
    {
        ContractUtils.RequiresNotNull(mapper, "mapper");
        ContractUtils.RequiresNotNull(mappingTagsPredicate, "mappingTagsPredicate");
        ContractUtils.EnsuresNotNullResult<IEnumerable<TMapping>>();
        // The && chain stops at the first false test. The tag predicate therefore only sees
        // mappings that are already TMapping, and BelongsTo runs only when targetObject is
        // non-null, which BelongsTo requires.
        return mapper.RootLinkingTarget.Owner.Value.FilterMappings<TMapping>(mapping => mapping is TMapping && mappingTagsPredicate(mapping.MappingTags) && (targetObject == null || mapping.BelongsTo(targetObject, recurse)), recurse);
    }
}

/////////////////////////////////////////////////////////////////////////////

#endregion // Public Types

} // namespace BriviNex.BaseLib.LiveMapping.Extensions
