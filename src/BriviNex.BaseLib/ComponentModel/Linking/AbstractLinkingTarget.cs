namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// Abstract linking target.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Abstract Linking Target")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public abstract class AbstractLinkingTarget : Object2
{
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="dataType">The type of the target value to get.</param>
    /// <returns>
    /// The value.
    /// </returns>
    [Throws(typeof(TargetAccessException))]
    [CanBeNull]
    public abstract object GetValue([NotNull] Type dataType);

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="dataType">The type of the target value to set.</param>
    /// <param name="value">The value to set.</param>
    [Throws(typeof(TargetAccessException))]
    public abstract void SetValue([NotNull] Type dataType, object? value);
}
