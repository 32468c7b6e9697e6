using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Referencing;

/// <summary>
/// A static class that may help in analyzing and constructing element paths.
/// </summary>
/// <seealso cref="ElementPathSegment"/>
[ComVisible(false)]
public static class ElementPath
{
    #region Public methods

    /// <summary>
    /// Returns a list of path elements constructed by parsing of the given path.
    /// </summary>
    /// <param name="path">Element path.</param>
    [NotNull]
    public static IEnumerable<string> ElementsFromPath([NotNull] this string path)
    {
        Always.RequiresNotNull(path);

        if (path.IsEmpty())
            return Array.Empty<string>();

        // This avoids the splitting of data type parameters.
        int typeSpecifierStart = path.IndexOf('(');
        // Only the first '(' matters: dots after it belong to the type name and stay inside the
        // last element, so "A.B.C(System.Int32)" gives "A", "B" and "C(System.Int32)".
        if (typeSpecifierStart == -1)
            return path.Split('.');

        // We want to split on the last dot before the type specifier begins.
        int lastDotIndex = path.LastIndexOf(".", typeSpecifierStart, StringComparison.Ordinal);
        // With no dot before the type specifier the whole path is a single element, even if the
        // type name itself contains dots.
        if (lastDotIndex == -1)
            return new[] { path };

        // Left takes everything before the dot and Mid everything after it, so the last element
        // keeps its full type specifier.
        return path.Left(lastDotIndex).Split('.').AppendOne(path.Mid(lastDotIndex + 1));
    }

    /// <summary>
    /// Returns a path element constructed from member name, with optional type component.
    /// </summary>
    /// <param name="memberName">An instance member name.</param>
    /// <param name="typeName">Partially qualified type name.</param>
    [NotNull]
    public static string FormatElement([NotNull] string memberName, [CanBeNull] string typeName)
    {
        Always.RequiresNotNull(memberName);
        #pragma warning disable CA1062 // Validate arguments of public methods
        // Formatting checks the member name first, so the result can always be parsed back into
        // the same member name and type name.
        Always.Requires(IsValidMemberName(memberName));
        #pragma warning restore CA1062 // Validate arguments of public methods

        return typeName == null ? memberName : FormattableString.Invariant($"{memberName}({typeName})");
    }


    /// <summary>
    /// Returns the last element in the element path from the list of path element.
    /// If there are no elements, returns an empty string.
    /// </summary>
    /// <param name="elements">Element path as a list of path elements.</param>
    [NotNull]
    public static string GetElement([NotNull] IEnumerable<string> elements)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(elements);
        #pragma warning restore CA1062

        return !elements.Any() ? "" : elements.Last();
    }

    /// <summary>
    /// Gets the instance member name from a list of path elements.
    /// </summary>
    /// <remarks>
    /// If the list does not contain exactly one path element, an empty string is returned.
    /// </remarks>
    /// <param name="elements">Element path as a list of path elements.</param>
    [NotNull]
    public static string GetMember([NotNull] IEnumerable<string> elements)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(elements);
        #pragma warning restore CA1062

        // Zero elements and paths of two or more elements both give an empty string; only a
        // one-element path names a member directly.
        if (elements.Count() != 1)
            return "";

        TryParseElement(elements.First(), out string? memberName, out _);
        return memberName ?? "";
    }

    /// <summary>
    /// Gets the partially qualified type name from a path element.
    /// </summary>
    /// <remarks>
    /// If the path element does not contain type information, <c>null</c> is returned.
    /// </remarks>
    /// <param name="element">Path element.</param>
    [CanBeNull]
    public static string? GetTypeName([NotNull] string element)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(element);
        #pragma warning restore CA1062

        // A type name is returned only when the element parses without error; a malformed element
        // gives null rather than throwing.
        return element.IsEmpty() ? null : (TryParseElement(element, out _, out string? typeName) is null ? typeName : null);
    }

    /// <summary>
    /// Returns <c>true</c> if <paramref name="memberName"/> is valid instance member name; <c>false</c> otherwise.
    /// </summary>
    /// <param name="memberName">Member name candidate to be checked.</param>
    [MustUseReturnValue]
    [Pure]
    public static bool IsValidMemberName([NotNull] string memberName)
    {
        Always.RequiresNotNull(memberName);

        // Parentheses and dots are rejected because they separate elements and type specifiers;
        // allowing them would make a formatted element ambiguous to parse.
        return !memberName.IsEmpty() && !memberName.ContainsAny("().".ToCharArray());
    }

    /// <summary>
    /// Parses the specified path element and outputs instance member name and partially qualified type name.
    /// </summary>
    /// <param name="element">Path element.</param>
    /// <param name="memberName">Instance member name.</param>
    /// <param name="typeName">Partially qualified type name. May be <c>null</c>.</param>
    public static void ParseElement([NotNull] string element, [NotNull] out string memberName, [CanBeNull] out string? typeName)
    {
        Always.RequiresNotNull(element);

        Exception? exception = TryParseElement(element, out memberName, out typeName);
        if (exception is not null)
            throw exception;
    }


    /// <summary>
    /// Returns an element path constructed by concatenating the elements using the dot ('.') character.
    /// </summary>
    [NotNull]
    public static string PathFromElements([NotNull] IEnumerable<string> elements)
    {
        Always.RequiresAllNotNull(elements);

        return string.Join(".", elements);
    }

    /// <summary>
    /// Returns an element path with the last element replaced by the given path element.
    /// </summary>
    /// <param name="elements">Element path as a list of path elements.</param>
    /// <param name="element">Path element.</param>
    [NotNull]
    public static string PathSetElement([NotNull] IEnumerable<string> elements, [NotNull] string element)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(elements);
        Always.RequiresNotNull(element);
        #pragma warning restore CA1062

        if (!elements.Any())
            return PathFromElements(new [] { element });

        return PathFromElements(elements.ReplaceLast(element));
    }

    /// <summary>
    /// Sets the type name of the last element in a list of path elements.
    /// </summary>
    /// <param name="elements">Element path as a list of path elements.</param>
    /// <param name="typeName">Partially qualified type name.</param>
    [NotNull]
    public static string PathSetTypeName([NotNull] IEnumerable<string> elements, [CanBeNull] string typeName)
    {
        #pragma warning disable CA1062
        Always.RequiresNotNull(elements);
        #pragma warning restore CA1062

        // An empty path has no last element to carry a type name, so only a null type name can be
        // applied to it.
        if (!elements.Any() && (typeName != null))
            throw new ArgumentException("Cannot set a non-null type name when the path is empty.", nameof(typeName)).SetErrorId("BriviNex.{22F9C56C}");

        if (!elements.Any())
            return PathFromElements(elements);

        ParseElement(elements.Last(), out string memberName, out string? oldTypeName);

        // When the type name is unchanged the path is rebuilt as it is, skipping reformatting of
        // the last element.
        if (typeName == oldTypeName)
            return PathFromElements(elements);

        string newElement = FormatElement(memberName, typeName);
        return PathFromElements(elements.ReplaceLast(newElement));
    }


    /// <summary>
    /// Attempts to parse the specified path element and outputs instance member name and partially qualified type name.
    /// Returns null if no problems were encountered, or an exception if a format exception was encountered.
    /// </summary>
    /// <param name="element">Path element.</param>
    /// <param name="memberName">Instance member name.</param>
    /// <param name="typeName">Partially qualified type name. May be <c>null</c>.</param>
    [CanBeNull]
    public static Exception? TryParseElement([NotNull] string element, [CanBeNull] out string? memberName, [CanBeNull] out string? typeName)
    {
        Always.RequiresNotNull(element);

        memberName = null;
        typeName = null;

        int typeSpecifierStart = element.IndexOf('(');
        if (typeSpecifierStart == -1)
        {
            // Special case - handle simple member name without type specifier.
            if (!IsValidMemberName(element))
                return new FormatException($"Member name \"{element}\" in element \"{element}\" (without type specifier) is invalid.").SetErrorId("BriviNex.{C011CEA5}");

            memberName = element;
            return null;
        }

        // The type specifier must end the element; text after the closing parenthesis is a format
        // error, not part of the type name.
        if (!element.EndsWith(")", StringComparison.Ordinal))
            return new FormatException("Element \"" + element + "\" is missing a closing parenthesis at the end.").SetErrorId("BriviNex.{A69C6003}");

        string candidateMemberName = element.Left(typeSpecifierStart);

        if (!IsValidMemberName(candidateMemberName))
            return new FormatException($"Member name \"{candidateMemberName}\" in element \"{element}\" (with type specifier) is invalid.").SetErrorId("BriviNex.{4E6EFEDD}");

        memberName = candidateMemberName;
        // Two is subtracted for the two parentheses: for "Foo(Bar)" the '(' is at 3, the length is
        // 8 - 3 - 2 = 3, and Mid from 4 gives "Bar".
        int length = element.Length - typeSpecifierStart - 2;
        typeName = element.Mid(typeSpecifierStart + 1, length);
        return null;
    }

    #endregion

    #region Internal methods

    [BriviNex.BaseLib.Annotations.Throws(typeof(MemberLinkingException))]
    internal static void Evaluate([NotNull] object startObject, [ItemNotNull][NotNull] IReadOnlyList<ElementPathSegment> elementPathSegments, [NotNull] out object resultObject, [NotNull] out ElementPathSegment resultSegment)
    {
        // An empty segment list gives -1, which is reported as a linking error instead of an index
        // failure.
        int lastElementPathSegmentIndex = elementPathSegments.Count - 1;
        if (lastElementPathSegmentIndex == -1)
            throw new MemberLinkingException($"The element path for '{startObject.GetType()}' is empty.").SetErrorId("BriviNex.{05F03CD1}");

        // Only the segments before the last are evaluated; the last segment is returned
        // unevaluated together with the object that owns it, so the caller decides how to access
        // it.
        for (int i = 0; i < lastElementPathSegmentIndex; i++)
        {
            ElementPathSegment elementPathSegment = elementPathSegments[i];
            if (startObject is null)
                MemberLinkingNullReferenceError(elementPathSegment);
            try
            {
                startObject = elementPathSegment.GetValue(startObject);
            }
            catch (Exception exception)
            {
                // Any failure while reading a segment, including a failed invocation, is wrapped
                // so callers only need to handle MemberLinkingException.
                throw new MemberLinkingException($"Cannot get value from the element path segment '{elementPathSegment}'.", exception).SetErrorId("BriviNex.{5EEA946B}");
            }
        }

        int resultSegmentIndex = lastElementPathSegmentIndex;
        ElementPathSegment elementPathSegment2 = elementPathSegments[resultSegmentIndex];
        resultSegment = elementPathSegment2;
        // A null intermediate value would leave the last segment without an owner, so it is
        // reported against that segment.
        if (startObject is null)
            MemberLinkingNullReferenceError(resultSegment);
        resultObject = startObject;
    }


    [NotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(MemberLinkingException))]
    internal static IEnumerable<ElementPathSegment> MakeSegments([NotNull] Type objectType, [ItemNotNull][NotNull] string[] pathElements, bool ignoreCase, MemberTypes lastMemberTypes, [CanBeNull] IExtenderProvider? extenderProvider, [CanBeNull] IExtenderEventProvider? extenderEventProvider)
    {
        // Segments are produced lazily; each segment's member data type becomes the object type
        // searched for the next element, so the order of elements matters.
        for (int i = 0; i < pathElements.Length; i++)
        {
            MemberInfo memberInfo;
            bool isLast;
            MakeSegment(objectType, pathElements, ignoreCase, lastMemberTypes, extenderProvider, extenderEventProvider, i, out ElementPathSegment segment, out memberInfo, out isLast);
            yield return segment;
            if (!isLast)
            {
                // Data type is only needed to continue the path, so the last member may be one
                // whose data type cannot be determined.
                objectType = memberInfo.GetDataType() ?? throw new MemberLinkingException($"The value target cannot determine the data type of the intermediate member '{memberInfo}'.");
            }
            memberInfo = null!;
        }
    }

    [NotNull]
    private static EventInfo ExtenderEventInfo([NotNull] Type objectType, [NotNull] IExtenderEventProvider extenderEventProvider, [NotNull] string targetMember, bool ignoreCase)
    {
        throw new NotImplementedException().SetErrorId("BriviNex.{50847665}");
    }

    [NotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(MemberLinkingException))]
    private static MethodInfo ExtenderGetMethodInfo([NotNull] Type objectType, [NotNull] IExtenderProvider extenderProvider, [NotNull] string targetMember, bool ignoreCase)
    {
        try
        {
            Type receiverType = extenderProvider.DetermineReceiverType(targetMember, ignoreCase, objectType);
            return extenderProvider.DetermineGetMethod(targetMember, ignoreCase, receiverType);
        }
        catch (ExtenderProviderException coreException)
        {
            throw new MemberLinkingException("The element path cannot obtain the Get method for extender property '" + targetMember + "'.", coreException).SetErrorId("BriviNex.{A63F223D}");
        }
    }

    private static void MakeSegment([NotNull] Type objectType, [ItemNotNull][NotNull] string[] pathElements, bool ignoreCase, MemberTypes lastMemberTypes, [CanBeNull] IExtenderProvider? extenderProvider, [CanBeNull] IExtenderEventProvider? extenderEventProvider, int index, [NotNull] out ElementPathSegment segment, [NotNull] out MemberInfo memberInfo, out bool isLast)
    {
        ParseElement(pathElements[index], out string memberName, out string? typeName);
        bool isFirst = index == 0;
        isLast = index == pathElements.Length - 1;

        IExtenderProvider? outputExtenderProvider = null;
        IExtenderEventProvider? outputExtenderEventProvider = null;

        // Extender providers apply only to the first element, since they supply members on the
        // starting object; later elements always use ordinary reflection.
        if (isFirst && extenderProvider != null)
        {
            outputExtenderProvider = extenderProvider;
            memberInfo = ExtenderGetMethodInfo(objectType, extenderProvider, memberName, ignoreCase);
        }
        else if (isFirst && (extenderEventProvider != null))
        {
            outputExtenderEventProvider = extenderEventProvider;
            memberInfo = ExtenderEventInfo(objectType, extenderEventProvider, memberName, ignoreCase);
        }
        else
        {
            Type? targetType = null;
            if (typeName != null)
            {
                // throwOnError makes an unknown type name fail here instead of silently dropping
                // the type filter.
                targetType = Type.GetType(typeName, throwOnError: true, ignoreCase: ignoreCase);
            }
            // Keep lastMemberTypes only for the last segment.
            MemberTypes memberTypes = isLast ? lastMemberTypes : MemberTypes.Field | MemberTypes.Property | MemberTypes.Method;
            try
            {
                BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
                if (ignoreCase)
                    bindingFlags |= BindingFlags.IgnoreCase;
                // The type name narrows methods to those taking exactly one parameter of that
                // type; fields and properties ignore it.
                memberInfo = objectType.GetLowestSingleMember(memberName, memberTypes, bindingFlags,
                    info => SelectMember(info, targetType));
            }
            catch (AmbiguousMatchException caughtException)
            {
                throw new MemberLinkingException($"The element path found more than one matching object member for member name '{memberName}' of object type \"{objectType}\" while processing the target path \"{PathFromElements(pathElements)}\" at index {index}.", caughtException).SetErrorId("BriviNex.{BB9E3766}");
            }
            // A null result means no public instance member matched, which is reported together
            // with the full path and index.
            if (memberInfo == null)
                throw new MemberLinkingException($"The element path cannot find the object member for member name '{memberName}' of object type \"{objectType}\" while processing the target path \"{PathFromElements(pathElements)}\" at index {index}.").SetErrorId("BriviNex.{9C4CD4E6}");
        }

        segment = new ElementPathSegment(objectType, memberName, memberInfo, outputExtenderProvider, outputExtenderEventProvider);
    }


    [ContractAnnotation("=> halt")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(MemberLinkingException))]
    private static void MemberLinkingNullReferenceError([NotNull] ElementPathSegment elementPathSegment)
    {
        throw new MemberLinkingException($"Null reference accessing element path segment '{elementPathSegment}'.").SetErrorId("BriviNex.{2533B5F8}");
    }

    private static bool SelectMember([NotNull] MemberInfo memberInfo, [CanBeNull] Type? targetType)
    {
        // Without a type name, or for non-method members, every candidate is accepted.
        if ((targetType == null) || (memberInfo.MemberType != MemberTypes.Method))
        {
            return true;
        }

        ParameterInfo[] parameterInfos = ((MethodInfo)memberInfo).GetParameters();
        if (parameterInfos.Length != 1)
            return false;

        return parameterInfos[0].ParameterType == targetType;
    }

    #endregion
}
