using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Lookup server elements. Initializes from an embedded resource.
    /// </summary>
    internal class ServerDatabase
    {
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly KeyedCollection<Guid, ServerElement> _serverElementByClsidKeyedCollection =
            new SelectorDefinedKeyedCollection<Guid, ServerElement>(element => element.Clsid);

        /// <summary>
        /// ProgID lookups ignore case, so "A.B" and "a.b" are the same key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly KeyedCollection<string, ServerElement> _serverElementByProgIdKeyedCollection =
            new SelectorDefinedKeyedCollection<string, ServerElement>(element => element.ProgId,
                CaseInsensitiveOrdinalEqualityComparer.Default);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HashSet<ServerElement> _serverElementSet = new HashSet<ServerElement>();

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Private so the single instance is built only through InitializeInstance, on first access
        /// to Instance.
        /// </summary>
        private ServerDatabase()
        {
            // Build the data from resource
            using (var streamReader = new StreamReader(
                Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(ServerDatabase), "ServerElements.csv")))
            {

                // Every line of the embedded resource is one record; lines that fail to parse are
                // skipped silently, so a malformed entry drops out of every lookup.
                while (!streamReader.EndOfStream)
                {
                    var line = streamReader.ReadLine();
                    var element = new ServerElement();
                    var exception = element.TryParseFromCsvRecord(line);
                    if (exception == null)
                    {
                        _serverElementSet.Add(element);
                        // An element without a CLSID or ProgID stays only in the set and is left
                        // out of that index. Two parsed elements with the same non-empty CLSID or
                        // the same ProgID, compared without regard to case, make the keyed Add
                        // throw, which aborts construction of the singleton.
                        if (!element.Clsid.IsEmpty())
                            _serverElementByClsidKeyedCollection.Add(element);
                        if (!string.IsNullOrEmpty(element.ProgId))
                            _serverElementByProgIdKeyedCollection.Add(element);
                    }
                }
            }    
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether this database contains the element.
        /// </summary>
        /// <param name="serverElement">Server element to check.</param>
        /// <returns><b>true</b> if database contains the element; <b>false</b> otherwise.</returns>
        public bool ContainsServerElement([NotNull] ServerElement serverElement)
        {
            // The check depends on equality as defined by ServerElement, because the set uses the
            // default comparer.
            return _serverElementSet.Contains(
                Always.PassThroughNonNull(serverElement, nameof(serverElement)));
        }

        /// <summary>
        /// Finds the CLSID corresponding to a ProgID.
        /// </summary>
        /// <param name="progId">A ProgID.</param>
        /// <returns>The CLSID found, or <see cref="Guid.Empty"/>.</returns>
        public Guid FindClsid([JetBrains.Annotations.NotNull] string progId)
        {
            // Returns Guid.Empty both when the ProgID is unknown and when the matching element
            // carries no CLSID.
            if (!_serverElementByProgIdKeyedCollection.TryGetValue(Check.PassThroughNonNull(progId, nameof(progId)),
                out var serverElement))
                return Guid.Empty;
            return serverElement.Clsid;
        }

        /// <summary>
        /// Finds the server categories corresponding to a server descriptor.
        /// </summary>
        /// <param name="serverDescriptor">The <see cref="ServerDescriptor">Server descriptor</see> to use.</param>
        /// <returns>The <see cref="ServerCategories"/> of the server found.</returns>
        /// <summary>
        /// The server element with the given CLSID, or null if the database has none.
        /// </summary>
        [CanBeNull]
        public ServerElement FindServerElement(Guid clsid) => _serverElementByClsidKeyedCollection.Find(clsid);

        /// <summary>
        /// The server element with the given ProgID (compared without regard to case), or null if the database has none.
        /// </summary>
        [CanBeNull]
        public ServerElement FindServerElement([NotNull] string progId) =>
            _serverElementByProgIdKeyedCollection.Find(Check.PassThroughNonNull(progId, nameof(progId)));

        /// <summary>
        /// All server elements of the database.
        /// </summary>
        [NotNull, ItemNotNull]
        public IEnumerable<ServerElement> ServerElements => _serverElementSet;

        [CanBeNull]
        public ServerCategories FindServerCategories([NotNull] ServerDescriptor serverDescriptor)
        {
            // Try the CLSID first
            if (serverDescriptor.HasClsid)
            {
                // The CLSID is tried first. If it is present but unknown, lookup falls back to the
                // ProgID rather than failing.
                var serverElement = _serverElementByClsidKeyedCollection.Find(serverDescriptor.Clsid);
                if (serverElement != null)
                    return serverElement.ServerCategories;
            }

            // Then the ProgID
            if (serverDescriptor.HasProgId)
            {
                var serverElement = _serverElementByProgIdKeyedCollection.Find(serverDescriptor.ProgId);
                if (serverElement != null)
                    return serverElement.ServerCategories;
            }

            // Null means neither key matched; callers have to handle the missing categories.
            return null;
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Single instance of the class <see cref="ServerDatabase"/>.
        /// </summary>
        /// <remarks>
        /// This is automatically initialized upon first reference.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<ServerDatabase> InitializeInstance =
            new Initialize<ServerDatabase>(() => new ServerDatabase());

        /// <summary>
        /// Gets the single instance of the class <see cref="ServerDatabase"/>.
        /// </summary>
        /// <value>
        /// The single instance of the class <see cref="ServerDatabase"/>.
        /// </value>
        [NotNull]
        public static ServerDatabase Instance => InitializeInstance.Value;

        #endregion

    }
}
