using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.PubSub.Engine
{
	/// <summary>
	/// Defines OPC UA PubSub transport profile URI strings.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The website https://reference.opcfoundation.org/Core has the list of registered UA Profiles
	/// at https://reference.opcfoundation.org/Core/Part7/. However, at the time of writing, the UA-PubSub profiles were not included.
	/// Search for the string "pubsub" in that list to find such.
	/// </para>
	/// </remarks>

	[ComVisible(false)]
	public static class UAPubSubTransportProfileUriStrings
	{
		/// <summary>
		/// Gets the string representing the PubSub-AMQP-Json URI.
		/// </summary>
		public const string AmqpJson = "http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp-json";

		/// <summary>
		/// Gets the string representing the PubSub-AMQP-UADP URI.
		/// </summary>
		public const string AmqpUadp = "http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp-uadp";

		/// <summary>
		/// Gets the string representing the PubSub-ETH-UADP URI.
		/// </summary>
		public const string EthUadp = "http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp";

		/// <summary>
		/// Gets the string representing the non-standard PubSub-MQTT-Auto\JSON URI, for when not sure whether the encoding is UADP or JSON.
		/// </summary>
		public const string MqttAutoOrJson = "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-json";

		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Gets the string representing the non-standard PubSub-MQTT-Auto\UADP URI, for when not sure whether the encoding is UADP or JSON.
		/// </summary>
		public const string MqttAutoOrUadp = "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-uadp";

		/// <summary>
		/// Gets the string representing the PubSub-MQTT-Json URI.
		/// </summary>
		public const string MqttJson = "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json";

		/// <summary>
		/// Gets the string representing the PubSub-MQTT-UADP URI.
		/// </summary>
		public const string MqttUadp = "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-uadp";

		/// <summary>
		/// Gets the string representing the PubSub-UDP-UADP URI.
		/// </summary>
		public const string UdpUadp = "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp";

		// ------------------------------------------ DISPLAY NAMES ------------------------------------------

		/// <summary>
		/// Translates a string representing a transport profile display name ("EthUadp") into a string
		/// representing the corresponding URI ("http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp").
		/// </summary>
		/// <param name="displayName">The display name to translate into the URI string.</param>
		/// <returns>The string representing the URI.</returns>
		/// <remarks>
		/// <para>
		/// The relationship between the strings is currently algorithmic. The algorithm splits the CamelCase words,
		/// lowercases them, joins them with hyphens, and adds the "http://opcfoundation.org/UA-Profile/Transport/pubsub-" prefix.
		/// </para>
		/// </remarks>
		[NotNull]
		public static string DisplayNameToUriString([NotNull] string displayName)
		{
			// The empty check that follows catches "" after the null check. Empty input gives an
			// empty string, not the bare prefix.
			Always.RequiresNotNull(displayName, nameof(displayName));

			// Example: "MqttAutoOrJson" gives the words mqtt, auto, or and json, so the result
			// ends in pubsub-mqtt-auto-or-json. That is not the brivinex.com MqttAutoOrJson
			// constant.
			if (string.IsNullOrEmpty(displayName))
				return string.Empty;
			// The alternatives are a leading lowercase run, an uppercase run not followed by
			// lowercase (an acronym), and a capitalised word. Example: "UdpUadp" gives udp and
			// uadp.
			var words = Regex.Matches(displayName, @"(^\p{Ll}+|\p{Lu}+(?!\p{Ll})|\p{Lu}\p{Ll}+)")
				.OfType<Match>().Select(m => m.Value.ToLowerInvariant()).ToArray();
			return $@"http://opcfoundation.org/UA-Profile/Transport/pubsub-{string.Join("-", words)}";
		}

		/// <summary>
		/// Implies a string representing a PubSub transport profile URI ("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json")
		/// from the information contained in the <see cref="Uri"/> <paramref name="resourceUrl"/>.
		/// </summary>
		/// <param name="resourceUrl">The <see cref="Uri"/> to imply the transport profile URI from.</param>
		/// <returns>The string representing the transport profile URI.</returns>
		/// <remarks>
		/// <para>
		/// The string is empty when the transport profile URI cannot be implied from the information in the <paramref name="resourceUrl"/>
		/// in a reliable manner.
		/// </para>
		/// </remarks>
		[NotNull]
		public static string ImplyFromResourceUrl([NotNull] Uri resourceUrl)
		{
			Always.RequiresNotNull(resourceUrl, nameof(resourceUrl));

			// OriginalString keeps the URL as it was written, before Uri normalises it, so the
			// scheme is checked on the raw text.
			return ImplyFromResourceUrlString(resourceUrl.OriginalString);
		}

		/// <summary>
		/// Infers a string representing a PubSub transport profile URI ("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json")
		/// from the information contained in the <see cref="Uri"/> <paramref name="resourceUrl"/>.
		/// </summary>
		/// <param name="resourceUrl">The <see cref="Uri"/> to infer the transport profile URI from.</param>
		/// <returns>The string representing the transport profile URI.</returns>
		/// <remarks>
		/// <para>
		/// The inference is a "best effort" kind of thing, based on heuristics and sometimes a "best guess".
		/// </para>
		/// </remarks>
		[NotNull]
		public static string InferFromResourceUrl([NotNull] Uri resourceUrl)
		{
			Always.RequiresNotNull(resourceUrl, nameof(resourceUrl));

			// Works on the original text, as ImplyFromResourceUrl does.
			return InferFromResourceUrlString(resourceUrl.OriginalString);
		}

		/// <summary>
		/// Implies a string representing a PubSub transport profile URI ("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json")
		/// from a string <paramref name="resourceUrlString"/> representing a URL.
		/// </summary>
		/// <param name="resourceUrlString">The string representing a URL.</param>
		/// <returns>The string representing the transport profile URI.</returns>
		/// <remarks>
		/// <para>
		/// The string is empty when the transport profile URI cannot be implied from the URL string in a reliable manner.
		/// </para>
		/// </remarks>
		[NotNull]
		public static string ImplyFromResourceUrlString([NotNull] string resourceUrlString)
		{
			Always.RequiresNotNull(resourceUrlString, nameof(resourceUrlString));

			// Special schemes

			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "opc.udp"))
				return UdpUadp;
			// Only these two schemes map to a single profile without guessing. Any other scheme
			// gives an empty string.
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "opc.eth"))
				return EthUadp;
			return string.Empty;
		}

		/// <summary>
		/// Infers a string representing a PubSub transport profile URI ("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json")
		/// from a string <paramref name="resourceUrlString"/> representing a URL.
		/// </summary>
		/// <param name="resourceUrlString">The string representing a URL.</param>
		/// <returns>The string representing the transport profile URI.</returns>
		/// <remarks>
		/// <para>
		/// The inference is a "best effort" kind of thing, based on heuristics and sometimes a "best guess".
		/// </para>
		/// </remarks>
		[NotNull]
		public static string InferFromResourceUrlString([NotNull] string resourceUrlString)
		{
			Always.RequiresNotNull(resourceUrlString, nameof(resourceUrlString));

			// Implied by the schemes

			string transportProfileUriString = ImplyFromResourceUrlString(resourceUrlString);
			// Implied results always win, so an opc.udp or opc.eth URL never falls through to the
			// guessing steps below.
			if (!string.IsNullOrEmpty(transportProfileUriString))
				return transportProfileUriString;

			// Explicit schemes

			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "amqp") || // AMQP 1.0
			    UriUtilities.RelaxedHasScheme(resourceUrlString, "amqps")) // AMQP 1.0, SSL/TLS
				return AmqpUadp;

			// Secure schemes (mqtts, ssl, tls, wss) map to the JSON auto profile, and plain ones
			// (mqtt, tcp, ws) to the UADP auto profile. The encoding is still left open by the
			// auto profiles.
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "mqtt")) // MQTT 3.1.1
				return MqttAutoOrUadp;
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "mqtts")) // MQTT 3.1.1, SSL/TLS
				return MqttAutoOrJson;

			// Schemes from OPC UA Part 14, 4.2.4.4.4 ("MQTT Scheme")

			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "ssl")) // MQTT 3.1.1, SSL/TLS
				return MqttAutoOrJson;
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "tcp")) // MQTT 3.1.1
				return MqttAutoOrUadp;
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "tls")) // MQTT 3.1.1, SSL/TLS
				return MqttAutoOrJson;
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "ws")) // MQTT 3.1.1
				return MqttAutoOrUadp;
			if (UriUtilities.RelaxedHasScheme(resourceUrlString, "wss")) // MQTT 3.1.1, SSL/TLS
				return MqttAutoOrJson;

			// File extensions

			string fileLocalPath = UriUtilities.SafeGetFileLocalPath(resourceUrlString);
			// A null path means the string is not a file URL, so the method ends with an empty
			// result.
			if (fileLocalPath != null)
			{
				var extension = PathUtilities.SafeGetExtension(fileLocalPath);
				// A file with no extension, or with .mqtt, is treated as recorded MQTT/JSON
				// traffic. Every other extension is taken to be UDP/UADP.
				if (string.IsNullOrEmpty(extension) || string.Equals(extension, ".mqtt", StringComparison.OrdinalIgnoreCase))
					return MqttAutoOrJson;
				// Assume that any other file is UDP/UADP.
				return UdpUadp;
			}

			// Empty means no inference could be made, matching the empty result of
			// ImplyFromResourceUrlString.
			return string.Empty;
		}

		/// <summary>
		/// Tests whether <paramref name="transportProfileUri"/> has a known transport that uses AMQP.
		/// </summary>
		/// <param name="transportProfileUri">The transport profile URI to test, represented as a string.</param>
		/// <returns>Returns <b>true</b> if the string has a known transport that uses AMQP, otherwise returns <b>false</b>.</returns>
		/// <remarks>
		/// The OPC Foundation registry at https://reference.opcfoundation.org/Core/Part7/ does not include a part for
		/// <c>"...pubsub-amqp-..."</c>, hence this tests are currently quite limited in their scope.
		/// </remarks>
		public static bool IsKnownAmqpTransport([NotNull] string transportProfileUri)
		{
			// Ordinal exact matching: a URI that differs only in case or by a trailing slash is
			// not recognised.
			Always.RequiresNotNull(transportProfileUri, nameof(transportProfileUri));

			// Profiles from OPC UA

			if (transportProfileUri == AmqpJson)
				return true;
			if (transportProfileUri == AmqpUadp)
				return true;

			return false;
		}

		/// <summary>
		/// Tests whether <paramref name="transportProfileUri"/> has a known transport that uses Ethernet.
		/// </summary>
		/// <param name="transportProfileUri">The transport profile URI to test, represented as a string.</param>
		/// <returns>Returns <b>true</b> if the string has a known transport that uses Ethernet, otherwise returns <b>false</b>.</returns>
		/// <remarks>
		/// The OPC Foundation registry at https://reference.opcfoundation.org/Core/Part7/ does not include a part for
		/// <c>"...pubsub-eth-..."</c>, hence this tests are currently quite limited in their scope.
		/// </remarks>
		public static bool IsKnownEthernetTransport([NotNull] string transportProfileUri)
		{
			Always.RequiresNotNull(transportProfileUri, nameof(transportProfileUri));

			// Certified profiles from OPC UA

			if (transportProfileUri == EthUadp)
				return true;

			return false;
		}

		/// <summary>
		/// Tests whether <paramref name="transportProfileUri"/> has a known transport that uses MQTT.
		/// </summary>
		/// <param name="transportProfileUri">The transport profile URI to test, represented as a string.</param>
		/// <returns>Returns <b>true</b> if the string has a known transport that uses MQTT, otherwise returns <b>false</b>.</returns>
		public static bool IsKnownMqttTransport([NotNull] string transportProfileUri)
		{
			// Both the non-standard auto profiles and the standard MQTT profiles count as MQTT, so
			// the inferred profiles pass this test.
			Always.RequiresNotNull(transportProfileUri, nameof(transportProfileUri));

			// Non-standard profiles

			if (transportProfileUri == MqttAutoOrJson)
				return true;
			if (transportProfileUri == MqttAutoOrUadp)
				return true;

			// Profiles from OPC UA

			if (transportProfileUri == MqttUadp)
				return true;
			if (transportProfileUri == MqttJson)
				return true;

			return false;
		}

		/// <summary>
		/// Tests whether <paramref name="transportProfileUri"/> has a known transport that uses UDP.
		/// </summary>
		/// <param name="transportProfileUri">The transport profile URI to test, represented as a string.</param>
		/// <returns>Returns <b>true</b> if the string has a known transport that uses UDP, otherwise returns <b>false</b>.</returns>
		public static bool IsKnownUdpTransport([NotNull] string transportProfileUri)
		{
			// Only UdpUadp counts; inferred file resources map to this profile.
			Always.RequiresNotNull(transportProfileUri, nameof(transportProfileUri));

			// Certified profiles from OPC UA

			if (transportProfileUri == UdpUadp)
				return true;

			return false;
		}

		/// <summary>
		/// Translates a non-standard PubSub transport profile URI that leaves the message encoding open, e.g., "pubsub-mqtt-auto-json",
		/// into the corresponding standard transport profile URI used for subscribing, e.g., "pubsub-mqtt-json".
		/// </summary>
		/// <param name="transportProfileUriString">The transport profile URI string to translate.</param>
		/// <returns>The resulting transport profile URI string.</returns>
		/// <remarks>
		/// <para>Other transport profile URI strings are returned unchanged.</para>
		/// </remarks>
		[NotNull]
		public static string ToSubscribeProfileUriString([NotNull] string transportProfileUriString)
		{
			Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

			switch (transportProfileUriString)
			{
				// Standard and unknown URIs come back unchanged, so calling this twice gives the
				// same result as calling it once.
				default:
					// Others stay unchanged
					return transportProfileUriString;
				// Only the two auto profiles are rewritten, each to the standard MQTT profile
				// whose encoding suffix matches its own.
				case MqttAutoOrJson:
					return MqttJson;
				case MqttAutoOrUadp:
					return MqttUadp;
			}
		}
	}
}
