using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Provides object-related utilities.
    /// </summary>
    [ComVisible(false)]
    public static partial class ObjectUtilities
    {
        /// <summary>
        /// Allows to write clueless "pure" calls for attributes (JetBrains.Annotations, CodeContracts, and future ones).
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
// ReSharper disable once RedundantNameQualifier
        public static T AsPure<T>([CanBeNull] T value)
        {
            // Returns value unchanged; the Pure attributes are what make calls through it count as
            // side-effect-free.
            return value;
        }

#region ChangeType

        /// <summary>
        /// Converts a certain input object to a specified type.
        /// </summary>
        /// <param name="value">The source object to convert.</param>
        /// <param name="type">The target type.</param>
        /// <param name="result">When the method returns, contains the result of the conversion.</param>
        /// <returns>Returns an exception that occurred, or <b>null</b> if no exception occurred.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Exception ChangeType([CanBeNull] object value, [NotNull] Type type, [CanBeNull] out object result)
        {
            // Only type is required; a null value is passed on to the conversion.
            ContractUtils.RequiresNotNull(type, "type");

            // Conversion failures come back as the returned exception instead of being thrown.
            return value.ChangePhysicalType(type, out result);
        }

#endregion

#region ConvertTo

        /// <summary>
        /// Converts a certain input object to a specified type.
        /// </summary>
        /// <param name="value">The source object to convert.</param>
        /// <param name="toType">The target type.</param>
        /// <param name="result">When the method returns, contains the result of the conversion.</param>
        /// <returns>
        /// Returns <b>true</b> if the conversion was successful; <b>false</b> if the conversion was not possible.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static bool ConvertTo([CanBeNull] object value, [NotNull] Type toType, [CanBeNull] out object result)
        {
            // Only toType is required; a null value is passed on to the conversion.
            ContractUtils.RequiresNotNull(toType, "toType");

            // Failure is reported by returning false, not by throwing.
            return value.ConvertToResultElementType(toType, out result);
        }

#endregion ConvertTo

#region Clones

        /// <summary>
        /// Creates a clone of an object implementing <see cref="ICloneable"/>.
        /// </summary>
        /// <param name="value">
        /// An object that implements the <see cref="ICloneable"/> interface.
        /// </param>
        /// <returns>
        /// A new object that is a copy of the current instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object Clone([NotNull] object value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // For value types the clone must compare equal to the original; for reference types
            // only non-null is promised, not equality.
            Contract.Ensures(!value.GetType().IsValueType || Equals(Contract.Result<object>(), value));
            ContractUtils.EnsuresNotNullResult<object>();

            // The cast throws InvalidCastException when value does not implement ICloneable.
            return ((ICloneable) value).Clone();
        }

        /// <summary>
        /// Creates a clone of an object implementing <see cref="ICloneable{T}"/>.
        /// </summary>
        /// <param name="value">
        /// An object that implements the <see cref="ICloneable{T}"/> interface.
        /// </param>
        /// <returns>
        /// A new object that is a copy of the current instance.
        /// </returns>
        [NotNull]
        public static T Clone<T>([NotNull] T value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // For value types the clone must compare equal to the original; for reference types
            // only non-null is promised, not equality.
            Contract.Ensures(!value.GetType().IsValueType || Equals(Contract.Result<T>(), value));
            ContractUtils.EnsuresNotNullResult<T>();

            // The cast throws InvalidCastException when value does not implement ICloneable<T>.
            return ((ICloneable<T>) value).Clone();
        }

        /// <summary>
        /// Creates a copy of a specified object using its XAML serialization. 
        /// </summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="obj">
        /// Object to create a copy of. Its type must be XAML serializable.
        /// </param>
        /// <returns>Copy of the object.</returns>
        [CanBeNull]
        public static T CreateCopy<T>([NotNull] T obj)
            where T : class
        {
            ContractUtils.RequiresNotNull(obj, "obj");

            // The object is saved to XAML and a new instance is read back from that XAML.
            return System.Xaml.XamlServices.Parse(System.Xaml.XamlServices.Save(obj)) as T;
        }
#endregion

        /// <summary>
        /// Retrieves the data contract namespace statically, i.e. without examining object instance.
        /// </summary>
        /// <typeparam name="T">Primary type.</typeparam>
        /// <param name="dummy">Dummy parameter to establish the type.</param>
        /// <returns>The namespace.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "dummy")]
        public static string DataContractStaticNamespace<T>([CanBeNull] T dummy)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Indexing [0] throws IndexOutOfRangeException when T lacks DataContractAttribute. The
            // lookup uses the static type T, not the runtime type of dummy, and inherit is false,
            // so the attribute must sit on T itself.
            System.Runtime.Serialization.DataContractAttribute dataContractAttribute =
                (System.Runtime.Serialization.DataContractAttribute) typeof(T).GetCustomAttributes(typeof(System.Runtime.Serialization.DataContractAttribute), false)[0];
            // Namespace is whatever the attribute declares, which may be null when the attribute
            // sets none.
            return dataContractAttribute.Namespace;
        }

#region GetHashCode

        /// <summary>
        /// Returns a hash code of an object, or zero for <b>null</b>.
        /// </summary>
        /// <param name="obj">An object, or <b>null</b>.</param>
        /// <returns>The hash code.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static int GetHashCode([CanBeNull] object obj)
        {
            // Null hashes to 0, so this can combine hash codes of fields that may be null.
            if (obj == null)
                return 0;
            return obj.GetHashCode();
        }

#endregion

#region GetTypeCode

        /// <summary>
        /// Gets a type code of an object.
        /// </summary>
        /// <param name="obj">An object, or <b>null</b>.</param>
        /// <returns>The type code.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        public static TypeCode GetTypeCode([NotNull] object obj)
        {
            ContractUtils.RequiresNotNull(obj, "obj");

            // The extended type code is mapped down to a standard TypeCode.
            return obj.GetExtendedTypeCode().ToTypeCode();
        }

#endregion

#region Is...

        /// <summary>
        /// Indicates whether a value passed as an argument equals <b>false</b>.
        /// </summary>
        /// <param name="condition">A Boolean value.</param>
        /// <returns><b>true</b> if the argument equals to <b>false</b>; otherwise, <b>false</b>.</returns>
        [ContractAnnotation("condition:true => false; condition:false => true")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static bool IsFalse(bool condition)
        {
            Contract.Ensures(Contract.Result<bool>() != condition);

            return (! condition);
        }

#region Instantiate

        /// <summary>
        /// Instantiates an object of a given type by invoking its parameterless constructor.
        /// </summary>
        /// <param name="type">Type of object to instantiate, must have a parameterless constructor.</param>
        /// <returns>Instantiated object.</returns>
        [NotNull]
        public static object Instantiate([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<object>();

            // Activator.CreateInstance throws MissingMethodException when type has no public
            // parameterless constructor.
            object result = Activator.CreateInstance(type);
            // A Nullable<T> type yields null here, so this turns that case into an
            // InvalidOperationException naming the type.
            if (result == null)
                throw new InvalidOperationException(StringUtilities.FormattedInvariant(
                    "Creation of a {0} failed.", type.AssemblyQualifiedName));
            return result;
        }
#endregion Instantiate

        /// <summary>
        /// Indicates whether a non-<b>null</b> value has been passed as an argument.
        /// </summary>
        /// <param name="value">Any value.</param>
        /// <returns><b>true</b> if a non-<b>null</b> value is passed; otherwise, <b>false</b>.</returns>
        [ContractAnnotation("value:null => false; value:notnull => true")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static bool IsNotNull([CanBeNull] object value)
        {
            Contract.Ensures(Contract.Result<bool>() == (value != null));

            return (value != null);
        }

        /// <summary>
        /// Indicates whether a <b>null</b> value has been passed as an argument.
        /// </summary>
        /// <param name="value">Any value.</param>
        /// <returns><b>true</b> if <b>null</b> is passed; otherwise, <b>false</b>.</returns>
        [ContractAnnotation("value:null => true; value:notnull => false")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static bool IsNull([CanBeNull] object value)
        {
            // Stated as the negation of (value != null) to mirror IsNotNull.
            Contract.Ensures(Contract.Result<bool>() != (value != null));

            return (value == null);
        }

        /// <summary>
        /// Indicates whether a value passed as an argument equals <b>true</b>.
        /// </summary>
        /// <param name="condition">A Boolean value.</param>
        /// <returns><b>true</b> if the argument equals to <b>true</b>; otherwise, <b>false</b>.</returns>
        [ContractAnnotation("condition:true => true; condition:false => false")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        public static bool IsTrue(bool condition)
        {
            Contract.Ensures(Contract.Result<bool>() == condition);

            return condition;
        }

#endregion

#region PassThroughNonNull

        /// <summary>
        /// Returns argument when not <c>null</c>, throws <c>ArgumentNullException</c> otherwise.
        /// </summary>
        /// <typeparam name="T">Type.</typeparam>
        /// <param name="value">Value which must not be <c>null</c>.</param>
        /// <param name="paramName">Parameter name, that will be used for the <see cref="ArgumentNullException"/>.</param>
        /// <returns>Value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [Obsolete("Use Contract.Requires or ContractUtils.RequiresNotNull instead.")]
        [NotNull]
        public static T PassThroughNonNull<T>([NotNull] T value, [NotNull, InvokerParameterName] string paramName)
            where T : class
        {
            // paramName is checked first so the exception below always carries a name.
            ContractUtils.RequiresNotNull(paramName, "paramName");
            ContractUtils.EnsuresNotNullResult<T>();

            // The null check runs at run time regardless of contract settings, and throws with the
            // caller's parameter name rather than "value".
            if (value == null)
                throw new System.ArgumentNullException(paramName);
            return value;
        }
#endregion

        /// <summary>
        /// Swaps two arguments (object references) of a specified type.
        /// </summary>
        /// <typeparam name="T">Type of the arguments..</typeparam>
        /// <param name="object1">On input, first object reference; on output, second object reference.</param>
        /// <param name="object2">On input, second object reference; on output, first object reference.</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        public static void Swap<T>([CanBeNull] ref T object1, [CanBeNull] ref T object2)
        {
            // The temporary keeps the first value before it is overwritten; for reference types
            // only the references are swapped, not the objects.
            var temp = object1;
            object1 = object2;
            object2 = temp;
        }
#region ValueEquals

        /// <summary>
        /// Determines whether two object are value-equal to each other.
        /// </summary>
        /// <remarks>
        /// This is performance-costly but can be useful when implementing
        /// <see cref="System.Object.Equals(object)">Object.Equals</see>
        /// or comparing serializable objects. Use sparsely.
        /// </remarks>
        /// <param name="object1">The first object.</param>
        /// <param name="object2">The second object.</param>
        /// <returns>
        /// <b>True</b> if the specified objects are value-equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static bool ValueEquals([CanBeNull] object object1, [CanBeNull] object object2)
        {
            // ReSharper disable PossibleUnintendedReferenceComparison
            if (object1 == object2)
                return true;
            // Reached only when the references differ, so one null and one non-null operand are
            // never equal; two nulls already returned true above.
            if (object1 == null || object2 == null)
                return false;
            // ReSharper restore PossibleUnintendedReferenceComparison

            // Generic arrays

            Array array1 = object1 as Array;
            // Both operands must be arrays for the element-wise branch; an array compared with a
            // non-array falls through to the checks below.
            Array array2 = object2 as Array;
            if (array1 != null && array2 != null)
            {
                // Two arrays of different lengths are unequal without walking either one;
                // LongLength is used so arrays beyond int.MaxValue elements are compared
                // correctly.
                if (array1.LongLength != array2.LongLength)
                    return false;
                // Elements are boxed to object and compared in order with ValueEqualityComparer,
                // so nested arrays and IValueEquatable elements get value equality too. Rank is
                // not compared: a 2x3 and a 3x2 array with the same elements in storage order are
                // equal.
                return array1.Cast<object>().SequenceEqual(array2.Cast<object>(), ValueEqualityComparer<object>.Instance);
            }
            
            // Whether the object implements IValueEquatable
            
            IValueEquatable valueEquatable1 = object1 as IValueEquatable;
            // Only the first operand's IValueEquatable is consulted, so ValueEquals(a, b) and
            // ValueEquals(b, a) can differ when just one side implements it.
            if (valueEquatable1 != null)
                return valueEquatable1.ValueEquals(object2);

            // Default object value equality

            return object1.Equals(object2);
        }

#endregion

#region VirtualEquals

        /// <summary>
        /// Determines whether two object are virtual-equal to each other.
        /// </summary>
        /// <remarks>
        /// Unlike <see cref="ValueEquals"/>, this does not call <see cref="IValueEquatable.ValueEquals"/>.
        /// </remarks>
        /// <param name="object1">The first object.</param>
        /// <param name="object2">The second object.</param>
        /// <returns>
        /// <b>True</b> if the specified objects are value equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static bool VirtualEquals([CanBeNull] object object1, [CanBeNull] object object2)
        {
            // ReSharper disable PossibleUnintendedReferenceComparison
            if (object1 == object2)
                return true;
            // Reached only when the references differ, so one null and one non-null operand are
            // never equal; two nulls already returned true above.
            if (object1 == null || object2 == null)
                return false;
            // ReSharper restore PossibleUnintendedReferenceComparison

            // Default object value equality

            return object1.Equals(object2);
        }
#endregion

        /// <summary>
        /// Class invariant
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // Dummy is readonly and initialized with a new object, so the invariant holds from
            // type initialization on.
            Contract.Invariant(Dummy != null);
        }

        /// <summary>
        /// Dummy field that allows to use <see cref="ObjectUtilities">ObjectUtilities</see> class
        /// as a test case in <see cref="InvalidValueAttribute">InvalidValueAttribute</see>.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull, SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static readonly object Dummy = new object();
    }
}
