using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// A repository of aliases.
    /// </summary>
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [ComVisible(false), CLSCompliant(true)]
    [Description("A repository of aliases.")]
    public interface IAliasRepository : IReadOnlyAliasRepository, IAliasProvider
    {

        /// <summary>
        /// Add a new alias to the repository.
        /// </summary>
        /// <param name="aliasName">
        /// <para>
        /// Name of the alias to be added. Cannot be <c>null</c>.
        /// </para>
        /// <para>
        /// There can be only one alias of a given name. A namespace-sequence syntax can be used to organize aliases into
        /// multiple, hierarchically-structured namespaces. The segment separator character is '.'.
        /// </para>
        /// </param>
        /// <param name="value">Value of the alias. Cannot be <c>null</c>.</param>
        /// <param name="aliasMetadata">
        /// Metadata of the alias. Cannot be <c>null</c>. Use <see cref="AliasMetadata.Default"/> for defaults.
        /// </param>
        /// <returns>Results of the operation.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Add a new alias to the repository.")]
        [NotNull]
        OperationResult AddAlias([NotNull] string aliasName, [NotNull] object value,
            [NotNull] AliasMetadata aliasMetadata);

        /// <summary>
        /// Modifies an existing alias in the repository.
        /// </summary>
        /// <param name="aliasName">Name of the alias. Cannot be <c>null</c>.</param>
        /// <param name="value">
        /// Value of the alias. Can be <c>null</c>, which means that the <paramref name="value"/> is to remain unchanged.
        /// </param>
        /// <param name="aliasMetadata">Metadata of the alias. Can be <c>null</c>, which means that the metadata are to remain unchanged.</param>
        /// <returns>Results of the operation.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Modifies an existing alias in the repository.")]
        [NotNull]
        OperationResult ModifyAlias([NotNull] string aliasName, [CanBeNull] object value,
            [CanBeNull] AliasMetadata aliasMetadata);

        /// <summary>
        /// Removes existing aliases from the repository.
        /// </summary>
        /// <param name="aliasNamespace">Namespace of the aliases. Cannot be <c>null</c>.</param>
        /// <param name="namePattern">
        /// Pattern for aliases to remove, a regular expression (RegEx). Cannot be <c>null</c>.
        /// </param>
        /// <returns>Results of the operation.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Removes existing aliases from the repository.")]
        [NotNull]
        ValueResult<int> RemoveAliases([NotNull] string aliasNamespace, [NotNull] string namePattern);

        /// <summary>
        /// Renames an existing alias in the repository.
        /// </summary>
        /// <param name="oldAliasName">
        /// Existing name of the alias. Cannot be <c>null</c>.
        /// </param>
        /// <param name="newAliasName">
        /// New name for the alias. Cannot be <c>null</c>.
        /// </param>
        /// <returns>Results of the operation.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Renames an existing alias in the repository.")]
        [NotNull]
        OperationResult RenameAlias([NotNull] string oldAliasName, [NotNull] string newAliasName);
    }


}
