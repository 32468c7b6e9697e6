using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Transformation;
using BriviNex.BaseLib.Transformation.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides extension methods for the <see cref="object" /> data type.
/// </summary>
[ComVisible(false)]
public static class ObjectExtension
{
    /// <summary>
    /// Adds an annotation to a list of annotations when the object is not <b>null</b>.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="annotationList">The annotation list.</param>
    /// <param name="annotationFunction">The function to create an annotation string.</param>
    /// <returns>The same object.</returns>
    /// <exception cref="System.ArgumentException">
    ///   <para><i>annotationList</i> contains one or more elements that are <b>null</b> references.</para>
    /// </exception>
    /// <exception cref="ArgumentNullException"><i>annotationFunction</i> is <b>null</b>.</exception>
    [CanBeNull]
    public static T Annotate<T>([CanBeNull] this T obj, [CanBeNull, ItemNotNull] IList<string> annotationList,
        [NotNull] Func<string> annotationFunction)
    {
        // A null list is allowed and means no annotation is wanted, but a non-null list must hold
        // no null entries before anything is appended.
        Always.RequiresNullOrAllNotNull(annotationList);
        Always.RequiresNotNull(annotationFunction);

        // The annotation text is built only when there is a list to receive it, so callers can
        // pass expensive formatting without paying for it when annotations are off.
        if (annotationList != null)
        {
            // Appends at the end, so repeated calls build a path in call order; duplicates are
            // kept.
            annotationList.Add(annotationFunction());
        }
        // The object is returned unchanged, whether null or not, so the call can sit inside a
        // larger expression.
        return obj;
    }

    /// <summary>
    /// Adds an indexer annotation to a list of annotations when the object is not <b>null</b>.
    /// The annotation has the form "[<i>indexValue</i>]".
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="annotationList">The annotation list.</param>
    /// <param name="indexValue">The index value.</param>
    /// <returns>The same object.</returns>
    /// <exception cref="ArgumentException"><i>annotationList</i> contains one or more elements that are <b>null</b> references.</exception>
    [CanBeNull]
    public static T AnnotateWithIndexValue<T>([CanBeNull] this T obj, [CanBeNull, ItemNotNull] IList<string> annotationList,
        [CanBeNull] object indexValue)
    {
        Always.RequiresNullOrAllNotNull(annotationList);

        // Formats as "[" + index + "]"; a null index yields "[]" because interpolation renders
        // null as empty, and an index of 3 yields "[3]".
        return obj.Annotate(
            annotationList,
            () => $"[{indexValue}]");
    }

    /// <summary>
    /// Adds a member annotation to a list of annotations when the object is not <b>null</b>.
    /// The annotation has the form ".<i>memberName</i>".
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="annotationList">The annotation list.</param>
    /// <param name="memberName">The name of the member to annotate.</param>
    /// <returns>The same object.</returns>
    /// <exception cref="ArgumentException"><i>annotationList</i> contains one or more elements that are <b>null</b> references.</exception>
    /// <exception cref="ArgumentNullException"><i>memberName</i> is <b>null</b>.</exception>
    [CanBeNull]
    public static T AnnotateWithMemberName<T>([CanBeNull] this T obj, [CanBeNull, ItemNotNull] IList<string> annotationList, [NotNull] string memberName)
    {
        Always.RequiresNullOrAllNotNull(annotationList);
        Always.RequiresNotNull(memberName);

        // A member named Count yields ".Count", so an index annotation followed by a member
        // annotation reads like "[3].Count".
        return obj.Annotate(annotationList, () => "." + memberName);
    }

    /// <summary>
    /// Runs a setup method with the object as a parameter and returns the object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj">The object.</param>
    /// <param name="action">The action, a setup method.</param>
    /// <returns>The object.</returns>
    /// <exception cref="ArgumentNullException"><i>action</i> is <b>null</b>.</exception>
    [NotNull]
    public static T Apply<T>([NotNull] this T obj, [NotNull] Action<T> action)
    {
        // Unlike the annotation helpers, this one rejects a null object, because the action is
        // always invoked with it.
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(action);

        // The action runs before the return, so any changes it makes to a reference type are
        // visible to the caller through the returned object.
        action(obj);
        return obj;
    }

    /// <summary>
    /// Attempts to get a field's value for an object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="name">The name of the field.</param>
    /// <param name="value">When the method succeeds, set to the field value.</param>
    /// <returns>
    ///   <para><b>true</b> when the method succeeds; <b>false</b> when the field was not found.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
    /// <exception cref="FieldAccessException">The demand for <b>ReflectionPermission</b> (to access private members as well) is not granted.</exception>
    /// <exception cref="NotSupportedException">The method is not supported in the <b>Windows Store</b> environment.</exception>
    /// <exception cref="TargetException">The <i>obj</i> parameter is <b>null</b> and the field is an instance field.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FieldAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(TargetException))]
    public static bool AttemptGetFieldValue([NotNull] this object obj, [NotNull] string name, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // GetField with only a name finds public fields only, static or instance; non-public
        // fields report false here.
        FieldInfo fieldInfo = obj.GetType().GetField(name);
        if (fieldInfo == null)
        {
            value = null;
            return false;
        }
        // A static field found under this name is read as well, since GetValue ignores the
        // instance for static fields.
        value = fieldInfo.GetValue(obj);
        return true;
    }

    /// <summary>
    /// Attempts to get a property's value for an object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="name">The name of the property.</param>
    /// <param name="value">When the method succeeds, set to the property value.</param>
    /// <returns>
    ///   <para><b>true</b> when the method succeeds; <b>false</b> when the property was not found.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
    /// <exception cref="AmbiguousMatchException">More than one property is found with the specified name and matching the specified binding constraints.</exception>
    /// <exception cref="ArgumentException">
    ///   <para>The <b>Type</b> object that is stored in this <b>MemberInfo</b> object is not a <b>RuntimeType</b> object.</para>
    ///   <para>-or-</para>
    ///   <para>The indexes array contains an element that is not of the corresponding type of parameter.</para>
    /// </exception>
    /// <exception cref="MemberAccessException">Cannot access the specified property.</exception>
    /// <exception cref="TargetException">The specified property does not exist in this type.</exception>
    /// <exception cref="TargetInvocationException">An error occurred while retrieving the value of the property. The exception that is thrown by the invoked method can be obtained through the <b>InnerException</b> property of this exception.</exception>
    /// <exception cref="TargetParameterCountException">The index array does not contain the correct number of indexes for the target property.</exception>
    [Throws(typeof(AmbiguousMatchException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(MemberAccessException))]
    [Throws(typeof(TargetException))]
    [Throws(typeof(TargetInvocationException))]
    [Throws(typeof(TargetParameterCountException))]
    public static bool AttemptGetPropertyValue([NotNull] this object obj, [NotNull] string name, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // GetProperty by name alone throws AmbiguousMatchException when several public properties
        // share the name, for example an overloaded indexer named Item.
        PropertyInfo propertyInfo = obj.GetType().GetProperty(name);
        if (propertyInfo == null)
        {
            value = null;
            return false;
        }
        // Indexed properties are not supported here; GetValue without index arguments throws
        // TargetParameterCountException for them.
        value = propertyInfo.GetValue(obj);
        return true;
    }

    /// <summary>
    /// Attempts to set a property's value for an object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="name">The name of the property.</param>
    /// <param name="value">The property value.</param>
    /// <returns>
    ///   <para><b>true</b> when the method succeeds; <b>false</b> when the property was not found.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
    /// <exception cref="AmbiguousMatchException">More than one property is found with the specified name and matching the specified binding constraints.</exception>
    /// <exception cref="ArgumentException">
    /// 		<para>The <b>Type</b> object that is stored in this <b>MemberInfo</b> object is not a <b>RuntimeType</b> object.</para>
    /// <para>-or-</para>
    /// 		<para>The indexes array contains an element that is not of the corresponding type of parameter.</para>
    /// </exception>
    /// <exception cref="MemberAccessException">Cannot access the specified property.</exception>
    /// <exception cref="TargetException">The specified property does not exist in this type.</exception>
    /// <exception cref="TargetInvocationException">An error occurred while setting the value of the property. The exception that is thrown by the invoked method can be obtained through the <b>InnerException</b> property of this exception.</exception>
    /// <exception cref="TargetParameterCountException">The index array does not contain the correct number of indexes for the target property.</exception>
    [Throws(typeof(AmbiguousMatchException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(MemberAccessException))]
    [Throws(typeof(TargetException))]
    [Throws(typeof(TargetInvocationException))]
    [Throws(typeof(TargetParameterCountException))]
    public static bool AttemptSetPropertyValue([NotNull] this object obj, [NotNull] string name, [CanBeNull] object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // Only public properties are found; a property without a public setter is found but fails
        // in SetValue instead of returning false.
        PropertyInfo propertyInfo = obj.GetType().GetProperty(name);
        if (propertyInfo == null)
        {
            return false;
        }
        // The value must be assignable to the property type; SetValue throws ArgumentException for
        // a mismatch, and a null for a value-type property sets its default.
        propertyInfo.SetValue(obj, value);
        return true;
    }

    /// <summary>
    /// Coalesces (coalesce = to come together, to merge) the object, taking the new value if necessary.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj">The object.</param>
    /// <param name="oldValue">The old value, may be <b>null</b>.</param>
    /// <param name="newValue">The new value, may be <b>null</b>.</param>
    /// <returns>
    /// When <i>object</i> equals <i>oldValue</i>, then <i>newValue</i> is returned;
    /// otherwise, <i>object</i> is returned.
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    [CanBeNull]
    public static T Coalesce<T>([NotNull] this T obj, [CanBeNull] T oldValue, [CanBeNull] T newValue)
    {
        Always.RequiresNotNull(obj);

        // Comparison uses the object's own Equals, so value types compare by value and reference
        // types by their override; with obj 5, old 5, new 7 the result is 7, with obj 6 it stays
        // 6.
        return obj.Equals(oldValue) ? newValue : obj;
    }

    /// <summary>
    /// Determines the type of forest node specified by the object, if any.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>
    /// The type of forest node specified by the object; or <b>null</b> when the object does not specify a forest node type.
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    /// <seealso cref="TypeExtension.FindSingleForestNodeType" />
    /// <seealso cref="IForestTraversable" />
    [CanBeNull]
    public static Type ForestNodeType([NotNull] this object obj)
    {
        Always.RequiresNotNull(obj);

        // A single node type declared by the type wins over the general interface check.
        Type nodeType = obj.GetType().FindSingleForestNodeType();
        if (nodeType != null)
        {
            return nodeType;
        }
        // An IForestTraversable without a single declared node type reports object, so callers
        // still treat it as a forest; anything else gives null.
        return obj is IForestTraversable ? typeof(object) : null;
    }

    /// <summary>
    /// Generates a sequence that consists of just this object (see <see cref="EnumerableUtilities.One{T}"/>).
    /// </summary>
    [NotNull]
    public static IEnumerable<T> One<T>([CanBeNull] this T obj)
    {
        return EnumerableUtilities.One(obj);
    }

    /// <summary>
    /// Gets the namespace given in the <see cref="DataContractAttribute"/> associated with the static type
    /// <typeparamref name="T"/> of the object (see <see cref="ObjectUtilities.DataContractStaticNamespace{T}"/>).
    /// </summary>
    [NotNull, ThrowsNothing]
    public static string DataContractStaticNamespace<T>([CanBeNull] this T obj)
    {
        return ObjectUtilities.DataContractStaticNamespace(obj);
    }

    /// <summary>
    /// Provides a string representation of the object using the formatting provider given.
    /// When the object implements the <see cref="IFormattable" /> interface, its formatting
    /// is used; otherwise, the parameterless <b>ToString</b> method is called.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns>A string representation of the value of this object.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    [NotNull]
    public static string FormatToString([NotNull] this object obj, [CanBeNull] IFormatProvider formatProvider)
    {
        Always.RequiresNotNull(obj);

        // Passes a null format, which IFormattable implementations treat as their general format.
        return FormatToString(obj, null, formatProvider);
    }

    /// <summary>
    /// Provides a string representation of the object using the format string and formatting provider.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="format">The format string.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns>A string representation of the value of this object.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    /// <remarks>
    /// If the object implements the <see cref="IFormattable" /> interface, then the <b>ToString</b>
    /// method implemented in the <see cref="IFormattable" /> interface is called with the format string
    /// and formatting provider. If the object does not implement
    /// <b>IFormattable</b>, then the parameterless <b>ToString</b> method inherited from the
    /// <b>Object</b> parent is called instead.
    /// </remarks>
    [NotNull]
    public static string FormatToString([NotNull] this object obj, [CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
    {
        Always.RequiresNotNull(obj);

		// IFormattable formatting comes first; if it returns null, ToString is used, and if that
		// too returns null the result is the empty string, so the method never returns null.
		return (obj as IFormattable)?.ToString(format, formatProvider) ?? obj.ToString() ?? "";
    }

	/// <summary>
	/// Provides a string representation of the object using the formatting provider and array formatting parameters.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="formatProvider">The format provider.</param>
	/// <param name="arrayFormattingParameters">Parameters controlling the formatting, esp. of arrays and similar collections.</param>
	/// <returns>A string representation of the value of this object.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>arrayFormattingParameters</i> is <b>null</b>.</exception>
	[NotNull]
    public static string FormatToString([NotNull] this object obj, [CanBeNull] IFormatProvider formatProvider, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(arrayFormattingParameters);

        // Arrays are formatted element by element with the array parameters; non-array objects use
        // the element format directly.
        if (obj.GetType().IsArray)
            return ((Array) obj).ToString(formatProvider,
				(o, _) => (o == null) ? string.Empty : FormatToString(o, formatProvider, arrayFormattingParameters),
				arrayFormattingParameters);
        // A non-array value, including an element reached by recursion, is formatted with
        // ElementFormat, so nested arrays apply the same parameters at every level.
        return obj.FormatToString(arrayFormattingParameters.ElementFormat, formatProvider);
    }

	/// <summary>
	/// Gets a field's value for an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the field.</param>
	/// <returns>The field value.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	/// <exception cref="FieldAccessException">The demand for <b>ReflectionPermission</b> (to access private members as well) is not granted.</exception>
	/// <exception cref="MemberNotFoundException">An instance field with the specified name does not exist.</exception>
	/// <exception cref="NotSupportedException">The method is not supported in the <b>Windows Store</b> environment.</exception>
	/// <exception cref="TargetException">The <i>obj</i> parameter is <b>null</b> and the field is an instance field.</exception>
	[Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FieldAccessException))]
	[Throws(typeof(MemberNotFoundException))]
	[Throws(typeof(NotSupportedException))]
    [Throws(typeof(TargetException))]
    [CanBeNull]
    public static object GetFieldValue([NotNull] this object obj, [NotNull] string name)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // Uses the same public-only lookup as AttemptGetFieldValue, so a private field name also
        // produces MemberNotFoundException.
        if (!obj.AttemptGetFieldValue(name, out var value))
        {
            // The error id distinguishes this failure from the other MemberNotFoundException sites
            // in this class.
            throw new MemberNotFoundException(name).SetErrorId("BriviNex.{595B363F}");
        }
        return value;
    }

	/// <summary>
	/// Returns an interface or a service provided by the object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="interfaceOrServiceType">The interface (or service) type.</param>
	/// <returns>
	///   <para>The interface or service.</para>
	///   <para>-or-</para>
	///   <para><b>null</b> when the service or interface was not found.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>interfaceOrServiceType</i> is <b>null</b>.</exception>
	[CanBeNull]
    public static object GetInterfaceOrService([NotNull] this object obj, [NotNull] Type interfaceOrServiceType)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(interfaceOrServiceType);

        var objType = obj.GetType();

        // Check is the interface is implemented directly
        if (interfaceOrServiceType.IsAssignableFrom(objType))
        {
            // The object itself is returned when its type already implements the requested type,
            // so the service provider is never consulted in that case.
            return obj;
        }

        // Resolve as a service
        return (obj as IServiceProvider)?.GetService(interfaceOrServiceType);
    }

    /// <summary>
    /// Returns a value indicating whether an interface or service is provided.
    /// The object can provide the interface or service directly, or it can be
    /// an <b>IServiceProvider</b> and provide the interface or service through the method
    /// <b>IServiceProvider.GetService</b>.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="interfaceOrServiceType">The interface (or service) type.</param>
    /// <returns><b>true</b> when the interface or service is provided; otherwise, <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> or <i>interfaceOrServiceType</i> is <b>null</b>.</exception>
    public static bool HasInterfaceOrService([NotNull] this object obj, [NotNull] Type interfaceOrServiceType)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(interfaceOrServiceType);

        // A provider that returns null is treated as not providing the service.
        return obj.GetInterfaceOrService(interfaceOrServiceType) != null;
    }

    /// <summary>
    /// Returns an interface or a service provided by the object.
    /// </summary>
    /// <typeparam name="T">The interface (or service) type.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <para>The interface or service.</para>
    ///   <para>-or-</para>
    ///   <para><b>null</b> when the service or interface was not found.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    [CanBeNull]
    public static T GetInterfaceOrService<T>([NotNull] this object obj)
    {
        Always.RequiresNotNull(obj);

        // The cast fails with InvalidCastException when a service provider returns an object not
        // of type T; a null result casts to null for reference types.
        return (T) obj.GetInterfaceOrService(typeof(T));
    }

	/// <summary>
	/// Returns the type of the object, <i>i.e.</i>, the exact type that the variable containing
	/// the <i>dummy</i> object reference would, in a <i>typeof</i> expression.
	/// </summary>
	/// <typeparam name="T">The type of the object, inferrable at compile-time.</typeparam>
	/// <param name="dummy">A dummy object reference to get the static type from.</param>
	/// <returns>The <b>Type</b> object.</returns>
	/// <exception cref="ArgumentNullException"><i>dummy</i> is <b>null</b>.</exception>
	[NotNull]
    public static Type GetStaticType<T>([NotNull] this T dummy)
    {
        Always.RequiresNotNull(dummy);
        // The result is the compile-time type, so a string held in an object variable gives
        // typeof(object), not typeof(string).
        return typeof(T);
    }

    /// <summary>
    /// Determines whether the object is of an atomic type.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns><b>true</b> when the type of the object is an atomic type; otherwise, <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    public static bool IsAtomic([NotNull] this object obj)
    {
        // Null is rejected first, then the check is made on the runtime type.
        return Always.PassThroughNonNull(obj).GetType().IsAtomic();
    }

	/// <summary>
	/// Determines whether the object is an unsigned integer.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <returns><b>true</b> when the object is an unsigned integer; otherwise, <b>false</b>.</returns>
	public static bool IsUInteger([NotNull] this object obj)
	{
		Always.RequiresNotNull(obj);
		// Only the four built-in unsigned types count; a boxed enum with an unsigned underlying
		// type gives false because the type test is exact.
		return ((obj is byte) || (obj is ushort) || (obj is uint) || (obj is ulong));
	}

	/// <summary>
	/// Creates a shallow copy of the object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <returns>The shallow copy.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
	[NotNull]
    public static object MemberwiseClone([NotNull] this object obj)
    {
        // Object.MemberwiseClone is protected, so it is reached through reflection; the copy
        // shares all reference-type fields with the original.
        return MemberwiseCloneMethodInfo.Invoke(Always.PassThroughNonNull(obj), null);
    }

    /// <summary>
    /// Determines the type of sequence elements specified by the object, if any.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="excludeTrivialSequences"><b>true</b> to exclude trivial (atomic) sequences, <b>false</b> to include everything.</param>
    /// <returns>
    /// The type of sequence elements specified by the object; or <b>null</b> when the object does not specify a sequence element type.
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    /// <seealso cref="TypeExtension.FindSingleElementType" />
    /// <seealso cref="System.Collections.IEnumerable" />
    [CanBeNull]
    public static Type SequenceElementType([NotNull] this object obj, bool excludeTrivialSequences)
    {
        Always.RequiresNotNull(obj);

        Type objType = obj.GetType();
        // Trivial sequences are rejected before element-type lookup, so with the flag set a type
        // that is both trivial and enumerable gives null.
        if (excludeTrivialSequences && objType.IsTrivialSequence())
        {
            return null;
        }
        Type elementType = objType.FindSingleElementType();
        if (elementType != null)
        {
            return elementType;
        }
        // Any other IEnumerable reports object as its element type; non-enumerable objects give
        // null.
        return obj is System.Collections.IEnumerable ? typeof(object) : null;
    }

    /// <summary>
    /// Determines the type of tree node specified by the object, if any.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>
    /// The type of tree node specified by the object; or <b>null</b> when the object does not specify a tree node type.
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    /// <seealso cref="TypeExtension.FindSingleTreeNodeType" />
    /// <seealso cref="ITreeTraversable" />
    [CanBeNull]
    public static Type TreeNodeType([NotNull] this object obj)
    {
        Always.RequiresNotNull(obj);

        // A single declared tree node type is preferred over the interface fallback.
        Type nodeType = obj.GetType().FindSingleTreeNodeType();
        if (nodeType != null)
        {
            return nodeType;
        }
        // An ITreeTraversable without a single declared node type reports object; anything else
        // gives null.
        return obj is ITreeTraversable ? typeof(object) : null;
    }

    /// <summary>
    /// Casts the object so that it is of a specified type. 
    /// </summary>
    /// <typeparam name="T">The type to cast to.</typeparam>
    /// <param name="obj">The object.</param>
    /// <param name="cast">When the method succeeds, set to the casted object.</param>
    /// <returns>The exception if cast not possible, otherwise <b>null</b>.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    [CanBeNull]
    public static Exception TryCast<T>([NotNull] this object obj, [CanBeNull] out T cast) where T : class
    {
        Always.RequiresNotNull(obj);

        // The out value is cleared first so that it is null whenever an exception is returned.
        cast = default(T);
        var result = obj as T;
        if (result == null)
        {
            // The exception is returned, not thrown, and names both the runtime type and the
            // target type.
            return new InvalidCastException($"Cannot cast from \"{obj.GetType()}\" to \"{typeof(T)}\".");
        }
        cast = result;
        return null;
    }

    /// <summary>
    /// Attempts to get a field's value for an object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="name">The name of the field.</param>
    /// <param name="value">When the method succeeds, set to the field value.</param>
    /// <returns>The exception if fails, otherwise <b>null</b>.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetFieldValue([NotNull] this object obj, [NotNull] string name, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // Public instance and static fields are searched.
        return obj.TryGetFieldValue(name, TypeUtilities.DefaultLookup, out value);
    }

	/// <summary>
	/// Attempts to get a field's value for an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the field.</param>
	/// <param name="bindingAttr">The binding flags.</param>
	/// <param name="value">When the method succeeds, set to the field value.</param>
	/// <returns>
	///   <para><b>null</b> when the method succeeds; otherwise, the exception that describes an error.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryGetFieldValue([NotNull] this object obj, [NotNull] string name, BindingFlags bindingAttr, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // The out value starts as null so every early return leaves it defined.
        value = null;
        // Details are off-loaded because calling static extension methods here diminishes readability because the length of the call.
        FieldInfo fieldInfo;
        Exception exception;
        // See MSDN at https://msdn.microsoft.com/en-us/library/system.type.getfield%28v=vs.110%29.aspx for the description
        if ((exception = obj.GetType().TryGetField(name, bindingAttr, out fieldInfo)) != null)
        {
            // A lookup error is returned as is, without wrapping.
            return exception;
        }
        // A successful lookup can still give no field, which is reported as a distinct
        // MemberNotFoundException.
        if (fieldInfo == null)
        {
            return new MemberNotFoundException(name).SetErrorId("BriviNex.{672D4D1A}");
        }
        // Errors raised while reading the value are returned by TryGetValue, not thrown from here.
        return fieldInfo.TryGetValue(obj, out value);
    }

	/// <summary>
	/// Attempts to get a property's value for an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the property.</param>
	/// <param name="value">When the method succeeds, set to the property value.</param>
	/// <returns>
	///   <para><b>null</b> when the method succeeds; otherwise, the exception that describes an error.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryGetPropertyValue([NotNull] this object obj, [NotNull] string name, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // Public instance and static properties are searched.
        return obj.TryGetPropertyValue(name, TypeUtilities.DefaultLookup, out value);
    }

	/// <summary>
	/// Attempts to get a property's value for an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the property.</param>
	/// <param name="bindingAttr">The binding flags.</param>
	/// <param name="value">When the method succeeds, set to the property value.</param>
	/// <returns>
	///   <para><b>null</b> when the method succeeds; otherwise, the exception that describes an error.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryGetPropertyValue([NotNull] this object obj, [NotNull] string name, BindingFlags bindingAttr, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // The out value starts as null so it is defined on every error path.
        value = null;
        // Details are off-loaded because calling static extension methods here diminishes readability because the length of the call.
        PropertyInfo propertyInfo;
        Exception exception;
        // Unlike the field and method versions, there is no separate null check here; a missing
        // property is expected to come back as an exception from TryGetRequiredProperty.
        if ((exception = obj.GetType().TryGetRequiredProperty(name, bindingAttr, out propertyInfo)) != null)
        {
            return exception;
        }
        return propertyInfo.TryGetValue(obj, out value);
    }

	/// <summary>
	/// Attempts to invoke a method on an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the method.</param>
	/// <param name="parameters">The parameter list.</param>
	/// <param name="result">When the method succeeds, set to the result of the invocation.</param>
	/// <returns>The exception if fails, otherwise <b>null</b>.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	/// <seealso cref="Reflection.Extensions.MethodBaseExtension.Invoke(System.Reflection.MethodBase, bool, object, object[])" />
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryInvokeMethod([NotNull] this object obj, [NotNull] string name, [CanBeNull] [ItemCanBeNull] object[] parameters, [CanBeNull] out object result)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // Public instance and static methods are searched.
        return obj.TryInvokeMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, parameters, out result);
    }

	/// <summary>
	/// Attempts to invoke a method on an object.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the method.</param>
	/// <param name="bindingAttr">The binding flags.</param>
	/// <param name="parameters">The parameter list.</param>
	/// <param name="result">When the method succeeds, set to the result of the invocation.</param>
	/// <returns>
	///   <para><b>null</b> when the method succeeds; otherwise, the exception that describes an error.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryInvokeMethod([NotNull] this object obj, [NotNull] string name, BindingFlags bindingAttr, [CanBeNull] [ItemCanBeNull] object[] parameters, [CanBeNull] out object result)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        // The result starts as null so it is defined on every error path.
        result = null;
        // Details are off-loaded because calling static extension methods here diminishes readability because the length of the call.
        MethodInfo methodInfo;
        Exception exception;
        // Lookup is on the runtime type of the object, not on any static type.
        if ((exception = obj.GetType().TryGetMethod(name, bindingAttr, out methodInfo)) != null)
        {
            return exception;
        }
        // A lookup that succeeds without finding a method is reported with its own error id.
        if (methodInfo == null)
        {
            return new MemberNotFoundException(name).SetErrorId("BriviNex.{920FCEFC}");
        }
        // Exceptions from the invoked method are returned through TryInvoke rather than thrown.
        return methodInfo.TryInvoke(obj, parameters, out result);
    }

	/// <summary>
	/// Attempts to invoke a method on an object, searches ancestor types when the method is not found directly.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="name">The name of the method.</param>
	/// <param name="bindingAttr">The binding flags.</param>
	/// <param name="parameters">The parameter list.</param>
	/// <param name="result">When the method succeeds, set to the result of the invocation.</param>
	/// <returns>
	///   <para><b>null</b> when the method succeeds; otherwise, the exception that describes an error.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
    public static Exception TryInvokeMethodIncludingAncestorTypes([NotNull] this object obj, [NotNull] string name, BindingFlags bindingAttr, [CanBeNull] [ItemCanBeNull] object[] parameters, [CanBeNull] out object result)
    {
        Always.RequiresNotNull(obj);
        Always.RequiresNotNull(name);

        result = null;
        // Details are off-loaded because calling static extension methods here diminishes readability because the length of the call.
        MethodInfo methodInfo;
        Exception exception;
        // Ancestor types are searched by TryGetMethodIncludingAncestorTypes only when the method
        // is not found directly.
        if ((exception = obj.GetType().TryGetMethodIncludingAncestorTypes(name, bindingAttr, out methodInfo)) != null)
        {
            return exception;
        }
        if (methodInfo == null)
        {
            // This error id marks a method missing even after the ancestor search.
            return new MemberNotFoundException(name).SetErrorId("BriviNex.{24D16D7E}");
        }
        return methodInfo.TryInvoke(obj, parameters, out result);
    }

    /// <summary>
    /// Creates a typed shallow clone of the object.
    /// </summary>
    /// <typeparam name="T">The type.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>The typed shallow clone.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    [NotNull]
    public static T TypedClone<T>([NotNull] this T obj)
        where T : ICloneable
    {
        Always.RequiresNotNull(obj);

        // The cast throws InvalidCastException when Clone returns an object not assignable to T.
        return (T)obj.Clone();
    }

    /// <summary>
    /// Returns a hash code for the object based on its value.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>The hash code.</returns>
    /// <exception cref="ArgumentNullException"><i>obj</i> is <b>null</b>.</exception>
    public static int ValueHashCode([NotNull] this object obj)
    {
        Always.RequiresNotNull(obj);

        // The hash reflects the value as computed by ObjectUtilities, not the object reference.
        return ObjectUtilities.ValueHashCode(obj);
    }

	/// <summary>
	/// Returns the object wrapped in a wrapper implementing a COM interface mapped to given source interface, when possible;
	/// otherwise, returns the object itself.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="sourceInterface">Source interface.</param>
	/// <returns>Created wrapper.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>sourceInterface</i> is <b>null</b>.</exception>
	/// <remarks>Every type and interface involved need to be marked by the <see cref="ComInterfaceAttribute"/>.</remarks>
	/// <remarks>Note that this is not entirely verified since system-provided COM wrappers usually do not
	/// implement, directly or indirectly, all interfaces listed in the custom attributes.
	/// The client needs to verify the output of this method by other means.
	/// </remarks>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static object WeakWithComInterfaceFor([NotNull] this object obj, [NotNull] Type sourceInterface)
	{
		Always.RequiresNotNull(obj);
		Always.RequiresNotNull(sourceInterface);

		// When no wrapper can be made, the original object is returned, so the result is never
		// null.
		return obj.WithComInterfaceFor(sourceInterface) ?? obj;
	}

	/// <summary>
	/// Returns the object wrapped in a wrapper implementing a COM interface mapped to given source interface.
	/// </summary>
	/// <param name="obj">The object.</param>
	/// <param name="sourceInterface">Source interface.</param>
	/// <returns>Created wrapper, or <b>null</b> when no wrapper option exists.</returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>sourceInterface</i> is <b>null</b>.</exception>
	/// <remarks>Every type and interface involved need to be marked by the <see cref="ComInterfaceAttribute"/>.</remarks>
	/// <remarks>Note that this is not entirely verified since system-provided COM wrappers usually do not
	/// implement, directly or indirectly, all interfaces listed in the custom attributes.
	/// The client needs to verify the output of this method by other means.
	/// </remarks>
	/// <remarks>Similar to <see cref="WeakWithComInterfaceFor"/>, but returns <b>null</b> rather than the object,
	/// when no wrapper option exists.</remarks>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public static object WithComInterfaceFor([NotNull] this object obj, [NotNull] Type sourceInterface)
	{
		Always.RequiresNotNull(obj);
		Always.RequiresNotNull(sourceInterface);

		// Source interfaces without the attribute have no COM mapping, so null is returned.
		var comInterfaceAttribute = sourceInterface.GetCustomAttribute<ComInterfaceAttribute>();
		if (comInterfaceAttribute == null)
			return null;
		// A type name that does not resolve gives null rather than an exception.
		var comInterfaceType = TypeUtilities.SafeGetType(comInterfaceAttribute.TypeName);
		if (comInterfaceType == null)
			return null;
		// An object that already implements the COM interface is returned unwrapped.
		if (comInterfaceType.IsInstanceOfType(obj))
			return obj;
		// The wrapper is built to implement both the source interface and the COM interface around
		// the object.
		return AttributeBasedTransformedInterfaceFactory.Instance.Create(sourceInterface, [sourceInterface, comInterfaceType], obj);
	}

	/// <summary>
	/// Returns the object wrapped in a type-safe wrapper class.
	/// </summary>
	/// <remarks>The resulting object is not castable back to its original type.</remarks>
	[NotNull]
    public static Wrapper<T> Wrap<T>([NotNull] this T wrapped)
    {
        Always.RequiresNotNull(wrapped);

        // Method-level type inference
        return Wrapper.Create(wrapped);
    }

	/// <summary>
	/// Gets a field value with the specified name or returns <b>null</b> when no such field exists, or when the field value is <b>null</b>.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(FieldAccessException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(TargetException))]
	[CanBeNull]
	public static object GetFieldValueOrNull67([NotNull] this object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(obj);
		Always.RequiresNotNull(name);

		// Lookup and reading are done on the object's runtime type.
		return obj.GetType().GetFieldValueOrNull67(obj, name);
	}

	/// <summary>
	/// Gets a field value with the specified name or returns <b>null</b> when no such field exists, or when the field value is <b>null</b>.
	/// </summary>
	/// <returns>
	/// <para>- Actual value when both the field and the value are found</para>
	/// <para>- <b>null</b> when either the field or the value is not found</para>
	/// <para>- Exception when the field value reading raised an exception.</para>
	/// </returns>
	/// <exception cref="ArgumentNullException"><i>obj</i> or <i>name</i> is <b>null</b>.</exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(FieldAccessException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(TargetException))]
	[CanBeNull]
	public static T GetFieldValueOrNull67<T>([NotNull] this object obj, [NotNull] string name)
		where T : class
	{
		Always.RequiresNotNull(obj);
		Always.RequiresNotNull(name);

		// The cast throws InvalidCastException when the field holds a value not of type T; null
		// passes through.
		return (T) obj.GetFieldValueOrNull67(name);
	}

    /// <summary>
    /// Looked up once for the whole class; the non-public instance flags are needed because
    /// MemberwiseClone is protected.
    /// </summary>
    /// <summary>
    /// Evaluates the function on the input, or gives null when the input is null.
    /// </summary>
    [CanBeNull]
    public static TResult With<TInput, TResult>([CanBeNull] this TInput input, [NotNull] Func<TInput, TResult> evaluator)
        where TInput : class
        where TResult : class
    {
        Always.RequiresNotNull(evaluator, nameof(evaluator));
        return (input == null) ? null : evaluator(input);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo MemberwiseCloneMethodInfo =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
}
