using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// An alias provider which is a read-only alias repository.
    /// </summary>
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [ComVisible(false), CLSCompliant(true)]
    [Description("An alias provider which is a read-only alias repository.")]
    public interface IReadOnlyAliasRepository : IAliasProvider
    {
        /// <summary>
        /// Gets information about the specified alias.
        /// </summary>
        /// <param name="aliasName">
        /// <para>
        /// Name of the alias for which to get information. Cannot be <c>null</c>.
        /// </para>
        /// <para>
        /// There can be only one alias of a given name. A namespace-sequence syntax can be used to organize aliases into
        /// multiple, hierarchically-structured namespaces. The segment separator character is '.'.
        /// </para>
        /// </param>
        /// <returns>
        /// Information about the alias.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Gets information about the specified alias.")]
        [NotNull]
        ValueResult<AliasInfo> GetAliasInfo([NotNull] string aliasName);

        /// <summary>
        /// Gets alias namespaces under the given parent namespace.
        /// </summary>
        /// <param name="parentNamespace">
        /// Namespace the sources of which to query. Cannot be <c>null</c>. An empty string represents root namespace.
        /// </param>
        /// <returns>
        /// A list of namespaces, sorted in an alphabetic order.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Description("Gets alias namespaces under the given parent namespace.")]
        [NotNull]
        ValueResult<IEnumerable<string>> GetNamespaces([NotNull] string parentNamespace);

        /// <summary>
        /// Gets alias names satisfying the specified filter.
        /// </summary>
        /// <param name="aliasFilter">
        /// Filter object. Cannot be <c>null</c>. Use <see cref="AliasFilter.Empty"/> for an unrestricted filter which
        /// matches all aliases.
        /// </param>
        /// <returns>
        /// Names of aliases that satisfy the filter.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Description("Gets names of aliases that satisfy the specified filter.")]
        [NotNull]
        ValueResult<IEnumerable<string>> GetAliasNames([NotNull] AliasFilter aliasFilter);

        /// <summary>
        /// Gets names of alias categories in the repository.
        /// </summary>
        /// <returns>
        /// A list of names, sorted alphabetically.
        /// </returns>
        [ThrowsNothing]
        [Description("Gets names of alias categories in the repository.")]
        [NotNull]
        ValueResult<IEnumerable<string>> GetCategories();

        /// <summary>
        /// Gets types of aliases in the repository.
        /// </summary>
        /// <returns>
        /// A list of the Type objects.
        /// </returns>
        [ThrowsNothing]
        [Description("Gets types of aliases in the repository.")]
        [NotNull]
        ValueResult<IEnumerable<Type>> GetTypes();
    }


}
