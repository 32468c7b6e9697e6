/*
 * Declares a contract that pairs each object and type operation with a backward counterpart, and
 * adds two boolean checks that take a non-null object.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Data
{
[CLSCompliant(true)]
[ComVisible(false)]
public interface IObjectTransformer
{
    bool DoesTransformBackObjectTo([NotNull] object obj);

    bool DoesTransformObjectTo([NotNull] object obj);

    [NotNull]
    object TransformBackObject([NotNull] object obj);

    [NotNull]
    object TransformObject([NotNull] object obj);

    [NotNull]
    Type TransformBackType([NotNull] Type type);

    [NotNull]
    Type TransformType([NotNull] Type type);
}

}
