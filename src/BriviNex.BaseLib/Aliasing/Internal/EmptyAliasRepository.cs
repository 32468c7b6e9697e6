using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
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
    /// <seealso cref="BriviNex.BaseLib.Aliasing.Internal"/>
    [Guid("70549833-74A8-4B30-96CA-CEB8419F20F6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._AliasRepository))]
    [Description("An alias repository that is always empty.")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EmptyAliasRepository : ComTypes._AliasRepository, ComTypes._ReadOnlyAliasRepository,
        ComTypes._AliasProvider, IAliasRepository, IReadOnlyAliasRepository, IAliasProvider
    {
        /// <summary>
        /// Instance of 'EmptyAliasRepository'.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly EmptyAliasRepository Instance = new EmptyAliasRepository();


        // Constructor

        [ThrowsNothing]
        private EmptyAliasRepository()
        {
            // do nothing
        }


        #region INotifyAliasesChanged Members

        /// <summary>
        /// Occurs when aliases change so that the consumer knows that it
        /// may need to refresh its alias views.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<AliasesChangedEventArgs>? AliasesChanged;

        #endregion

        #region _AliasProvider Members

        /// <summary>
        /// Searches for an alias of a given name.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <returns>
        /// A result object containing either the alias value (when the search succeeds),
        /// or an exception caught during the search (when the search fails).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="aliasName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="aliasName"/> is empty.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult FindAlias(string aliasName)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // The null check above already rejects null, so this condition only fails for an empty
            // string; the two checks together give a null name and an empty name separate
            // exception kinds.
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            // FindAlias never reports an alias: after the checks pass it returns a null result
            // object rather than a failure, so callers must handle null here.
            return null;
        }

        #endregion

        #region _ReadOnlyAliasRepository Members

        /// <summary>
        /// Gets alias info for an alias of a given name.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <returns>
        /// A result object containing either an <see cref="AliasInfo"/> instance (when the operation succeeds),
        /// or an exception caught during the operation (when the search fails).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="aliasName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="aliasName"/> is empty.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<AliasInfo> GetAliasInfo(string aliasName)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            // Unlike the change methods, an unknown name is reported as a failed result carrying a
            // CustomException, not thrown; the message names the requested alias and the error id
            // is fixed for this case.
            return ValueResult.Failure<AliasInfo>(
                new CustomException($"Cannot get info for alias '{aliasName}', because the empty read-only alias repository does not contain any aliases.")
                    .SetErrorId("BriviNex.{2562DE92}")
                );
        }


        /// <summary>
        /// Gets alias names of all aliases in the repository.
        /// </summary>
        /// <param name="aliasFilter">Alias filter.</param>
        /// <returns>
        /// A result object containing either the alias names (when the operation succeeds),
        /// or an exception caught during the operation (when an operation fails).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<IEnumerable<string>> GetAliasNames(AliasFilter aliasFilter)
        {
            Always.RequiresNotNull(aliasFilter, nameof(aliasFilter));

            // Each listing succeeds with an empty sequence rather than failing, so enumeration
            // code needs no special case for this repository. The filter is still required to be
            // non-null.
            return ValueResult.Success(Enumerable.Empty<string>());
        }


        /// <summary>
        /// Gets categories of all aliases in the repository.
        /// </summary>
        /// <returns>
        /// A result object containing either the categories (when the operation succeeds),
        /// or an exception caught during the operation (when the operation fails).
        /// </returns>
        [ThrowsNothing]
        public ValueResult<IEnumerable<string>> GetCategories()
        {
            return ValueResult.Success(Enumerable.Empty<string>());
        }


        /// <summary>
        /// Gets sub-namespace names of all parent namespaces in the repository.
        /// </summary>
        /// <param name="parentNamespace">Parent namespace. If null, root namespaces shall be returned.</param>
        /// <returns>
        /// A result object containing either the sub-namespace names (when the operation succeeds),
        /// or an exception caught during the operation (when an operation fails).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<IEnumerable<string>> GetNamespaces(string parentNamespace)
        {
            // The summary says null means root namespaces, but this method rejects null; the COM
            // entry points pass an empty string in its place.
            Always.RequiresNotNull(parentNamespace, nameof(parentNamespace));

            return ValueResult.Success(Enumerable.Empty<string>());
        }


        /// <summary>
        /// Gets value types of all aliases in the repository.
        /// </summary>
        /// <returns>
        /// A result object containing either the value types (when the operation succeeds),
        /// or an exception caught during the operation (when the operation fails).
        /// </returns>
        [ThrowsNothing]
        public ValueResult<IEnumerable<Type>> GetTypes()
        {
            return ValueResult.Success(Enumerable.Empty<Type>());
        }

        #endregion

        #region _AliasRepository Members

        /// <summary>
        /// Adds an alias of a given name.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <param name="value">Alias value.</param>
        /// <param name="aliasMetadata">Alias metadata.</param>
        /// <returns>
        /// A result object summarizing the operation (success / failure).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="aliasName"/>, <paramref name="value"/>, or <paramref name="aliasMetadata"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="aliasName"/> is empty.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult AddAlias(string aliasName, object value, AliasMetadata aliasMetadata)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(aliasMetadata, nameof(aliasMetadata));
            // All three null checks run before the empty-name check, so a null value or metadata
            // is reported even when the name is also empty. Arguments are checked before the "not
            // supported" failure is built, so a bad call still throws rather than returning a
            // failed result.
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            return OperationResult.Failure(
                new NotSupportedException("Adding aliases is not supported in the empty alias repository.")
                    .SetErrorId("BriviNex.{BDB9993D}")
                );
        }


        /// <summary>
        /// Modifies an alias of a given name.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <param name="value">Alias value (optional).</param>
        /// <param name="aliasMetadata">Alias metadata (optional).</param>
        /// <returns>
        /// A result object summarizing the operation (success / failure).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="aliasName"/> is null.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult ModifyAlias(string aliasName, object value, AliasMetadata aliasMetadata)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // Either value or metadata may be null, but not both; with both null the call throws
            // before the "not supported" failure is returned.
            Always.Requires(value != null || aliasMetadata != null,
                $"At least one of the {nameof(value)} and {nameof(aliasMetadata)} arguments must not be null.");
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            return OperationResult.Failure(
                new NotSupportedException("Modifying aliases is not supported in the empty alias repository.")
                    .SetErrorId("BriviNex.{DE4EF847}")
                );
        }


        /// <summary>
        /// Removes aliases of given namespace and pattern.
        /// </summary>
        /// <param name="aliasNamespace">Alias namespace.</param>
        /// <param name="namePattern">Alias name pattern.</param>
        /// <returns>
        /// A result object summarizing the operation (success or failure and number of removed aliases or exception).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<int> RemoveAliases(string aliasNamespace, string namePattern)
        {
            Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
            Always.RequiresNotNull(namePattern, nameof(namePattern));

            // Removal reports failure instead of a zero count, even though nothing could match, so
            // callers can tell that this repository never removes anything.
            return ValueResult.Failure<int>(
                new NotSupportedException("Removing aliases is not supported in the empty alias repository.")
                    .SetErrorId("BriviNex.{9ED7BDB4}")
                );
        }


        /// <summary>
        /// Changes the name of an alias.
        /// </summary>
        /// <param name="oldAliasName">Old alias name.</param>
        /// <param name="newAliasName">New alias name.</param>
        /// <returns>
        /// A result object summarizing the operation (success / failure).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="oldAliasName"/> or <paramref name="newAliasName"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="oldAliasName"/> or <paramref name="newAliasName"/> is empty.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult RenameAlias(string oldAliasName, string newAliasName)
        {
            Always.RequiresNotNull(oldAliasName, nameof(oldAliasName));
            Always.RequiresNotNull(newAliasName, nameof(newAliasName));
            Always.Requires(!string.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");
            Always.Requires(!string.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");

            // Only the old name appears in the message; the new name is checked but not reported.
            return OperationResult.Failure(
                new NotSupportedException($"Renaming aliases ('{oldAliasName}') is not supported in the empty alias repository.")
                    .SetErrorId("BriviNex.{59790D15}")
                );
        }


        /// <summary>
        /// Sets an alias of a given name.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <param name="value">Alias value.</param>
        /// <param name="aliasMetadata">Alias metadata.</param>
        /// <returns>
        /// A result object summarizing the operation (success / failure).
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="aliasName"/> or <paramref name="value"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="aliasName"/> is empty.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult SetAlias(string aliasName, object value, AliasMetadata aliasMetadata)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            // Unlike AddAlias, metadata is not checked here, so a null aliasMetadata is accepted
            // and the call still ends in the "not supported" failure.
            Always.RequiresNotNull(value, nameof(value));
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            return OperationResult.Failure(
                new NotSupportedException($"Setting ('{aliasName}') aliases is not supported in the empty alias repository.")
                    .SetErrorId("BriviNex.{4CCF4BCF}")
                );
        }

        #endregion

        #region _AliasProvider Interface Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._AliasProvider.DisplayString
        {
            // All three COM interfaces show the same text, taken from ToString.
            get { return ToString(); }
        }


        [Throws(typeof(ArgumentException))]
        ValueResult ComTypes._AliasProvider.FindAlias(string aliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            // For COM callers a null name has been turned into an empty string above, so a null
            // name throws ArgumentException here instead of ArgumentNullException. The same check
            // repeats inside FindAlias.
            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }


        /// <summary>
        /// The explicit interface member exposes the runtime type to COM clients and forwards to
        /// the object's own GetType.
        /// </summary>
        Type ComTypes._AliasProvider.GetType()
        {
            return GetType();
        }

        #endregion

        #region _ReadOnlyAliasRepository Interface Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._ReadOnlyAliasRepository.DisplayString
        {
            get { return ToString(); }
        }


        [Throws(typeof(ArgumentException))]
        ValueResult ComTypes._ReadOnlyAliasRepository.FindAlias(string aliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }


        [Throws(typeof(ArgumentException))]
        ValueResult ComTypes._ReadOnlyAliasRepository.GetAliasInfo(string aliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return GetAliasInfo(aliasName);
        }


        [Throws(typeof(ArgumentNullException))]
        ValueResult ComTypes._ReadOnlyAliasRepository.GetAliasNames(object aliasFilter)
        {
            // PassThroughNonNull rejects null before the cast; a non-null object of another type
            // fails at the cast instead.
            return GetAliasNames((AliasFilter) Always.PassThroughNonNull(aliasFilter, nameof(AliasFilter)));
        }


        [ThrowsNothing]
        ValueResult ComTypes._ReadOnlyAliasRepository.GetCategories()
        {
            return GetCategories();
        }


        [ThrowsNothing]
        ValueResult ComTypes._ReadOnlyAliasRepository.GetNamespaces(string parentNamespace)
        {
            // The passed-in parent namespace seems not to be null, but .NET Core compiler (even for .NET 6)
            // warns about passing possibly-null argument when a non-null is expected.
            return GetNamespaces(parentNamespace ?? "");
        }


        [ThrowsNothing]
        ValueResult ComTypes._ReadOnlyAliasRepository.GetTypes()
        {
            return GetTypes();
        }


        Type ComTypes._ReadOnlyAliasRepository.GetType()
        {
            return GetType();
        }

        #endregion

        #region _AliasRepository Interface Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._AliasRepository.DisplayString
        {
            get { return ToString(); }
        }


        [Throws(typeof(ArgumentException))]
        ValueResult ComTypes._AliasRepository.FindAlias(string aliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return FindAlias(aliasName);
        }


        [Throws(typeof(ArgumentException))]
        ValueResult ComTypes._AliasRepository.GetAliasInfo(string aliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            return GetAliasInfo(aliasName);
        }


        [Throws(typeof(ArgumentNullException))]
        ValueResult ComTypes._AliasRepository.GetAliasNames(object aliasFilter)
        {
            return GetAliasNames((AliasFilter) Always.PassThroughNonNull(aliasFilter, nameof(AliasFilter)));
        }


        [ThrowsNothing]
        ValueResult ComTypes._AliasRepository.GetCategories()
        {
            return GetCategories();
        }


        [ThrowsNothing]
        ValueResult ComTypes._AliasRepository.GetNamespaces(string parentNamespace)
        {
            // The passed-in parent namespace seems not to be null, but .NET Core compiler (even for .NET 6)
            // warns about passing possibly-null argument when a non-null is expected.
            return GetNamespaces(parentNamespace ?? "");
        }


        [ThrowsNothing]
        ValueResult ComTypes._AliasRepository.GetTypes()
        {
            return GetTypes();
        }


        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult ComTypes._AliasRepository.AddAlias(string aliasName, object value, object aliasMetadata)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";
            // Value is checked here only for its null check; the returned value is discarded and
            // the original argument is passed on.
            Always.PassThroughNonNull(value, nameof(value));

            // Metadata is checked for null before the cast, and only after that does AddAlias see
            // the empty-name case, which has already passed through the null-to-empty conversion.
            return AddAlias(aliasName, value, (AliasMetadata) Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)));
        }


        [Throws(typeof(ArgumentException))]
        OperationResult ComTypes._AliasRepository.ModifyAlias(string aliasName, object value, object aliasMetadata)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";

            Always.Requires(!string.IsNullOrEmpty(aliasName), "Alias name must not be empty.");
            // The metadata is cast without a null check, because ModifyAlias allows either value
            // or metadata to be null as long as both are not.
            return ModifyAlias(aliasName, value, (AliasMetadata) aliasMetadata);
        }


        [ThrowsNothing]
        ValueResult ComTypes._AliasRepository.RemoveAliases(string aliasNamespace, string namePattern)
        {
            // The passed-in argument seem not to be null, but .NET Core compiler (even for .NET 6) warns about
            // passing possibly-null argument here, when a non-null is expected.
            return RemoveAliases(aliasNamespace ?? "", namePattern ?? "");
        }


        [Throws(typeof(ArgumentException))]
        OperationResult ComTypes._AliasRepository.RenameAlias(string oldAliasName, string newAliasName)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            oldAliasName ??= "";
            // Each name is converted and then checked on its own, so a null or empty old name is
            // reported before the new name is even looked at.
            Always.Requires(!string.IsNullOrEmpty(oldAliasName), "Old alias name must not be empty.");
            newAliasName ??= "";
            Always.Requires(!string.IsNullOrEmpty(newAliasName), "New alias name must not be empty.");

            return RenameAlias(oldAliasName, newAliasName);
        }


        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        OperationResult ComTypes._AliasRepository.SetAlias(string aliasName, object value, object aliasMetadata)
        {
            // The .NET Core compiler (even for .NET 6) objects passing possibly-null argument when a non-null is expected.
            aliasName ??= "";
            Always.PassThroughNonNull(value, nameof(value));

            // Metadata is passed on without a null check, matching SetAlias, which does not
            // require it.
            return SetAlias(aliasName, value, (AliasMetadata) aliasMetadata);
        }


        Type ComTypes._AliasRepository.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
