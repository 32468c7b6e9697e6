#nullable disable

using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.LiveMapping.Extensions;

namespace BriviNex.EasyOpc.UA.LiveMapping.Extensions;

public static partial class UAMapperExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Reads from the mapper into the target object.
    /// </summary>
    /// <param name="mapper">Mapper to read with.</param>
    /// <param name="targetObject">Target object to read into.</param>
    /// <param name="mappingTag">Only mappings with this tag will participate.</param>
    /// <param name="recurse">If true, child mappers will be updated as well.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="mappingTag"/> is null.</para>
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <para><paramref name="mappingTag"/> is an empty string.</para>
    /// </exception>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// The method or property cannot be accessed due to licensing problem. <em>(Applicable only to licensed
    /// components.)</em>
    /// </exception>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
        [NotNull] string mappingTag, bool recurse)
    {
        // The target must be non-null before the tag is checked, so a call with both arguments
        // null reports the target rather than the tag.
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));
        // An empty tag is rejected here rather than passed on, because a Contains test for an
        // empty string would select only mappings that happen to carry that empty tag.
        Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

        // Tag matching is exact and case-sensitive through Contains, so the tag "Line1" does not
        // select a mapping tagged "line1". A mapping carrying several tags joins when any one of
        // them equals this tag.
        mapper.ReadTarget(targetObject, collection => collection.Contains(mappingTag), recurse);
    }

    /// <summary>
    /// Reads from the mapper into the target object.
    /// </summary>
    /// <param name="mapper">Mapper to read with.</param>
    /// <param name="targetObject">Target object to read into.</param>
    /// <param name="mappingTagsPredicate">
    /// A method delegate against which mapping tag collection of every mapping is tested. The mapping participates
    /// if this method delegate returns true.
    /// </param>
    /// <param name="recurse">If true, child mappers will be updated as well.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="mappingTagsPredicate"/> is null.</para>
    /// </exception>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// The method or property cannot be accessed due to licensing problem. <em>(Applicable only to licensed
    /// components.)</em>
    /// </exception>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
        [NotNull] System.Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
    {
        // The checks run before any filtering, so a null argument fails before any mapping is
        // read.
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // Only mappings of type UAMapping are collected, and they are limited to those bound to
        // this target object. With recurse false, mappings of child mappers are left out even when
        // their tags match.
        var mappings = mapper.FilterMappings<UAMapping>(targetObject, mappingTagsPredicate, recurse);
        // All selected mappings go to a single Read call rather than one call per mapping. An
        // empty selection still reaches Read.
        mapper.Read(mappings);
    }

    /// <summary>
    /// Reads from the mapper into the target object.
    /// </summary>
    /// <param name="mapper">Mapper to read with.</param>
    /// <param name="targetObject">Target object to read into.</param>
    /// <param name="recurse">If true, child mappers will be updated as well.</param>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// The method or property cannot be accessed due to licensing problem. <em>(Applicable only to licensed
    /// components.)</em>
    /// </exception>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject, bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // A predicate that always returns true lets every mapping take part, including mappings
        // with no tags at all.
        mapper.ReadTarget(targetObject, _ => true, recurse);
    }
    #endregion
}
