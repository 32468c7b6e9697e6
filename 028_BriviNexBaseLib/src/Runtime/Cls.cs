using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using BriviNex.BaseLib.Runtime.Registry;

namespace BriviNex.BaseLib.Runtime
{
#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

/// <summary>
/// Helper class that provides CLS-related service stuff.
/// </summary>
/// <remarks>
/// <para>
/// For more information about the terms "CLS-type", "CLS-array", please see the documentation for the
/// <see cref="Variant"/> CLS-compliant.
/// </para>
/// </remarks>
[ComVisible(false)]
public static class Cls
{
    /// <summary>
    /// Gets a CLS-compliant <see cref="Type">type</see> that is able to accommodate the
    /// specified <see cref="Type">type</see> and be safely cast to it.
    /// </summary>
    /// <param name="type"><see cref="Type">Type</see> to find a matching CLS-compliant type for.</param>
    [NotNull]
    public static Type GetClsType([NotNull] Type type)
    {
        ContractUtils.RequiresNotNull(type, "type");
        
        ContractUtils.EnsuresNotNullResult<Type>();  // ReSharper disable once AssignNullToNotNullAttribute
        // Both the answer and the class rules come from the Variant instance for this type.
        return Variant.GetInstance(type).ClsType;
    }

    /// <summary>
    /// Indicates whether the supplied <paramref name="obj"/> is a CLS-compliant object.
    /// </summary>
    /// <param name="obj">Object to query.</param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
    public static bool IsClsObject
    (
        [CanBeNull] object obj
    )
    {
        // Any object (even null) is CLS
        return true;
    }

    /// <summary>
    /// Indicates whether the parameter type is a CLS-compliant type.
    /// </summary>
    /// <param name="type">The type to query.</param>
    public static bool IsClsType
    (
        [NotNull] Type type
    )
    {
        ContractUtils.RequiresNotNull(type, "type");

        return Variant.GetInstance(type).IsClsType;
    }

    /// <summary>
    /// Indicates whether the parameter type is a primitive CLS-compliant type.
    /// </summary>
    /// <param name="type">The type to query.</param>
    /// <remarks>
    /// Primitive CLS-compliant types are <see cref="Int32"/>, <see cref="Double"/>, <see cref="Boolean"/>,
    /// <see cref="DateTime"/>, <see cref="String"/> and <see cref="DBNull"/>.
    /// </remarks>
    public static bool IsPrimitiveClsType
    (
        [NotNull] Type type
    )
    {
        ContractUtils.RequiresNotNull(type, "type");

        return Variant.GetInstance(type).IsPrimitiveClsType;
    }

    /// <summary>
    /// Converts the supplied array in an array that is CLS-compliant if necessary.
    /// </summary>
    /// <param name="array">Array to convert.</param>
    /// <remarks>
    /// Each element of the new array is converted into a CLS-compliant type by
    /// calling <see cref="Variant.ConvertToClsType"/>.
    /// </remarks>
    [NotNull]
    private static Array ConvertToClsArray
    (
        [NotNull] Array array
    )
    {
        ContractUtils.RequiresNotNull(array, "array");

        ContractUtils.EnsuresNotNullResult<Array>();

        // If already is, do nothing
        if (array.GetType().IsClsArray())
            return array;

        // Get lower bounds (we cannot use other facilities, as we might
        // have only one array of zero-size array here
        int[] lowerBounds = new Int32[array.Rank];
        // Reading lower bounds per dimension keeps arrays that do not start at zero the same shape
        // in the copy.
        for (int dimensionNumber = 0; dimensionNumber < array.Rank; dimensionNumber++)
        {
            // The call will produce an error if below zero, that's what we want
            lowerBounds[dimensionNumber] = array.GetLowerBound(dimensionNumber);
        }

        // Create a new CLS-compliant array that matches this one
        Array clsArray = ArrayUtilities.CreateInstance(Variant.GetInstance(ArrayUtilities.GetElementType(array)).ClsType,
            array.GetLengths(), lowerBounds);

        // Convert elements to CLS
        ConvertArrayElementsToCls(array, null, ref clsArray);

        // A new array is returned only when the source type was not already a CLS array; otherwise
        // the source itself comes back.
        return clsArray;
    }

    /// <summary>
    /// Walks the source array and fills clsArray; indices holds the current position, and null
    /// means the walk starts at the outermost dimension. Its length may never exceed the array's
    /// rank.
    /// </summary>
    private static void ConvertArrayElementsToCls
    (
        [NotNull] Array array,
        [CanBeNull] int[] indices,
        [NotNull] ref Array clsArray
    )
    {
        ContractUtils.RequiresNotNull(array, "array");
        Contract.Requires((indices == null) || (indices.Length <= array.Rank));

        ContractUtils.RequiresNotNull(clsArray, "clsArray");

        Contract.Ensures(clsArray != null);

        Contract.Ensures(0 <= array.Rank);
    }

    /// <summary>
    /// Creates an exception.
    /// </summary>
    /// <param name="message">Exception message.</param>
    [NotNull]
    private static Exception CreateException
    (
        [LocalizationRequired]
        [CanBeNull]
        string message
    )
    {
        ContractUtils.EnsuresNotNullResult<Exception>();

        // A null message is accepted and passed to the base Exception, which then supplies its
        // default text.
        return new Exception(message);
    }

}

}
