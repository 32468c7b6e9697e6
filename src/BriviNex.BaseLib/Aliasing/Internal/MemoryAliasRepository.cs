using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
#pragma warning disable 618
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
#pragma warning restore 618

namespace BriviNex.BaseLib.Aliasing.Internal;

/// <summary>
/// An alias repository that is kept in memory.
/// </summary>
/// <threadsafety static="true" instance="true"/>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._AliasRepository))]
[Guid("C63B1B60-6EBD-4FB5-9206-45BF65342A66")]
[ComVisible(true)]
[CLSCompliant(true)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Description("An alias repository that is kept in memory.")]
public sealed class MemoryAliasRepository : ComTypes._AliasRepository, ComTypes._ReadOnlyAliasRepository, ComTypes._AliasProvider, IAliasRepository, IReadOnlyAliasRepository, IAliasProvider
{
    #region Private Fields

    /// <summary>
    /// This dictionary is also the lock object for every operation. It uses the default string
    /// comparer, so alias names are case-sensitive ordinal keys. Each entry pairs the stored value
    /// with its metadata.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Dictionary<string, (object Value, AliasMetadata AliasMetadata)> _aliasEntryDictionary = new ();

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    [ThrowsNothing]
    public MemoryAliasRepository()
    {
        // No code needed
    }

    #region Private Methods

    [NotNull]
    [ThrowsNothing]
    private static AliasInfo GetAliasInfo([NotNull] string aliasName, (object Value, AliasMetadata AliasMetadata) tuple)
    {
        // The reported type is the runtime type of the stored value. This relies on AddAlias and
        // SetAlias rejecting null values, so Value is never null here. The empty second argument
        // is the namespace, since this repository keeps every alias at the root.
        return new AliasInfo(aliasName, string.Empty, tuple.Value.GetType(), tuple.AliasMetadata);
    }

    #endregion

    #region IAliasProvider Members

    /// <summary>
    /// Finds an alias in the repository.
    /// </summary>
    /// <param name="aliasName">
    /// The name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <returns>
    /// Returns the information about the alias
    /// or an exception if the result could not be determined.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public ValueResult FindAlias(string aliasName)
    {
        // The null check comes first so that a null name raises ArgumentNullException. The next
        // check then only has to reject the empty string.
        Always.RequiresNotNull(aliasName, nameof(aliasName));
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Look it up directly
            return _aliasEntryDictionary.TryGetValue(aliasName, out var tuple) ?
                ValueResult.Success(ObjectUtilities.WeakClone(tuple.Value)) :
                null;
        }
    }

    #endregion

    #region IAliasRepository Members

    /// <summary>
    /// Occurs when aliases are added, modified, deleted or renamed.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<AliasesChangedEventArgs> AliasesChanged;

    /// <summary>
    /// Returns information about a specified alias.
    /// </summary>
    /// <param name="aliasName">
    /// The name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <returns>
    /// Returns the requested alias information
    /// or an exception if it cannot be retrieved.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public ValueResult<AliasInfo> GetAliasInfo(string aliasName)
    {
        Always.RequiresNotNull(aliasName, nameof(aliasName));
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Get the VariableInfo
            return _aliasEntryDictionary.TryGetValue(aliasName, out var tuple) ?
                ValueResult.Success(GetAliasInfo(aliasName, tuple)) :
                ValueResult.Failure<AliasInfo>(
                    new CustomException("Cannot get info for alias '" + aliasName + "', alias not found in the memory alias repository.").
                        SetErrorId("BriviNex.{F4E92F47}"));
        }
    }

    /// <summary>
    /// Returns names of aliases in this repository that match a given filter.
    /// </summary>
    /// <param name="aliasFilter">
    /// The filter.
    /// </param>
    /// <returns>
    /// Returns the requested aliases or an exception if they cannot be retrieved.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public ValueResult<IEnumerable<string>> GetAliasNames(AliasFilter aliasFilter)
    {
        // The filter is applied to an AliasInfo built from each entry, the same shape that
        // GetAliasInfo returns.
        Always.RequiresNotNull(aliasFilter, nameof(aliasFilter));

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Return the result
            return ValueResult.Success<IEnumerable<string>>(_aliasEntryDictionary.Where(pair=>aliasFilter.Satisfies(GetAliasInfo(pair.Key, pair.Value))).Select(pair=>pair.Key).ToList());
        }
    }

    /// <summary>
    /// Returns the categories of all aliases in this repository.
    /// </summary>
    /// <returns>
    /// Returns the requested categories or an exception if they cannot be retrieved.
    /// </returns>
    [ThrowsNothing]
    public ValueResult<IEnumerable<string>> GetCategories()
    {
        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Return the result
            return ValueResult.Success<IEnumerable<string>>(new HashSet<string>(_aliasEntryDictionary.Values.Select(tuple=>tuple.AliasMetadata.Category)));
        }
    }

    /// <summary>
    /// Returns namespaces (hierarchically) in this repository.
    /// </summary>
    /// <param name="parentNamespace">
    /// The parent namespace (immediate parent, not ascendant).
    /// </param>
    /// <returns>
    /// Returns the requested namespaces or an exception if they cannot be retrieved.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public ValueResult<IEnumerable<string>> GetNamespaces(string parentNamespace)
    {
        // Namespaces are not supported, so the result is always empty. The argument is still
        // validated so callers see the same contract as other repositories.
        Always.RequiresNotNull(parentNamespace, nameof(parentNamespace));
        return ValueResult.Success(Enumerable.Empty<string>());
    }

    /// <summary>
    /// Returns types of all aliases in this repository.
    /// </summary>
    /// <returns>
    /// Returns the requested types or an exception if they cannot be retrieved.
    /// </returns>
    [ThrowsNothing]
    public ValueResult<IEnumerable<Type>> GetTypes()
    {
        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Return the result
            return ValueResult.Success<IEnumerable<Type>>(new HashSet<Type>(_aliasEntryDictionary.Values.Select(tuple=>tuple.Value.GetType())));
        }
    }

    /// <summary>
    /// Adds an alias with specified value and describing characteristics into this repository.
    /// </summary>
    /// <param name="aliasName">
    /// The name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <param name="value">
    /// The alias value.
    /// </param>
    /// <param name="aliasMetadata">
    /// The alias metadata.
    /// </param>
    /// <returns>
    /// Returns an OperationResult object describing whether the attempted operation succeeded.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public OperationResult AddAlias(string aliasName, object value, AliasMetadata aliasMetadata)
    {
        // The value must be non-null because GetAliasInfo and GetTypes call GetType on every
        // stored value.
        Always.RequiresNotNull(aliasName, nameof(aliasName));
        Always.RequiresNotNull(value, nameof(value));
        Always.RequiresNotNull(aliasMetadata, nameof(aliasMetadata));
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Check that the alias does not exist
            if (_aliasEntryDictionary.ContainsKey(aliasName))
            {
                // An existing name is reported as a failure result, not thrown, and the stored
                // entry is left untouched.
                return OperationResult.Failure(
                    new CustomException("Cannot add alias '" + aliasName + "', it already exists in the memory alias repository.").SetErrorId("BriviNex.{1CFF8EB4}"));
            }

            // Add the alias
            _aliasEntryDictionary[aliasName] = (ObjectUtilities.WeakClone(value), aliasMetadata);

            // Fire event
            AliasesChanged?.Invoke(this, new AliasesChangedEventArgs(new AliasChangedNotification(string.Empty, aliasName, true, true)));
        }

        // Done
        return OperationResult.Success;
    }

    /// <summary>
    /// Modifies an alias in this repository.
    /// </summary>
    /// <param name="aliasName">
    /// The name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <param name="value">
    /// The new alias value or a null reference (Nothing in VB.NET) to leave it unchanged.
    /// </param>
    /// <param name="aliasMetadata">
    /// The new alias metadata or a null reference (Nothing in VB.NET) to leave it unchanged.
    /// </param>
    /// <returns>
    /// Returns an OperationResult object describing whether the attempted operation succeeded.
    /// </returns>
    /// <remarks>
    /// At least one of the value or aliasMetadata arguments must not be a null reference.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public OperationResult ModifyAlias(string aliasName, object value, AliasMetadata aliasMetadata)
    {
        Always.RequiresNotNull(aliasName, nameof(aliasName));
        // A null argument means "leave unchanged", so a call with both null would do nothing. It
        // is rejected up front instead of silently succeeding.
        Always.Requires(value is not null || aliasMetadata is not null, "At least one of the value and aliasMetadata arguments must not be null.");
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Look it up directly
            if (!_aliasEntryDictionary.TryGetValue(aliasName, out var tuple))
            {
                // A missing alias is a failure here, unlike SetAlias, which falls back to adding
                // the alias.
                return OperationResult.Failure(
                    new CustomException("Cannot modify alias '" + aliasName + "', it was not found in the memory alias repository.").
                        SetErrorId("BriviNex.{69621145}"));
            }

            // Check whether the value was modified and update it
            var valueModified = value is not null && !value.Equals(tuple.Value);
            // The tuple is a value tuple copied out of the dictionary, so assigning its fields
            // changes only the local copy. The changes reach the repository only through the
            // write-back to the dictionary below.
            if (valueModified)
                tuple.Value = value;

            // Check whether the alias metadata was modified and update it
            var aliasMetadataModified = aliasMetadata is not null && !((object)aliasMetadata).Equals(tuple.AliasMetadata);
            // The cast to object makes this a plain Equals call against the stored metadata.
            // Passing metadata equal to the stored one counts as no change, so no event is raised
            // for it.
            if (aliasMetadataModified)
                tuple.AliasMetadata = aliasMetadata;

            // Update what is in the dictionary
            _aliasEntryDictionary[aliasName] = tuple;

            // Fire the AliasesChanged event if anything has changed
            if (valueModified | aliasMetadataModified)
                AliasesChanged?.Invoke(this, new AliasesChangedEventArgs(new AliasChangedNotification(aliasName, aliasName, valueModified, aliasMetadataModified)));
        }

        // Done
        return OperationResult.Success;
    }

    /// <summary>
    /// Removes all aliases from this repository that match a given mask.
    /// </summary>
    /// <param name="aliasNamespace">
    /// The namespace.
    /// Only an empty string is currently supported.
    /// </param>
    /// <param name="namePattern">
    /// The name pattern to match.
    /// </param>
    /// <returns>
    /// Returns the number of removed aliases on success
    /// or an exception if the aliases could not be removed.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public ValueResult<int> RemoveAliases(string aliasNamespace, string namePattern)
    {
        Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
        Always.RequiresNotNull(namePattern, nameof(namePattern));
        // Only the root namespace, the empty string, is supported. Any other namespace yields a
        // failure result rather than an exception, and nothing is removed.
        if (!string.IsNullOrEmpty(aliasNamespace))
        {
            return ValueResult.Failure<int>(new NotImplementedException($"Cannot remove aliases with name pattern '{namePattern}' from namespace '{aliasNamespace}'. Namespaces are not yet implemented in memory alias repository.").SetErrorId("BriviNex.{3E9AFF3E}"));
        }

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Collect the list of keys of aliases to be removed
            var removalList =
                _aliasEntryDictionary.Keys.Where(s=>s.MatchPattern(namePattern)).ToList();
            // Remove them from the dictionary
            _aliasEntryDictionary.RemoveRange(removalList);

            // Notify
            var count = removalList.Count;
            // The matching keys were copied into a list before removal, because changing the
            // dictionary while enumerating its Keys would throw. No event is raised when nothing
            // matched. Handlers run while the lock is still held, so other threads wait until
            // every handler returns. If the repository became empty, one notification with empty
            // names stands for all removals. Otherwise each removed name gets its own
            // notification. For example, removing 3 of 5 aliases sends 3 notifications, while
            // removing all 5 sends 1.
            if (count != 0)
            {
                AliasesChanged?.Invoke(this, new AliasesChangedEventArgs(_aliasEntryDictionary.Count == 0 ?
                    // All aliases were removed, send single notification
                    new[] { new AliasChangedNotification(string.Empty, string.Empty, true, true) } :
                    // Some aliases remain, send notification for each. First, convert the list of keys into list of notifications.
                    removalList.Select(s => new AliasChangedNotification(s, string.Empty, true, true)).ToArray()
                ));
            }

            // Done
            return ValueResult.Success(count);
        }
    }

    /// <summary>
    /// Changes the name of an alias.
    /// </summary>
    /// <param name="oldAliasName">
    /// The old name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <param name="newAliasName">
    /// The new name of the alias.
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <returns>
    /// Returns an OperationResult object describing whether the attempted operation succeeded.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public OperationResult RenameAlias(string oldAliasName, string newAliasName)
    {
        // Renaming an alias to its own name fails with "already exists", because the new name is
        // found in the dictionary.
        Always.RequiresNotNull(oldAliasName, nameof(oldAliasName));
        Always.RequiresNotNull(newAliasName, nameof(newAliasName));
        Always.Requires(!string.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");
        Always.Requires(!string.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Look up the old alias
            if (!_aliasEntryDictionary.TryGetValue(oldAliasName, out var oldAliasItem))
            {
                // Both existence checks run under the same lock as the remove and add. So
                // RemoveExisting and AddNew cannot meet a missing or duplicate key.
                return OperationResult.Failure(
                    new CustomException($"Cannot rename alias '{oldAliasName}' to '{newAliasName}', the old alias was not found in the memory alias repository.").
                        SetErrorId("BriviNex.{9178794D}"));
            }

            // Check if the new alias already exists
            if (_aliasEntryDictionary.ContainsKey(newAliasName))
            {
                return OperationResult.Failure(
                    new CustomException($"Cannot rename alias '{oldAliasName}' to '{newAliasName}', the new alias already exists in the memory alias repository.").
                        SetErrorId("BriviNex.{697D108F}"));
            }

            // Remove the old alias
            _aliasEntryDictionary.RemoveExisting(oldAliasName);
            // Add it under the new name
            _aliasEntryDictionary.AddNew(newAliasName, oldAliasItem);

            // Fire event
            AliasesChanged?.Invoke(this, new AliasesChangedEventArgs(new AliasChangedNotification(oldAliasName, newAliasName, false, false)));
        }

        // Done
        return OperationResult.Success;
    }

    /// <summary>
    /// Adds or modifies an alias in this repository.
    /// </summary>
    /// <param name="aliasName">
    /// The name of the alias. 
    /// If it begins with "{", it is considered GUID.
    /// </param>
    /// <param name="value">
    /// The new or old alias value.
    /// </param>
    /// <param name="aliasMetadata">
    /// The new or old alias metadata or a null reference (Nothing in VB.NET) to leave it unchanged if already exists.
    /// </param>
    /// <returns>
    /// Returns an OperationResult object describing whether the attempted operation succeeded.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public OperationResult SetAlias(string aliasName, object value, AliasMetadata aliasMetadata)
    {
        Always.RequiresNotNull(aliasName, nameof(aliasName));
        Always.RequiresNotNull(value, nameof(value));
        // SetAlias takes the lock and then calls ModifyAlias or AddAlias, which take it again.
        // Monitor locks are re-entrant on the same thread, so this does not deadlock. Holding the
        // lock across the check and the call keeps another thread from adding or removing the
        // alias in between. A null aliasMetadata means the default metadata on add and unchanged
        // metadata on modify.
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // Lock before accessing the dictionary
        lock (_aliasEntryDictionary)
        {
            // Modify if alias exists...
            return _aliasEntryDictionary.ContainsKey(aliasName) ?
                ModifyAlias(aliasName, value, aliasMetadata) :
                // ...add if not.
                AddAlias(aliasName, value, aliasMetadata ?? AliasMetadata.Default);
        }
    }

    #endregion

    #region _AliasProvider Members

    /// <summary>
    /// DisplayString exposes ToString to COM clients, which cannot call it directly.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._AliasProvider.DisplayString => ToString();

    /// <summary>
    /// Do not use in your code. Use the <see cref="FindAlias(string)"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    ValueResult ComTypes._AliasProvider.FindAlias(string aliasName)
    {
        // COM clients may pass null for an omitted string. Mapping it to the empty string makes
        // the emptiness check reject it with ArgumentException, the only exception this member
        // declares.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        return FindAlias(aliasName);
    }

    #endregion

    #region _ReadOnlyAliasRepository Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._ReadOnlyAliasRepository.DisplayString => ToString();

    /// <summary>
    /// Do not use in your code. Use the <see cref="FindAlias(string)"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    ValueResult ComTypes._ReadOnlyAliasRepository.FindAlias(string aliasName)
    {
        // COM null is mapped to the empty string, which is then rejected, as in the other COM
        // entry points.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        return FindAlias(aliasName);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="IReadOnlyAliasRepository.GetAliasInfo"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    ValueResult ComTypes._ReadOnlyAliasRepository.GetAliasInfo(string aliasName)
    {
        // COM null is mapped to the empty string and rejected before the call is forwarded.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // No casting wanted here, this is an explicit interface implementation
        return this.GetAliasInfo(aliasName);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="IReadOnlyAliasRepository.GetAliasNames"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    ValueResult ComTypes._ReadOnlyAliasRepository.GetAliasNames(object aliasFilter)
    {
        // COM passes the filter as object. A null filter is rejected by PassThroughNonNull, and an
        // object of another type fails the cast.
        return GetAliasNames((AliasFilter)Always.PassThroughNonNull(aliasFilter, "AliasFilter"));
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetCategories"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._ReadOnlyAliasRepository.GetCategories()
    {
        return GetCategories();
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetNamespaces"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._ReadOnlyAliasRepository.GetNamespaces(string parentNamespace)
    {
        // A null namespace from COM is treated as the root namespace.
        return GetNamespaces(parentNamespace ?? "");
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetTypes"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._ReadOnlyAliasRepository.GetTypes()
    {
        return GetTypes();
    }

    #endregion

    #region _AliasRepository Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._AliasRepository.DisplayString => ToString();

    /// <summary>
    /// Do not use in your code. Use the <see cref="FindAlias(string)"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    ValueResult ComTypes._AliasRepository.FindAlias(string aliasName)
    {
        // COM null is mapped to the empty string and then rejected.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        return FindAlias(aliasName);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="IReadOnlyAliasRepository.GetAliasInfo"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    ValueResult ComTypes._AliasRepository.GetAliasInfo(string aliasName)
    {
        // COM null is mapped to the empty string and then rejected.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // No casting wanted here, this is an explicit interface implementation
        return this.GetAliasInfo(aliasName);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="IReadOnlyAliasRepository.GetAliasNames"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    ValueResult ComTypes._AliasRepository.GetAliasNames(object aliasFilter)
    {
        // The filter arrives as object. A null filter is rejected, and an object of another type
        // fails the cast.
        return GetAliasNames((AliasFilter)Always.PassThroughNonNull(aliasFilter, "AliasFilter"));
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetCategories"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._AliasRepository.GetCategories()
    {
        return GetCategories();
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetNamespaces"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._AliasRepository.GetNamespaces(string parentNamespace)
    {
        // A null namespace from COM is treated as the root namespace.
        return GetNamespaces(parentNamespace ?? "");
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="GetTypes"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._AliasRepository.GetTypes()
    {
        return GetTypes();
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="AddAlias"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    OperationResult ComTypes._AliasRepository.AddAlias(string aliasName, object value, object aliasMetadata)
    {
        // A null name becomes the empty string, so it fails the emptiness check in AddAlias. Null
        // value or metadata are rejected before the metadata cast.
        return AddAlias(aliasName ?? "", Always.PassThroughNonNull(value, "value"), (AliasMetadata)Always.PassThroughNonNull(aliasMetadata, "aliasMetadata"));
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="ModifyAlias"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    OperationResult ComTypes._AliasRepository.ModifyAlias(string aliasName, object value, object aliasMetadata)
    {
        // Unlike AddAlias, a null value or metadata is passed through here, because null means
        // "leave unchanged" in ModifyAlias.
        aliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

        // In this case we don't need to distinguish between explicit nulls and omitted parameters. OK.
        return ModifyAlias(aliasName, value, (AliasMetadata)aliasMetadata);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="RemoveAliases"/> method instead.
    /// </summary>
    [ThrowsNothing]
    ValueResult ComTypes._AliasRepository.RemoveAliases(string aliasNamespace, string namePattern)
    {
        // Null arguments from COM become empty strings. An empty namespace selects the root, the
        // only namespace that RemoveAliases supports.
        return RemoveAliases(aliasNamespace ?? "", namePattern ?? "");
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="RenameAlias"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    OperationResult ComTypes._AliasRepository.RenameAlias(string oldAliasName, string newAliasName)
    {
        // Each name is normalized and checked separately, so the error message names the argument
        // that was missing.
        oldAliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");

        newAliasName ??= "";
        Always.Requires(!string.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");

        return RenameAlias(oldAliasName, newAliasName);
    }

    /// <summary>
    /// Do not use in your code. Use the <see cref="SetAlias"/> method instead.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    OperationResult ComTypes._AliasRepository.SetAlias(string aliasName, object value, object aliasMetadata)
    {
        // Metadata may be null here. SetAlias substitutes the default metadata on add and keeps
        // the existing metadata on modify.
        return SetAlias(aliasName ?? "", Always.PassThroughNonNull(value, "value"), (AliasMetadata)aliasMetadata);
    }

    #endregion

    #region COM Visibility

    // Hides the System.Object.GetType() method from COM :
    Type ComTypes._AliasRepository.GetType()
    {
        // This forwards to System.Object.GetType, so COM clients get the runtime type of the
        // repository through the interface.
        return GetType();
    }
    /// <summary>
    /// This forwards to System.Object.GetType, the same as the other interfaces.
    /// </summary>
    Type ComTypes._ReadOnlyAliasRepository.GetType()
    {
        return GetType();
    }
    /// <summary>
    /// This forwards to System.Object.GetType, the same as the other interfaces.
    /// </summary>
    Type ComTypes._AliasProvider.GetType()
    {
        return GetType();
    }

    #endregion
}
