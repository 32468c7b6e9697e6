using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Extensions;

/// <summary>
/// Contains extension methods for <see cref="UAPubSubConnectionDescriptor"/>.
/// </summary>
[ComVisible(false)]
public static class UAPubSubConnectionDescriptorExtension
{
    /// <summary>
    /// Sets the descriptor to use a capture file rather than a live transport.
    /// </summary>
    /// <param name="pubSubConnectionDescriptor">Subject descriptor.</param>
    /// <param name="captureFileName">Capture file name.</param>
    [Throws(typeof(BadImageFormatException))]
    [Throws(typeof(FileLoadException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    public static void UseEthernetCaptureFile([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] string captureFileName)
    {
        // Both arguments are checked here, before the Pcap assembly is loaded, so null input fails
        // without touching the file system.
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(captureFileName, nameof(captureFileName));

        UsePcapMessageChannelDynamic(pubSubConnectionDescriptor, "BriviNex.Pcap.CaptureDeviceEthernetMessageChannel", captureFileName);
    }

    /// <summary>
    /// Sets the descriptor to use a capture file rather than a live transport.
    /// </summary>
    /// <param name="pubSubConnectionDescriptor">Subject descriptor.</param>
    /// <param name="captureFileName">Capture file name.</param>
    [Throws(typeof(BadImageFormatException))]
    [Throws(typeof(FileLoadException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    public static void UseUdpCaptureFile([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] string captureFileName)
    {
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(captureFileName, nameof(captureFileName));

        UsePcapMessageChannelDynamic(pubSubConnectionDescriptor, "BriviNex.Pcap.CaptureDeviceUdpMessageChannel", captureFileName);
    }

    [NotNull]
    internal static UAPubSubConnectionDescriptor ToPhysical([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] string transportProfileUriString, bool assumeTopicTree, bool force)
    {
        // The copy is physicalized, so the caller's descriptor is never modified.
        var newPubSubConnectionDescriptor = new UAPubSubConnectionDescriptor(pubSubConnectionDescriptor);
        newPubSubConnectionDescriptor.Physicalize(transportProfileUriString, assumeTopicTree, force);
        return newPubSubConnectionDescriptor;
    }

    [Throws(typeof(BadImageFormatException))]
    [Throws(typeof(FileLoadException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    private static void UsePcapMessageChannelDynamic([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] string messageChannelTypeName, [NotNull] string captureFileName)
    {
        // The channel type is resolved from the BriviNex.Pcap assembly at run time, so this
        // library has no compile-time reference to it. Load failures surface as the exceptions
        // declared on the public methods.
        if (AssemblyUtilities.TryLoad("BriviNex.Pcap", out var assembly) is not null)
            assembly = Assembly.LoadFrom("BriviNex.Pcap.dll");

        // This is an assembly-qualified name, such as
        // "BriviNex.Pcap.CaptureDeviceUdpMessageChannel, BriviNex.Pcap, Version=…", so the type
        // can later be created from the string alone.
        var messageChannelTypeNameAndAssemblyName = $"{messageChannelTypeName}, {assembly.FullName}";
        // Setting this custom property replaces any message channel set before; a second call
        // overrides the first.
        pubSubConnectionDescriptor.CustomPropertyValueDictionary[new UAQualifiedName(UAPubSubConnectionDataCustomPropertyNames.MessageChannelBang)] =
            messageChannelTypeNameAndAssemblyName;
        // The file name property is keyed by the channel type name. After switching from Ethernet
        // to UDP, the entry for the earlier type stays in the dictionary.
        pubSubConnectionDescriptor.CustomPropertyValueDictionary[new UAQualifiedName("http://brivinex.com/OpcUA/PubSub", $"{messageChannelTypeName}.CaptureFileName")] = captureFileName;
    }
} // class UAPubSubConnectionDescriptorExtension
