/*
 * Keeps two pieces of OPC UA application state in memory, GDS endpoint URL strings mapped to
 * application IDs and certificate sub-IDs mapped to subject names, and mirrors them in an INI file
 * held by an optional storage provider. Every public read or write first calls
 * AttemptLoadIfModified, which reloads both maps from the file when its normalized last-modified
 * time differs from the one last recorded. Writes change the in-memory map, then the single
 * matching key in the file, and then record the file's new timestamp. Section names carry an
 * escaped application URI suffix when one is supplied. Persistence errors come back from
 * IOUtilities.TryIOAction as values instead of being thrown, and they reach the event source only
 * when the error ID changes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// OPC UA application state, a helper.
    /// </summary>
    [ComVisible(false)]
    public class UAApplicationState
    {
        #region Public Constants

        /// <summary>
        /// The file name of the (well-known) file in which the OPC UA application state is persisted.
        /// </summary>
        public const string StateIniFileName = "UAApplication.ini";

        #endregion

        #region Private Fields

        /// <summary>
        /// Application IDs keyed by GDS endpoint URL string. Each reload refills it from the
        /// application ID section, and Set and Remove change it in place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly StringUANodeIdDictionary _applicationIdDictionary = new StringUANodeIdDictionary();

        /// <summary>
        /// Subject names keyed by certificate sub-ID. It holds only entries of the Default store
        /// kind, so names for other store kinds exist only in the file.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<string, string> _certificateSubjectNameMappings = new Dictionary<string, string>();

        /// <summary>
        /// Supplies the application URI that qualifies section names. It is invoked on every
        /// section-name lookup, so a different URI switches the sections used on the next access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly Func<string> _getApplicationUriStringFunction;

        /// <summary>
        /// When null, the class works purely in memory: AttemptLoadIfModified returns at once and
        /// writes touch only the dictionaries.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly IStorageProvider _storageProvider;

        /// <summary>
        /// Error ID of the last reported persistence outcome, or null after a success.
        /// UpdatePersistenceOperationException compares against it so that only changes of outcome
        /// are reported.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string _lastPersistenceOperationErrorId;

        /// <summary>
        /// Normalized last-modified time of the state file as last loaded or written by this
        /// instance. It stays null until the first check, so the first access always reads the
        /// file. MinValue records that the file was found missing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTimeOffset? _stateIniFileLastModified;

        #endregion

        #region Constructor

        /// <summary>
        /// No I/O happens here, and all three arguments may be null. The first load is deferred to
        /// the first member access.
        /// </summary>
        public UAApplicationState(
            [CanBeNull] IStorageProvider storageProvider,
            [CanBeNull] Func<string> getApplicationUriStringFunction,
            [CanBeNull] UAClientServerEngineEventSource engineEventSource)
        {
            this.EngineEventSource = engineEventSource;
            _getApplicationUriStringFunction = getApplicationUriStringFunction;
            _storageProvider = storageProvider;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Matches a section name either exactly or with a suffix after a dot, ignoring case. For
        /// example "applicationids.abc" matches base "ApplicationIds", while "ApplicationIdsX" does
        /// not because the dot is required.
        /// </summary>
        [BaseLib.Annotations.ThrowsNothing]
        private static bool IsIniFileSectionName([NotNull] string sectionName, [NotNull] string baseSectionName)
        {
            return string.Equals(sectionName, baseSectionName, StringComparison.OrdinalIgnoreCase)
                || sectionName.StartsWith(baseSectionName + ".", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the dictionary that maps GDS endpoint URL string values to application ID values.
        /// </summary>
        /// <remarks>
        /// It is strongly recommended to not modify the returned object in any way.
        /// </remarks>
        [ElementsNotNull]
        [NotNull]
        [BaseLib.Annotations.ThrowsNothing]
        public StringUANodeIdDictionary ApplicationIdDictionary
        {
            // Runs a possible reload first, then returns the live dictionary itself. The caller
            // keeps the same instance, whose contents can change on later accesses.
            get
            {
                AttemptLoadIfModified();
                return _applicationIdDictionary;
            }
        }

        /// <summary>
        /// Gets the dictionary that maps certificate subject ID values to subject name values.
        /// </summary>
        /// <remarks>
        /// It is strongly recommended to not modify the returned object in any way.
        /// </remarks>
        [ElementsNotNull]
        [NotNull]
        [BaseLib.Annotations.ThrowsNothing]
        public Dictionary<string, string> CertificateSubjectNameMappings
        {
            // Same pattern as ApplicationIdDictionary: reload check first, then the live
            // dictionary holding only Default store kind names.
            get
            {
                AttemptLoadIfModified();
                return _certificateSubjectNameMappings;
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Builds the file key from the enum's text and the sub-ID. For example, Default with "abc"
        /// gives "Default:abc". SafeParseCertificateKeyName reverses this.
        /// </summary>
        [NotNull]
        private static string FormatCertificateKeyName(PkiApplicationStoreKind pkiApplicationStoreKind, [NotNull] string certificateSubId)
        {
            return pkiApplicationStoreKind + ":" + certificateSubId;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Splits at the first colon only, so a sub-ID that itself contains colons survives:
        /// "Default:a:b" gives (Default, "a:b"). A key with no colon yields a null sub-ID, and an
        /// unrecognized kind text is left to EnumUtilities.SafeParse.
        /// </summary>
        private static (PkiApplicationStoreKind PkiApplicationStoreKind, string CertificateSubId) SafeParseCertificateKeyName([NotNull] string keyName)
        {
            var keyValues = keyName.Split(new[] { ':' }, 2);
            return (
                EnumUtilities.SafeParse<PkiApplicationStoreKind>(keyValues[0]),
                keyValues.Length < 2 ? null : keyValues[1]);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the OPC UA application ID value for the specified GDS endpoint URL string.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>gdsEndpointUrlString</i> is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="UAException">
        /// The state has no application ID for the specified GDS endpoint URL string.
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeId GetApplicationId([NotNull] string gdsEndpointUrlString)
        {
            // The argument check comes before TryGetApplicationId, which also runs the reload
            // check. A miss becomes a UAException carrying a fixed error ID instead of a false
            // result.
            Always.RequiresNotNull(gdsEndpointUrlString, nameof(gdsEndpointUrlString));
            if (!this.TryGetApplicationId(gdsEndpointUrlString, out var result))
            {
                throw UAException.Create(new CustomException(
                        $"The OPC UA application state has no application ID for GDS endpoint URL \"{gdsEndpointUrlString}\".")
                    .SetErrorId("BriviNex.{4EC9F9C0}"));
            }

            return result;
        }

        /// <summary>
        /// Removes the specified key-value pair from the <see cref="ApplicationIdDictionary"/> instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>gdsEndpointUrlString</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public bool RemoveApplicationId([NotNull] string gdsEndpointUrlString)
        {
            Always.RequiresNotNull(gdsEndpointUrlString, nameof(gdsEndpointUrlString));
            // Reloading first makes the removal act on the current file contents rather than a
            // stale map that a later reload could overwrite.
            AttemptLoadIfModified();

            // The return value reflects only the in-memory map. The file key is removed whether or
            // not the map held the entry.
            var result = _applicationIdDictionary.Remove(gdsEndpointUrlString);

            if (_storageProvider != null)
            {
                // I/O failures are captured, not thrown. The in-memory removal stays in effect
                // even when the file write fails.
                var exception = IOUtilities.TryIOAction(() =>
                {
                    using (var iniFile = OpenStateIniFileForReadWrite())
                    {
                        iniFile.RemoveKey(this.ApplicationIdsIniFileSectionName, gdsEndpointUrlString);
                    }

                    // Recording the timestamp right after our own write lets the next
                    // AttemptLoadIfModified see a matching time and skip rereading what was just
                    // written.
                    _stateIniFileLastModified = _storageProvider.GetNormalizedFileLastModified(StateIniFileName);
                });
                // A success here clears a previously reported failure; a repeat of the same error
                // is not reported again.
                UpdatePersistenceOperationException(exception, nameof(RemoveApplicationId));
            }

            return result;
        }

        /// <summary>
        /// Removes the specified key-value pair from the <see cref="CertificateSubjectNameMappings"/> instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>certificateSubId</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public bool RemoveCertificateSubjectName(PkiApplicationStoreKind pkiApplicationStoreKind, [NotNull] string certificateSubId)
        {
            // The reload check runs even for non-Default kinds, keeping the in-memory map current
            // before the file is touched.
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            AttemptLoadIfModified();

            // The in-memory map holds only Default store kind entries, while the file key includes the kind.
            var result = pkiApplicationStoreKind == PkiApplicationStoreKind.Default && _certificateSubjectNameMappings.Remove(certificateSubId);

            // The file key is removed for any store kind, but the method returns true only for a
            // Default entry that was present in memory. For example, removing a non-Default entry
            // returns false even though its key leaves the file.
            if (_storageProvider != null)
            {
                var exception = IOUtilities.TryIOAction(() =>
                {
                    using (var iniFile = OpenStateIniFileForReadWrite())
                    {
                        // The file key carries the store kind, so entries of different kinds with
                        // the same sub-ID are kept apart in the file.
                        iniFile.RemoveKey(this.CertificateSubjectNamesIniFileSectionName,
                            FormatCertificateKeyName(pkiApplicationStoreKind, certificateSubId));
                    }

                    _stateIniFileLastModified = _storageProvider.GetNormalizedFileLastModified(StateIniFileName);
                });
                UpdatePersistenceOperationException(exception, nameof(RemoveCertificateSubjectName));
            }

            return result;
        }

        /// <summary>
        /// Sets the application ID for the specified GDS endpoint URI.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>gdsEndpointUrlString</i> is a <see langword="null"/> reference.
        /// -or-
        /// <i>applicationId</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public void SetApplicationId([NotNull] string gdsEndpointUrlString, [NotNull] UANodeId applicationId)
        {
            Always.RequiresNotNull(gdsEndpointUrlString, nameof(gdsEndpointUrlString));
            Always.RequiresNotNull(applicationId, nameof(applicationId));
            AttemptLoadIfModified();

            // The indexer adds a new entry or overwrites the ID already mapped to the same URL
            // string.
            _applicationIdDictionary[gdsEndpointUrlString] = applicationId;

            if (_storageProvider != null)
            {
                var exception = IOUtilities.TryIOAction(() =>
                {
                    using (var iniFile = this.OpenStateIniFileForReadWrite())
                    {
                        // The ID is stored as its expanded text, which the loader turns back into
                        // a node ID with new UANodeId(text).
                        iniFile.SetString(this.ApplicationIdsIniFileSectionName, gdsEndpointUrlString, applicationId.ExpandedText);
                    }

                    _stateIniFileLastModified = _storageProvider.GetNormalizedFileLastModified(StateIniFileName);
                });
                UpdatePersistenceOperationException(exception, nameof(SetApplicationId));
            }
        }

        /// <summary>
        /// Sets the subject name for the specified certificate subject ID.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>certificateSubId</i> is a <see langword="null"/> reference.
        /// -or-
        /// <i>subjectName</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public void SetCertificateSubjectName(PkiApplicationStoreKind pkiApplicationStoreKind, [NotNull] string certificateSubId, [NotNull] string subjectName)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(subjectName, nameof(subjectName));
            AttemptLoadIfModified();

            // Names for other store kinds go only to the file. TryGetCertificateSubjectName will
            // never return them, because the loader filters them out too.
            if (pkiApplicationStoreKind == PkiApplicationStoreKind.Default)
                _certificateSubjectNameMappings[certificateSubId] = subjectName;

            if (_storageProvider != null)
            {
                var exception = IOUtilities.TryIOAction(() =>
                {
                    using (var iniFile = this.OpenStateIniFileForReadWrite())
                    {
                        // Writing into a section that does not yet exist raises SectionCreated,
                        // which the handler in OpenStateIniFileForReadWrite uses to add a blank
                        // line and comments.
                        iniFile.SetString(this.CertificateSubjectNamesIniFileSectionName,
                            FormatCertificateKeyName(pkiApplicationStoreKind, certificateSubId), subjectName);
                    }

                    _stateIniFileLastModified = _storageProvider.GetNormalizedFileLastModified(StateIniFileName);
                });
                UpdatePersistenceOperationException(exception, nameof(SetCertificateSubjectName));
            }
        }

        /// <summary>
        /// Attempts to retrieve the OPC UA application ID value for the specified GDS endpoint URI.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>gdsEndpointUrlString</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public bool TryGetApplicationId([NotNull] string gdsEndpointUrlString, [CanBeNull] out UANodeId applicationId)
        {
            // The reload check runs before the lookup, so an entry written to the file by another
            // instance is found once the file's timestamp changes.
            Always.RequiresNotNull(gdsEndpointUrlString, nameof(gdsEndpointUrlString));
            AttemptLoadIfModified();

            return _applicationIdDictionary.TryGetValue(gdsEndpointUrlString, out applicationId);
        }

        /// <summary>
        /// Attempts to retrieve the certificate subject name for the specified certificate subject ID.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <i>certificateSubId</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public bool TryGetCertificateSubjectName([NotNull] string certificateSubId, [CanBeNull] out string subjectName)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            AttemptLoadIfModified();

            // Only Default store kind names can be found here; the parameter list has no store
            // kind.
            return _certificateSubjectNameMappings.TryGetValue(certificateSubId, out subjectName);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the state file is loaded.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Loaded;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the engine event source.
        /// </summary>
        [CanBeNull]
        protected UAClientServerEngineEventSource EngineEventSource { get; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raised from inside the reload, after both maps and the recorded timestamp have been
        /// updated. It is not raised when the file is unchanged or missing.
        /// </summary>
        protected virtual void OnLoaded()
        {
            this.Loaded?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Computed on every use because the application URI function may return a different value
        /// each time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string ApplicationIdsIniFileSectionName => FormatIniFileSectionName("ApplicationIds");

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string CertificateSubjectNamesIniFileSectionName => FormatIniFileSectionName("CertificateSubjectNames");

        #endregion

        #region Private Methods

        /// <summary>
        /// Compares the file's current timestamp with the recorded one and rereads both sections
        /// only on a difference. A missing file is logged, and its marker recorded, while the maps
        /// keep their contents.
        /// </summary>
        [BaseLib.Annotations.ThrowsNothing]
        private void AttemptLoadIfModified()
        {
            if (_storageProvider == null)
                return;

            // Stays true except when the timestamps match. So an unchanged file leaves the
            // reported error state alone, a missing file or a successful load clears it, and a
            // failure reports it.
            var updateError = true;
            var exception = IOUtilities.TryIOAction(() =>
            {
                var stateIniFileLastModified = _storageProvider.GetNormalizedFileLastModified(StateIniFileName);
                // On the first call the recorded value is null, so this never matches and the file
                // is always checked once.
                if (stateIniFileLastModified == _stateIniFileLastModified)
                {
                    updateError = false;
                    return;
                }

                // The code treats MinValue as a missing file. Recording it means the miss is
                // logged once and not again until the timestamp changes.
                if (stateIniFileLastModified == DateTimeOffset.MinValue)
                {
                    this.EngineEventSource?.ApplicationStateMissing(_storageProvider.ToString() ?? "", StateIniFileName);
                    _stateIniFileLastModified = stateIniFileLastModified;
                    return;
                }

                // The storage provider's ToString result is used only as a label in the event;
                // null becomes an empty string.
                this.EngineEventSource?.ApplicationStateLoading(_storageProvider.ToString() ?? "", StateIniFileName, stateIniFileLastModified);

                using (var iniFile = _storageProvider.OpenIniFileForRead(StateIniFileName))
                {
                    // Each value in the application ID section is parsed into a node ID, and the
                    // parsed pairs are passed to SetRange.
                    _applicationIdDictionary.SetRange(iniFile.GetKeyNamesAndValues(this.ApplicationIdsIniFileSectionName)
                        .Select(pair => new KeyValuePair<string, UANodeId>(pair.Key, new UANodeId(pair.Value))));
                    
                    // Each key is parsed into store kind and sub-ID, non-Default kinds are
                    // dropped, and the kind is stripped, leaving sub-ID to subject name pairs.
                    _certificateSubjectNameMappings.SetRange(iniFile.GetKeyNamesAndValues(this.CertificateSubjectNamesIniFileSectionName)
                        .Select(pair => new KeyValuePair<(PkiApplicationStoreKind PkiApplicationStoreKind, string CertificateSubId), string>(SafeParseCertificateKeyName(pair.Key), pair.Value))
                        .Where(pair => pair.Key.PkiApplicationStoreKind == PkiApplicationStoreKind.Default)
                        .Select(pair => new KeyValuePair<string, string>(pair.Key.CertificateSubId, pair.Value)));
                }

                // The timestamp is recorded only after both sections were read. If the read
                // throws, the old value remains and the next access tries again.
                _stateIniFileLastModified = stateIniFileLastModified;
                this.EngineEventSource?.ApplicationStateLoaded(_storageProvider.ToString() ?? "",
                    StateIniFileName, _applicationIdDictionary.Count, _certificateSubjectNameMappings.Count);

                this.OnLoaded();
            });

            if (updateError)
            {
                UpdatePersistenceOperationException(exception);
            }
        }

        /// <summary>
        /// For example, base "ApplicationIds" with an application URI gives "ApplicationIds."
        /// followed by the escaped URI. A null or empty URI, or no function, gives the bare base
        /// name.
        /// </summary>
        [NotNull]
        private string FormatIniFileSectionName([NotNull] string baseSectionName)
        {
            var applicationUriString = _getApplicationUriStringFunction?.Invoke();
            return !string.IsNullOrEmpty(applicationUriString)
                ? $"{baseSectionName}.{UriUtilities.SafeEscapeDataString(applicationUriString)}"
                : baseSectionName;
        }

        [NotNull]
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(FileNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(OutOfMemoryException))]
        [Throws(typeof(PathTooLongException))]
        [Throws(typeof(System.Security.SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        private BaseLib.Text.IIniFile OpenStateIniFileForReadWrite()
        {
            // The lambda supplies a stream from an embedded template resource as initial content.
            // When it is called is up to the storage provider.
            var iniFile = _storageProvider
                .OpenIniFileForReadWrite(StateIniFileName, () =>
                {
                    var exception = Assembly.GetExecutingAssembly().TryGetManifestResourceStream(this.GetStaticType(), StateIniFileName + ".template", out var templateStream);
                    // A missing template is reported through the persistence error path, and null
                    // is returned instead of a stream.
                    if (exception != null)
                    {
                        this.UpdatePersistenceOperationException(exception);
                        return null;
                    }

                    return templateStream;
                });
            // Subscribed on each newly opened file object, so handlers do not pile up across
            // calls. When a section is created, it inserts a blank line and, for the two known
            // section families, the matching embedded comments above the section header.
            iniFile.SectionCreated += (_, args) =>
            {
                var sectionName = args.Data;
                var commentsResourceName = default(string);
                if (IsIniFileSectionName(sectionName, "ApplicationIds"))
                {
                    commentsResourceName = StateIniFileName + ".ApplicationIds.comments";
                }
                else if (IsIniFileSectionName(sectionName, "CertificateSubjectNames"))
                {
                    commentsResourceName = StateIniFileName + ".CertificateSubjectNames.comments";
                }

                // The blank line is inserted for every new section, including names that match
                // neither known family.
                iniFile.InsertEmptyLineBefore(sectionName, "");

                if (commentsResourceName != null)
                {
                    // A missing comments resource is reported and leaves the new section without
                    // comments; the section itself is still written.
                    var exception = Assembly.GetExecutingAssembly().TryGetManifestResourceStream(this.GetStaticType(), commentsResourceName, out var manifestResourceStream);
                    if (exception != null)
                    {
                        this.UpdatePersistenceOperationException(exception);
                        return;
                    }

                    // The using block disposes the resource stream after all its lines have been
                    // read into the comments.
                    using (var streamReader = new StreamReader(manifestResourceStream))
                    {
                        iniFile.InsertCommentsBefore(sectionName, "", streamReader.ReadAllLines());
                    }
                }
            };

            return iniFile;
        }

        /// <summary>
        /// A null exception means the operation succeeded and is reported as the failure being
        /// cleared. Otherwise the error ID and message are sent.
        /// </summary>
        [BaseLib.Annotations.ThrowsNothing]
        private void ReportPersistenceOperationException([CanBeNull] Exception exception, [NotNull] string operationName)
        {
            if (exception == null)
            {
                this.EngineEventSource?.ApplicationStatePersistenceFailureCleared(operationName);
                return;
            }

            this.EngineEventSource?.ApplicationStatePersistenceInFailure(
                operationName,
                exception.GetErrorId(),
                exception.Message);
        }

        /// <summary>
        /// Reports only changes of outcome. For example, two failures in a row with the same error
        /// ID report once, a success after a failure reports the clear once, and a success after a
        /// success reports nothing, since null equals null. The operation name defaults to the
        /// calling member's name.
        /// </summary>
        [BaseLib.Annotations.ThrowsNothing]
        private void UpdatePersistenceOperationException([CanBeNull] Exception exception, [System.Runtime.CompilerServices.CallerMemberName] [CanBeNull] string callerMemberName = null)
        {
            var errorId = exception?.GetErrorId();
            if (errorId == _lastPersistenceOperationErrorId)
                return;

            _lastPersistenceOperationErrorId = errorId;

            this.ReportPersistenceOperationException(exception, callerMemberName ?? "");
        }

        #endregion
    }
}
