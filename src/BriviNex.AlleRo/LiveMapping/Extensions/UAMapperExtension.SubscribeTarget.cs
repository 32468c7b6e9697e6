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
    /// Subscribes or cancels subscription of the mapping manager to data changes in the target object.
    /// </summary>
    /// <param name="mapper">Mapper whose subscription state is changed.</param>
    /// <param name="active">Activation state. If true, subscription is active.</param>
    /// <param name="targetObject">Target object to which the mapper subscribes.</param>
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
    public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active, [NotNull] object targetObject,
        [NotNull] string mappingTag, bool recurse)
    {
        // The same argument order as ReadTarget applies here. The target is checked first and the
        // tag second, which decides the exception raised when both are bad.
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));
        // An empty tag is refused so that the tag overload never quietly selects only mappings
        // tagged with an empty string.
        Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

        // The active flag passes through unchanged, so this overload both starts and cancels
        // subscriptions. The same tag must be passed in both calls to cancel exactly the mappings
        // that were subscribed.
        mapper.SubscribeTarget(active, targetObject, collection => collection.Contains(mappingTag), recurse);
    }

    /// <summary>
    /// Subscribes or cancels subscription of the mapping manager to data changes in the target object.
    /// </summary>
    /// <param name="mapper">Mapper whose subscription state is changed.</param>
    /// <param name="active">Activation state. If true, subscription is active.</param>
    /// <param name="targetObject">Target object to which the mapper subscribes.</param>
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
    public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active, [NotNull] object targetObject,
        [NotNull] System.Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        // The predicate is checked before the target, the reverse of the tag overload. A call with
        // both arguments null therefore reports the predicate here.
        Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // The selection is recomputed on every call. If the mappings or tags change between
        // subscribing and cancelling, the cancel call may cover a different set.
        var mappings = mapper.FilterMappings<UAMapping>(targetObject, mappingTagsPredicate, recurse);
        // One Subscribe call receives the whole filtered set with the same active flag, so
        // mappings cannot be switched on and off individually within one call.
        mapper.Subscribe(active, mappings);
    }

    /// <summary>
    /// Subscribes or cancels subscription of the mapping manager to data changes in the target object.
    /// </summary>
    /// <param name="mapper">Mapper whose subscription state is changed.</param>
    /// <param name="active">Activation state. If true, subscription is active.</param>
    /// <param name="targetObject">Target object to which the mapper subscribes.</param>
    /// <param name="recurse">If true, child mappers will be updated as well.</param>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// The method or property cannot be accessed due to licensing problem. <em>(Applicable only to licensed
    /// components.)</em>
    /// </exception>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active, [NotNull] object targetObject,
        bool recurse)
    {
        Always.RequiresNotNull(mapper, nameof(mapper));
        Always.RequiresNotNull(targetObject, nameof(targetObject));

        // Passing a predicate that accepts everything affects all mappings of the target,
        // including untagged ones. Cancelling with this overload also stops subscriptions that
        // were started through a tag.
        mapper.SubscribeTarget(active, targetObject, _ => true, recurse);
    }
    #endregion
}
