using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    /// <summary>
    /// Utilities for <see cref="DAVtq"/>.
    /// </summary>
    [ComVisible(false)]
    public static class DAVtqUtilities
    {
        /// <summary>
        /// Determines, whether the <see cref="DAVtq"/> instance is valid (it has a matching
        /// <see cref="DAVtq"/>.<see cref="DAVtq.Value">.Value</see>) for the specified generic type parameter.
        /// </summary>
        [MustUseReturnValue]
        [PureAttribute]
        public static bool IsValid<TValue>([NotNull] DAVtq vtq)
        {
            // Throws ArgumentNullException for a null vtq before the value is looked at.
            Always.RequiresNotNull(vtq, nameof(vtq));

            // A null value counts as valid for any TValue, because the "is" test alone would
            // reject it.
            return vtq.Value == null || vtq.Value is TValue;
        }
    }
}
