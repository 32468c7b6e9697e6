using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.OperationModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="IAliasRepository"/> interface.
    /// </summary>
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [ComVisible(false), CLSCompliant(true)]
    public static class IAliasRepositoryExtension
    {
        #region Public Methods

        /// <summary>
        /// Add a new alias to the repository.
        /// </summary>
        /// <param name="aliasRepository">The <see cref="IAliasRepository"/> interface instance to apply the method to. Cannot be <c>null</c>.</param>
        /// <param name="aliasName">
        /// <para>
        /// Name of the alias. Cannot be <c>null</c>.
        /// </para>
        /// <para>
        /// There can be only one alias of a given name. A namespace-sequence syntax can be used to organize aliases into
        /// multiple, hierarchically-structured namespaces. The segment separator character is '.'.
        /// </para>
        /// </param>
        /// <param name="value">Value of the alias. Cannot be <c>null</c>.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [NotNull, PublicAPI]
        public static OperationResult AddAlias([NotNull] this IAliasRepository aliasRepository, [NotNull] string aliasName,
            [NotNull] object value)
        {
            // Checked first so a null repository is reported under its own parameter name before
            // the other arguments are looked at.
            Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository));
            // The shortcut always attaches the shared AliasMetadata.Default, giving empty display
            // name, category and description; callers needing metadata must use the interface
            // overload.
            return aliasRepository.AddAlias(Always.PassThroughNonNull(aliasName, nameof(aliasName)), Always.PassThroughNonNull(value, nameof(value)), AliasMetadata.Default);
        }

        /// <summary>
        /// Modifies an existing alias in the repository.
        /// </summary>
        /// <param name="aliasRepository">The <see cref="IAliasRepository"/> interface instance to apply the method to. Cannot be <c>null</c>.</param>
        /// <param name="aliasName">Name of the alias. Cannot be <c>null</c>.</param>
        /// <param name="value">
        /// Value of the alias. Can be <c>null</c>, which means that the <paramref name="value"/> is to remain unchanged.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [NotNull, PublicAPI]
        public static OperationResult ModifyAlias([NotNull] this IAliasRepository aliasRepository, [NotNull] string aliasName,
            [CanBeNull] object value)
        {
            // Passing null metadata tells the repository to keep the existing metadata, so only
            // the value can change through this shortcut; a null value keeps that unchanged as
            // well.
            return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository)).ModifyAlias(
                Always.PassThroughNonNull(aliasName, nameof(aliasName)), value, null);
        }

        /// <summary>
        /// Removes existing aliases from the repository.
        /// </summary>
        /// <param name="aliasRepository">The <see cref="IAliasRepository"/> interface instance to apply the method to. Cannot be <c>null</c>.</param>
        /// <param name="namePattern">
        /// Pattern for aliases to remove, a regular expression (RegEx). Cannot be <c>null</c>.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [NotNull, PublicAPI]
        public static OperationResult RemoveAliases([NotNull] this IAliasRepository aliasRepository,
            [NotNull] string namePattern)
        {
            // An empty namespace addresses the root namespace, so the pattern is matched against
            // aliases from the root. The count returned by the interface method is dropped by
            // converting to a plain OperationResult.
            return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository)).RemoveAliases(string.Empty, Always.PassThroughNonNull(namePattern, nameof(namePattern)));
        }

        #endregion
    }
}
