using System.Runtime.InteropServices;

using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="IProgress{T}"/>.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class IProgressExtension
{
    /// <summary>
    /// Reports elements of an array to a progress object.
    /// </summary>
    /// <remarks>
    /// The difference of this method from <see cref="IProgress{T}.Report"/> is that the values can be passed
    /// to this method as individual arguments; they are then reported together as an array.
    /// </remarks>
    public static void Report<TElement>([NotNull] this IProgress<TElement[]> progress, [ItemCanBeNull, NotNull] params TElement[] values)
    {
        Always.RequiresNotNull(progress);
        Always.RequiresNotNull(values);

        // The params array itself is reported, so a caller passing an existing array shares it
        // with the progress object.
        progress.Report(values);
    }

    /// <summary>
    /// Returns an array of string progress object from the string progress object.
    /// </summary>
    /// <param name="stringProgress"></param>
    /// <remarks>
    /// The elements of each array reported to the returned object are concatenated, and the resulting string
    /// is reported to the string progress object.
    /// If the array passed into the object is <c>null</c>, an exception is thrown.
    /// </remarks>
    [Pure, NotNull]
    public static IProgress<string[]> ToArrayOfStringProgress([NotNull] this IProgress<string> stringProgress)
    {
        Always.RequiresNotNull(stringProgress);

        return new ActionDefinedProgress<string[]>
        (
            array => stringProgress.Report(string.Concat(array))
        );
    }
}
