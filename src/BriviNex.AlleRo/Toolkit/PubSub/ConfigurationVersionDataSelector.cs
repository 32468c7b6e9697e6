using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

[CLSCompliant(false)]
[PublicAPI]
[ComVisible(false)]
public partial struct ConfigurationVersionDataSelector
{
    /// <summary>
    /// Initializes a new <see cref="ConfigurationVersionDataSelector"/>.
    /// </summary>
    /// <param name="majorVersion">Major version of the data set metadata.</param>
    /// <param name="minorVersion">Minor version of the data set metadata.</param>
    /// <param name="allowFewerFields">Whether data sets with fewer fields are allowed.</param>
    /// <param name="allowMoreFields">Whether data sets with more fields are allowed.</param>
    /// <param name="relaxed">Whether to use more relaxed comparison algorithm that physically prohibits wrap-arounds.</param>
    public ConfigurationVersionDataSelector(uint majorVersion, uint minorVersion, bool allowFewerFields, bool allowMoreFields, bool relaxed)
    {
        this.AllowFewerFields = allowFewerFields;
        this.AllowMoreFields = allowMoreFields;
        this.MajorVersion = majorVersion;
        this.MinorVersion = minorVersion;
        this.Relaxed = relaxed;
    }

    #region Instance Methods

    /// <summary>
    /// Indicates whether this instance is equal to a specified object (<see cref="ConfigurationVersionDataSelector"/> value).
    /// </summary>
    public bool Equals(ConfigurationVersionDataSelector other)
    {
        // All five properties take part, Relaxed included.
        return
            this.AllowFewerFields == other.AllowFewerFields &&
            this.AllowMoreFields == other.AllowMoreFields &&
            this.MajorVersion == other.MajorVersion &&
            this.MinorVersion == other.MinorVersion &&
            this.Relaxed == other.Relaxed;
    }

    /// <summary>
    /// Determines whether this instance and a specified object have the same value.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>True if the object represents the same value; otherwise, false.</returns>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj is ConfigurationVersionDataSelector selector)
        {
            return this.Equals(selector);
        }
        return false;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Relaxed is not mixed in. Selectors differing only in Relaxed share a hash, and Equals
        // still tells them apart. The uint versions are cast with wrap, so 4294967295 becomes -1.
        unchecked
        {
            var hashCode = this.AllowFewerFields.GetHashCode();
            hashCode = (hashCode * 397) ^ this.AllowMoreFields.GetHashCode();
            hashCode = (hashCode * 397) ^ (int)this.MajorVersion;
            hashCode = (hashCode * 397) ^ (int)this.MinorVersion;
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a fully qualified string representation of this instance.
    /// </summary>
    [MustUseReturnValue]
    public override String ToString()
    {
        var minimumMinorVersionAllowed = this.MinimumMinorVersionAllowed;
        var maximumMinorVersionAllowed = this.MaximumMinorVersionAllowed;
        // Yields "any" for major 0 with the full minor range. Both allow flags give that range, as
        // does AllowFewerFields with Relaxed and minor 0.
        if (minimumMinorVersionAllowed == 0 && maximumMinorVersionAllowed == UInt32.MaxValue && this.MajorVersion == 0)
        {
            return "any";
        }

        var fragments = new List<string>();
        // Major 0 means no major constraint, so it is left out of the text.
        if (this.MajorVersion != 0)
        {
            fragments.Add("major == " + UAVersionTimeUtilities.FormatAsDateTime(this.MajorVersion));
        }
        // Equal bounds occur when neither allow flag is set, unless Relaxed is set with minor 0.
        if (minimumMinorVersionAllowed == maximumMinorVersionAllowed)
        {
            fragments.Add("minor == " + UAVersionTimeUtilities.FormatAsDateTime(minimumMinorVersionAllowed));
        }
        else
        {
            string middle = "minor";
            // A bound at its extreme is omitted. For example, AllowFewerFields alone prints "minor
            // <= x".
            if (minimumMinorVersionAllowed != 0)
            {
                middle = UAVersionTimeUtilities.FormatAsDateTime(minimumMinorVersionAllowed) + " <= " + middle;
            }
            if (maximumMinorVersionAllowed != UInt32.MaxValue)
            {
                middle = middle + " <= " + UAVersionTimeUtilities.FormatAsDateTime(maximumMinorVersionAllowed);
            }
            fragments.Add(middle);
        }
        return String.Join(", ", fragments);
    }

    #endregion

    #region Instance Properties

    /// <summary>
    /// Whether data sets with fewer fields are allowed.
    /// </summary>
    public bool AllowFewerFields { get; }

    /// <summary>
    /// Whether data sets with more fields are allowed.
    /// </summary>
    public bool AllowMoreFields { get; }

    /// <summary>
    /// Major version of the data set metadata.
    /// </summary>
    public uint MajorVersion { get; }

    /// <summary>
    /// Minor version of the data set metadata.
    /// </summary>
    public uint MinorVersion { get; }

    /// <summary>
    /// The maximum validated minor version. Values higher than this are not allowed.
    /// </summary>
    public uint MaximumMinorVersionAllowed
    {
        get
        {
            // Relaxed with MinorVersion 0 lifts the upper bound even without AllowMoreFields.
            if (this.AllowMoreFields || (this.Relaxed && this.MinorVersion == 0))
            {
                return UInt32.MaxValue;
            }
            return this.MinorVersion;
        }
    }

    /// <summary>
    /// The minimum validated minor version. Values lower than this are not allowed.
    /// </summary>
    public uint MinimumMinorVersionAllowed
    {
        get
        {
            if (this.AllowFewerFields)
            {
                return 0;
            }
            return this.MinorVersion;
        }
    }

    /// <summary>
    /// Whether only precise field count is allowed.
    /// </summary>
    public bool PreciseFields => !this.AllowFewerFields && !this.AllowMoreFields;

    /// <summary>
    /// Whether to use more relaxed comparison algorithm that physically prohibits wrap-arounds.
    /// </summary>
    public bool Relaxed { get; }

    #endregion
}
