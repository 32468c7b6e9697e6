/*
 * Selects the mappings of an AbstractMapper that are of type TMapping, whose tags pass a predicate
 * and, when a target object is given, that belong to it, directly or through parent mappings when
 * recurse is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.LiveMapping.Extensions;

/// <summary>
/// Extension methods to <see cref="AbstractMapper"/> class.
/// </summary>
[ComVisible(false)]
public static class AbstractMapperExtension
{
    /// <summary>
    /// Retrieves mappings from specified <see cref="AbstractMapper"/> object filtered by
    /// specified criteria.
    /// </summary>
    [NotNull]
    public static IEnumerable<TMapping> FilterMappings<TMapping>(
        [NotNull] this AbstractMapper mapper,
        [CanBeNull] object targetObject,
        [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate,
        bool recurse)
        where TMapping : class
    {
        // Contract
        Always.RequiresNotNull(mapper, nameof(mapper));
        // These checks run when the method is called, not when the result is enumerated, because
        // the method returns a query rather than using yield.
        Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));

        // The query is lazy: mapper.Mappings, the predicate and BelongsTo are evaluated only on
        // enumeration. A null targetObject skips the ownership test.
        return from mapping in mapper.Mappings
            let castedMapping = mapping as TMapping
            where castedMapping != null &&
                mappingTagsPredicate(mapping.MappingTags) &&
                (targetObject == null || mapping.BelongsTo(targetObject, recurse))
            select castedMapping;
    }
}
