/*
 * Points a PubSub connection descriptor at a UDP message channel type from a separately loaded
 * assembly, by writing two entries into the descriptor's custom property dictionary. The
 * one-argument overload passes an empty capture file name to the two-argument one.
 */
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class UAPubSubConnectionDescriptorExtension
	{
		#region Public methods

		public static void UseCaptureDeviceUdpMessageChannel([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor)
		{
			Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
			// The empty string is still written under the capture file name key, so that key
			// always exists after either overload runs.
			UseCaptureDeviceUdpMessageChannel(pubSubConnectionDescriptor, string.Empty);
		}

		public static void UseCaptureDeviceUdpMessageChannel([NotNull] this UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
			[NotNull] string captureFileName)
		{
			Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
			// Both arguments go through Always.RequiresNotNull before Assembly.Load, which throws
			// if the assembly cannot be found, so in that case neither key is written.
			Always.RequiresNotNull(captureFileName, nameof(captureFileName));

			// Load the PCAP extension assembly
			var pcapAssembly = Assembly.Load("BriviNex.Pcap");

			// Construct assembly-qualified name
			var componentTypeName = "BriviNex.Pcap.CaptureDeviceUdpMessageChannel, " + pcapAssembly.FullName;

			// Set MessageChannel
			pubSubConnectionDescriptor.CustomPropertyValueDictionary[new UAQualifiedName("http://brivinex.com/OpcUA/PubSub", "MessageChannel!")] = componentTypeName;
			// Both keys share one namespace; an existing value under either key is overwritten, so
			// repeated calls keep only the last values.
			pubSubConnectionDescriptor.CustomPropertyValueDictionary[new UAQualifiedName("http://brivinex.com/OpcUA/PubSub", "MessageChannel.CaptureFileName")] = captureFileName;
		}

		#endregion
	}
}
