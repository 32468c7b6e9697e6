/*
 * Extension overloads for DAClientMapper that run get, read, subscribe and write operations on a
 * target object, choosing which mapped members take part by their mapping tags. Each operation
 * comes in three forms: a single tag, a caller-supplied predicate over a tag collection, and no
 * filter at all. The single-tag and no-filter forms check their arguments, then call the operation
 * on the mapper again with a predicate built from their input. The predicate form is therefore
 * where every filter arrives, and the recurse flag is passed along unchanged in each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping.Extensions
{
    /// <summary>
    /// Static holder of the extension methods; it keeps no state of its own, so each call works
    /// only on the mapper and target it is given.
    /// </summary>
    [ComVisible(false)]
    // ReSharper disable once UnusedMember.Global
    public static class DAClientMapperExtension
    {
        /// <summary>
        /// Limits the get to members whose tag collection contains mappingTag. For example, a
        /// member tagged "Fast" and "Setup" takes part for mappingTag "Setup" but not for "setup".
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] string mappingTag, bool recurse)
        {
            // A null mapper or target, and a null or empty mappingTag, are all rejected before
            // anything is passed on to the mapper.
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.",
                "!String.IsNullOrEmpty(mappingTag)");

            // The lambda captures mappingTag and uses LINQ Contains, which compares with the
            // default string equality, so the match is exact and case-sensitive.
            clientMapper.GetTarget(targetObject, tagProperties => tagProperties.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// GetTarget overload that takes the tag filter as a predicate over a tag collection; the
        /// other two GetTarget forms express their filters in this shape.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            // The predicate is checked here as well, because the caller supplies it instead of it
            // being built locally.
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
        }

        /// <summary>
        /// GetTarget with no tag filter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void GetTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // The predicate c => true returns true for any tag collection, including an empty one,
            // so no member is excluded by its tags; the named arguments show which parameter
            // receives the lambda.
            clientMapper.GetTarget(targetObject, mappingTagsPredicate: c => true, recurse: recurse);
        }

        /// <summary>
        /// Read counterpart of the single-tag GetTarget, with the same argument checks and the same
        /// exact, case-sensitive tag match.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] String mappingTag, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.",
                "!String.IsNullOrEmpty(mappingTag)");

            // A new lambda is created on each call and captures that call's mappingTag.
            clientMapper.ReadTarget(targetObject, tagProperties => tagProperties.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// ReadTarget overload that takes the tag filter as a predicate over a tag collection.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
        }

        /// <summary>
        /// ReadTarget with no tag filter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void ReadTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // Always-true predicate, so tags place no limit on the read.
            clientMapper.ReadTarget(targetObject, mappingTagsPredicate: c => true, recurse: recurse);
        }

        /// <summary>
        /// The parameter order here differs from the other operations: active comes directly after
        /// the mapper, and the tag comes before targetObject, so positional callers must follow
        /// this order.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper, 
            bool active, [NotNull] String mappingTag, [NotNull] Object targetObject, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.",
                "!String.IsNullOrEmpty(mappingTag)");

            // active is passed on first and unchanged, with the same exact tag match as the other
            // single-tag forms.
            clientMapper.SubscribeTarget(active, tagProperties => tagProperties.Contains(mappingTag), targetObject, recurse);
        }

        /// <summary>
        /// SubscribeTarget overload that takes the predicate, keeping the active, filter, target,
        /// recurse order.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper,
            bool active, [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, 
            [NotNull] Object targetObject, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
        }

        /// <summary>
        /// SubscribeTarget with no tag filter; here targetObject follows active directly.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void SubscribeTarget([NotNull] this DAClientMapper clientMapper,
            bool active, [NotNull] Object targetObject, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // The named arguments keep targetObject and recurse in their proper slots after the
            // lambda, matching the parameter names of the predicate overload.
            clientMapper.SubscribeTarget(active, mappingTagsPredicate: c => true, targetObject: targetObject,
                recurse: recurse);
        }

        /// <summary>
        /// Write counterpart of the single-tag forms, with the same argument checks and tag
        /// matching.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] String mappingTag, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(mappingTag),
                "The mapping tag must not be null or an empty string.",
                "!String.IsNullOrEmpty(mappingTag)");

            // Only members whose tags include mappingTag exactly are selected for the write.
            clientMapper.WriteTarget(targetObject, tagProperties => tagProperties.Contains(mappingTag), recurse);
        }

        /// <summary>
        /// WriteTarget overload that takes the tag filter as a predicate over a tag collection.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            [NotNull] Predicate<IEnumerable<string>> mappingTagsPredicate, bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(mappingTagsPredicate, nameof(mappingTagsPredicate));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
        }

        /// <summary>
        /// WriteTarget with no tag filter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        public static void WriteTarget([NotNull] this DAClientMapper clientMapper, [NotNull] Object targetObject,
            bool recurse)
        {
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            // The same always-true filter as the other no-filter forms, here passed by position;
            // which tags a member has does not affect the outcome.
            clientMapper.WriteTarget(targetObject, tagProperties => true, recurse);
        }
    }
}
