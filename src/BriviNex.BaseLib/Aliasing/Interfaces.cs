using System;
using System.Collections.Generic;
using System.ComponentModel;
using BriviNex.BaseLib.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing
{
    /// <summary>
    /// An alias provider which is a read-only alias repository.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    [ExceptionContractAnnotation(true)]
    [Description("An alias provider which is a read-only alias repository.")]
    public interface IReadOnlyAliasRepository: IAliasProvider
    {
        /// <summary>
        /// Gets information about the specified alias.
        /// </summary>
        [Description("Gets information about the specified alias.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        ValueResult<AliasInfo> GetAliasInfo([NotNull] string aliasName);

        /// <summary>
        /// Gets names of aliases that satisfy the specified filter.
        /// </summary>
        [Description("Gets names of aliases that satisfy the specified filter.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        ValueResult<IEnumerable<string>> GetAliasNames([NotNull] AliasFilter aliasFilter);

        /// <summary>
        /// Gets names of alias categories in the repository.
        /// </summary>
        [Description("Gets names of alias categories in the repository.")]
        [NotNull]
        [ThrowsNothing]
        ValueResult<IEnumerable<string>> GetCategories();

        /// <summary>
        /// Gets alias namespaces under the given parent namespace.
        /// </summary>
        [Description("Gets alias namespaces under the given parent namespace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        ValueResult<IEnumerable<string>> GetNamespaces([NotNull] string parentNamespace);

        /// <summary>
        /// Gets types of aliases in the repository.
        /// </summary>
        [Description("Gets types of aliases in the repository.")]
        [NotNull]
        [ThrowsNothing]
        ValueResult<IEnumerable<Type>> GetTypes();
    }

    /// <summary>
    /// Provides values of aliases, and notifications about alias changes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    [ExceptionContractAnnotation(true)]
    [Description("Provides values of aliases, and notifications about alias changes.")]
    public interface IAliasProvider
    {
        /// <summary>
        /// Finds an alias specified by its name.
        /// </summary>
        [Description("Finds an alias specified by its name.")]
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        ValueResult FindAlias([NotNull] string aliasName);

        /// <summary>
        /// An event raised when some of the aliases has changed.
        /// </summary>
        event EventHandler<AliasesChangedEventArgs> AliasesChanged;
    }

    /// <summary>
    /// A repository of aliases.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    [ExceptionContractAnnotation(true)]
    [Description("A repository of aliases.")]
    public interface IAliasRepository: IReadOnlyAliasRepository, IAliasProvider
    {
        /// <summary>
        /// Add a new alias to the repository.
        /// </summary>
        [Description("Add a new alias to the repository.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult AddAlias([NotNull] string aliasName, [NotNull] object value,
            [NotNull] AliasMetadata aliasMetadata);

        /// <summary>
        /// Modifies an existing alias in the repository.
        /// </summary>
        [Description("Modifies an existing alias in the repository.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult ModifyAlias([NotNull] string aliasName, [CanBeNull] object value, [CanBeNull] AliasMetadata aliasMetadata);

        /// <summary>
        /// Removes existing aliases from the repository.
        /// </summary>
        [Description("Removes existing aliases from the repository.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        ValueResult<int> RemoveAliases([NotNull] string aliasNamespace, [NotNull] string namePattern);

        /// <summary>
        /// Renames an existing alias in the repository.
        /// </summary>
        [Description("Renames an existing alias in the repository.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult RenameAlias([NotNull] string oldAliasName, [NotNull] string newAliasName);

        /// <summary>
        /// Sets an alias value, and optionally its metadata, in the repository.
        /// </summary>
        [Description("Sets an alias value, and optionally its metadata, in the repository.")]
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult SetAlias([NotNull] string aliasName, [NotNull] object value,
            [CanBeNull] AliasMetadata aliasMetadata);
    }

    /// <summary>
    /// An object that can be aliased by a string name.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [Description("An object that can be aliased by a string name.")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.Guid("D4E06AD6-960C-4A15-8E08-3846D4F9609C")]
    public interface IAliasable
    {
        /// <summary>
        /// If not empty, specifies the name of the alias that will be used in place of this object.
        /// </summary>
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DisplayName("Alias Name")]
        [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
        string AliasName
        {
            // Reading the alias name is marked as never throwing and never yields null; an empty
            // string is the state in which no alias is used in place of this object.
            [ThrowsNothing]
            get;
            // Unlike the COM filter properties, this setter does not accept null: null raises
            // ArgumentNullException, as the testing attribute on the property also records. Assign
            // an empty string to clear the alias instead.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Determines whether this object is aliased.
        /// </summary>
        [Category("Classification")]
        [DisplayName("Is Aliased")]
        [Description("Determines whether this object is aliased.")]
        [ThrowsNothing]
        bool IsAliased { get; }
    }
}
