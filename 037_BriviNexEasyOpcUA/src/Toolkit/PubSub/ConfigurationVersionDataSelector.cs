#nullable enable

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

/// <summary>
/// For internal use only. Selects the configuration versions of data sets that may be converted.
/// </summary>
[System.CLSCompliant(false)]
[ComVisible(false)]
public struct ConfigurationVersionDataSelector
{
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public ConfigurationVersionDataSelector(uint majorVersion, uint minorVersion, bool allowFewerFields, bool allowMoreFields, bool relaxed)
    {
        AllowFewerFields = allowFewerFields;
        AllowMoreFields = allowMoreFields;
        MajorVersion = majorVersion;
        MinorVersion = minorVersion;
        Relaxed = relaxed;
    }

    /// <summary>
    /// Test for equality.
    /// </summary>
    public static bool operator ==(ConfigurationVersionDataSelector left, ConfigurationVersionDataSelector right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Test for inequality.
    /// </summary>
    public static bool operator !=(ConfigurationVersionDataSelector left, ConfigurationVersionDataSelector right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Flag whether or not conversions from datasets having fewer fields are allowed.
    /// </summary>
    public bool AllowFewerFields { get; }

    /// <summary>
    /// Flag whether or not conversions from datasets having more fields are allowed.
    /// </summary>
    public bool AllowMoreFields { get; }

    /// <summary>
    /// Configured major version (or zero for any major version).
    /// </summary>
    public uint MajorVersion { get; }

    /// <summary>
    /// Configured minor version (which is the minimum requires minor version).
    /// </summary>
    public uint MinorVersion { get; }

    /// <summary>
    /// Effective maximum allowed minor version. Meaningless if MajorVersion is zero and MinorVersion is zero.
    /// </summary>
    public uint MaximumMinorVersionAllowed
    {
        get
        {
            // More fields allowed, or relaxed with minor 0, removes the upper bound on the minor
            // version; otherwise the configured minor is the maximum.
            return !AllowMoreFields && !(Relaxed && MinorVersion == 0) ? MinorVersion : uint.MaxValue;
        }
    }

    /// <summary>
    /// Effective minimum allowed minor version. Meaningless if MajorVersion is zero and MinorVersion is zero.
    /// </summary>
    public uint MinimumMinorVersionAllowed => !AllowFewerFields ? MinorVersion : 0;

    /// <summary>
    /// Flag whether the selector wants to match on precise, not relaxed fields count.
    /// </summary>
    public bool PreciseFields => !AllowFewerFields && !AllowMoreFields;

    /// <summary>
    /// Indicates whether the version numbers are treated in a relaxed manner.
    /// Relaxed usually means that a valid minor version of zero can fall back to any minor version.
    /// </summary>
    public bool Relaxed { get; }

    /// <summary>
    /// Indicates whether the current instance is equal to another instance of the same type.
    /// </summary>
    public bool Equals(ConfigurationVersionDataSelector other)
    {
        return AllowFewerFields == other.AllowFewerFields &&
               AllowMoreFields == other.AllowMoreFields &&
               MajorVersion == other.MajorVersion &&
               MinorVersion == other.MinorVersion &&
               Relaxed == other.Relaxed;
    }

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        return obj is ConfigurationVersionDataSelector selector && Equals(selector);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // Relaxed is left out of the hash; equal values still hash equal, selectors that
            // differ only in Relaxed just collide.
            var hashCode = AllowFewerFields.GetHashCode();
            hashCode = (hashCode * 397) ^ AllowMoreFields.GetHashCode();
            // Version casts wrap large uint values into negative ints inside the unchecked block;
            // only the bits matter for hashing.
            hashCode = (hashCode * 397) ^ (int) MajorVersion;
            hashCode = (hashCode * 397) ^ (int) MinorVersion;
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        var minimumMinorVersionAllowed = MinimumMinorVersionAllowed;
        var maximumMinorVersionAllowed = MaximumMinorVersionAllowed;
        // A selector with no major version and an open minor range prints as "any".
        if (minimumMinorVersionAllowed == 0 && maximumMinorVersionAllowed == uint.MaxValue && MajorVersion == 0u)
        {
            return "any";
        }
        var list = new List<string>();
        if (MajorVersion != 0u)
        {
            list.Add("major == " + UAVersionTimeUtilities.FormatAsDateTime(MajorVersion));
        }
        // A range with equal bounds prints as a single equality on minor.
        if (minimumMinorVersionAllowed == maximumMinorVersionAllowed)
        {
            list.Add("minor == " + UAVersionTimeUtilities.FormatAsDateTime(minimumMinorVersionAllowed));
        }
        else
        {
            var minorPart = "minor";
            // Zero and uint.MaxValue mean no bound, so those sides are omitted from the range
            // text.
            if (minimumMinorVersionAllowed != 0)
            {
                minorPart = UAVersionTimeUtilities.FormatAsDateTime(minimumMinorVersionAllowed) + " <= " + minorPart;
            }
            if (maximumMinorVersionAllowed != uint.MaxValue)
            {
                minorPart += " <= " + UAVersionTimeUtilities.FormatAsDateTime(maximumMinorVersionAllowed);
            }
            list.Add(minorPart);
        }
        return string.Join(", ", list);
    }
}
