using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Aliasing.ComTypes
{
    #region _ReadOnlyAliasRepository

    /// <summary>
    /// An alias provider which is a read-only alias repository.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An alias provider which is a read-only alias repository.")] // OK
    [Guid("CC35406F-B148-4534-9B7B-FD6DDF17EF3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_AliasProvider))]
    [MembersFrom(typeof(IReadOnlyAliasRepository))]
    public interface _ReadOnlyAliasRepository
    {
        /// <summary>
        /// These members duplicate _AliasProvider because COM interfaces cannot inherit from .NET
        /// interfaces; keep FindAlias identical in both.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 is the default member for late-bound clients and delegates to ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        [ThrowsNothing]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Finds an alias specified by its name.
        /// </summary>
        [CanBeNull]
        [Description("Finds an alias specified by its name.")]
        [Throws(typeof(ArgumentException))]
        ValueResult FindAlias([CanBeNull] string aliasName);

        /// <summary>
        /// Gets information about the specified alias.
        /// </summary>
        [NotNull]
        [Description("Gets information about the specified alias.")]
        [Throws(typeof(ArgumentException))]
        ValueResult GetAliasInfo([CanBeNull] string aliasName);

        /// <summary>
        /// Gets names of aliases that satisfy the specified filter.
        /// </summary>
        [NotNull]
        [Description("Gets names of aliases that satisfy the specified filter.")]
        [Throws(typeof(ArgumentNullException))]
        ValueResult GetAliasNames([NotNull] object aliasFilter);

        /// <summary>
        /// Gets names of alias categories in the repository.
        /// </summary>
        [NotNull]
        [Description("Gets names of alias categories in the repository.")]
        [ThrowsNothing]
        ValueResult GetCategories();

        /// <summary>
        /// Gets alias namespaces under the given parent namespace.
        /// </summary>
        [NotNull]
        [Description("Gets alias namespaces under the given parent namespace.")]
        [ThrowsNothing]
        ValueResult GetNamespaces([CanBeNull] string parentNamespace);

        /// <summary>
        /// Gets types of aliases in the repository.
        /// </summary>
        [NotNull]
        [Description("Gets types of aliases in the repository.")]
        [ThrowsNothing]
        ValueResult GetTypes();
    }

    #endregion

    #region _AliasRepository

    /// <summary>
    /// A repository of aliases.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A repository of aliases.")] // OK
    [Guid("BAE71001-A827-4E1A-ABCC-7A3AD467CADD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_ReadOnlyAliasRepository))]
    [MembersFrom(typeof(IAliasRepository))]
    public interface _AliasRepository
    {
        /// <summary>
        /// _AliasRepository restates every read-only member so its vtable stays self-contained; any
        /// change to _ReadOnlyAliasRepository must be repeated here.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DisplayString is the default member at DispId 0 and is implemented through ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        [ThrowsNothing]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Finds an alias specified by its name.
        /// </summary>
        [CanBeNull]
        [Description("Finds an alias specified by its name.")]
        [Throws(typeof(ArgumentException))]
        ValueResult FindAlias([CanBeNull] string aliasName);

        /// <summary>
        /// Gets information about the specified alias.
        /// </summary>
        [NotNull]
        [Description("Gets information about the specified alias.")]
        [Throws(typeof(ArgumentException))]
        ValueResult GetAliasInfo([CanBeNull] string aliasName);

        /// <summary>
        /// Gets names of aliases that satisfy the specified filter.
        /// </summary>
        [NotNull]
        [Description("Gets names of aliases that satisfy the specified filter.")]
        [Throws(typeof(ArgumentNullException))]
        ValueResult GetAliasNames([NotNull] object aliasFilter);

        /// <summary>
        /// Gets names of alias categories in the repository.
        /// </summary>
        [NotNull]
        [Description("Gets names of alias categories in the repository.")]
        [ThrowsNothing]
        ValueResult GetCategories();

        /// <summary>
        /// Gets alias namespaces under the given parent namespace.
        /// </summary>
        [NotNull]
        [Description("Gets alias namespaces under the given parent namespace.")]
        ValueResult GetNamespaces([CanBeNull] string parentNamespace);

        /// <summary>
        /// Gets types of aliases in the repository.
        /// </summary>
        [NotNull]
        [Description("Gets types of aliases in the repository.")]
        [ThrowsNothing]
        ValueResult GetTypes();

        /// <summary>
        /// Adds a new alias to the repository.
        /// </summary>
        [NotNull]
        [Description("Add a new alias to the repository.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult AddAlias([CanBeNull] string aliasName, [NotNull] object value, [NotNull] object aliasMetadata);

        /// <summary>
        /// Modifies an existing alias in the repository.
        /// </summary>
        [NotNull]
        [Description("Modifies an existing alias in the repository.")]
        [Throws(typeof(ArgumentException))]
        OperationResult ModifyAlias([CanBeNull] string aliasName, [CanBeNull] object value, [CanBeNull] object aliasMetadata);

        /// <summary>
        /// Removes existing aliases from the repository.
        /// </summary>
        [NotNull]
        [Description("Removes existing aliases from the repository.")] // OK
        [ThrowsNothing]
        ValueResult RemoveAliases([CanBeNull] string aliasNamespace, [CanBeNull] string namePattern);

        /// <summary>
        /// Renames an existing alias in the repository.
        /// </summary>
        [NotNull]
        [Description("Renames an existing alias in the repository.")]
        [Throws(typeof(ArgumentException))]
        OperationResult RenameAlias([CanBeNull] string oldAliasName, [CanBeNull] string newAliasName);

        /// <summary>
        /// Sets an alias value, and optionally its metadata, in the repository.
        /// </summary>
        [NotNull]
        [Description("Sets an alias value, and optionally its metadata, in the repository.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult SetAlias([CanBeNull] string aliasName, [NotNull] object value, [CanBeNull] object aliasMetadata);
    }

    #endregion
}
