namespace BriviNex.EasyOpc.DataAccess.Utilities;

using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

/// <summary>
///   Provides static methods that support the DAVtq class.
/// </summary>
/// <remarks>
///   Usually applied to objects obtained from the results
///   of OPC reads, namely the <see cref="DAVtq" /> objects.
/// </remarks>
[ComVisible(false)]
public static class DAVtqUtilities
{
    /// <summary>
    ///   Determines whether the contents of the specified <see cref="DAVtq" /> is a valid value
    ///   of the specified type.
    /// </summary>
    /// <param name="vtq">
    ///   <b>DAVtq</b> object to test. Cannot be <b>null</b>.
    /// </param>
    /// <returns>
    ///   <b>true</b> if the value is <b>null</b> or it is an instance of <b>TValue</b>;
    ///   <b>false</b> otherwise.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///   Argument <paramref name="vtq" /> is <b>null</b>.
    /// </exception>
    [Pure]
    public static bool IsValid<TValue>([NotNull] DAVtq vtq)
    {
        // A null vtq throws; only the value inside may be null.
        Always.RequiresNotNull(vtq, nameof(vtq));

        // A null value counts as valid for any TValue, because the is test alone returns false for
        // null.
        return vtq.Value == null || vtq.Value is TValue;
    }
}
