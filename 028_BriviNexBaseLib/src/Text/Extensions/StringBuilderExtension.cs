using System.Diagnostics.CodeAnalysis;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Text.Extensions
{

#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

/// <summary>
/// Provides extension methods that work on the <see cref="StringBuilder"/> class.
/// </summary>
[ComVisible(false)]
public static class StringBuilderExtension
{
    /// <summary>
    /// Determines whether the <see cref="StringBuilder"/> is empty, that is it has the length of zero.
    /// </summary>
    /// <param name="stringBuilder">
    /// The <see cref="StringBuilder"/> instance looked at.
    /// </param>
    /// <remarks>
    /// This is exactly the same as <see cref="StringBuilder.Length">stringBuilder.Length == 0</see>,
    /// sometimes this or reverse logic may be shorter.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public static bool IsEmpty
    (
        [NotNull] this StringBuilder stringBuilder
    )
    {
        ContractUtils.RequiresNotNull(stringBuilder, "stringBuilder");

        // This should be equivalent to "stringBuilder.Length == 0"
        return stringBuilder.ToString().Length == 0;
    }


    /// <summary>
    /// Removes the end strings of characters from this instance.
    /// </summary>
    /// <param name="stringBuilder">
    /// The <see cref="StringBuilder"/> instance being operated on.
    /// </param>
    /// <param name="startIndex">The starting zero-based position.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [NotNull]
    public static StringBuilder Remove
    (
        [NotNull] this StringBuilder stringBuilder,
        int startIndex
    )
    {
        ContractUtils.RequiresNotNull(stringBuilder, "stringBuilder");
        // startIndex equal to Length is allowed and removes nothing. For a buffer of length 10 and
        // startIndex 4, six characters are removed.
        Contract.Requires((startIndex >= 0) && (startIndex <= stringBuilder.Length));
        ContractUtils.EnsuresNotNullResult<StringBuilder>();

        // Returns the same instance so calls can be chained.
        return stringBuilder.Remove(startIndex, stringBuilder.Length - startIndex);
    }

    /// <summary>
    /// Removes all characters of this instance.
    /// </summary>
    /// <param name="stringBuilder">
    /// The <see cref="StringBuilder"/> instance being operated on.
    /// </param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [NotNull]
    public static StringBuilder Remove
    (
        [NotNull] this StringBuilder stringBuilder
    )
    {
        ContractUtils.RequiresNotNull(stringBuilder, "stringBuilder");
        ContractUtils.EnsuresNotNullResult<StringBuilder>();

        // Empties the buffer in place and returns it; an already empty buffer is left unchanged.
        return stringBuilder.Remove(0, stringBuilder.Length);
    }

}

}
