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
    /// Writes from the target object into the mapper.
    /// </summary>
    /// <param name="mapper">Mapper to write with.</param>
    /// <param name="targetObject">Target object to write from.</param>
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
    public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
        [NotNull] string mappingTag, bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));
        // An empty tag is rejected here for the same reason as in ReadTarget.
        Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

        // The tag is compared exactly and case-sensitively. A mapping joins when any of its tags
        // equals this tag.
        mapper.WriteTarget(targetObject, collection => collection.Contains(mappingTag), recurse);
    }

    /// <summary>
    /// Writes from the target object into the mapper.
    /// </summary>
    /// <param name="mapper">Mapper to write with.</param>
    /// <param name="targetObject">Target object to write from.</param>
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
    public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
        [NotNull] System.Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
        // All three arguments are checked before any value is sent, so a bad call never performs a
        // partial write.
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // Only UAMapping instances bound to this target are written. Child mappers take part only
        // when recurse is true.
        var mappings = mapper.FilterMappings<UAMapping>(targetObject, mappingTagsPredicate, recurse);
        // The whole selection is handed over in a single Write call.
        mapper.Write(mappings);
    }

    /// <summary>
    /// Writes from the target object into the mapper.
    /// </summary>
    /// <param name="mapper">Mapper to write with.</param>
    /// <param name="targetObject">Target object to write from.</param>
    /// <param name="recurse">If true, child mappers will be updated as well.</param>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// The method or property cannot be accessed due to licensing problem. <em>(Applicable only to licensed
    /// components.)</em>
    /// </exception>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject, bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // With an always-true predicate, every mapping of the target writes, including untagged
        // ones.
        mapper.WriteTarget(targetObject, _ => true, recurse);
    }
    #endregion
}
