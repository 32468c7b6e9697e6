/*
 * Splits dotted element paths into elements and joins them back, and builds or edits single
 * elements written as a member name with an optional type name in parentheses, "Name(Type)".
 * ElementsFromPath and PathFromElements convert between a path string and its element list, and
 * the Get and PathSet methods read or replace the last element of that list. MakeSegments walks a
 * split path against a starting type, resolving one segment per element and passing each resolved
 * member's data type on as the object type for the next element. The private helpers support that
 * resolution: extender get-method lookup, error reporting and method filtering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;


namespace BriviNex.BaseLib.ComponentModel
{
[ComVisible(false)]
public static partial class ElementPath
{
    [NotNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static IEnumerable<string> ElementsFromPath([NotNull] string path)
    {
        Contract.Requires<ArgumentNullException>(path != null);
        Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
        Contract.Ensures(Contract.ForAll(Contract.Result<IEnumerable<string>>(),
            // ReSharper disable once AssignNullToNotNullAttribute
            s => s != null));

        IEnumerable<string> result;

        // An empty path yields no elements at all rather than one empty element.
        if (path.IsEmpty())
        {
            result = Enumerable.Empty<string>();
        }
        else
        {
            int indexOfLeftParenthesis = path.IndexOf('(');
            if (indexOfLeftParenthesis == -1)
            {
                // Without parentheses every dot separates elements, so "a..b" gives "a", "", "b".
                result = path.Split(new[] { '.' });
            }
            else
            {
                // The search runs backward from the first '(' so that dots inside a type name do
                // not split it. For "a.b.c(x.y)" the '(' is at 5 and the dot found is at 3, giving
                // "a", "b" and "c(x.y)".
                int index = path.LastIndexOf(".", indexOfLeftParenthesis, StringComparison.Ordinal);
                if (index == -1)
                {
                    // With no dot before the '(', the whole path, dots inside the parentheses
                    // included, is a single element.
                    result = new[] { path };
                }
                else
                {
                    result =
                        // Strings before the "current" one.
                        path.Left(index).Split(new[] { '.' })
                        // The element itself.
                        .Append(path.Mid(index + 1));
                }
            }
        }

        return result;
    }

    /// <summary>
    ///   Returns element, from value member name and value type name. See also <see cref="GetElement"/>().
    /// </summary>
    [NotNull]
    public static string FormatElement([NotNull] string memberName, [CanBeNull] string typeName)
    {
        Contract.Requires<ArgumentNullException>(memberName != null);
        Contract.Requires(IsValidMemberName(memberName));
        Contract.Ensures(Contract.Result<string>() != null);

        string result;

        // A null type name gives the bare member name, so "Value" with null stays "Value", while
        // "Value" with "Int32" gives "Value(Int32)".
        if (typeName == null)
        {
            result = memberName;
        }
        else
        {
            result = string.Format(CultureInfo.InvariantCulture, "{0}({1})", memberName, typeName);
        }
        return result;
    }

    [NotNull]
    public static string GetElement([NotNull] IEnumerable<string> elements)
    {
        Contract.Requires<ArgumentNullException>(elements != null);
        Contract.Ensures(Contract.Result<string>() != null);

        string result;

        // Checking Any first lets an empty sequence give "" instead of letting Last throw.
        if (!elements.Any())
        {
            result = "";
        }
        else
        {
            var last = elements.Last();
            Contract.Assume(last != null);
            result = last;
        }
        return result;
    }

    /// <summary>
    ///   Returns value member name, from elements.
    ///   Returns an empty string if the last element cannot be parsed as member name and type
    ///   (typically because the element contains index, etc.)
    /// </summary>
    [NotNull]
    public static string GetMember([NotNull] IEnumerable<string> elements)
    {
        Contract.Requires<ArgumentNullException>(elements != null);
        Contract.Ensures(Contract.Result<string>() != null);
        Contract.Ensures(Contract.Result<string>().IsEmpty() || IsValidMemberName(Contract.Result<string>()));

        string result;

        // Only a single-element path can name a member; paths of zero or two or more elements give
        // "". Count enumerates the whole sequence.
        if (elements.Count() == 1)
        {
            // Bind to the only element.
            var only = elements.First();
            Contract.Assume(only != null);
            string memberName;
            string typeName;
            TryParseElement(only, out memberName, out typeName);
            // TryParseElement may leave the member name null when the element cannot be parsed,
            // and that is turned into "" to keep the non-null result.
            result = memberName ?? "";
        }
        else
        {
            result = "";
        }
        return result;
    }

    /// <summary>
    ///   Returns value type name, from element.
    ///   Returns <c>null</c> if the element does not contain type name.
    /// </summary>
    [CanBeNull]
    public static string GetTypeName([NotNull] string element)
    {
        Contract.Requires<ArgumentNullException>(element != null);

        string result;

        // An empty element has no type name, so parsing is skipped and null is returned.
        if (element.IsEmpty())
        {
            result = null;
        }
        else
        {
            string memberName;
            string typeName;
            TryParseElement(element, out memberName, out typeName);
            result = typeName;
        }
        return result;
    }

    [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
    public static bool IsValidMemberName([NotNull] string memberName)
    {
        Contract.Requires<ArgumentNullException>(memberName != null);

        bool result;

        if (memberName.IsEmpty())
        {
            result = false;
        }
        else
        {
            // A member name must not contain a parenthesis or a dot, since those separate the type
            // name and the elements; "a(b" and "a.b" are both rejected, as is "".
            result = !memberName.ContainsAny("().".ToCharArray());
        }
        return result;
    }

    [NotNull]
    public static string PathFromElements([NotNull] IEnumerable<string> elements)
    {
        Contract.Requires<ArgumentNullException>(elements != null);
        Contract.Requires(Contract.ForAll(elements, s => s != null));
        Contract.Ensures(Contract.Result<string>() != null);
        // ReSharper disable once AssignNullToNotNullAttribute
        return string.Join(".", elements);
    }

    /// <summary>
    ///   Returns path from elements, with last element replaced by the specified element.
    /// </summary>
    [NotNull]
    public static string PathSetElement(
        [NotNull] IEnumerable<string> elements, [NotNull] string element)
    {
        Contract.Requires<ArgumentNullException>(elements != null);
        Contract.Requires<ArgumentNullException>(element != null);
        Contract.Ensures(Contract.Result<string>() != null);

        string result;

        // For an empty path the new element becomes the whole path instead of replacing anything.
        if (!elements.Any())
        {
            result = PathFromElements(new[] { element });
        }
        else
        {
            result = PathFromElements(elements.ReplaceLast(element));
        }
        return result;
    }

    /// <summary>
    ///   Returns path from elements, with type name (as <c>MethodReturnType</c>) of the last element replaced by
    ///   the specified type name.
    /// </summary>
    /// <exception cref="ArgumentException">
    ///   <para>Path is empty and <paramref name="typeName"/> is not <c>null</c>.</para>
    /// </exception>
    [NotNull]
    public static string PathSetTypeName(
        [NotNull] IEnumerable<string> elements, [CanBeNull] string typeName)
    {
        Contract.Requires<ArgumentNullException>(elements != null);
        Contract.Ensures(Contract.Result<string>() != null);

        // An empty path has no last element to carry a type name, so asking to set one is an
        // argument error.
        if (!elements.Any() && (typeName != null))
        {
            throw new ArgumentException(Resource1.ElementPath_TypeName_NotNull_And_Path_Empty, "typeName");
        }

        // The empty path with a null typeName also reaches this point, and it stays the empty path.
        if (!elements.Any())
        {
            return PathFromElements(elements);
        }
        Contract.Assume(elements.Any());
        var lastElement = elements.Last();
        Contract.Assume(lastElement != null);
        string memberName;
        string currentTypeName;
        ParseElement(lastElement, out memberName, out currentTypeName);

        string result;

        // String equality here is ordinal and treats two nulls as equal, so an unchanged type name
        // rebuilds the same path without reformatting the element.
        if (typeName == currentTypeName)
        {
            result = PathFromElements(elements);
        }
        else
        {
            // A null typeName formats just the member name, which removes the type part:
            // "Value(Int32)" becomes "Value".
            string newElement = FormatElement(memberName, typeName);
            result = PathFromElements(elements.ReplaceLast(newElement));
        }
        return result;
    }

    [NotNull]
    [ContractVerification(false)]
    internal static IEnumerable<ElementPathSegment> MakeSegments(
        [NotNull] Type objectType, [NotNull] string[] pathElements, MemberTypes lastMemberTypes,
        [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider)
    {
        Contract.Requires<ArgumentNullException>(objectType != null);
        Contract.Requires<ArgumentNullException>(pathElements != null);
        // At most one of the two extender providers may be given.
        Contract.Requires<ArgumentException>((extenderProvider == null) || (extenderEventProvider == null));
        Contract.Requires(Contract.ForAll(pathElements, s => s != null));
        Contract.Ensures(Contract.Result<IEnumerable<ElementPathSegment>>() != null);
        Contract.Ensures(Contract.ForAll(Contract.Result<IEnumerable<ElementPathSegment>>(),
            // ReSharper disable once AssignNullToNotNullAttribute
            segment => segment != null));

        int count = pathElements.Length;
        // Being an iterator, this does its work only as the result is enumerated, so a linking
        // exception surfaces during enumeration, not at the call.
        for (int i = 0; i < count; i++)
        {
            ElementPathSegment segment;
            MemberInfo lastMemberInfo;
            bool lastWasArray;
            MakeSegment(objectType, pathElements, lastMemberTypes, extenderProvider, extenderEventProvider,
                i, out segment, out lastMemberInfo, out lastWasArray);
            yield return segment;
            // After an array segment the object type is left unchanged, so the next element is
            // resolved against the same type.
            if (!lastWasArray)
            {
                // Object type for next iteration:
                // Get the object type from last precomputed member info (PERF).
                objectType = lastMemberInfo.GetDataType();
                // A member with no data type only matters when more elements follow; on the last
                // element a null type ends the loop without error.
                if ((objectType == null) && (i < count - 1))
                {
                    throw new MemberLinkingException(
                        string.Format(CultureInfo.CurrentCulture,
                            "The value target cannot determine the data type of the intermediate member '{0}'.", lastMemberInfo));
                }
            }
        }
    }

    [NotNull]
    private static MethodInfo ExtenderGetMethodInfo(
        [NotNull] Type objectType, [NotNull] IExtenderProvider extenderProvider,
        [NotNull] string targetMember)
    {
        Contract.Requires<ArgumentNullException>(objectType != null);
        Contract.Requires<ArgumentNullException>(extenderProvider != null);
        Contract.Requires<ArgumentNullException>(targetMember != null);
        Contract.Ensures(Contract.Result<MethodInfo>() != null);

        try
        {
            // The receiver type is determined first and then used to find the get method, so both
            // steps go through the extender provider.
            var receiverType = extenderProvider.DetermineReceiverType(targetMember, objectType);
            var methodInfo = extenderProvider.DetermineGetMethod(targetMember, receiverType);
            return methodInfo;
        }
            catch (ExtenderProviderException exception)
        {
            // Only ExtenderProviderException is wrapped, keeping it as the inner exception; other
            // exceptions propagate unchanged.
            throw new MemberLinkingException(Resource1.ElementPath_ExtenderGetMethodInfo_ExtenderProviderException,
                exception);
        }
    }

    [TerminatesProgram]
    private static void MemberLinkingNullReferenceError([NotNull] ElementPathSegment elementPathSegment)
    {
        Contract.Requires<ArgumentNullException>(elementPathSegment != null);

        // Always throws; the message shows the segment through its string form, formatted with the
        // current culture.
        throw new MemberLinkingException(
            string.Format(CultureInfo.CurrentCulture,
                "Null reference accessing element path segment '{0}'.", elementPathSegment));
    }

    private static bool SelectMember([NotNull] MemberInfo memberInfo, [CanBeNull] Type targetType)
    {
        Contract.Requires<ArgumentNullException>(memberInfo != null);

        bool result;

        // Non-method members, and any member when no target type is given, are accepted without
        // further checks.
        if (targetType == null || memberInfo.MemberType != MemberTypes.Method)
        {
            result = true;
        }
        else
        {
            var parameters = ((MethodInfo) memberInfo).GetParameters();
            // A method qualifies only with exactly one parameter; a method taking (string) is
            // rejected for target type object, because the types must match exactly, not by
            // assignability.
            if (parameters.Length != 1)
            {
                result = false;
            }
            else
            {
                var parameter = parameters[0];
                Contract.Assume(parameter != null);
                result = parameter.ParameterType == targetType;
            }
        }
        return result;
    }
}
}
