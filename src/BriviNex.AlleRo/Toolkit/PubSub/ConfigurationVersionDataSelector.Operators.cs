using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

partial struct ConfigurationVersionDataSelector
{
    /// <summary>
    /// Indicates whether two <see cref="ConfigurationVersionDataSelector"/> values are equal.
    /// </summary>
    [MustUseReturnValue]
    public static bool operator ==(ConfigurationVersionDataSelector left, ConfigurationVersionDataSelector right)
    {
        // Both operators defer to the typed Equals, so they compare all five properties without
        // boxing.
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether two <see cref="ConfigurationVersionDataSelector"/> values are not equal.
    /// </summary>
    [MustUseReturnValue]
    public static bool operator !=(ConfigurationVersionDataSelector left, ConfigurationVersionDataSelector right)
    {
        return !left.Equals(right);
    }
}
