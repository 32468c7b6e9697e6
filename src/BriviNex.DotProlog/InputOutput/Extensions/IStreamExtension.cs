/*
 * Writes a whole string to a stream one character at a time through its Put method.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.InputOutput.Extensions
{
    public static class IStreamExtension
    {
        #region Public Extension Methods

        public static void Write([NotNull] this IStream stream, [NotNull] string value)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresNotNull(value, nameof(value));

            // An empty string puts nothing; characters go out in order from index zero.
            for (var i = 0; i < value.Length; i++)
                stream.Put(value[i]);
        }

        #endregion
    }
}
