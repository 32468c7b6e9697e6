/*
 * Builds and edits textual element paths and resolves them against a type into member segments. An
 * element holds a member name and, optionally, a type name, and a member name may not contain
 * MemberNameTypeNameSeparator. A segment that ends with that separator is left open, and the next
 * segment completes the same element. MemberSeparator stands between whole elements. GetElement,
 * PathSetElement and PathSetTypeName walk a sequence of such segments to pick out or rewrite its
 * last element. MakeSegments walks string elements against a type, moving to each member's return
 * type for the next step and falling back to extender properties when an ordinary member does not
 * match.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
/// <summary>
/// Path of an element in a data structure composed of objects where each object may be related to its containing
/// object (property, event, or recognizable extender info) which is differently implemented in different architectures
/// used in .NET world.
/// </summary>
[ComVisible(false)]
public static partial class ElementPath
{
    [NotNull]
    public static string FormatElement([NotNull] string memberName, [CanBeNull] string typeName)
    {
        ContractUtils.RequiresNotNull(memberName, "memberName");
        // The member name must not contain the separator, so the type part added by
        // MakeTypeModifier can later be split off without ambiguity.
        Contract.Requires(IsValidMemberName(memberName));
        ContractUtils.EnsuresNotNullResult<string>();

        // A null type name yields the bare member name, so FormatElement("Size", null) is just
        // "Size".
        return typeName == null
            ? memberName
            : MakeTypeModifier(memberName, typeName);
    }


    [NotNull]
    public static string GetElement([NotNull] IEnumerable<string> elements)
    {
        ContractUtils.RequiresNotNull(elements, "elements");
        ContractUtils.EnsuresNotNullResult<string>();

        // Stays null until a non-empty segment is seen, so an empty or all-empty sequence ends in
        // "" through the fallback below.
        string element = null;
        bool elementOpen = false;

        foreach (var segment in elements)
        {
            if ((segment == null) || (segment.Length == 0))
                continue;

            // Writing the separator as S, the segments "A", "BS", "C" give "A", then "BS", then
            // "BSC", because "BS" leaves the element open. The segments "A", "B" simply give "B".
            element = elementOpen ? element + segment : segment;
            elementOpen = segment.EndsWith(MemberNameTypeNameSeparator);
        }

        return element ?? "";
    }


    [CanBeNull]
    public static string GetTypeName([NotNull] string element)
    {
        ContractUtils.RequiresNotNull(element, "element");

        // The member part is discarded; only the type part that SplitMemberType yields is
        // returned, whatever it is for an element without a type.
        string memberName, typeName;
        SplitMemberType(element, out memberName, out typeName);
        return typeName;
    }


    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidMemberName([NotNull] string memberName)
    {
        ContractUtils.RequiresNotNull(memberName, "memberName");

        // The search is ordinal, so the check is a plain character match that does not depend on
        // culture.
        return memberName.IndexOf(MemberNameTypeNameSeparator, StringComparison.Ordinal) < 0;
    }


    [NotNull]
    public static string PathSetElement([NotNull] IEnumerable<string> elements, [NotNull] string element)
    {
        ContractUtils.RequiresNotNull(elements, "elements");
        ContractUtils.RequiresNotNull(element, "element");
        ContractUtils.EnsuresNotNullResult<string>();

        var structure = new StringBuilder();
        bool first = true;
        bool segmentSkipped = false;

        // Add all segments but skip the part of the last element that closes the previous segment
        foreach (string segment in elements)
        {
            // Open element?
            if (segment.EndsWith(MemberNameTypeNameSeparator))
            {
                // An open segment is copied without a leading MemberSeparator and does not clear
                // first, so it joins directly onto whatever follows it.
                structure.Append(segment);
                continue;
            }

            // Close element?
            if (segment.StartsWith(TypeNameMemberNameSeparator))
            {
                if (!first)
                    structure.Append(MemberSeparator);
                // The closing segment is dropped and the new element is written in its place. The
                // flag then stops the element from being appended a second time after the loop.
                structure.Append(element);
                segmentSkipped = true;
                continue;
            }

            // Standard element
            if (!first)
                structure.Append(MemberSeparator);
            structure.Append(segment);
            first = false;
        }

        if (!segmentSkipped)
        {
            if (!first)
                structure.Append(MemberSeparator);
            // With no closing segment the new element is added at the end, so segments "a", "b"
            // and element "x" give "a", M, "b", M, "x", where M is MemberSeparator.
            structure.Append(element);
        }

        return structure.ToString();
    }


    [NotNull]
    public static string PathSetTypeName([NotNull] IEnumerable<string> elements, [CanBeNull] string typeName)
    {
        ContractUtils.RequiresNotNull(elements, "elements");
        ContractUtils.EnsuresNotNullResult<string>();

        var structure = new StringBuilder();
        bool first = true;
        bool elementOpen = false;
        // Marks where the last complete element starts in the builder. It is not moved while an
        // element is open, so an element split over several segments is treated as one.
        int lastElementStart = 0;

        foreach (string segment in elements)
        {
            if ((segment == null) || (segment.Length == 0))
                continue;

            if (!elementOpen)
                lastElementStart = structure.Length;

            // Open and closing segments are glued on without MemberSeparator, because they are
            // pieces of one element.
            if (!first && !IsOpenElement(segment) && !IsCloseElement(segment))
                structure.Append(MemberSeparator);

            structure.Append(segment);
            elementOpen = segment.EndsWith(MemberNameTypeNameSeparator);
            first = false;
        }

        if (typeName != null)
        {
            // The segments are enumerated a second time here, so the sequence passed in must be
            // one that can be enumerated again. A one-shot sequence would give "" on this pass.
            string element = GetElement(elements);
            var memberName = GetMemberName(element);
            // Cuts the builder back to the start of the last element, so only that element is
            // rebuilt with the new type. A null typeName skips this and returns the joined path
            // unchanged.
            structure.Length = lastElementStart;
            if (first || structure.Length > 0)
                structure.Append(MemberSeparator);
            structure.Append(MakeMemberNameType(memberName, typeName));
        }

        return structure.ToString();
    }


    /// <summary>
    /// Makes segments based on the specified object type and an array of path elements, using the specified
    /// <see cref="IExtenderProvider"/> and <see cref="IExtenderEventProvider"/>.
    /// When a segment cannot be found, fewer segments than path elements are returned.
    /// </summary>
    [NotNull]
    [ContractVerification(false)]
    internal static IEnumerable<ElementPathSegment> MakeSegments([NotNull] Type objectType, [NotNull] string[] pathElements,
        MemberTypes lastMemberTypes, [CanBeNull] IExtenderProvider extenderProvider,
        [CanBeNull] IExtenderEventProvider extenderEventProvider)
    {
        // The method is an iterator, so nothing here runs until the caller enumerates the result.
        // Each step resolves against the type reached so far.
        var currentObject = objectType;
        int lastElementIndex = pathElements.Length - 1;

        foreach (string element in pathElements)
        {
            var memberName = GetMemberName(element);
            var typeName = GetTypeName(element);
            Type currentTypeFilter = null;
            if (typeName != null)
                currentTypeFilter = Type.GetType(typeName, true);

            ElementPathSegment segment;

            var info = SelectMemberInfo(currentObject, memberName);
            // An ordinary member is taken only if it exists and its return type matches the type
            // filter exactly. Otherwise the extender route is tried.
            if (info != null && SelectMember(info, currentTypeFilter))
            {
                segment = new ElementPathSegment(info);
            }

            // Try an extender property
            else if (extenderProvider == null)
            {
                segment = null;
            }
            else
            {
                info = ExtenderGetMethodInfo(currentObject, extenderProvider, memberName);
                // The event provider is passed only when lastMemberTypes is All and this element's
                // text equals the last path element. Every other segment gets null.
                segment = new ElementPathSegment(info, extenderProvider,
                    lastMemberTypes == MemberTypes.All && element == pathElements[lastElementIndex]
                        ? extenderEventProvider
                        : null);
            }

            // Only the branch without an extender provider sets the segment to null here. A failed
            // extender lookup throws from ExtenderGetMethodInfo instead of ending the walk.
            if (segment == null)
            {
                // No more segments can be found.
                break;
            }

            MemberInfo memberInfo = segment.MemberInfo;
            Debug.Assert(memberInfo != null, "Contract failed");
            currentTypeFilter = segment.CurrentTypeFilter;
            if (currentTypeFilter != null)
            {
                // A type filter on an event segment is treated as an internal linking error, and
                // that call always throws.
                if (memberInfo is EventInfo)
                    MemberLinkingNullReferenceError(segment);
            }

            yield return segment;

            // The return type of the resolved member becomes the type searched for the next
            // element.
            currentObject = TypeInfoUtilities.GetReturnType(memberInfo);
        }
    }


    /// <summary>
    /// Returns the <see cref="EventInfo"/> corresponding to a single event of an extender object.
    /// </summary>
    /// <returns>The <see cref="EventInfo" /></returns>
    [NotNull]
    private static EventInfo ExtenderEventInfo([NotNull] Type objectType, [NotNull] IExtenderEventProvider extenderEventProvider,
        [NotNull] string targetMember)
    {
        ContractUtils.RequiresNotNull(objectType, "objectType");
        ContractUtils.RequiresNotNull(extenderEventProvider, "extenderEventProvider");
        ContractUtils.RequiresNotNull(targetMember, "targetMember");
        ContractUtils.EnsuresNotNullResult<MemberInfo>();

        // Get an array of extended events
        var events = extenderEventProvider.GetEvents(objectType);

        foreach (var eventInfo in events)
        {
            // Names are compared with ordinal, case-sensitive string equality, and the first
            // matching event wins.
            if (eventInfo.Name == targetMember)
            {
                return eventInfo;
            }
        }

        throw new NotSupportedException("The event is not supported");
    }


    [NotNull]
    private static MethodInfo ExtenderGetMethodInfo([NotNull] Type objectType, [NotNull] IExtenderProvider extenderProvider,
        [NotNull] string targetMember)
    {
        ContractUtils.RequiresNotNull(objectType, "objectType");
        ContractUtils.RequiresNotNull(extenderProvider, "extenderProvider");
        ContractUtils.RequiresNotNull(targetMember, "targetMember");
        ContractUtils.EnsuresNotNullResult<MemberInfo>();

        // Split the targetMember into BaseObjectPrefix and memberName
        string memberName, baseObjectPrefix;
        SplitExtenderMethodName(targetMember, out memberName, out baseObjectPrefix);

        Type basePropertyType;
        try
        {
            // A NullReferenceException from resolving the base property type is reported as an
            // ArgumentException against objectType instead.
            basePropertyType = GetBasePropertyType(objectType, baseObjectPrefix);
        }
        catch (NullReferenceException)
        {
            throw new ArgumentException("The object type does not support extender objects",
                nameof(objectType));
        }
        Contract.Assert(basePropertyType != null);

        // Get an array of extender properties
        var properties = extenderProvider.GetExtenderProperties(
            objectType);

        foreach (var property in properties)
        {
            // Get the method info corresponding to this property.
            var methodInfo = extenderProvider.GetMethodInfo(property);
            if (methodInfo == null)
            {
                // Extender properties without a get method are skipped rather than failing the
                // search.
                continue;
            }

            if (IsExtenderGetMethodInforValid(basePropertyType, memberName, methodInfo))
            {
                // The first property accepted by IsExtenderGetMethodInforValid is returned, so
                // property order decides between multiple matches.
                return methodInfo;
            }
        }

        throw new NotSupportedException("The extender object does not have such property");
    }


    /// <summary>
    /// Called when an error in member linking is encountered due to implementation error in our code.
    /// The method throws <see cref="NullReferenceException"/>.
    /// </summary>
    [TerminatesProgram]
    private static void MemberLinkingNullReferenceError([NotNull] ElementPathSegment elementPathSegment)
    {
        ContractUtils.RequiresNotNull(elementPathSegment, "elementPathSegment");

        string name = elementPathSegment.MemberInfo.Name;
        string componentType = elementPathSegment.MemberInfo.DeclaringType.FullName;
        string extenderType = elementPathSegment.DeclaringType.FullName;
        string currentPath = elementPathSegment.ToString();

        // The message begins with the extender's short type name and lists the member, path,
        // component type and extender type on separate CRLF lines.
        var message = elementPathSegment.DeclaringType.Name + "\r\n\r\n";
        message += "Probable implementation error in member '" + name + "'";
        message += ".\r\nEffective type of the missing class is '" + currentPath + "'";
        message += ".\r\nComponent type.: " + componentType;
        message += ".\r\nExtender type..: " + extenderType;

        // The method never returns normally; every call ends in this exception.
        throw new NullReferenceException(message);
    }


    /// <summary>Selects members by the specified type filter</summary>
    /// <param name="memberInfo">Member info.</param>
    private static bool SelectMember([NotNull] MemberInfo memberInfo, [CanBeNull] Type targetType)
    {
        ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

        // A null filter accepts any member. Otherwise the return type must equal the filter
        // exactly, so a derived return type does not match.
        return targetType == null || TypeInfoUtilities.GetReturnType(memberInfo) == targetType;
    }
}
}
