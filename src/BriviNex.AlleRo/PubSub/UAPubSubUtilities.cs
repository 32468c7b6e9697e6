/*
 * Static helpers for OPC UA PubSub. They turn typed publisher Ids into "[TypeName]value" text and
 * parse that text back. They build timestamp strings whose sub-second digits are grouped with
 * commas. A set of switch-based predicates classifies transport profile URI strings by scheme,
 * message encoding and whether the transport uses a broker or datagrams. Profile names and URI
 * strings come from one shared named-value table over UAPubSubTransportProfileUriStrings, created
 * through an Initialize wrapper. The static constructor registers the default "opc.udp" port
 * before any member of the class runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Utility and convenience members related to OPC UA PubSub protocol.
/// </summary>
[ComVisible(false)]
// ReSharper disable once InconsistentNaming
public static class UAPubSubUtilities
{
    /// <summary>
    /// The extension includes the leading dot, so it can be appended directly to a file name.
    /// </summary>
    public const string UABinaryFileExtension = ".uabinary";

    /// <summary>
    /// Encodes an internal representation of the publisher Id.
    /// </summary>
    /// <param name="publisherId">Publisher Id.</param>
    /// <returns>The resulting string.</returns>
    [NotNull]
    public static string FormatInternalPublisherId([CanBeNull] object publisherId)
    {
        // A null publisher Id gives "[]" because both the type name and the value interpolate as
        // empty. A byte 5 gives "[Byte]5", and a ushort gives "[UInt16]...". These are the CLR
        // short type names that ParseInternalPublisherId accepts as tags. Invariant formatting
        // keeps the number text independent of the current culture.
        return FormattableString.Invariant($"[{publisherId?.GetType().Name}]{publisherId}");
    }
    
    /// <summary>
    /// Decodes an internal representation of the publisher Id.
    /// </summary>
    /// <param name="input">String representation of the value.</param>
    /// <param name="ignoreCase">If <c>true</c>, case-insensitive; if <c>false</c>, case-sensitive.</param>
    /// <returns>The resulting value.</returns>
    /// <exception cref="FormatException">The input value is not in proper format.</exception>
    /// <exception cref="ArgumentException">The input value is not part of the allowed range.</exception>
    /// <exception cref="ArgumentNullException">Input is null.</exception>
    /// <exception cref="OverflowException">The value is outside of the allowed range for the specified type.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static object ParseInternalPublisherId([NotNull] string input, bool ignoreCase)
    {
        // Null is rejected here, so the check below can only fail for an empty string or a wrong
        // first character.
        Always.RequiresNotNull(input, nameof(input));

        // We expect that the first character is a '['
        if (string.IsNullOrEmpty(input) || input[0] != '[')
        {
            throw new FormatException($"The OPC UA publisher Id \"{input}\" does not start with '['.")
                .SetErrorId("BriviNex.{D19C3B70}");
        }
        // Next, try to find ']'
        var endOfType = input.IndexOf(']');
        // IndexOf finds the first ']', so a String value may itself contain brackets:
        // "[String]a]b" gives tag "String" and value "a]b".
        if (endOfType == -1)
        {
            throw new FormatException($"In OPC UA publisher Id \"{input}\", a closing square bracket ']' is missing.")
                .SetErrorId("BriviNex.{9A342963}");
        }
        // The string so far got us the tag or type (Int32, UInt16, String, Empty, ...)
        var tagString = input.Mid(1, endOfType - 1);
        
        // Show the remainder part
        var valueString = input.Mid(endOfType + 1);

        // Handle the empty/null case
        if (string.IsNullOrEmpty(tagString))
        {
            // "[]" followed by anything decodes to null, which is the inverse of formatting a null
            // publisher Id; the text after the bracket is not examined.
            return null;
        }
        
        // From here: while parsing, we behave based on the type (tag)
        var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        // Tags are tested in this fixed order, and ignoreCase lets "[byte]7" match too. For
        // numeric tags, Parse throws FormatException for non-numeric text and OverflowException
        // when out of range, so "[Byte]256" fails while "[Byte]255" returns 255.
        if (string.Equals(tagString, "Byte", comparison))
        {
            var result = byte.Parse(valueString, CultureInfo.InvariantCulture);
            // Zero is rejected for every numeric tag, so "[Byte]0" throws ArgumentException even
            // though it parses.
            if (result == 0)
            {
                throw new ArgumentException("Zero Byte publisher Id is invalid.")
                    .SetErrorId("BriviNex.{6993C5D0}");
            }
            // The value comes back boxed as the exact CLR type named by the tag, so a formatted Id
            // round-trips to the same type.
            return result;
        }
        if (string.Equals(tagString, "UInt16", comparison))
        {
            var result = ushort.Parse(valueString, CultureInfo.InvariantCulture);
            if (result == 0)
            {
                throw new ArgumentException("Zero UInt16 publisher Id is invalid.")
                    .SetErrorId("BriviNex.{48346BB6}");
            }
            return result;
        }
        if (string.Equals(tagString, "UInt32", comparison))
        {
            var result = uint.Parse(valueString, CultureInfo.InvariantCulture);
            if (result == 0)
            {
                throw new ArgumentException("Zero UInt32 publisher Id is invalid.")
                    .SetErrorId("BriviNex.{B12BC0D8}");
            }
            return result;
        }
        if (string.Equals(tagString, "UInt64", comparison))
        {
            var result = ulong.Parse(valueString, CultureInfo.InvariantCulture);
            if (result == 0)
            {
                throw new ArgumentException("Zero UInt64 publisher Id is invalid.")
                    .SetErrorId("BriviNex.{21ADBF98}");
            }
            return result;
        }
        if (string.Equals(tagString, "String", comparison))
        {
            // Only a missing value is rejected; "[String] " returns a single space.
            if (string.IsNullOrEmpty(valueString))
            {
                throw new ArgumentException("Empty String publisher Id is invalid.")
                    .SetErrorId("BriviNex.{5493396E}");
            }
            // The text after ']' is returned verbatim, with no trimming or unescaping.
            return valueString;
        }
        // If we are here, it means that the tag is invalid.
        var exception = new FormatException($"In OPC UA publisher Id \"{input}\", the type \"{tagString}\" is invalid. Valid type is either an empty string, or Byte/UInt16/UInt32/UInt64/String.")
            .SetErrorId("BriviNex.{FC39B970}");
        // ReSharper disable once InvertIf
        if (!ignoreCase)
        {
            // This hint is only useful in case-sensitive mode, where a tag such as "uint32" lands
            // here but would be accepted with ignoreCase.
            exception.AddDetail("The value is case-sensitive.");
        }

        throw exception;
    }

    /// <summary>
    /// Returns a string specifying micro-second timestamp.
    /// </summary>
    /// <param name="dateTime">Source value.</param>
    /// <returns>Constructed string.</returns>
    [NotNull]
    public static string FormatTimestamp(DateTime dateTime)
    {
        // The seven fractional digits are 100-nanosecond ticks. The quoted literals fix the date
        // and time separators regardless of culture.
        var microAsString = dateTime.ToString("yyyy'-'MM'-'dd' 'HH':'mm':'ss.fffffff");
        // Inserting a comma before the last four characters turns a fraction of ".1234567" into
        // ".123,4567".
        var withCommaBeforeLast4 = microAsString.Insert(microAsString.Length - 4, ",");
        // A second comma before the final character gives ".123,456,7": milliseconds, then
        // microseconds, then the single 100-ns digit.
        return withCommaBeforeLast4.Insert(withCommaBeforeLast4.Length - 1, ",");
    }

    /// <summary>
    /// Returns a string specifying micro-second timestamp.
    /// </summary>
    /// <param name="dateTime">Source date-time value.</param>
    /// <param name="picoseconds">Source picosecond value.</param>
    /// <returns>Constructed string.</returns>
    [NotNull]
    public static string FormatTimestampAndPicoseconds(DateTime dateTime, int picoseconds)
    {
        // 99999 is the largest value that fits the five-digit pattern used below.
        Always.Requires(picoseconds >= 0 && picoseconds <= 99999, nameof(picoseconds));

        // The timestamp already ends with the 100-ns digit, so the picosecond text is appended
        // directly after it.
        var withoutLast4 = FormatTimestamp(dateTime);

        // With the invariant culture, "00,000" zero-pads to five digits with a group comma. For
        // example, 12345 gives "12,345" and 7 gives "00,007". Within the allowed range the result
        // is always six characters, with the comma at index 2. LeftExcept(1) is then applied
        // before the text is appended.
        var last4 = picoseconds.ToString("00,000", CultureInfo.InvariantCulture);
        last4 = last4.LeftExcept(1);

        var result = withoutLast4 + last4;

        return result;
    }
    
    /// <summary>
    /// Returns the standard names of OPC UA PubSub transport profiles.
    /// </summary>
    /// <returns>Enumerable sequence of names.</returns>
    [NotNull]
    public static IEnumerable<string> GetStandardTransportProfileNames()
    {
        // Names come from the shared table, whose members are those of
        // UAPubSubTransportProfileUriStrings.
        return StandardTransportProfileUriStringNamedValues.GetNames();
    }

    /// <summary>
    /// Returns URI strings of OPC UA PubSub transport profiles.
    /// </summary>
    /// <returns>Enumerable sequence of URI strings.</returns>
    [NotNull]
    public static IEnumerable<string> GetStandardTransportProfileUriStrings()
    {
        // Table values are returned as strings, the counterparts of the names from
        // GetStandardTransportProfileNames.
        return StandardTransportProfileUriStringNamedValues.GetValues().Cast<string>();
    }

    /// <summary>
    /// Infers a CTT Info transport scheme from a transport profile URI string.
    /// </summary>
    /// <param name="transportProfileUriString">The profile URI string.</param>
    /// <returns>The inferred transport scheme, or an empty string if no mapping is known.</returns>
    [NotNull]
    public static string InferredTransportScheme([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // Matching is an exact, case-sensitive comparison against the known profile constants. An
        // unrecognized URI yields "", so callers must treat an empty result as no known scheme.
        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
                return "amqp";
            case UAPubSubTransportProfileUriStrings.EthUadp:
                return "opc.eth";
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
                return "mqtt";
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return "opc.udp";
            default:
                return "";
        }
    }

    /// <summary>
    /// True only for the pure JSON profiles of AMQP and MQTT; the MQTT AutoOr profiles return false
    /// here. Each transport predicate below lists every known profile explicitly and returns false
    /// for unknown URIs. A newly added profile constant must therefore be placed in every switch,
    /// or it silently falls to false.
    /// </summary>
    public static bool TransportAlwaysSubscribesToJson([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// True for the four pure UADP profiles, including Ethernet and UDP. For every known profile, a
    /// true result here implies a true result from TransportPossiblySubscribesToUadp.
    /// </summary>
    public static bool TransportAlwaysSubscribesToUadp([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// For every known profile this is the exact complement of TransportIsDatagram: the AMQP and
    /// MQTT profiles are broker-based, and the Ethernet and UDP profiles are not. Unknown URIs are
    /// false in both, so neither predicate can be inferred from the other.
    /// </summary>
    public static bool TransportIsBroker([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Only the Ethernet and UDP UADP profiles are datagram transports.
    /// </summary>
    public static bool TransportIsDatagram([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Both MQTT AutoOr profiles are true here and in TransportPossiblySubscribesToUadp, so a
    /// subscriber on those profiles must be ready for either encoding.
    /// </summary>
    public static bool TransportPossiblySubscribesToJson([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// False only for the pure JSON profiles, among known profiles.
    /// </summary>
    public static bool TransportPossiblySubscribesToUadp([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Publishing picks one encoding: for each known profile, exactly one of this method and
    /// TransportPublishesToUadp returns true. MqttAutoOrJson publishes JSON and MqttAutoOrUadp
    /// publishes UADP.
    /// </summary>
    public static bool TransportPublishesToJson([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Mirror of TransportPublishesToJson for known profiles; unknown URIs are false in both.
    /// </summary>
    public static bool TransportPublishesToUadp([NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        switch (transportProfileUriString)
        {
            case UAPubSubTransportProfileUriStrings.AmqpUadp:
            case UAPubSubTransportProfileUriStrings.MqttUadp:
            case UAPubSubTransportProfileUriStrings.EthUadp:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrUadp:
            case UAPubSubTransportProfileUriStrings.UdpUadp:
                return true;
            case UAPubSubTransportProfileUriStrings.AmqpJson:
            case UAPubSubTransportProfileUriStrings.MqttJson:
            case UAPubSubTransportProfileUriStrings.MqttAutoOrJson:
                return false;
            default:
                return false;
        }
    }

    internal static bool FindTransportProfileName([NotNull] string uriString, [CanBeNull] out string name)
    {
        // The lookup goes from URI string to member name in the shared table; the result and the
        // out value come straight from FindName.
        return StandardTransportProfileUriStringNamedValues.FindName(uriString, out name);
    }

    internal static bool FindTransportProfileUriString([NotNull] string name, [CanBeNull] out string uriString)
    {
        // The out value is set up front so it is null whenever the method returns false.
        uriString = null;
        if (!StandardTransportProfileUriStringNamedValues.FindValue(name, out var value))
        {
            return false;
        }

        // The table's values are cast back to string for the caller.
        uriString = (string)value;
        return true;
    }

    /// <summary>
    /// Subscribing identifies fields by index whenever UADP may be received. For the MQTT AutoOr
    /// profiles, both this method and TransportsFieldNamesInSubscribe return true.
    /// </summary>
    internal static bool TransportsFieldIndexesInSubscribe([NotNull] string transportProfileUriString)
    {
        return TransportPossiblySubscribesToUadp(transportProfileUriString);
    }

    /// <summary>
    /// Field names are carried whenever JSON may be received.
    /// </summary>
    internal static bool TransportsFieldNamesInSubscribe([NotNull] string transportProfileUriString)
    {
        return TransportPossiblySubscribesToJson(transportProfileUriString);
    }

    internal static bool TransportPossiblyUsesJson([NotNull] string transportProfileUriString)
    {
        // For the known profiles shown, every profile that publishes JSON may also subscribe to
        // JSON. The result therefore matches TransportPossiblySubscribesToJson alone, and the
        // publish check only matters for URIs outside these switches.
        return TransportPublishesToJson(transportProfileUriString) || TransportPossiblySubscribesToJson(transportProfileUriString);
    }

    internal static bool TransportUsesTopicTree([NotNull] string transportProfileUriString)
    {
        // PassThroughNonNull rejects null and passes the argument on; the MQTT classification
        // itself is delegated to UAPubSubTransportProfileUriStrings.
        return UAPubSubTransportProfileUriStrings.IsKnownMqttTransport(
            Check.PassThroughNonNull(transportProfileUriString, nameof(transportProfileUriString)));
    }
    
    /// <summary>
    /// Static field initializers run before the static constructor body, so this wrapper exists
    /// before the port registration runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Initialize<INamedValues> InitializeStandardTransportProfileUriStringNamedValues =
        new(CreateStandardTransportProfileUriStringNamedValues);

    /// <summary>
    /// Every name and URI lookup in this class goes through this property, so all of them share the
    /// single table held by the wrapper.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static INamedValues StandardTransportProfileUriStringNamedValues =>
        InitializeStandardTransportProfileUriStringNamedValues.Value;

    [NotNull]
    private static INamedValues CreateStandardTransportProfileUriStringNamedValues()
    {
        // Built by reflection over UAPubSubTransportProfileUriStrings with string as the value
        // type. The member names and their string values become the profile names and URI strings
        // used above.
        return new PropertyOrFieldNamedValues(
            null, typeof(UAPubSubTransportProfileUriStrings), typeof(string));
    }

    #region Post initialization

    /// <summary>
    /// Runs once, before the first use of any member of this class, so the "opc.udp" scheme has its
    /// default port before any PubSub code here is reached. 4840 is passed to UriUtilities as the
    /// port for that scheme.
    /// </summary>
    static UAPubSubUtilities()
    {
        // Register the default port for the "opc.udp" URL scheme.
        UriUtilities.RegisterDefaultPort("opc.udp", 4840);
    }

    #endregion
}
