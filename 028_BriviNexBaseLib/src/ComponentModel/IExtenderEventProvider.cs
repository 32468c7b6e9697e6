namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
///    An interface for a component that provides extender properties that can be used with a
///    <a href="https://msdn.microsoft.com/en-us/library/0b1bf3y3.aspx">event delegate</a>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IExtenderEventProvider
{
    /// <summary>
    ///    Determines whether this component can extend the specified component.
    /// </summary>
    /// <param name="extendee">
    ///    The object to receive the extender properties. Can be of any type.
    /// </param>
    /// <returns>
    ///    true method if this object can extend the specified object; otherwise false.
    /// </returns>
    bool CanExtend([JetBrains.Annotations.NotNull] object extendee);
}
