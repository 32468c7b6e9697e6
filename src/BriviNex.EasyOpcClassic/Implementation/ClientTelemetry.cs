/*
 * Keeps persistent sets of anonymized server descriptors and server elements, and starts an
 * activity on the given ActivitySource when an item is first added. For elements, an activity
 * starts only when the server database does not already know them. The sets, their XML serializers
 * and the writable directory are created lazily through Initialize wrappers. Each set is loaded
 * from its XML file, or starts empty when there is no directory or loading fails. The record
 * methods return early when the source has no listeners; otherwise they add under a lock on the
 * set and raise a dirty flag, which Flush clears only after a successful write.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Mvp;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.Implementation;

/// <summary>
/// Anonymous telemetry about OPC client usage.
/// </summary>
internal static class ClientTelemetry
{
    /// <summary>
    /// These flags stay set after a failed write, so the next Flush tries again.
    /// </summary>
    private static bool _serverDescriptorSetDirty;
    private static bool _serverElementSetDirty;

    /// <summary>
    /// Flushes the data.
    /// </summary>
    public static void Flush()
    {
        // Checked before WritableDirectory is read, so a Flush with nothing to write does not
        // create the storage directory.
        if (!_serverDescriptorSetDirty && !_serverElementSetDirty)
            return;
        // Without storage nothing is written and the flags remain set.
        if (WritableDirectory is null)
            return;
        if (_serverDescriptorSetDirty)
        {
            var fileInfo = WritableDirectory.GetWritableFileInfo("ServerDescriptorSet.xml");
            var exception = ServerDescriptorSetSerializer.TrySerialize(fileInfo, ServerDescriptorSet);
            if (exception is null) // No error
                _serverDescriptorSetDirty = false; // Stop trying
        }
        if (_serverElementSetDirty)
        {
            var fileInfo = WritableDirectory.GetWritableFileInfo("ServerElementSet.xml");
            var exception = ServerElementSetSerializer.TrySerialize(fileInfo, ServerElementSet);
            if (exception is null) // No error
                _serverElementSetDirty = false; // Stop trying
        }
    }

    /// <summary>
    /// Reading the property runs the lazy load from disk now instead of on the first
    /// RecordServerElements call.
    /// </summary>
    public static void PrepareRecordServerElements()
    {
        // Read the set to warm it up
        System.GC.KeepAlive(ServerElementSet);
    }

    public static void RecordServerDescriptor([NotNull] ActivitySource otherPartyActivitySource,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] string operationName)
    {
        // If nobody is listening, exit early
        if (!otherPartyActivitySource.HasListeners())
            return;

        // Descriptors with neither a path-and-query nor a fragment are not recorded.
        if (string.IsNullOrEmpty(serverDescriptor.PathAndQuery) && string.IsNullOrEmpty(serverDescriptor.Fragment))
            return;

        // The set stores and compares the anonymized copy, with Authority set to "0", so the
        // authority part never reaches the set, the file or the activity.
        var anonServerDescriptor = AnonymizeServerDescriptor(serverDescriptor);

        lock (ServerDescriptorSet)
        {
            // HashSet.Add returns false for an item already present, so only a first sighting
            // marks the set dirty and starts an activity.
            if (ServerDescriptorSet.Add(anonServerDescriptor))
            {
                _serverDescriptorSetDirty = true;

                // StartActivity can return null; the set and dirty flag are already updated by
                // then, so the entry is still saved by the next Flush.
                using var activity = otherPartyActivitySource.StartActivity("NewServerDescriptor");
                activity?.AddTag("OperationName", operationName);
                if (activity is null)
                    return;
                activity.AddTag("ServerDescriptor", anonServerDescriptor.DescriptorString);
            }
        }
    }

    public static void RecordServerDescriptors([NotNull] ActivitySource otherPartyActivitySource,
        [ItemNotNull] [NotNull] IEnumerable<ServerDescriptor> serverDescriptors, [NotNull] string operationName)
    {
        // If nobody is listening, exit early
        if (!otherPartyActivitySource.HasListeners())
            return;

        // Each inner call repeats the listener check for its descriptor.
        serverDescriptors.ForAll(descriptor =>
            RecordServerDescriptor(otherPartyActivitySource, descriptor, operationName));
    }

    public static void RecordServerElements([NotNull] ActivitySource otherPartyActivitySource,
        [ItemNotNull] [NotNull] IEnumerable<ServerElement> serverElements, ServerFamilies serverFamilies,
        [NotNull] ServerDatabase serverDatabase)
    {
        // If nobody is listening, exit early
        if (!otherPartyActivitySource.HasListeners())
            return;

        // Select is lazy, so each element is anonymized when the loop reaches it, outside the
        // lock.
        var anonServerElements = serverElements.Select(AnonymizeServerElement);

        foreach (var anonServerElement in anonServerElements)
        {
            // The lock is taken per element, so other threads can record between elements.
            lock (ServerElementSet)
            {
                if (!ServerElementSet.Add(anonServerElement)) // returns false if the add fails
                    continue;
                _serverElementSetDirty = true;

                // Also check if the server element is unknown to us
                if (serverDatabase.ContainsServerElement(anonServerElement))
                    continue;

                // Elements the server database already contains are still stored and saved, but
                // produce no activity.
                using var activity = otherPartyActivitySource.StartActivity("NewServerElement");
                activity?.AddTag("ServerFamilies", serverFamilies);
                if (activity is null)
                    continue;
                // The CSV record is made from the anonymized element, with Location and UrlString
                // already blank.
                var telemetryData = anonServerElement.FormatToCsvRecord();
                activity.AddTag("ServerElement", telemetryData);
            }
        }
    }

    [NotNull] [ItemNotNull]
    private static HashSet<ServerDescriptor> ServerDescriptorSet => InitializeServerDescriptorSet.Value;

    [NotNull]
    private static XmlSerializer ServerDescriptorSetSerializer => InitializeServerDescriptorSetSerializer.Value;

    [NotNull] [ItemNotNull]
    private static HashSet<ServerElement> ServerElementSet => InitializeServerElementSet.Value;

    [NotNull]
    private static XmlSerializer ServerElementSetSerializer => InitializeServerElementSetSerializer.Value;

    [CanBeNull]
    private static IWritableDirectory WritableDirectory => InitializeWritableDirectory.Value;

    [NotNull]
    private static readonly Initialize<HashSet<ServerDescriptor>> InitializeServerDescriptorSet =
        new Initialize<HashSet<ServerDescriptor>>(CreateServerDescriptorSet);

    [NotNull]
    private static readonly Initialize<XmlSerializer> InitializeServerDescriptorSetSerializer =
        new Initialize<XmlSerializer>(CreateServerDescriptorSetSerializer);

    [NotNull]
    private static readonly Initialize<HashSet<ServerElement>> InitializeServerElementSet =
        new Initialize<HashSet<ServerElement>>(CreateServerElementSet);

    [NotNull]
    private static readonly Initialize<XmlSerializer> InitializeServerElementSetSerializer =
        new Initialize<XmlSerializer>(CreateServerElementSetSerializer);

    [NotNull]
    private static readonly Initialize<IWritableDirectory> InitializeWritableDirectory =
        new Initialize<IWritableDirectory>(CreateWritableDirectory);

    [NotNull]
    private static ServerDescriptor AnonymizeServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
    {
        // The copy constructor leaves the caller's descriptor unchanged; only the copy loses its
        // authority.
        return new ServerDescriptor(serverDescriptor)
        {
            Authority = "0",
        };
    }

    [NotNull]
    private static ServerElement AnonymizeServerElement([NotNull] ServerElement serverElement)
    {
        // Blanking Location and UrlString lets elements that differ only in location or URL
        // compare equal in the set, if ServerElement equality uses those fields.
        return new ServerElement(serverElement)
        {
            Location = "",
            UrlString = "",
        };
    }

    [NotNull] [ItemNotNull]
    private static HashSet<ServerDescriptor> CreateServerDescriptorSet()
    {
        // Without storage the set lives only in memory, and Flush never writes it.
        if (WritableDirectory is null)
            return new HashSet<ServerDescriptor>();

        var fileInfo = WritableDirectory.GetWritableFileInfo("ServerDescriptorSet.xml");
        var exception = ServerDescriptorSetSerializer.TryDeserialize<HashSet<ServerDescriptor>>(fileInfo,
            out var result);
        // Any deserialization error yields an empty set, and the file is replaced on the next
        // successful Flush.
        if (exception is not null)
        {
            // Recover by creating a new hashset
            return new HashSet<ServerDescriptor>();
        }

        return result;
    }

    [NotNull] [ItemNotNull]
    private static HashSet<ServerElement> CreateServerElementSet()
    {
        if (WritableDirectory is null)
            return new HashSet<ServerElement>();

        var fileInfo = WritableDirectory.GetWritableFileInfo("ServerElementSet.xml");
        var exception =
            ServerElementSetSerializer.TryDeserialize<HashSet<ServerElement>>(fileInfo, out var result);
        if (exception is not null)
        {
            // Recover by creating a new hashset
            return new HashSet<ServerElement>();
        }

        return result;
    }

    [NotNull]
    private static XmlSerializer CreateServerDescriptorSetSerializer()
    {
        // The root element name sets the XML root the file is written and read with, so writer and
        // reader agree.
        return XmlSerializerCache.Instance.GetSerializer(typeof(HashSet<ServerDescriptor>), null, null,
            new XmlRootAttribute("ServerDescriptorSet"), null);
    }

    [NotNull]
    private static XmlSerializer CreateServerElementSetSerializer()
    {
        return XmlSerializerCache.Instance.GetSerializer(typeof(HashSet<ServerElement>), null, null,
            new XmlRootAttribute("ServerElementSet"), null);
    }

    [CanBeNull]
    private static IWritableDirectory CreateWritableDirectory()
    {
        // A null provider disables both loading and saving for every set.
        var telemetryStorageProvider = ApplicationInstance.Running.GetTelemetryStorageProvider();
        if (telemetryStorageProvider is null)
            return null;
        // All telemetry files go into the ClientTelemetry sub-storage of the provider.
        return telemetryStorageProvider.SubStorage("ClientTelemetry").SafeGetWritableDirectory();
    }
}
