using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs
{
/// <summary>
/// Defines a method that converts the object to an <see cref="ITreeEnumerator"/>.
/// </summary>
/// <typeparam name="T">
/// The type of objects to enumerate.
/// </typeparam>
[ComVisible(false)]
public interface ITreeEnumerable<T>
{
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    #region Usage Example
    /// <example>
    /// <code>
    /// ITreeEnumerator&lt;string&gt; strings = ...;
    /// while (strings.MoveNext())
    /// {
    ///     if (strings.Current == "ABC") System.Diagnostics.Trace.WriteLine("It's ABC");
    /// }
    /// </code>
    /// </example>
    #endregion
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    ITreeEnumerator<T> GetTreeEnumerator();
}

} // namespace BriviNex.BaseLib.Graphs
