using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using System;
using System.Linq;

#pragma warning disable 618

namespace BriviNex.EasyOpc.UA.LiveMapping.Extensions
{
    /// <summary>
    /// Extended functionality for the <see cref="UAClientMapper"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class UAMapperExtension
    {
        /// <summary>
        /// Transfer one mapped value from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTag">Mapping tag to use for the mapping.</param>
        /// <param name="recurse">If true, the reading is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            [NotNull] string mappingTag, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // Null arguments are rejected here, before the mapper is called, so a bad call fails
            // at its own boundary and not later inside the mapping code.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            // An empty tag is rejected as well as a null one. The predicate built below would
            // otherwise test for a tag that no mapping is likely to carry, and the read would
            // quietly select nothing.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.");

            // Call the implementation
            mapper.ReadTarget(targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Transfer multiple mapped values from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTagsPredicate">Predicate to filter the tags to use for the mapping.
        /// The predicate takes the enumeration of tags at the given mapping.</param>
        /// <param name="recurse">If true, the reading is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The predicate is passed on to the mapper unchanged, so it is checked for null here.
            // This overload adds no other rule: a predicate that never returns true is allowed and
            // selects no mappings.
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            // Unlike the single-tag overload, the target is checked after the predicate. Which
            // exception comes first only differs when both arguments are null.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Call the implementation
            mapper.ReadTarget(targetObject, mappingTagsPredicate, recurse);
        }

        /// <summary>
        /// Transfer mapped values from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="recurse">If true, the reading is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void ReadTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // This overload reads every mapping. It passes a predicate that accepts any tag set,
            // including an empty one, so mappings without tags are read too.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            
            // Call the implementation
            mapper.ReadTarget(targetObject, e => true, recurse);
        }

        /// <summary>
        /// Subscribe one mapped values from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="active">The state of the subscription item.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTag">Mapping tag to use for the mapping.</param>
        /// <param name="recurse">If true, the subscription is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active,
            [NotNull] object targetObject, [NotNull] string mappingTag, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The subscription overloads apply the same null and empty checks as the read
            // overloads. The active flag is a bool, so it needs no check.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            // An empty tag is refused for the same reason as in ReadTarget: a tag filter that
            // matches nothing would silently subscribe to nothing.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.");

            // Call the implementation
            mapper.SubscribeTarget(active, targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Subscribe multiple mapped values from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="active">The state of the subscription item.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTagsPredicate">Predicate to filter the tags to use for the mapping.
        /// The predicate takes the enumeration of tags at the given mapping.</param>
        /// <param name="recurse">If true, the subscription is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active,
            [NotNull] object targetObject, [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The caller's predicate is forwarded as-is, so it must not be null. What it returns
            // is up to the caller.
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            // The target object's type must still match the mapping object's type. That rule is
            // left to the mapper and is not checked here.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Call the implementation
            mapper.SubscribeTarget(active, targetObject, mappingTagsPredicate, recurse);
        }

        /// <summary>
        /// Subscribe multiple mapped values from the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="active">The state of the subscription item.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="recurse">If true, the subscription is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void SubscribeTarget([NotNull] this UAClientMapper mapper, bool active,
            [NotNull] object targetObject, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The always-true predicate subscribes every mapping of the target, whatever tags it
            // has.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Call the implementation
            mapper.SubscribeTarget(active, targetObject, e => true, recurse);
        }

        /// <summary>
        /// Transfer one mapped value to the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTag">Mapping tag to use for the mapping.</param>
        /// <param name="recurse">If true, the writing is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            [NotNull] string mappingTag, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // Writes send values to the server, so the arguments are checked before anything
            // reaches the mapper.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            // A null or empty tag would make the tag filter match nothing, and the write would
            // silently do nothing.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.");

            // Call the implementation
            mapper.WriteTarget(targetObject, enumerable => enumerable.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// Transfer multiple mapped values to the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="mappingTagsPredicate">Predicate to filter the tags to use for the mapping.
        /// The predicate takes the enumeration of tags at the given mapping.</param>
        /// <param name="recurse">If true, the writing is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The predicate is forwarded unchanged. The same rules apply as in the read and
            // subscribe overloads.
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            // Unlike the single-tag overload, the target object is checked after the predicate.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Call the implementation
            mapper.WriteTarget(targetObject, mappingTagsPredicate, recurse);
        }

        /// <summary>
        /// Transfer mapped values to the server.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="targetObject">The target object.
        /// The target object type must be the same as the type of the referenced mapping object.</param>
        /// <param name="recurse">If true, the writing is recursive; otherwise,
        /// only the mapping(s) for the specified tag will be used.</param>
        /// <license licensekey="AlleRoClientFull"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(LicensingException))]
        // Intentionally NOT [ThrowsNothing]
        public static void WriteTarget([NotNull] this UAClientMapper mapper, [NotNull] object targetObject,
            bool recurse)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));
            // The always-true predicate writes every mapping of the target, tagged or not.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Call the implementation
            mapper.WriteTarget(targetObject, e => true, recurse);
        }
    }
}
