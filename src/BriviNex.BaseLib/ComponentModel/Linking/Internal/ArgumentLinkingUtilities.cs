using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Transfer;
namespace BriviNex.BaseLib.ComponentModel.Linking.Internal;

/// <summary>
/// Methods sharing the dynamic linking logic in BriviNex.BaseLibDynamic DLL, thus separated
/// into BriviNex.BaseLibPrimitives, so that the code is available during serialization without loading
/// the BriviNex.BaseLibDynamic DLL.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class ArgumentLinkingUtilities
{
    /// <summary>
    /// Determines the effective directions, based on attributes in the members of the arguments type.
    /// </summary>
    /// <param name="argumentsType">Arguments type</param>
    /// <param name="argumentsPathElements">Path elements to the object holding the argument, as specified by the user</param>
    /// <param name="ignoreCase">Indication whether to ignore case while processing member names</param>
    /// <returns>Effective directions</returns>
    [Throws(typeof(MemberLinkingException))]
    public static ArgumentDirections DetermineDirections(
        [NotNull] Type argumentsType,
        [NotNull] [ItemNotNull] string[] argumentsPathElements,
        bool ignoreCase)
    {
        argumentsType.RequiresNotNull(nameof(argumentsType));
        argumentsPathElements.RequiresAllNotNull(nameof(argumentsPathElements));

        // Directions come from attributes along the whole resolved path, so the path has to
        // resolve before any direction is known.
        return GetArgumentDirections(
            MakeTargetPathSegmentArray(argumentsType, argumentsPathElements, ignoreCase));
    }


    /// <summary>
    /// Gets argument directions as Attributes in path elements, beginning with the last and searching
    /// up to the beginning. If none found returns default (<see cref="ArgumentDirections.InputOutput"/>).
    /// </summary>
    public static ArgumentDirections GetArgumentDirections([NotNull] IEnumerable<ElementPathSegment> elementPathSegments)
    {
        elementPathSegments.RequiresNotNull(nameof(elementPathSegments));

        return GetArgumentDirections(elementPathSegments, ArgumentDirections.InputOutput);
    }

    /// <summary>
    /// Gets argument directions as Attributes in path elements, beginning with the last and searching
    /// up to the beginning. If none found returns the provided default value.
    /// </summary>
    public static ArgumentDirections GetArgumentDirections(
        [NotNull] IEnumerable<ElementPathSegment> elementPathSegments,
        ArgumentDirections defaultArgumentDirections)
    {
        elementPathSegments.RequiresNotNull(nameof(elementPathSegments));

        // Walks from the last segment back to the first, so the attribute closest to the final
        // member wins. For a path A.B.C where B and C both carry the attribute, C's value is used.
        foreach (var pathSegment in elementPathSegments.Reverse())
        {
            // Inherited attributes count as well, because the inherit argument is true.
            var attribute = pathSegment.MemberInfo.GetCustomAttribute<ArgumentDirectionsAttribute>(true);
            if (attribute != null)
                return attribute.ArgumentDirections;
        }
        // An empty sequence, or one with no attribute anywhere, yields the given default.
        return defaultArgumentDirections;
    }

    /// <summary>
    /// Gets the value of an element in the provided object.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
    [CanBeNull]
    public static object? GetElement([NotNull] string elementPath, bool ignoreCase, bool dynamic, [NotNull] object targetObject)
    {
        elementPath.RequiresNotNull(nameof(elementPath));
        targetObject.RequiresNotNull(nameof(targetObject));

        var exception = TryGetElement(elementPath, ignoreCase, dynamic, targetObject, out var result);
        if (exception != null)
            throw exception;
        return result;
    }


    /// <summary>
    /// Makes an associated argument linking target (this object) from the provided arguments type, argument directions, paths segments, and the object to which
    /// the paths will apply. If the allowed directions are not sufficient, or if an error occurs, throws appropriate exceptions.
    /// </summary>
    /// <param name="argumentDirections">Argument directions to use</param>
    /// <param name="arguments">Arguments object from which to look up properties</param>
    /// <param name="argumentsPathElements">Path elements from the arguments object to the object from which to look up properties
    /// (ZERO-length array if it is the argument object itself)</param>
    /// <param name="ignoreCase">Indication whether to ignore case while processing member names</param>
    /// <param name="effectiveDirections">Exact effective directions that will apply</param>
    /// <param name="argumentLinkingTarget">Output parameter where we return the argument linking target</param>
    [Throws(typeof(MemberLinkingException))]
    public static void MakeArgumentLinkingTarget(
        ArgumentDirections argumentDirections,
        [NotNull] object arguments,
        [NotNull] [ItemNotNull] string[] argumentsPathElements,
        bool ignoreCase,
        out ArgumentDirections effectiveDirections,
        [CanBeNull] out LinkingTarget? argumentLinkingTarget)
    {
        arguments.RequiresNotNull(nameof(arguments));
        argumentsPathElements.RequiresAllNotNull(nameof(argumentsPathElements));

        argumentLinkingTarget = null;

        var argumentsType = arguments.GetType();
        var targetPathSegmentArray = MakeTargetPathSegmentArray(argumentsType, argumentsPathElements, ignoreCase);

        var memberDirections = GetArgumentDirections(targetPathSegmentArray);
        // The result is the bitwise intersection of what the member path allows and what the
        // caller asks for. For example, a path marked input-only and a request for InputOutput
        // give input only.
        effectiveDirections = memberDirections & argumentDirections;
        // When nothing overlaps, no target is created and argumentLinkingTarget stays null; the
        // caller has to check effectiveDirections or the null output.
        if (effectiveDirections == ArgumentDirections.None)
            return;

        // Created only after the direction check, so a path whose directions do not match never
        // causes a linking target to be built.
        argumentLinkingTarget = LinkingTarget.Create(arguments, targetPathSegmentArray);
    }

    /// <summary>
    /// Making the array of target path segments from the arguments type and the arguments paths
    /// assigned by the user.
    /// </summary>
    /// <param name="objectType">Arguments type</param>
    /// <param name="pathElements">Path elements to the object holding the input arguments</param>
    /// <param name="ignoreCase">Indication whether to ignore case while processing member names</param>
    [Throws(typeof(MemberLinkingException))]
    [NotNull]
    [ItemNotNull]
    public static ElementPathSegment[] MakeTargetPathSegmentArray(
        [NotNull] Type objectType,
        [NotNull] [ItemNotNull] string[] pathElements,
        bool ignoreCase)
    {
        objectType.RequiresNotNull(nameof(objectType));
        pathElements.RequiresAllNotNull(nameof(pathElements));

        // Only fields, properties and methods can be path segments; events are not included in
        // this list, so no path segment here names an event.
        var targetPathSegmentArray = ElementPath.MakeSegments(
            objectType, pathElements, ignoreCase,
            MemberTypes.Field | MemberTypes.Property | MemberTypes.Method, null, null).ToArray();

        return targetPathSegmentArray;
    }

    /// <summary>
    /// Parses string literal.
    /// </summary>
    /// <exception cref="System.ArgumentException">The string literal is invalid.</exception>
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression")]
    [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
    [NotNull]
    [SuppressMessage("Usage", "CA1806:Do not ignore method results")]
    public static string ParseStringLiteral([NotNull] string input)
    {
        input.RequiresNotNull(nameof(input));

        // Remove the opening "
        var container = input.Mid(1);
        // Remove the closing " if present
        if (container.EndsWith("\"", StringComparison.Ordinal))
            container = container.Left(container.Length - 1);
        // View it as is - interpret escape characters as is
        return container;
    }

    /// <summary>
    /// Sets the value of an element in a provided object.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
    public static void SetElement([NotNull] string elementPath, bool ignoreCase, bool dynamic, [NotNull] object targetObject, [CanBeNull] object value)
    {
        elementPath.RequiresNotNull(nameof(elementPath));
        targetObject.RequiresNotNull(nameof(targetObject));

        var exception = TrySetElement(elementPath, ignoreCase, dynamic, targetObject, value);
        if (exception != null)
            throw exception;
    }

    /// <summary>
    /// Gets the value of an element in a provided object.
    /// </summary>
    [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
    [CanBeNull]
    public static Exception? TryGetElement([NotNull] string elementPath, bool ignoreCase, bool dynamic, [NotNull] object targetObject, [CanBeNull] out object value)
    {
        elementPath.RequiresNotNull(nameof(elementPath));
        targetObject.RequiresNotNull(nameof(targetObject));

        value = null;

        var pathElements = ElementPath.ElementsFromPath(elementPath).ToArray();

        // In dynamic mode each element is resolved against the runtime type of the value reached
        // so far, one step at a time. In static mode the whole path is resolved at once against
        // targetObject's type.
        if (dynamic)
        {
            // The do-while loop below runs at least once and indexes element 0, so an empty path
            // has to be rejected before it.
            if (pathElements.Length == 0)
            {
                return new ArgumentException($"The dynamic element path for '{targetObject.GetType()}' is empty.").SetErrorId("BriviNex.{1A0F5254}");
            }
            var index = 0;
            do
            {
                // An intermediate value can be null. The index in the message counts the elements
                // already passed, so 1 means the first element returned null.
                if (targetObject == null)
                {
                    return new ArgumentException($"Null reference accessing dynamic element path \"{elementPath}\" at index {index}.").SetErrorId("BriviNex.{A8C197C7}");
                }
                // The out argument writes back into targetObject, so after the last step
                // targetObject holds the final value, not the original object.
                var exception = InnerTryGetElement([pathElements[0]], ignoreCase, targetObject, out targetObject);
                if (exception != null)
                    return exception;
                pathElements = pathElements.Skip(1).ToArray();
                index++;
            }
            while (pathElements.Length > 0);
            value = targetObject;
            return null;
        }
        // In static mode an empty path is passed through unchecked, and the outcome is left to
        // ElementPath.MakeSegments and LinkingTarget.Create.
        return InnerTryGetElement(pathElements, ignoreCase, targetObject, out value);
    }

    /// <summary>
    /// Sets the value of an element of the provided object.
    /// </summary>
    [CanBeNull]
    public static Exception? TrySetElement([NotNull] string elementPath, bool ignoreCase, bool dynamic, [NotNull] object targetObject, [CanBeNull] object value)
    {
        elementPath.RequiresNotNull(nameof(elementPath));
        targetObject.RequiresNotNull(nameof(targetObject));

        var pathElements = ElementPath.ElementsFromPath(elementPath).ToArray();

        if (dynamic)
        {
            if (pathElements.Length == 0)
            {
                return new ArgumentException($"The dynamic element path for '{targetObject.GetType()}' is empty.").SetErrorId("BriviNex.{23D0E45F}");
            }
            var index = 0;
            while (true)
            {
                if (targetObject == null)
                {
                    return new ArgumentException($"Null reference accessing dynamic element path \"{elementPath}\" at index {index}.").SetErrorId("BriviNex.{24AFCDCC}");
                }
                // Only the last element is set; every element before it is read to reach the
                // object that owns it. For a.b.c, a and b are read and then c is set on the value
                // of b.
                if (pathElements.Length == 1)  // Last element
                    return InnerTrySetElement(pathElements, ignoreCase, targetObject, value);
                var exception = InnerTryGetElement([pathElements[0]], ignoreCase, targetObject, out var pathValue);
                if (exception != null)
                    return exception;
                // The null-forgiving operator only silences the compiler; a null pathValue is
                // caught by the check at the top of the next pass.
                targetObject = pathValue!;
                pathElements = pathElements.Skip(1).ToArray();
                index++;
            }
        }
        return InnerTrySetElement(pathElements, ignoreCase, targetObject, value);
    }

    /// <summary>
    /// Sets element values from provided properties (from IConfigurable).
    /// </summary>
    [CanBeNull]
    public static Exception? TrySetElementsFromPropertyValuePairs([NotNull] object targetObject, [NotNull] IEnumerable<KeyValuePair<string, object?>> propertyValuePairs, [NotNull] string requiredNamePrefix)
    {
        targetObject.RequiresNotNull(nameof(targetObject));
        propertyValuePairs.RequiresNotNull(nameof(propertyValuePairs));
        requiredNamePrefix.RequiresNotNull(nameof(requiredNamePrefix));

        foreach (var keyValuePair in propertyValuePairs)
        {
            // A null key becomes empty, so it matches only an empty prefix, and then an empty path
            // is set.
            var key = keyValuePair.Key ?? "";
            var value = keyValuePair.Value;
            if (key.StartsWith(requiredNamePrefix, StringComparison.Ordinal))
            {
                // The prefix is removed before setting. For example, the prefix "Arg." with the
                // key "Arg.Count" sets Count. Case is matched exactly and resolution is static.
                var exception = TrySetElement(key.Mid(requiredNamePrefix.Length), false, false, targetObject, value);
                // Stops at the first failure; values set from earlier pairs stay set.
                if (exception != null)
                    return exception;
            }
        }
        return null;
    }


    // Gets the value of an element in the provided object.
    [CanBeNull]
    private static Exception? InnerTryGetElement([NotNull] [ItemNotNull] string[] pathElements, bool ignoreCase, [NotNull] object targetObject, [CanBeNull] out object value)
    {
        value = null;

        var targetObjectType = targetObject.GetType();

        ElementPathSegment[] targetPathSegmentArray;
        try
        {
            // Failures from path building, target creation and reading all come back as
            // ArgumentException values instead of being thrown, so the Try methods can return
            // them.
            targetPathSegmentArray = MakeTargetPathSegmentArray(targetObjectType, pathElements, ignoreCase);
        }
        catch (MemberLinkingException exception)
        {
            return new ArgumentException("Could not make target path segment array.", exception).SetErrorId("BriviNex.{C4507B30}");
        }

        LinkingTarget valueLinkingTarget;
        try
        {
            valueLinkingTarget = LinkingTarget.Create(targetObject, targetPathSegmentArray);
        }
        catch (MemberLinkingException exception)
        {
            return new ArgumentException("Could not create linking target.", exception).SetErrorId("BriviNex.{374D50C1}");
        }

        try
        {
            // Asking for object means the data type does not steer the conversion, which here is
            // left to ConvertFromTarget.
            value = valueLinkingTarget.GetValue(typeof (object));
        }
        catch (TargetAccessException exception)
        {
            return new ArgumentException("An error occurred setting the value of the linking target.", exception).SetErrorId("BriviNex.{4B02F86A}");
        }

        return null;
    }

    // Sets the value of an element of the provided object.
    [CanBeNull]
    private static Exception? InnerTrySetElement([NotNull] [ItemNotNull] string[] pathElements, bool ignoreCase, [NotNull] object targetObject, [CanBeNull] object value)
    {
        var targetObjectType = targetObject.GetType();

        ElementPathSegment[] targetPathSegmentArray;
        try
        {
            targetPathSegmentArray = MakeTargetPathSegmentArray(targetObjectType, pathElements, ignoreCase);
        }
        catch (MemberLinkingException exception)
        {
            return new ArgumentException("Could not make target path segment array.", exception).SetErrorId("BriviNex.{CBB0AF69}");
        }

        LinkingTarget valueLinkingTarget;
        try
        {
            valueLinkingTarget = LinkingTarget.Create(targetObject, targetPathSegmentArray);
        }
        catch (MemberLinkingException exception)
        {
            return new ArgumentException("Could not create linking target.", exception).SetErrorId("BriviNex.{1B9B00F1}");
        }

        try
        {
            // Passing object as the source type leaves the conversion to the member's own type to
            // the linking target.
            valueLinkingTarget.SetValue(typeof (object), value);
        }
        catch (TargetAccessException exception)
        {
            return new ArgumentException("An error occurred setting the value of the linking target.", exception).SetErrorId("BriviNex.{832B55C8}");
        }

        return null;
    }
}
