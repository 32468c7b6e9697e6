using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// An alias repository that is always empty.
    /// </summary>
    /// <remarks>
    /// The singleton instance can be retrieved as the <see cref="Instance"/> property.
    /// </remarks>
    /// <seealso cref="IAliasRepository" />
    [CLSCompliant(true)]
    [Description("An alias repository that is always empty.")]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [Guid("70549833-74A8-4B30-96CA-CEB8419F20F6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_AliasRepository))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EmptyAliasRepository : _AliasRepository, _ReadOnlyAliasRepository, _AliasProvider,
        IAliasRepository, IReadOnlyAliasRepository, IAliasProvider
    {
        /// <summary>
        /// The constructor is private so the shared Instance is the only instance; it holds no
        /// state, so one object serves every caller.
        /// </summary>
        [ThrowsNothing]
        private EmptyAliasRepository()
        {
        }

        /// <summary>
        /// A singleton instance of the alias repository.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly EmptyAliasRepository Instance = new EmptyAliasRepository();

        #region IAliasRepository implementation

        /// <summary>
        /// An event that occurs when the alias repository changes its
        /// aliases or metadata, for whatever reason.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<AliasesChangedEventArgs>? AliasesChanged;

        /// <summary>
        /// Finds an alias by name.
        /// </summary>
        /// 
        /// <param name="aliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// 
        /// <returns>
        /// A request for alias information. <c>Null</c> value is returned as a result value if given
        /// alias name does not exist in the alias repository.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult FindAlias(string aliasName)
        {
            // Sanity
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // RequiresNotNull already handles null, so this check only adds the rule that the name
            // must not be the empty string.
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            // No alias ever exists here, so every valid name resolves to a null result value;
            // argument validation still runs first so callers see the same contract failures as
            // with a populated repository.
            return null;
        }

        /// <summary>
        /// Retrieves information about an alias.
        /// </summary>
        /// 
        /// <param name="aliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// 
        /// <returns>
        /// A request for alias information.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<AliasInfo> GetAliasInfo(string aliasName)
        {
            // Sanity
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // Unlike FindAlias, which reports a missing alias as a null value, GetAliasInfo
            // reports it as a failure carrying the alias name.
            return ValueResult.Failure<AliasInfo>(
                new CustomException(
                    "Cannot get info for alias '" + aliasName + "', because " +
                    "the empty read-only alias repository does not contain any aliases.").SetErrorId("BriviNex.{2562DE92}"));
        }

        /// <summary>
        /// Retrieves names of all aliases that meet conditions defined by <paramref name="aliasFilter"/>.
        /// </summary>
        /// 
        /// <param name="aliasFilter">
        /// A filter that defines whether an alias will be included in returned list.
        /// </param>
        /// 
        /// <remarks>
        /// Even when retrieving all alias names is a secondary goal (the main goal being to add,
        /// rename or remove aliases), the name still mentions "Get" (rather than "Enumerate")
        /// in order to be CLS compliant (since it returns a list).
        /// </remarks>
        /// 
        /// <returns>
        /// A list of <see cref="Type.FullName">fully-qualified</see> alias names.
        /// Even if there are no aliases, the returned list is not <c>null</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<IEnumerable<string>> GetAliasNames(AliasFilter aliasFilter)
        {
            // Sanity
            Always.RequiresNotNull(aliasFilter, nameof(aliasFilter));
            // The filter is required but never applied, because there are no aliases to filter;
            // the result is always a non-null empty sequence.
            return ValueResult.Success<IEnumerable<string>>(Enumerable.Empty<string>());
        }

        /// <summary>
        /// Retrieves distinct names of categories present on aliases
        /// </summary>
        /// 
        /// <returns>
        /// A list of names.
        /// </returns>
        [ThrowsNothing]
        public ValueResult<IEnumerable<string>> GetCategories()
        {
            return ValueResult.Success<IEnumerable<string>>(Enumerable.Empty<string>());
        }

        /// <summary>
        /// Retrieves names of namespaces of aliases existing in the repository in the given parent namespace.
        /// </summary>
        /// 
        /// <param name="parentNamespace">
        /// A parent namespace.
        /// </param>
        /// 
        /// <returns>
        /// A list of <see cref="Type.FullName">fully-qualified</see> namespace names.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<IEnumerable<string>> GetNamespaces(string parentNamespace)
        {
            // Sanity
            Always.RequiresNotNull(parentNamespace, nameof(parentNamespace));
            return ValueResult.Success<IEnumerable<string>>(Enumerable.Empty<string>());
        }

        /// <summary>
        /// Retrieves distinct types of aliases present in the alias repository.
        /// </summary>
        /// 
        /// <returns>
        /// A list of types.
        /// </returns>
        [ThrowsNothing]
        public ValueResult<IEnumerable<Type>> GetTypes()
        {
            return ValueResult.Success<IEnumerable<Type>>(Enumerable.Empty<Type>());
        }

        /// <summary>
        /// Adds an alias.
        /// </summary>
        /// 
        /// <param name="aliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// <param name="value">
        /// A value of the alias.
        /// </param>
        /// <param name="aliasMetadata">
        /// Alias metadata.
        /// </param>
        /// 
        /// <returns>
        /// An operation result.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult AddAlias(string aliasName, object value, AliasMetadata aliasMetadata)
        {
            // Sanity
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // The value and metadata are validated even though the add is always refused, so
            // invalid calls fail the same way they would on a writable repository.
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(aliasMetadata, nameof(aliasMetadata));
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // An empty alias repository does not support this operation
            return OperationResult.Failure(
                new NotSupportedException("Adding aliases is not supported in the empty alias repository.").
                    SetErrorId("BriviNex.{BDB9993D}"));
        }

        /// <summary>
        /// Modifies properties of an existing alias.
        /// </summary>
        /// 
        /// <param name="aliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// <param name="value">
        /// A value of the alias.
        /// </param>
        /// <param name="aliasMetadata">
        /// Alias metadata.
        /// </param>
        /// 
        /// <returns>
        /// An operation result.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult ModifyAlias(string aliasName, object? value, AliasMetadata? aliasMetadata)
        {
            // Sanity
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // ModifyAlias may change only the value or only the metadata, but a call that changes
            // neither is rejected.
            Always.Requires((value is not null) || (aliasMetadata is not null),
                "At least one of the value and aliasMetadata arguments must not be null.");
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // An empty alias repository does not support this operation
            return OperationResult.Failure(
                new NotSupportedException("Modifying aliases is not supported in the empty alias repository.").
                    SetErrorId("BriviNex.{DE4EF847}"));
        }

        /// <summary>
        /// Removes aliases in the given namespace. If the alias namespace is empty string, aliases in the root
        /// namespace are removed.
        /// </summary>
        /// 
        /// <param name="aliasNamespace">
        /// An alias namespace.
        /// </param>
        /// <param name="namePattern">
        /// Pattern for alias names in the specified namespace.
        /// </param>
        /// 
        /// <returns>
        /// The number of removed aliases.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<int> RemoveAliases(string aliasNamespace, string namePattern)
        {
            // Sanity
            Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
            // An empty namespace means the root namespace, so only null is rejected here, not "".
            Always.RequiresNotNull(namePattern, nameof(namePattern));
            // An empty alias repository does not support this operation
            return ValueResult.Failure<int>(
                new NotSupportedException("Removing aliases is not supported in the empty alias repository.").
                    SetErrorId("BriviNex.{9ED7BDB4}"));
        }

        /// <summary>
        /// Renames an existing alias and updates its namespace. 
        /// </summary>
        /// 
        /// <param name="oldAliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// 
        /// <param name="newAliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// 
        /// <returns>
        /// An operation result.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult RenameAlias(string oldAliasName, string newAliasName)
        {
            // Sanity
            Always.RequiresNotNull(oldAliasName, nameof(oldAliasName));
            // Both names are checked for null before either is checked for emptiness.
            Always.RequiresNotNull(newAliasName, nameof(newAliasName));
            Always.Requires(!String.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");
            Always.Requires(!String.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");
            // An empty alias repository does not support this operation
            return OperationResult.Failure(
                new NotSupportedException("Renaming aliases ('" + oldAliasName + "') is not supported in the empty alias repository.").
                    SetErrorId("BriviNex.{59790D15}"));
        }

        /// <summary>
        /// Sets an alias, either replacing an existing one with the same name, or adding a new one.
        /// </summary>
        /// 
        /// <param name="aliasName">
        /// A <see cref="Type.FullName">fully-qualified</see> name of an alias.
        /// </param>
        /// <param name="value">
        /// A value of the alias.
        /// </param>
        /// <param name="aliasMetadata">
        /// Alias metadata.
        /// </param>
        /// 
        /// <returns>
        /// An operation result.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult SetAlias(string aliasName, object value, AliasMetadata? aliasMetadata)
        {
            // Sanity
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.RequiresNotNull(value, nameof(value));
            // Metadata is optional here, unlike AddAlias, so only the name and value are
            // validated.
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // An empty alias repository does not support this operation
            return OperationResult.Failure(
                new NotSupportedException("Setting ('" + aliasName + "') aliases is not supported in the empty alias repository.").
                    SetErrorId("BriviNex.{4CCF4BCF}"));
        }

        #endregion

        #region Explicit _AliasProvider implementation

        /// <summary>
        /// The display text of every COM interface is the object's ToString, so all three
        /// interfaces show the same text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _AliasProvider.DisplayString =>
            ToString();

        [Throws(typeof(ArgumentException))]
        ValueResult _AliasProvider.FindAlias(string aliasName)
        {
            // COM callers can pass a null string; mapping it to "" folds the null case into the
            // empty-name check below, so both report one ArgumentException rather than an
            // ArgumentNullException.
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }

        #endregion

        #region Explicit _ReadOnlyAliasRepository implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _ReadOnlyAliasRepository.DisplayString =>
            ToString();

        [Throws(typeof(ArgumentException))]
        ValueResult _ReadOnlyAliasRepository.FindAlias(string aliasName)
        {
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }

        [Throws(typeof(ArgumentException))]
        ValueResult _ReadOnlyAliasRepository.GetAliasInfo(string aliasName)
        {
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return GetAliasInfo(aliasName);
        }

        [Throws(typeof(ArgumentNullException))]
        ValueResult _ReadOnlyAliasRepository.GetAliasNames(object? aliasFilter)
        {
            // A null filter from a COM client is rejected here under the name "AliasFilter"; the
            // cast assumes any non-null object passed in is an AliasFilter.
            return GetAliasNames((AliasFilter)Always.PassThroughNonNull(aliasFilter, "AliasFilter"));
        }

        [ThrowsNothing]
        ValueResult _ReadOnlyAliasRepository.GetCategories()
        {
            return GetCategories();
        }

        [ThrowsNothing]
        ValueResult _ReadOnlyAliasRepository.GetNamespaces(string? parentNamespace)
        {
            // A null parent namespace from COM is treated as the root namespace (""), which the
            // typed overload accepts, so this path raises no exception.
            return GetNamespaces(parentNamespace ?? "");
        }

        [ThrowsNothing]
        ValueResult _ReadOnlyAliasRepository.GetTypes()
        {
            return GetTypes();
        }

        #endregion

        #region Explicit _AliasRepository implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _AliasRepository.DisplayString =>
            ToString();

        [Throws(typeof(ArgumentException))]
        ValueResult _AliasRepository.FindAlias(string? aliasName)
        {
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }

        [Throws(typeof(ArgumentException))]
        ValueResult _AliasRepository.GetAliasInfo(string? aliasName)
        {
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return GetAliasInfo(aliasName);
        }
        
        [Throws(typeof(ArgumentNullException))]
        ValueResult _AliasRepository.GetAliasNames(object? aliasFilter)
        {
            return GetAliasNames((AliasFilter)Always.PassThroughNonNull(aliasFilter, "AliasFilter"));
        }

        [ThrowsNothing]
        ValueResult _AliasRepository.GetCategories()
        {
            return GetCategories();
        }

        [ThrowsNothing]
        ValueResult _AliasRepository.GetNamespaces(string? parentNamespace)
        {
            return GetNamespaces(parentNamespace ?? "");
        }

        [ThrowsNothing]
        ValueResult _AliasRepository.GetTypes()
        {
            return GetTypes();
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult _AliasRepository.AddAlias(string? aliasName, object? value, object? aliasMetadata)
        {
            // Unlike the other COM wrappers, the name is not checked here; a null becomes "" and
            // the typed AddAlias rejects it, while null value or metadata are rejected before the
            // call.
            return AddAlias(aliasName ?? "", Always.PassThroughNonNull(value, "value"), (AliasMetadata)Always.PassThroughNonNull(aliasMetadata, "aliasMetadata"));
        }

        [Throws(typeof(ArgumentException))]
        OperationResult _AliasRepository.ModifyAlias(string? aliasName, object? value, object? aliasMetadata)
        {
            aliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // Both value and metadata may arrive null; the typed ModifyAlias rejects the call only
            // when both are null, so the metadata cast must keep nulls.
            return ModifyAlias(aliasName, value, (AliasMetadata?)aliasMetadata);
        }

        [ThrowsNothing]
        ValueResult _AliasRepository.RemoveAliases(string? aliasNamespace, string? namePattern)
        {
            // Nulls become "" so the typed method never sees a null argument; the call then always
            // ends in the not-supported failure result instead of an exception.
            return RemoveAliases(aliasNamespace ?? "", namePattern ?? "");
        }

        [Throws(typeof(ArgumentException))]
        OperationResult _AliasRepository.RenameAlias(string? oldAliasName, string? newAliasName)
        {
            oldAliasName ??= "";
            // The old name is checked before the new one is normalized, so when both are missing
            // the error names the old alias.
            Always.Requires(!String.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");
            newAliasName ??= "";
            Always.Requires(!String.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");
            return RenameAlias(oldAliasName, newAliasName);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult _AliasRepository.SetAlias(string? aliasName, object? value, object? aliasMetadata)
        {
            aliasName ??= "";
            // Metadata is optional for SetAlias, so only the value is required to be non-null; an
            // empty name is rejected by the typed method.
            return SetAlias(aliasName, Always.PassThroughNonNull(value, "value"), (AliasMetadata?)aliasMetadata);
        }

        System.Type _AliasRepository.GetType()
        {
            // Each COM interface declares its own GetType, so each needs an explicit body that
            // forwards to the runtime type of this object.
            return base.GetType();
        }

        System.Type _ReadOnlyAliasRepository.GetType()
        {
            return base.GetType();
        }

        System.Type _AliasProvider.GetType()
        {
            return base.GetType();
        }
        #endregion
    }
}
