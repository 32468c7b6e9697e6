using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.LiveMapping.Extensions;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping.Extensions
{
    /// <summary>
    /// Provides the extensions methods for the <see cref="DAClientMapper"/> mapper.
    /// </summary>
    [ComVisible(false)]
    public static class DAClientMapperExtension
    {
        /// <summary>
        /// Gets the target object by examining mappings having a specified mapping tag.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTag">
        /// String containing the mapping tag - adorn the relevant mappings in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, [NotNull] string mappingTag,
            bool recurse)
        {
            // Each tag-based overload checks its own arguments before delegating, so a bad
            // argument is reported under this method's parameter names and not as a failure of the
            // predicate overload it calls.
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));
            // An empty tag is refused, not treated as "match nothing": a mapping is selected only
            // if its tag sequence contains this exact string, and the predicate overload is the
            // way to express other conditions.
            Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

            // The tag string is captured by the lambda and compared with the default string
            // equality of Enumerable.Contains, which is ordinal and case-sensitive. A mapping with
            // no tags gets an empty sequence and is therefore never selected.
            GetTarget(clientMapper, targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Gets the target object by examining mappings whose mapping tags satisfy a predicate.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTagsPredicate">
        /// Predicate that the mappings must satisfy - it gets a sequence of zero-or-more strings
        /// containing the mapping tag in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            // The predicate is checked here because FilterMappings calls it once per mapping;
            // passing null through would fail later and only if the target had at least one
            // mapping.
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Only mappings of type IDAClientMapping are filtered. Get receives just the filtered
            // set, so mappings the predicate rejects are left as they are on the target object.
            clientMapper.Get(clientMapper.FilterMappings<IDAClientMapping>(targetObject, mappingTagsPredicate, recurse));
        }

        /// <summary>
        /// Gets the target object by examining mappings - this includes all the mappings regardless
        /// whether they have mapping tags.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // A predicate that always returns true selects every mapping, including those with an
            // empty tag sequence, so this overload covers the whole target, or only its top level
            // when recurse is false.
            GetTarget(clientMapper, targetObject, _ => true, recurse);
        }

        /// <summary>
        /// Reads the target object by examining mappings having a specified mapping tag.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTag">
        /// String containing the mapping tag - adorn the relevant mappings in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, [NotNull] string mappingTag,
            bool recurse)
        {
            // These checks repeat those of the Get overloads so that the Read, Write and Subscribe
            // families all reject the same inputs in the same order.
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));
            Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

            // Same tag-to-predicate conversion as in GetTarget: an exact, case-sensitive match
            // against each mapping's tag sequence.
            ReadTarget(clientMapper, targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Reads the target object by examining mappings whose mapping tags satisfy a predicate.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTagsPredicate">
        /// Predicate that the mappings must satisfy - it gets a sequence of zero-or-more strings
        /// containing the mapping tag in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Read is passed only the mappings that pass the filter; with recurse set to false,
            // mappings nested inside other mappings are never given to the predicate.
            clientMapper.Read(clientMapper.FilterMappings<IDAClientMapping>(targetObject, mappingTagsPredicate, recurse));
        }

        /// <summary>
        /// Reads the target object by examining mappings - this includes all the mappings regardless
        /// whether they have mapping tags.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Selects all mappings regardless of tags, as in the untagged GetTarget overload.
            ReadTarget(clientMapper, targetObject, _ => true, recurse);
        }

        /// <summary>
        /// Activates or deactivates subscription to all mappings that have a specified mapping tag.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="mappingTag">
        /// String containing the mapping tag - adorn the relevant mappings in <paramref name="targetObject"/>.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="active">
        /// Determines whether subscriptions to the whole tree of mappings is to be activated or deactivated.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper, bool active, [NotNull] string mappingTag,
            [NotNull] object targetObject, bool recurse)
        {
            // In the SubscribeTarget overloads the argument order differs from Get, Read and
            // Write: active comes first and the target object comes after the tag or predicate.
            // Callers have to follow this order.
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));
            Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

            // The active flag is passed through unchanged, so one call either activates or
            // deactivates every matching mapping; it cannot do both.
            SubscribeTarget(clientMapper, active, enumerable => enumerable.Contains(mappingTag), targetObject, recurse);
        }

        /// <summary>
        /// Activates or deactivates subscription to all mappings whose mapping tags satisfy a predicate.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="mappingTagsPredicate">
        /// Predicate that the mappings must satisfy - it gets a sequence of zero-or-more strings
        /// containing the mapping tag in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="active">
        /// Determines whether subscriptions to the whole tree of mappings is to be activated or deactivated.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper, bool active, [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate,
            [NotNull] object targetObject, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Only the filtered mappings change subscription state; mappings outside the filter
            // keep whatever state they had.
            clientMapper.Subscribe(active, clientMapper.FilterMappings<IDAClientMapping>(targetObject, mappingTagsPredicate, recurse));
        }

        /// <summary>
        /// Activates or deactivates subscription to all mappings.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="active">
        /// Determines whether subscriptions to the whole tree of mappings is to be activated or deactivated.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper, bool active, [NotNull] object targetObject, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Selects every mapping, so this call turns subscriptions on or off for the whole
            // target, or for its top level only when recurse is false.
            SubscribeTarget(clientMapper, active, _ => true, targetObject, recurse);
        }

        /// <summary>
        /// Writes the target object by examining mappings having a specified mapping tag.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTag">
        /// String containing the mapping tag - adorn the relevant mappings in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, [NotNull] string mappingTag,
            bool recurse)
        {
            // The argument checks mirror those of GetTarget and ReadTarget, including the rule
            // that the tag must not be empty.
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));
            Always.Requires(!string.IsNullOrEmpty(mappingTag), "The mapping tag must not be null or an empty string.");

            // Same exact, case-sensitive tag match as in the other tag-based overloads.
            WriteTarget(clientMapper, targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Writes the target object by examining mappings whose mapping tags satisfy a predicate.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingTagsPredicate">
        /// Predicate that the mappings must satisfy - it gets a sequence of zero-or-more strings
        /// containing the mapping tag in <paramref name="targetObject"/>.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Write is passed only the selected mappings, so server items behind unselected
            // mappings are not written by this call.
            clientMapper.Write(clientMapper.FilterMappings<IDAClientMapping>(targetObject, mappingTagsPredicate, recurse));
        }

        /// <summary>
        /// Writes the target object by examining mappings - this includes all the mappings regardless
        /// whether they have mapping tags.
        /// </summary>
        /// <param name="clientMapper">
        /// The extended object.</param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="recurse">
        /// Determines whether the mappings that are nested within other mappings should be evaluated as well.
        /// </param>
        /// <seealso cref="AbstractMapper"/>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(ArgumentNullException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] object targetObject, bool recurse)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            Always.RequiresNotNull(targetObject, nameof(targetObject));

            // Writes through every mapping, tagged or not, limited to the top level unless recurse
            // is true.
            WriteTarget(clientMapper, targetObject, _ => true, recurse);
        }
    }
}
