namespace BriviNex.BaseLib.Collections.Generic;

/// <summary>
/// A sequence whose elements are never <b>null</b>.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
/// <remarks>
/// The interface adds no members; it marks the sequence so that checks for <b>null</b> elements can be skipped.
/// </remarks>
[ComVisible(false)]
public interface INonNullEnumerable<out T> : IEnumerable<T>
{
}
