/*
 * Declares a two-way lookup between objects and names: one method finds the name for a value, the
 * other finds the value for a name, and each returns whether the lookup succeeded.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface INamedValues
    {
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="1#")]
        bool FindName([CanBeNull] object value, [CanBeNull] out string name);

        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        bool FindValue([NotNull] string name, [CanBeNull] out object value);
    }
}
