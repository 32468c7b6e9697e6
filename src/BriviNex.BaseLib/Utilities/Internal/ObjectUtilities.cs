using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Utilities.Internal
{
/// <summary>
/// Utilities for manipulating objects.
/// </summary>
[ComVisible(false)]
// CodeAnalysis - use System namespace-like order of methods (https://msdn.microsoft.com/en-us/library/ms229045.aspx)
public static class ObjectUtilities
{
    /// <summary>
    /// Special "dummy" instance of [System.Object]
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
    public static readonly object Dummy = new object();


    // --------------------------------------------------------------------------

    [Pure, MustUseReturnValue, CanBeNull]
    public static T AsPure<T>([CanBeNull] T value)
    {
        return value;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Changes the type of an object to another type.
    /// </summary>
    /// <param name="value">Object whose type is to be changed.</param>
    /// <param name="type">Type to be changed to. It must not be a <see cref="Nullable{T}"/>.</param>
    /// <returns>The object changed to different type.</returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    public static object? ChangeType([CanBeNull] object? value, [NotNull] Type type)
    {
        return ChangeType(value, type.PassThroughNonNull(nameof(type)), false, false);
    }

    /// <summary>
    /// Changes the type of an object to another type with additional options.
    /// </summary>
    /// <param name="value">Object whose type is to be changed.</param>
    /// <param name="type">Type to be changed to. It must not be a <see cref="Nullable{T}"/></param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <returns>The object changed to different type.</returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    public static object? ChangeType([CanBeNull] object? value, [NotNull] Type type, bool ignoreCase, bool abbreviations)
    {
        type.RequiresNotNull(nameof(type));

        var exception = TryChangeType(value, type, ignoreCase, abbreviations, out var returnedValue);
        if (exception is not null)
        {
            // These four kinds are thrown as they are so callers can catch the specific failure;
            // any other kind is wrapped in an ArgumentException with the original as inner
            // exception.
            if (exception is ArgumentException or FormatException or InvalidCastException or OverflowException)
            {
                throw exception;
            }
            throw new ArgumentException($@"Could not change value of type ""{value?.GetType()}"" to type ""{type}"".", exception).SetErrorId("BriviNex.{E3F0F985}");
        }

        return returnedValue;
    }



    // --------------------------------------------------------------------------

    /// <summary>
    /// Creates a clone (a deep copy) of an object, if it is cloneable.
    /// </summary>
    /// <param name="value">Object from which the clone is to be created.</param>
    /// <returns>The clone of the value.</returns>
    [NotNull]
    public static object Clone([NotNull] object value)
    {
        value.RequiresNotNull(nameof(value));

        // Dummy is returned as itself because a plain object is not cloneable; any other value
        // that does not implement ICloneable causes an InvalidCastException.
        return ReferenceEquals(value, Dummy) ? Dummy : ((ICloneable)value).Clone();
    }

    /// <summary>
    /// Creates a clone (a deep copy) of an object, if it is cloneable.
    /// </summary>
    /// <typeparam name="T">
    /// Static type of the <paramref name="value"/> parameter and also of the result.
    /// If the actual type is different, an <see cref="InvalidCastException"/> will be thrown.
    /// </typeparam>
    /// <param name="value">Object from which the clone is to be created.</param>
    /// <returns>The clone of the value.</returns>
    [NotNull]
    public static T Clone<T>([NotNull] T value)
    {
        value.RequiresNotNull(nameof(value));

        // The cast back to T throws InvalidCastException when the clone's type is not assignable
        // to T.
        return (T)Clone((object)value!);
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Compares two objects of the same type.
    /// The argument objects (if not the same type) are compared by their value and then also by their hash code.
    /// </summary>
    /// <param name="left">The left (first) argument of the comparison.</param>
    /// <param name="right">The left (second) argument of the comparison.</param>
    /// <returns>
    /// A signed number indicating the relative values a and b. If less than zero, left/a is less than right/b.
    /// If zero, left/a equals right/b. If greater than zero, left/a is greater than right/b.
    /// </returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static int Compare([NotNull] object left, [NotNull] object right)
    {
        left.RequiresNotNull(nameof(left));
        right.RequiresNotNull(nameof(right));

        var isLeftVoid = IsVoidObject(left);
        var isRightVoid = IsVoidObject(right);

        // Two highest-priority cases: void objects
        if (isLeftVoid && isRightVoid)
            return 0;
        // A void object sorts before every other value, and two void objects are equal.
        if (isLeftVoid)
            return -1;
        if (isRightVoid)
            return 1;

        // The natural comparison is used only when both values have the same runtime type;
        // otherwise the order is by hash code, so two unequal values with equal hash codes compare
        // as 0.
        var comparable = left as IComparable;
        if ((comparable == null) ||
            (left.GetType() != right.GetType()))
        {
            return left.GetHashCode().CompareTo(right.GetHashCode());
        }
        return comparable.CompareTo(right);
    }


    // --------------------------------------------------------------------------

    /// <summary>
    /// Tries to convert an object to a specified type.
    /// </summary>
    /// <param name="value">The object to be converted.</param>
    /// <param name="toType">Type to convert the object to.</param>
    /// <param name="result">
    /// Conversion result in case it was successful. Undefined, when the method returns <b>false</b>.
    /// If <paramref name="value"/> is <b>null</b>, <b>null</b> will be returned.
    /// </param>
    /// <returns><b>true</b> if the conversion was successful, <p>false</p> otherwise.</returns>
    public static bool ConvertTo([CanBeNull] object? value, [NotNull] Type toType, [CanBeNull] out object? result)
    {
        toType.RequiresNotNull(nameof(toType));

        // Simple cases

        // If source value is null, then the result is always null as well
        if (value is null)
        {
            result = null;
            return true;
        }

        // Take the type of the value
        var valueType = value.GetType();

        // For certain cases where there is (or could be) an inheritance relation between the types,
        // we can just reuse the value itself without any conversion.
        if (TypeUtilities.IsAssignableFrom(toType, valueType))
        {
            result = value;
            return true;
        }

        // Implicit conversion, if any
        if (toType.AttemptImplicitConversion(valueType, value, out result))
            return true;

        // A constructor that takes the input type as its only argument
        var constructor = TypeUtilities.GetConstructor(toType, new[] { valueType });
        if (constructor is not null)
        {
            result = constructor.Invoke([value]);
            return true;
        }

        // None of those worked...
        return false;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Creates a copy of (clone) an object by calling a suitable constructor.
    /// </summary>
    /// <typeparam name="T">Static type of the <paramref name="obj"/> parameter and also of the result.</typeparam>
    /// <param name="obj">Object from which the copy is to be created.</param>
    /// <returns>The copy of the object.</returns>
    [CanBeNull]
    public static T? CreateCopy<T>([NotNull] T obj)
        where T : class
    {
        obj.RequiresNotNull(nameof(obj));

        var type = obj.GetType();
        var constructor = TypeUtilities.GetConstructor(type, new[] { type });
        // Returns null when the runtime type has no copy constructor taking its own type.
        return constructor is null ? default : (T)constructor.Invoke(new object[] { obj });
    }


    // --------------------------------------------------------------------------

    /// <summary>
    /// Gets the namespace given in the <see cref="DataContractAttribute"/> associated with a <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">Type to refer to for <see cref="DataContractAttribute"/>.</typeparam>
    /// <param name="dummy">Dummy object purposed just to enable type auto-deduction</param>
    /// <returns>
    /// The namespace string, <see cref="Constants.DefaultDataContractNamespace"/> if none found or on an error.
    /// </returns>
    /// <remarks>
    /// If the type does not have <see cref="DataContractAttribute"/>, the base type is checked, and so on.
    /// If this fails, namespace of the type (<see cref="T"/>) is returned.
    /// </remarks>
    [NotNull, ThrowsNothing]
    public static string DataContractStaticNamespace<T>([CanBeNull] T dummy)
    {
        var type = typeof(T);
        return TypeUtilities.DataContractNamespace(type);
    }

    // --------------------------------------------------------------------------


    /// <summary>
    /// Gets the hash code of an object, allowing it to be <b>null</b>.
    /// </summary>
    /// <param name="obj">The object - can be <b>null</b>.</param>
    /// <returns>
    /// The hash code of the object, or 0 when <b>null</b> was supplied as the argument.
    /// </returns>
    public static int GetHashCode([CanBeNull] object obj)
    {
        return obj != null ? obj.GetHashCode() : 0;
    }


    /// <summary>
    /// Gets the type of the specified object.
    /// </summary>
    /// <param name="obj">The object to get the type of.</param>
    /// <returns>The type of the specified object (the same value as <see cref="object.GetType"/>), or <b>null</b> if the argument is <b>null</b>.</returns>
    /// <remarks>
    /// Null-safe compared to the C# < c > typeof</ c > operator.
    /// </remarks>
    [CanBeNull]
    public static Type? GetType([CanBeNull] object? obj)
    {
        return obj?.GetType();
    }


    /// <summary>
    /// Gets the type code of the specified object.
    /// </summary>
    /// <param name="obj">The object to get the type code of.</param>
    /// <returns>Type code of the object.</returns>
    public static TypeCode GetTypeCode([NotNull] object obj)
    {
        obj.RequiresNotNull(nameof(obj));

        return TypeCodeUtilities.FromType(obj.GetType());
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Implements an <i>always</i> no-operation method.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <remarks>
    /// Calling this method always does nothing. Useful as an <see cref="Action{object}"/> can be supplied
    /// for the sole purpose of some side-effect the operation still has in such a situation.
    /// </remarks>
    public static void Ignore([CanBeNull] this object obj)
    {
    }

    [ContractAnnotation("condition:true => false; condition:false => true")]
    public static bool IsFalse(bool condition)
    {
        return condition is false;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Creates an object, with a type specified by a <see cref="Type"/>.
    /// </summary>
    /// <param name="type">Type that specifies the type of the object to create.</param>
    /// <returns>New object of a given type.</returns>
    /// <remarks>Specialized version adds handling for handling <see cref="System.Object"/></remarks>
    [NotNull]
    public static object Instantiate([NotNull] Type type)
    {
        type.RequiresNotNull(nameof(type));

        // System.Object and VoidObject map to their shared instances, so repeated calls return the
        // same reference for those two types.
        if (type == typeof(object))
            return Dummy;
        if (type == typeof(VoidObject))
            return VoidObject.Instance;

        // Other types need a public parameterless constructor; Activator throws when there is
        // none.
        return Activator.CreateInstance(type)!;
    }

    /// <summary>
    /// Is the object a sequence type?
    /// </summary>
    /// <param name="value">The object to check.</param>
    /// <returns><b>true</b> if the object is a sequence type, <b>false</b> otherwise.</returns>
    public static bool IsSequence([CanBeNull] object? value)
    {
        return value is IEnumerable;
    }


    /// <summary>
    /// Is the object a "void" object?
    /// </summary>
    /// <param name="value">The object to check.</param>
    /// <returns><b>true</b> if the object is a void object, <b>false</b> otherwise.</returns>
    public static bool IsVoidObject([CanBeNull] object? value)
    {
        // Uses reference equality against the single instance.
        return value == VoidObject.Instance;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// If the specified value is not null, it returns a clone of the object. If it is null, it returns null.
    /// </summary>
    /// <param name="value">Object to be cloned or null.</param>
    /// <returns>A clone of the value or null.</returns>
    /// <exception cref="InvalidCastException">
    /// Actual type of the value does not match its static type.
    /// </exception>
    [CanBeNull]
    public static object? NullOrClone([CanBeNull] object? value)
    {
        return value is not null ? Clone(value) : null;
    }


    /// <summary>
    /// If the specified value is not null, it returns a clone of the object. If it is null, it returns null.
    /// </summary>
    /// <typeparam name="T">Static type of the <paramref name="value"/> parameter and also of the result.</typeparam>
    /// <param name="value">Object to be cloned or null.</param>
    /// <returns>A clone of the value or null.</returns>
    /// <exception cref="InvalidCastException">
    /// Actual type of the value does not match its static type.
    /// </exception>
    [CanBeNull]
    public static T? NullOrClone<T>([CanBeNull] T value)
        where T : class
    {
        return value is not null ? Clone(value) : null;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Specifies a <see cref="DateTimeKind"/> to an existing date/time value.
    /// This might involve a change of the value; that's why this is separate from <see cref="DateTime.SpecifyKind"/>.
    /// </summary>
    /// <param name="value">Date/time value to specify date/time kind to. If null, the result is null.</param>
    /// <param name="dateTimeKind">Date/time kind to be specified.</param>
    /// <returns>Object of the same static type, with updated date/time kind. If passed <b>null</b>, result is <b>null</b>.</returns>
    [CanBeNull]
    public static object? SpecifyDateTimeKind([CanBeNull] object? value, DateTimeKind dateTimeKind)
    {
        switch (value)
        {
            case DateTime dateTime:
                return DateTime.SpecifyKind(dateTime, dateTimeKind);
            case Array array:
                // Arrays are rebuilt with the same element type and each element is handled
                // recursively, so nested arrays of DateTime are adjusted too; non-DateTime
                // elements are kept as they are.
                var elementType = value.GetType().GetElementType() ?? (typeof(object));
                // SpecifyKind only relabels the kind and keeps the ticks; the clock time is not
                // shifted.
                return array.ConvertAll<object, object>(obj => SpecifyDateTimeKind(obj, dateTimeKind), elementType) !;
            case null:
                return null;
            default:
                return value;
        }
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Swaps two variables holding objects.
    /// </summary>
    /// <typeparam name="T">
    /// Static type of variables to be swapped.
    /// </typeparam>
    /// <param name="object1">First variable.</param>
    /// <param name="object2">Second variable.</param>
    public static void Swap<T>([CanBeNull] ref T? object1, [CanBeNull] ref T? object2)
    {
        T? temp = object2;
        object2 = object1;
        object1 = temp;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Changes the <see cref="DateTimeKind"/> of an existing date/time value to <b>Local</b>.
    /// This involves a change of the value, if the current kind is <see cref="DateTimeKind.Utc"/>.
    /// </summary>
    /// <param name="value">Date/time value to change date/time kind of. If passed <b>null</b>, result is <b>null</b>.</param>
    /// <param name="unspecifiedKindTreatment">
    /// Determines how the value of kind <see cref="DateTimeKind.Unspecified"/> is to be treated.
    /// </param>
    /// <param name="preserveLimits">
    /// Determines whether the minimal and maximal <see cref="DateTime"/> values are preserved by mapping
    /// them to themselves.
    /// </param>
    /// <returns>Object of the same static type, but re-adjusted to date/time kind <b>Local</b>. If passed <b>null</b>, result is <b>null</b>.</returns>
    [CanBeNull]
    public static object? ToLocalDateTime([CanBeNull] object? value, DateTimeKind unspecifiedKindTreatment,
        bool preserveLimits)
    {
        switch (value)
        {
            case DateTime dateTime:
                // The actual shift and the treatment of Unspecified and of the limit values are
                // done by the DateTime extension.
                return dateTime.ToLocalTime(unspecifiedKindTreatment, preserveLimits);
            case Array array:
                var elementType = value.GetType().GetElementType() ?? (typeof(object));
                return array.ConvertAll<object, object>(
                        obj => ToLocalDateTime(obj, unspecifiedKindTreatment, preserveLimits),
                        elementType)!;
            case null:
                return null;
            default:
                return value;
        }
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Changes the <see cref="DateTimeKind"/> of an existing date/time value to <b>Utc</b>.
    /// This involves a change of the value, if the current kind is <see cref="DateTimeKind.Local"/>.
    /// </summary>
    /// <param name="value">Date/time value to change date/time kind of. If <b>null</b>, result is <b>null</b>.</param>
    /// <param name="unspecifiedKindTreatment">Determines how the value of kind <see cref="DateTimeKind.Unspecified"/> is to be treated.</param>
    /// <param name="preserveLimits">
    /// Determines whether the minimal and maximal <see cref="DateTime"/> values are preserved by mapping
    /// them to themselves.
    /// </param>
    /// <returns>Object of the same static type, but re-adjusted to date/time kind <b>Utc</b>. If passed <b>null</b>, result is <b>null</b>.</returns>
    [CanBeNull]
    public static object? ToUniversalDateTime([CanBeNull] object? value, DateTimeKind unspecifiedKindTreatment,
        bool preserveLimits)
    {
        switch (value)
        {
            case DateTime dateTime:
                return dateTime.ToUniversalTime(unspecifiedKindTreatment, preserveLimits);
            case Array array:
                var elementType = value.GetType().GetElementType() ?? (typeof(object));
                return array.ConvertAll<object, object>(obj => ToUniversalDateTime(obj, unspecifiedKindTreatment, preserveLimits), elementType)!;
            case null:
                return null;
            default:
                return value;
        }
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Tries to change type of an object, returning the result and/or exception.
    /// </summary>
    /// <param name="value">The object.</param>
    /// <param name="type">Type to change to.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <param name="result">The object changed to the different type (if the function succeeded).</param>
    /// <returns>
    /// Exception that the would be thrown by <see cref="ChangeType(object,System.Type)"/>
    /// with the same arguments <b>if</b> it failed; <b>null</b> if it succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception? TryChangeType([CanBeNull] object? value, [NotNull] Type type, bool ignoreCase,
        bool abbreviations, [CanBeNull] out object? result)
    {
        type.RequiresNotNull(nameof(type));

        result = null;

        // For nullables, we just keep the value as it is, relying on the implicit boxing to nullable
        // type kept within the object itself
        if (Nullable.GetUnderlyingType(type) is not null)
        {
            result = value;
            return null;
        }

        // If value is a null, and type is a value type, then we have a problem
        if (value is null)
        {
            // Null converts to any reference type and yields a null result, but a value type
            // target gets an InvalidCastException returned, not thrown.
            if (TypeUtilities.IsValueType(type))
            {
                return new InvalidCastException(string.Format(
                    CultureInfo.CurrentCulture, @"A null value cannot be converted to a value type, '{0}'.", type));
            }
            return null;
        }

        // Take the type of the value
        var valueType = value.GetType();

        // For certain cases where there is (or could be) an inheritance relation between the types,
        // we can just reuse the value itself without any conversion.
        if (valueType.IsSameOrSubclassOf(type))
        {
            result = value;
            return null;
        }

        // Main part

        // ReSharper disable once MergeIntoPattern
        if (value is not IConvertible && type.IsArray)
        {
            // Special case - array from scalar value (e.g. change type of a scalar Int32 to Int32[]).
            if (value is not Array valueArray)
            {
                result = null;
                return new InvalidCastException(string.Format(CultureInfo.CurrentCulture,
                    @"A scalar value of type ""{0}"" cannot be converted to an array type ""{1}"".", valueType, type));
            }

            // We have array to array.
            // Convert the array elements one by one (to avoid issues with e.g. intrinsic type of the object
            // being the array type, in which case a straightforward copy would be made).

            var resultElementType = type.GetElementType();

            result = null;
            Exception? exception;

            // Elements are converted one by one with the same options, so nested arrays recurse
            // through this method element by element.
            Exception? Converter(object? input, out object? output)
            {
                var innerResult = ObjectUtilities.TryChangeType(input, resultElementType!, ignoreCase, abbreviations,
                    out output);
                return innerResult;
            }

            // The element converter returns the first failure it gets as an exception, and the
            // partial result is then dropped, so result stays null on failure.
            exception = valueArray.ConvertAll<object, object>(Converter, resultElementType!, out var resultArray);
            if (exception is not null)
                return exception;

            result = resultArray;
            return null;
        }

        // We cannot just change the type -- we have to do some conversions
        result = null;
        var valueString = value as string;

        // (Nullable<T> type has been already handled, but keep this code...)
        if (valueString is not null)
        {
            if (type == typeof(DBNull))
            {
                // Currently no localization, a matter of form only (this error shouldn't really happen
                // in any sane low-level code). (Also, we don't want to make the library depend on resources).
                if (valueString != string.Empty)
                    return new FormatException(@"String value is not empty with DBNull: """ + valueString + @""".")
                        .SetErrorId("BriviNex.{1D18F17D}");
                result = DBNull.Value;
                return null;
            }
            if (type == typeof(Guid))
            {
                // EnumUtilities.TryParse() could handle Guid.Parse(), but since this happens to be so common, let's bypass it.
                Guid resultGuid;
                try
                {
                    // Guid.Parse throws FormatException on bad text; that exception is returned
                    // rather than thrown so callers of the Try method get it as the result.
                    resultGuid = Guid.Parse(valueString);
                }
                catch (FormatException formatException)
                {
                    return formatException;
                }
                result = resultGuid;
                return null;
            }
            if (type.IsEnum)
            {
                return EnumUtilities.TryParse(type, valueString, ignoreCase, abbreviations, out result);
            }
        }
        // All other conversions use the invariant culture, so "1.5" parses the same on every
        // machine and "1,5" does not parse as a decimal number.
        return ConvertUtilities.TryCheckedChangeType(value, type, CultureInfo.InvariantCulture, out result);

    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Tries to change type of an object, returning the result and/or exception.
    /// </summary>
    /// <param name="value">The object.</param>
    /// <param name="type">Type to change to.</param>
    /// <param name="result">The object changed to the different type (if the function succeeded).</param>
    /// <returns>
    /// Exception that the would be thrown by <see cref="ChangeType"/>
    /// with the same arguments <b>if</b> it failed; <b>null</b> if it succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception? TryChangeType([CanBeNull] object? value, [NotNull] Type type, [CanBeNull] out object? result)
    {
        type.RequiresNotNull(nameof(type));

        return TryChangeType(value, type, false, false, out result);
    }

    /// <summary>
    /// Tries to change type of an object, returning the result and/or exception.
    /// </summary>
    /// <typeparam name="T">Type to change to.</typeparam>
    /// <param name="value">The object.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <param name="result">The object changed to the different type (if the function succeeded).</param>
    /// <returns>
    /// Exception that the would be thrown by <see cref="ChangeType"/>
    /// with the same arguments <b>if</b> it failed; <b>null</b> if it succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception? TryChangeType<T>([CanBeNull] object? value, bool ignoreCase, bool abbreviations,
        [CanBeNull] out T? result)
    {
        var exception = TryChangeType(value, typeof(T), ignoreCase, abbreviations, out var tempResult);
        if (exception is not null)
        {
            result = default;
            return exception;
        }
        result = (T?)tempResult;
        return null;
    }

    /// <summary>
    /// Tries to change type of an object, returning the result and/or exception.
    /// </summary>
    /// <typeparam name="T">Type to change to.</typeparam>
    /// <param name="value">The object.</param>
    /// <param name="result">The object changed to the different type (if the function succeeded).</param>
    /// <returns>
    /// Exception that the would be thrown by <see cref="ChangeType"/>
    /// with the same arguments <b>if</b> it failed; <b>null</b> if it succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception? TryChangeType<T>([CanBeNull] object? value,  [CanBeNull] out T? result)
    {
        return TryChangeType(value, false, false, out result);
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Returns an indication whether two objects are equal using the <see cref="IValueEquatable.ValueEquals"/> method.
    /// </summary>
    /// <param name="object1">The first object.</param>
    /// <param name="object2">The second object.</param>
    /// <returns>
    /// <b>true</b> if the two objects are equal using the <see cref="IValueEquatable.ValueEquals"/>
    /// value-specific comparison; <b>false</b> otherwise.
    /// </returns>
    public static bool ValueEquals([CanBeNull] object? object1, [CanBeNull] object? object2)
    {
        // Quick check if they are reference equal (including both null)
        if (object1 == object2)
            return true;

        // At this point we can assume that at least one of them is not null
        if (object1 is null || object2 is null)
            return false;

        // Special case: arrays
        if (object1 is Array array1 && object2 is Array array2)
        {
            // Arrays of different length are unequal before any element is compared; elements are
            // compared with the value comparer, so nested arrays compare by content.
            if (array1.LongLength != array2.LongLength)
                return false;

            // Arrays are compared as flat sequences, so a 2x3 and a 3x2 array with the same
            // elements in order are equal.
            return array1.Cast<object?>().SequenceEqual(array2.Cast<object?>(), ValueEqualityComparer<object?>.Default);
        }

        // And then, through IValueEquatable.ValueEquals
        if (object1 is IValueEquatable iValueEquatable)
            return iValueEquatable.ValueEquals(object2);

        // Special case: DateTime
        if (object1 is DateTime dateTime1)
        {
            // Two DateTime values are equal only when both ticks and kind match, unlike DateTime
            // equality, which ignores the kind.
            if (object2 is DateTime dateTime2)
                return (dateTime1 == dateTime2) && (dateTime1.Kind == dateTime2.Kind);
        }

        // Otherwise, modestly through the good old Object.Equals method
        return object1.Equals(object2);

    }
    /// <summary>
    /// Arrays hash by their elements so that value-equal arrays get the same hash code, matching
    /// ValueEquals.
    /// </summary>
    public static int ValueHashCode([CanBeNull] object? value)
    {
        if (value is null)
            return 0;

        // Special case: arrays
        if (value is Array array)
            return array.Cast<object?>().HashCodeOfElements();

        // Otherwise return decent old hash code
        return value.GetHashCode();
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Virtual comparison of equality of two objects.
    /// </summary>
    /// <param name="object1">The first object.</param>
    /// <param name="object2">The second object.</param>
    /// <returns>
    /// <b>true</b> when the objects are same or that <paramref name="object1"/>.Equals(<paramref name="object2"/>),
    /// <b>false</b> otherwise.</returns>
    public static bool VirtualEquals([CanBeNull] object? object1, [CanBeNull] object? object2)
    {
        // Quick check if they are reference equal (including both null)
        if (object1 == object2)
            return true;

        // At this point we can assume that at least one of them is not null
        if ((object1 is null) || (object2 is null))
            return false;

        // Complete object comparison
        return object1.Equals(object2);
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Changes type of an object, returning either the converted object or the original
    /// object (if the conversion failed).
    /// </summary>
    /// <param name="value">The object to be changed type of or converted.</param>
    /// <param name="type">Type to change the object to.</param>
    /// <returns>
    /// The returned object, which is of the type <paramref name="type"/>,
    /// or the original object <paramref name="value"/>.
    /// </returns>
    [CanBeNull]
    public static object? WeakChangeType([CanBeNull] this object? value, [NotNull] Type type)
    {
        type.RequiresNotNull(nameof(type));

        // On any failure the original value is returned unchanged, so the result is not guaranteed
        // to be of the requested type.
        return TryChangeType(value, type, false, false, out var result) is not null ? value : result;
    }

    // --------------------------------------------------------------------------

    /// <summary>
    /// Creates a clone (a deep copy) of an object, if it is cloneable.
    /// If it is not cloneable, the original reference is returned.
    /// </summary>
    /// <param name="value">Object from which the clone is to be created.</param>
    /// <returns>The clone of the value, or the original value.</returns>
    [CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
    public static object? WeakClone([CanBeNull] object? value)
    {
        // A clone that is null falls back to the original reference.
        return value is not null ? (value as ICloneable)?.Clone() ?? value : null;
    }

    /// <summary>
    /// Creates a clone (a deep copy) of an object, if it is cloneable.
    /// If it is not cloneable, the original reference is returned.
    /// </summary>
    /// <typeparam name="T">
    /// Static type of the <paramref name="value"/> parameter and also of the result.
    /// If the actual type is different, an <see cref="InvalidCastException"/> will be thrown.
    /// </typeparam>
    /// <param name="value">Object from which the clone is to be created.</param>
    /// <returns>The clone of the value.</returns>
    [CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
    public static T? WeakClone<T>([CanBeNull] T? value)
    {
        // The cast throws InvalidCastException when the clone's type is not assignable to T.
        return (T?)WeakClone((object)value!);
    }

    // ==========================================================================

        [UsedImplicitly]
    private static void ClassInvariant()
    {
        // Nothing yet.
    }

    #region String formatting

    /// <summary>
    /// Formats the specified value so it is suitable for human consumption (user display).
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="format">The format string.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns>Display string.</returns>
    [NotNull]
    public static string FormatDisplayValue([CanBeNull] object? value, [CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider)
    {
        if (value is null)
            return "null";

        var literalPart = FormatLiteralValue(value, format, formatProvider);
        var namedPart = FormatNamedValue(value);

        if (!string.IsNullOrEmpty(namedPart))
        {
            // Combine them
            if (!string.IsNullOrEmpty(literalPart))
            {
                // For a value with a known name the result looks like "5 (Color.Red)"; string
                // values are shown in quotes.
                return $"{literalPart} ({namedPart})";
            }

            // If the literal part is empty, we return just the named part
            return namedPart;
        }
        // When the name part is empty, just return the literal part (which may be empty as well)
        return literalPart;
    }

    /// <summary>
    /// Formats the specified local value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="format">The format.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns>Formatted string.</returns>
    [NotNull]
    public static string FormatLiteralValue([CanBeNull] object? value, [CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider)
    {
        var text = FormatValue(value, format, formatProvider);
        return value is string ? "\"" + text + "\"" : text;
    }

    /// <summary>
    /// Attempts to find a name for the specified value, by examining the declaring type of its (implied) declaring type.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>Name.</returns>
    [NotNull]
    public static string FormatNamedValue([CanBeNull] object? value)
    {
        if (value is null)
            return "";

        var type = value.GetType();
        // A name is found only when the value's own type declares a named property or field with
        // that value; otherwise the result is empty.
        if (((INamedValues)NamedValues.GetPropertyOrFieldNamedValues(type)).FindName(value, out var foundName))
            return type.Name + "." + foundName;

        return "";
    }

    /// <summary>
    /// Formats the specified value as (coded by) typecode + value. if typecode matches value type, no havoc happens.
    /// Supposed to be exactly inverse function to invariant culture type conversion.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>Formatted string.</returns>
    [NotNull]
    public static string FormatTypedValue([CanBeNull] object? value)
    {
        // The result has the form "[Int32]42"; null and DBNull produce a tag with no value text.
        var typeCode = TypeCodeUtilities.FromValue(value);
        var typeCodeText = typeCode.ToString();
        var valueText = FormatTypedValue(typeCode, value);
        return $"[{typeCodeText}]{valueText}";
    }

    /// <summary>
    /// Formats the specified value (so it can be passed to <see cref="ParseTypedValue(System.Type,string,bool,bool)"/>).
    /// </summary>
    /// <param name="typeCode">The type code. It is supposed to match the value type.</param>
    /// <param name="value">The value.</param>
    /// <returns>Formatted string.</returns>
    [NotNull]
    public static string FormatTypedValue(TypeCode typeCode, [CanBeNull] object? value)
    {
        // Some special cases
        if (typeCode == TypeCode.Empty || typeCode == TypeCode.DBNull)
            return "";
        if (typeCode == TypeCode.Object)
        {
            // A plain object is written with empty value text, matching the parser, which accepts
            // only an empty value for the Object type code.
            if (value?.GetType() == typeof(object))
                return "";
        }
        // Invariant culture keeps the text parseable by the invariant parsers in
        // ParseTypeCodedScalarValue.
        return FormatValue(value, null, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats the specified value using a formatting provider.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="format">The format string.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns>Formatted string.</returns>
    /// <seealso cref="ParseUntypedScalarValue"/>
    [NotNull]
    public static string FormatValue([CanBeNull] object? value, [CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider)
    {
        // Special case that should be formatted uniformly throughout the code base.
        if (ReferenceEquals(value, EventArgs.Empty))
            return "Empty";

        // A null value gives an empty string through interpolation.
        return value is IFormattable formattable ? formattable.ToString(format, formatProvider) : $"{value}";
    }

    #endregion

    #region Parsing $ generation

    /// <summary>
    /// Parses the value string as a scalar value of the type given by a type code.
    /// </summary>
    /// <param name="typeCode">The type code.</param>
    /// <param name="valueString">The value string.</param>
    /// <exception cref="ArgumentNullException">When <paramref name="valueString"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static object? ParseTypeCodedScalarValue(TypeCode typeCode, [NotNull] string valueString)
    {
        valueString.RequiresNotNull(nameof(valueString));

        switch (typeCode)
        {
            case TypeCode.Empty:
                return null;
            case TypeCode.Object:
                // Each call returns a new object, not the shared Dummy instance.
                if (string.IsNullOrEmpty(valueString))
                    return new object();
                throw new FormatException("Only empty value is supported with Object type code.").SetErrorId("BriviNex.{8A4DC5F5}");
            case TypeCode.DBNull:
                return DBNull.Value;
            case TypeCode.Boolean:
                // Boolean and Char are parsed without a culture; bool.Parse accepts "True" or
                // "False" in any case.
                return bool.Parse(valueString);
            case TypeCode.Char:
                return char.Parse(valueString);
            case TypeCode.SByte:
                return sbyte.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Byte:
                return byte.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Int16:
                return short.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.UInt16:
                return ushort.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Int32:
                return int.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.UInt32:
                return uint.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Int64:
                return long.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.UInt64:
                return ulong.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Single:
                return float.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Double:
                return double.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.Decimal:
                return decimal.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.DateTime:
                // Invariant parsing matches the invariant formatting done by FormatTypedValue.
                return DateTime.Parse(valueString, CultureInfo.InvariantCulture);
            case TypeCode.String:
                return valueString;
            default:
                throw new FormatException($"Unknown type code '{typeCode}' encountered when parsing typed value.").SetErrorId("BriviNex.{1BEBB33D}");
        }
    }

    /// <summary>
    /// Parses the input as a typed or untyped value or an array thereof.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="getTypeService">A <see cref="IGetTypeService"/> service that allows to convert type name to <see cref="Type"/>.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">When either <paramref name="input"/> or <paramref name="getTypeService"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <exception cref="InvalidCastException"></exception>
    /// <returns>
    /// Object from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    [Throws(typeof(InvalidCastException))]
    public static object? ParseTypedOrUntypedValue([NotNull] string input, [NotNull] IGetTypeService getTypeService,
        bool ignoreCase, bool abbreviations)
    {
        input.RequiresNotNull(nameof(input));
        getTypeService.RequiresNotNull(nameof(getTypeService));

        // A leading '[' marks a typed value; everything else, including the empty string, is
        // treated as untyped.
        if (string.IsNullOrEmpty(input) || input[0] != '[')
        {
            return ParseUntypedValue(input, ignoreCase, abbreviations);
        }
        return ParseTypedValue(input, getTypeService, ignoreCase, abbreviations);
    }

    /// <summary>
    /// Parses the input as a typed or untyped value or an array thereof.
    /// </summary>
    /// <param name="type">
    /// A <see cref="Type"/>; may be null to indicate an untyped value, or <see cref="Array"/> or invalid type.
    /// </param>
    /// <param name="valueString">A value in string form.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">When either <paramref name="valueString"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <exception cref="InvalidCastException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    [Throws(typeof(InvalidCastException))]
    public static object? ParseTypedOrUntypedValue([CanBeNull] Type? type, [NotNull] string valueString, bool ignoreCase, bool abbreviations)
    {
        valueString.RequiresNotNull(nameof(valueString));

        if (type is not null)
        {
            return ParseTypedValue(type, valueString, ignoreCase, abbreviations);
        }
        return ParseUntypedValue(valueString, ignoreCase, abbreviations);
    }

    /// <summary>
    /// Parses the input as a typed value or a typed array.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="getTypeService">A <see cref="IGetTypeService"/> service that allows to convert type name to <see cref="Type"/>.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// When either <paramref name="input"/> or <paramref name="getTypeService"/> is <b>null</b>.
    /// </exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <exception cref="InvalidCastException"></exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    [Throws(typeof(InvalidCastException))]
    public static object? ParseTypedValue([NotNull] string input, [NotNull] IGetTypeService getTypeService, bool ignoreCase,
        bool abbreviations)
    {
        input.RequiresNotNull(nameof(input));
        getTypeService.RequiresNotNull(nameof(getTypeService));

        if (string.IsNullOrEmpty(input) || input[0] != '[')
            throw new FormatException(
                $@"The typed value ""{input}"" does not start with '['. {CorrectTypedValueSyntaxHint}").SetErrorId(
                "BriviNex.{341AD109}");

        // The closing bracket is searched with nesting taken into account, so a type name such as
        // "Int32[]" inside "[Int32[]]{1,2}" keeps its own brackets and the value starts after the
        // outer ']'. For "[Int32[]]{1,2}" the type name is "Int32[]" and the value string is
        // "{1,2}".
        var closedValueTypeBracketIndex = input.IndexOfBalanced('[', ']', 0);
        if (closedValueTypeBracketIndex == -1)
            throw new FormatException(
            $@"In typed value ""{input}"", a closing square bracket ']' is missing in the array dimension pattern.").SetErrorId("BriviNex.{CCB66BA6}");

        // The type name is the text between the first '[' and its matching ']'; with
        // "[String]SomeValue" it is "String" and the value is "SomeValue".
        var typeName = input.Mid(1, closedValueTypeBracketIndex - 1);
        var valueString = input.Mid(closedValueTypeBracketIndex + 1);

        // Type lookup failures are reported as ArgumentException with the lookup error as inner
        // exception.
        var typeTypidResult = getTypeService.GetType(typeName, true, ignoreCase, abbreviations);
        var exception = typeTypidResult.Exception;
        if (exception is not null)
            throw new ArgumentException(
                $@"Could not get type for type name ""{typeName}"".", exception).SetErrorId("BriviNex.{CE69CA35}");
        var type = typeTypidResult.Value;

        // And now proceed with the converting the rest of the string (the value itself) in a type-specific way
        try
        {
            return ParseTypedValue(type, valueString, ignoreCase, abbreviations);
        }
        catch (ArgumentException argumentException)
        {
            exception = argumentException;
        }
        catch (FormatException formatException)
        {
            exception = formatException;
        }
        catch (InvalidCastException invalidCastException)
        {
            exception = invalidCastException;
        }
        catch (OverflowException overflowException)
        {
            exception = overflowException;
        }
        // Only the four caught exception kinds reach this point, so exception is never null here;
        // the detail records the whole input, because the inner parse sees only the part after the
        // type tag.
        exception.AddDetail("The typed value being parsed was \"" + input + "\".");
        throw exception!;
    }

    /// <summary>
    /// Parses the input as a typed value or a typed array.
    /// </summary>
    /// <param name="type">
    /// A <see cref="Type"/>; may be null to indicate an untyped value, or <see cref="Array"/> or invalid type.
    /// </param>
    /// <param name="valueString">A value in string form.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// When either <paramref name="valueString"/> is <b>null</b>.
    /// </exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <exception cref="InvalidCastException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    [Throws(typeof(InvalidCastException))]
    public static object? ParseTypedValue([CanBeNull] Type? type, [NotNull] string valueString, bool ignoreCase, bool abbreviations)
    {
        valueString.RequiresNotNull(nameof(valueString));

        // If type is empty, value has to be empty as well.
        if (type is null)
        {
            // A null type accepts only an empty value string, which gives null.
            if (!string.IsNullOrEmpty(valueString))
            {
                throw new ArgumentException($@"Value string is not empty with empty type: ""{valueString}"".").SetErrorId("BriviNex.{C84CC826}");
            }
            return null;
        }

        // Now decide how to deal with the value.

        // First of all, the "simple" case: no array.
        if (!type.IsArray)
        {
            // A scalar is converted from its text through ChangeType, so enum and Boolean parsing
            // follow ignoreCase and abbreviations.
            return ChangeType(valueString, type, ignoreCase, abbreviations);
        }

        // Special case: array

        // We start by checking the element (item) type - jagged arrays are assumed to be too involved to be supported
        var elementType = type.GetElementType()!;
        // Jagged arrays are rejected before the split because the comma split cannot tell nested
        // braces apart.
        if (elementType.IsArray)
            throw new FormatException("Jagged arrays are not supported in a typed value.").SetErrorId("BriviNex.{DD2DA286}");

        // Multi-dimensional arrays are also not supported.
        if (type.GetArrayRank() > 1)
            throw new FormatException("Multi-dimensional arrays are not supported in a typed value.").SetErrorId("BriviNex.{C67974B4}");

        // Algorithm below assumes there are at least two characters in the value.
        if (string.IsNullOrEmpty(valueString) || valueString[0] != '{')
            throw new FormatException($@"The array value string ""{valueString}"" does not start with '{{'. {CorrectArrayValueStringSyntaxHint}").SetErrorId("BriviNex.{84CC6948}");
        // The earlier check guarantees at least one character, so the last index is valid; a
        // single "{" fails here because its last character is not '}'.
        if (valueString[valueString.Length - 1] != '}')
            throw new FormatException($@"The array value string ""{valueString}"" does not end with '}}'. {CorrectArrayValueStringSyntaxHint}").SetErrorId("BriviNex.{278B22D5}");

        // We can work with the elements

        var itemStrings = valueString.Length == 2
            ? Array.Empty<string>()
            : valueString.Mid(1, valueString.Length - 2).Split(',');

        var itemCount = itemStrings.Length;
        var array = Array.CreateInstance(elementType, itemCount);
        for (var index = 0; index < itemCount; index++)
        {
            // Each item is parsed with the element type, so an empty item is passed to ChangeType
            // as an empty string for that type.
            var item = ParseTypedOrUntypedValue(elementType, itemStrings[index], ignoreCase, abbreviations);
            array.SetValue(item,index);
        }
        return array;
    }

    /// <summary>
    /// Parses the input as an untyped array value.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">When either <paramref name="input"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static object? ParseUntypedArrayValue([NotNull] string input, bool ignoreCase,
        bool abbreviations)
    {
        input.RequiresNotNull(nameof(input));

        if (string.IsNullOrEmpty(input) || input[0] != '{') // Array initializer brace
            throw new FormatException($@"The untyped array value ""{input}"" does not start with '{{'. {CorrectArrayValueStringSyntaxHint}").SetErrorId("BriviNex.{810C8626}");

        // Any input that passes the brace check ends in an ArgumentException here.
        throw new ArgumentException("Untyped arrays are not yet implemented.").SetErrorId("BriviNex.{424F878C}");
    }

    /// <summary>
    /// Parses the input as an untyped scalar value.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">When either <paramref name="input"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static object? ParseUntypedScalarValue([NotNull] string input, bool ignoreCase,
        bool abbreviations)
    {
        input.RequiresNotNull(nameof(input));

        // Every call ends in an ArgumentException, so untyped input cannot be parsed.
        throw new ArgumentException("Untyped scalars are not yet implemented.").SetErrorId("BriviNex.{DF32D22C}");
    }

    /// <summary>
    /// Parses the input as either an untyped scalar value or an untyped array.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <exception cref="ArgumentNullException">When either <paramref name="input"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="FormatException"></exception>
    /// <exception cref="OverflowException"></exception>
    /// <returns>
    /// Value from the value string input.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static object? ParseUntypedValue([NotNull] string input, bool ignoreCase, bool abbreviations)
    {
        input.RequiresNotNull(nameof(input));

        // A leading '{' marks an array; everything else, including an empty string, is parsed as a
        // scalar.
        if (string.IsNullOrEmpty(input) || input[0] != '{')
        {
            return ParseUntypedScalarValue(input, ignoreCase, abbreviations);
        }
        return ParseUntypedArrayValue(input, ignoreCase, abbreviations);
    }

    /// <summary>
    /// Parses the typed value or typed array.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="getTypeService">Service to get types with (based on dictionary of aliases).</param>
    /// <param name="ignoreCase">
    /// An indication whether the character case should be ignored when converting to a Boolean
    /// or an enumeration type.
    /// </param>
    /// <param name="abbreviations">
    /// An indication whether abbreviations should be accepted when converting to an enumeration type.
    /// </param>
    /// <param name="value">The value (null if the function failed).</param>
    /// <returns>
    /// The exception that would have been thrown by the <see cref="ParseTypedOrUntypedValue"/> method.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? TryParseTypedValue([NotNull] string input, [NotNull] IGetTypeService getTypeService, bool ignoreCase,
        bool abbreviations, [CanBeNull] out object? value)
    {
        input.RequiresNotNull(nameof(input));
        getTypeService.RequiresNotNull(nameof(getTypeService));

        try
        {
            // Exceptions other than the four caught kinds, such as an ArgumentNullException, still
            // propagate.
            value = ParseTypedOrUntypedValue(input, getTypeService, ignoreCase, abbreviations);
            return null;
        }
        catch (ArgumentException exception)
        {
            value = null;
            return exception;
        }
        catch (FormatException exception)
        {
            value = null;
            return exception;
        }
        catch (InvalidCastException exception)
        {
            value = null;
            return exception;
        }
        catch (OverflowException exception)
        {
            value = null;
            return exception;
        }
    }

    /// <summary>
    /// Tries to parse the type-coded value.
    /// </summary>
    /// <param name="typeCode">The type code.</param>
    /// <param name="valueString">The value string.</param>
    /// <param name="value">The value (<b>null</b> if function failed).</param>
    /// <returns>
    /// The exception that would have been thrown by <see cref="ParseTypeCodedScalarValue"/> with the
    /// same arguments.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? TryParseTypeCodedValue(TypeCode typeCode, [NotNull] string valueString, [CanBeNull] out object? value)
    {
        valueString.RequiresNotNull(nameof(valueString));

        try
        {
            // InvalidCastException is not caught here because the type-coded parsers do not raise
            // it in the shown code.
            value = ParseTypeCodedScalarValue(typeCode, valueString);
            return null;
        }
        catch (ArgumentException exception)
        {
            value = null;
            return exception;
        }
        catch (FormatException exception)
        {
            value = null;
            return exception;
        }
        catch (OverflowException exception)
        {
            value = null;
            return exception;
        }
    }

    #endregion

    /// <summary>
    /// The doubled braces in the array hint are escapes of the interpolated string, so the text
    /// shows single braces.
    /// </summary>
    private const string CorrectTypedValueSyntaxHint = $@"The correct syntax is [<typeCode>['[]']]<value>, e.g. [String]SomeValue.";

    private const string CorrectArrayValueStringSyntaxHint = $@"The correct syntax is {{[<value>[,value]...]}}, e.g. {{20,50,100}}";


    /// <summary>
    /// Indicates whether a non-<b>null</b> value has been passed as an argument.
    /// </summary>
    /// <param name="value">Any value.</param>
    /// <returns><b>true</b> if a non-<b>null</b> value is passed; otherwise, <b>false</b>.</returns>
    [ContractAnnotation("value:null => false; value:notnull => true")]
    public static bool IsNotNull([CanBeNull] object value) => value != null;

}
}
