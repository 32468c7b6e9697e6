using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Runtime
{
    /// <summary>
    ///   Provides utilities for determination of CLS-compliance and CLS transformations.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class Cls
    {
        /// <summary>
        ///   Gets the CLS type corresponding to the specified <see cref="System.Type"/> object.
        /// </summary>
        /// <param name="type">
        ///   <see cref="System.Type"/> object to get the CLS type from.
        ///   Must not be <c>null</c>.
        /// </param>
        /// <returns>
        ///   <see cref="System.Type"/> object corresponding to a CLS type, or <c>null</c> if the
        ///   specified type does not have a corresponding CLS type.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static Type FindClsType([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Swallows the mapping failure and returns null instead, unlike GetClsType.
            return TryGetClsType(type, out var result) ? result : null;
        }

        /// <summary>
        ///   Gets the CLS type corresponding to the specified <see cref="System.Type"/> object, or throws an exception.
        /// </summary>
        /// <param name="type">
        ///   <see cref="System.Type"/> object to get the CLS type from.
        ///   Must not be <c>null</c>.
        /// </param>
        /// <returns>
        ///   <see cref="System.Type"/> object corresponding to a CLS type.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static Type GetClsType([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return TryGetClsType(type, out var result)
                ? result
                : throw new ArgumentException("The type does not have a corresponding CLS type.").
                    SetErrorId("BriviNex.{4EE16707}");
        }

        /// <summary>
        /// Determines whether the specified object is CLS-compliant.
        /// </summary>
        /// <param name="obj">
        ///   <see cref="System.Object"/> to check, or <c>null</c>, in which case <c>true</c> is returned.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the object is CLS-compliant.
        /// </returns>
        [ThrowsNothing]
        public static bool IsClsObject([CanBeNull] object obj)
        {
            // Note: The implementation of this method is useless, because an object is not CLS-compliant or not
            // just by itself - it is where the object is or is not used with relation to CLS-compliant members -
            // for example, an object is on a member of a CLS-compliant class or not.
            // Also note that null-pointers (we know this is a pointer on .NET) are CLS-compliant.
            return true;
        }

        /// <summary>
        ///   Determines whether the specified type is a CLS type.
        /// </summary>
        /// <param name="type">
        ///   <see cref="System.Type"/> object to check. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified is a CLS type.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public static bool IsClsType([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // True only when the type maps to itself; an unsigned type such as uint maps to long
            // and gives false.
            return TryGetClsType(type, out var result) && result == type;
        }

        /// <summary>
        ///   Determines whether the specified type is a CLS primitive type.
        /// </summary>
        /// <param name="type">
        ///   <see cref="System.Type"/> object to check. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified is a CLS primitive type.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public static bool IsPrimitiveClsType([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Only these signed and non-generic types, plus string and IntPtr, pass through
            // unchanged; byte is included because it is the CLS-compliant unsigned type.
            return
                (type == typeof(byte)) ||
                (type == typeof(short)) ||
                (type == typeof(int)) ||
                (type == typeof(long)) ||
                (type == typeof(float)) ||
                (type == typeof(double)) ||
                (type == typeof(bool)) ||
                (type == typeof(char)) ||
                (type == typeof(decimal)) ||
                (type == typeof(IntPtr)) ||
                (type == typeof(string));
        }

        /// <summary>
        ///   Tries to convert an untyped object to a CLS object.
        /// </summary>
        /// <param name="obj">
        ///   The object to convert.
        /// </param>
        /// <param name="clsObj">
        ///   If the method returns <c>null</c> (the conversion has succeeded), output CLS
        ///   object of the value. Not documented otherwise.
        /// </param>
        /// <returns>
        ///   <c>Null</c> if conversion succeeded, an exception otherwise.
        /// </returns>
        [CanBeNull]
        [ThrowsNothing]
        public static Exception TryConvertToClsType([CanBeNull] object obj, [CanBeNull] out object clsObj)
        {
            // Cleared first so that every failure return leaves clsObj null.
            clsObj = null;

            // A null input succeeds with a null output.
            if (obj == null)
                return null;

            var type = obj.GetType();
            if (IsPrimitiveClsType(type))
            {
                clsObj = obj;
                return null;
            }

            // Convert unsigned primitive types to their CLS-compliant counterpart types, which, at the same time,
            // do not lose the information carried.

            if (type == typeof(sbyte))
            {
                // Each case widens to the next larger signed type, so no value is lost: for
                // example, uint 4294967295 becomes long 4294967295.
                clsObj = (short) (sbyte) obj;
                return null;
            }

            if (type == typeof(ushort))
            {
                clsObj = (int) (ushort) obj;
                return null;
            }

            if (type == typeof(uint))
            {
                clsObj = (long) (uint) obj;
                return null;
            }

            if (type == typeof(ulong))
            {
                // ulong needs decimal because its maximum, 18446744073709551615, exceeds
                // long.MaxValue.
                clsObj = (decimal)(ulong)obj;
                return null;
            }

            if (type == typeof(UIntPtr))
            {
                // Goes through ulong so that a 32-bit or 64-bit pointer widens to decimal in the
                // same way.
                clsObj = (decimal)(ulong)(UIntPtr)obj;
                return null;
            }

            // Arrays are copied element by element into a new array; the source array is not
            // changed.
            if (obj is Array array)
            {
                var result = TryConvertToClsArray(array, out var clsArray);
                if (result != null)
                    return result;
                clsObj = clsArray;
                return null;
            }

            // IsClsObject always returns true, so every other object is passed through unchanged
            // and the exception below is never reached.
            if (IsClsObject(obj))
            {
                clsObj = obj;
                return null;
            }

            return CreateException("Cannot convert object to CLS-compliant type.");
        }

        /// <summary>
        ///   If the <paramref name="typeIn"/> is a CLS-compliant type, sets the <paramref name="typeOut"/> parameter
        ///   to the same type, and returns <c>true</c>. Otherwise, if the type is one of the unsigned integral types
        ///   (<see cref="SByte"/>, <see cref="UInt16"/>, <see cref="UInt32"/>, <see cref="UInt64"/>, and
        ///   <see cref="UIntPtr"/>), sets the <paramref name="typeOut"/> parameter to bigger signed type, and
        ///   returns <c>true</c>; for example, if the <paramref name="typeIn"/> is <see cref="UInt16"/>,
        ///   <see cref="Int32"/> is passed in <paramref name="typeOut"/> because it is a CLS-compliant type and
        ///   the <see cref="UInt16"/> type can be fully stored there. Otherwise, sets the <paramref name="typeOut"/>
        ///   parameter to <c>null</c>, and returns <c>false</c>.
        /// </summary>
        /// <param name="typeIn">
        ///   <see cref="System.Type"/> object assumed to be of a CLS-compliant type (but could be not). Must not be <c>null</c>.
        /// </param>
        /// <param name="typeOut">
        ///   <see cref="System.Type"/> object receiving the CLS-compliant type.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the type can be mapped to a CLS-compliant type.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public static bool TryGetClsType([NotNull] Type typeIn, [CanBeNull] out Type typeOut)
        {
            Always.RequiresNotNull(typeIn, nameof(typeIn));

            // Set before the checks so that primitive and fall-through types report themselves as
            // their own CLS type.
            typeOut = typeIn;

            // Primitive types do not need any processing.
            if (IsPrimitiveClsType(typeIn))
            {
                return true;
            }

            // Array types are mapped by their element type.
            if (typeIn.IsArray)
            {
                // Find the corresponding CLS array type
                if (! FindClsArrayType(typeIn, out typeOut))
                    return false;
                // The array branch fails only if FindClsArrayType fails; any other type reaches
                // the final return true unchanged.
                return true;
            }

            // Convert unsigned integral types
            {
                if (typeIn == typeof(sbyte))
                {
                    typeOut = typeof(short);
                    return true;
                }

                if (typeIn == typeof(ushort))
                {
                    typeOut = typeof(int);
                    return true;
                }

                if (typeIn == typeof(uint))
                {
                    typeOut = typeof(long);
                    return true;
                }

                if (typeIn == typeof(ulong))
                {
                    typeOut = typeof(decimal);
                    return true;
                }

                if (typeIn == typeof(UIntPtr))
                {
                    // UIntPtr maps to decimal so that both pointer widths fit, matching
                    // TryConvertToClsType.
                    typeOut = typeof(decimal);
                    return true;
                }
            }

            // Well, not much else left here

            return true;
        }

        /// <summary>
        ///   Creates and exception based on the specified message.
        /// </summary>
        /// <param name="message">
        ///   Exception message.
        /// </param>
        /// <returns>
        ///   <see cref="InvalidCastException"/> object.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static Exception CreateException(
            [CanBeNull][LocalizationRequired] string message)
        {
            return new InvalidCastException(message);
        }

        /// <summary>
        ///   This private method is used to find a CLS-compliant array type that corresponds
        ///   to a specified CLR array type.
        /// </summary>
        /// <param name="arrayTypeIn">
        ///   <see cref="System.Type"/> object to be analyzed. Must be an array type.
        /// </param>
        /// <param name="arrayTypeOut">
        ///   <see cref="System.Type"/> object to receive a corresponding CLS-compliant type.
        /// </param>
        /// <returns>
        ///   <c>True</c> if the type was mapped to a CLS type, <c>false</c> if not.
        /// </returns>
        [ThrowsNothing]
        private static bool FindClsArrayType([NotNull] Type arrayTypeIn, [CanBeNull] out Type arrayTypeOut)
        {
            arrayTypeOut = null;

            // Rank is kept so that a jagged or multidimensional shape maps to the same shape with
            // a CLS element type.
            var rank = arrayTypeIn.GetArrayRank();
            if (rank <= 0)
                return false;

            // A missing element type is treated as object, which maps to itself.
            if (!TryGetClsType(arrayTypeIn.GetElementType() ?? typeof(object), out var elementType))
                return false;

            arrayTypeOut = elementType.MakeVectorOrMultidimensionalArrayType(rank);

            return true;
        }

        /// <summary>
        ///   This private method is used to convert an array to a CLS array type.
        /// </summary>
        /// <param name="array"> <see cref="Array">Array</see> to convert. </param>
        /// <param name="indices"> Current dimension indices of the array. </param>
        /// <param name="clsArray"> <see cref="Array">Array</see> to receive a corresponding CLS type. </param>
        /// <returns>
        ///   <c>A non-null exception</c> if the method failed to convert the elements.
        /// </returns>
        [CanBeNull]
        [ThrowsNothing]
        private static Exception TryConvertArrayElementsToCls([NotNull][ItemCanBeNull] Array array,
            [CanBeNull] int[] indices, [NotNull][ItemCanBeNull] ref Array clsArray)
        {
            var rank = array.Rank;
            var count = (indices != null) ? indices.Length : 0;
            // Once indices has one entry per dimension, it addresses a single element, which is
            // converted and stored.
            if (count == rank)
            {
                var result = TryConvertToClsType(array.GetValue(indices), out var clsItem);
                if (result != null)
                    return result;
                clsArray.SetValue(clsItem, indices);
                return null;
            }
            else
            {
                // Indices grows by one dimension on each level of recursion; for a 2x3 array, the
                // calls build [i] and then [i, j].
                var newLength = count + 1;
                if (count == 0)
                {
                    indices = new int[1];
                }
                else
                {
                    Array.Resize(ref indices, newLength);
                }
                // Walks the real bounds, but TryConvertToClsArray only calls this method with zero
                // lower bounds.
                for (var i = array.GetLowerBound(count); i <= array.GetUpperBound(count); i++)
                {
                    indices[count] = i;
                    var result = TryConvertArrayElementsToCls(array, indices, ref clsArray);
                    if (result != null)
                        return result;
                }
                // Shrinks indices back after the loop; since it is passed by value, this does not
                // affect the caller's array.
                if (count == 0)
                {
                    indices = null;
                }
                else
                {
                    Array.Resize(ref indices, count);
                }
            }

            return null;
        }

        /// <summary>
        ///   This private method is used to convert an array to a CLS array type.
        /// </summary>
        /// <param name="array">
        ///   Array to convert.
        /// </param>
        /// <param name="clsArray">
        ///   CLS-compliant array to receive a corresponding CLS type.
        /// </param>
        /// <returns>
        ///   <c>A non-null exception</c> if conversion failed.
        /// </returns>
        [CanBeNull]
        [ThrowsNothing]
        private static Exception TryConvertToClsArray([NotNull][ItemCanBeNull] Array array,
            [CanBeNull] [ItemCanBeNull] out Array clsArray)
        {
            clsArray = null;

            int rank = array.Rank;

            // Runtime arrays always have a rank of at least one, so this branch guards only
            // against unexpected input.
            if (rank <= 0)
                return CreateException("CLS-compliant arrays must have a fixed number of dimensions, greater than zero.");

            for (var i = 0; i < rank; i++)
            {
                // Non-zero lower bounds are rejected before any allocation, so a failure creates
                // no partial array.
                if (array.GetLowerBound(i) != 0)
                    return CreateException("All dimensions of a CLS-compliant array must have a zero lower bound.");
            }

            // Retrieve the element type.
            var arrayElementType = array.GetType().GetElementType();
            if (arrayElementType == null)
                return CreateException(
                    "Cannot determine array element type when converting to CLS-compliant type.");

            // Determine the appropriate CLS array element type
            if (! TryGetClsType(arrayElementType, out var clsArrayElementType))
                return CreateException("There is no CLS-compliant type for the array elements.");

            // Create the new array with the CLS arrary element type
            var clsArrayDimensionLengths = new int[rank];
            for (var i = 0; i < rank; i++)
            {
                clsArrayDimensionLengths[i] = array.GetLength(i);
            }

            // Keeps the same lengths per dimension with the mapped element type; a uint[2,3]
            // becomes a long[2,3].
            var newClsArray = Array.CreateInstance(clsArrayElementType, clsArrayDimensionLengths);

            // Populate elements of the new array
            var result = TryConvertArrayElementsToCls(array, null, ref newClsArray);
            // On an element failure, clsArray stays null and the partly filled array is discarded.
            if (result != null)
                return result;

            clsArray = newClsArray;
            return null;
        }
    }
}
