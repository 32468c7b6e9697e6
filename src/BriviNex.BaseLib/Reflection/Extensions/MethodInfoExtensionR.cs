using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reflection.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="MethodInfo"/> class, R-type.
/// </summary>
[ComVisible(false)]
public static class MethodInfoExtensionR
{
    /// <summary>
    /// Returns <see cref="EventInfo"/> associated with this method, when it is an add or remove accessor
    /// of an event.
    /// </summary>
    [CanBeNull]
    public static EventInfo? GetDeclaringEventInfo([NotNull] this MethodInfo methodInfo)
    {
        Always.RequiresNotNull(methodInfo, nameof(methodInfo));

        var declaringType = methodInfo.DeclaringType;
        if (declaringType is null)
            return null;

        var eventInfos = declaringType.GetEvents(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // The first event whose add or remove accessor equals this method wins; raise accessors
        // are not considered.
        return eventInfos.FirstOrDefault(info => info.AddMethod == methodInfo || info.RemoveMethod == methodInfo);
    }

    /// <summary>
    /// Returns <see cref="PropertyInfo"/> associated with this method, when it is a "get" or "set" accessor.
    /// </summary>
    [CanBeNull]
    public static PropertyInfo? GetDeclaringPropertyInfo([NotNull] this MethodInfo methodInfo)
    {
        Always.RequiresNotNull(methodInfo, nameof(methodInfo));

        var declaringType = methodInfo.DeclaringType;
        if (declaringType is null)
            return null;

        var propertyInfos = declaringType.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // The search uses equality on the accessor objects, so a MethodInfo obtained through a
        // derived type may not match.
        return propertyInfos.FirstOrDefault(prop => prop.GetMethod == methodInfo || prop.SetMethod == methodInfo);
    }

    /// <summary>
    /// Returns a collection of <see cref="MethodInfo"/> methods that this method "overrides" (reimplements).
    /// </summary>
    /// <remarks>
    /// <para>
    /// The result usually contains the method returned by <see cref="MethodInfo.GetBaseDefinition"/>. When <b>alsoInterfaces</b> is true, the result also contains the member(s)
    /// of the interface(s) on the <see cref="MemberInfo.DeclaringType"/> that are implemented by the method.
    /// </para>
    /// <para>
    /// It is possible for a method to override more that one method, as described in the following article.
    /// A case where this might happen is when a method implements an interface member and an abstract base class member at the same time.
    /// In that case the result would contain two elements.
    /// https://docs.microsoft.com/en-us/dotnet/framework/reflection-and-codedom/how-to-examine-and-instantiate-generic-types-with-reflection#Identifying_the_Method_that_a_Derived_Method_Overrides
    /// </para>
    /// </remarks>
    [NotNull]
    [ItemNotNull]
    public static MethodInfo[] GetBaseMethods([NotNull] this MethodInfo methodInfo, bool alsoInterfaces)
    {
        Always.RequiresNotNull(methodInfo, nameof(methodInfo));

        var declaringType = methodInfo.DeclaringType;

        // Result
        var result = new List<MethodInfo>();

        // Base methods
        {
            // GetBaseDefinition returns the method itself when nothing is overridden, so that case
            // is left out to keep the result free of self-references.
            MethodInfo baseDefinition = methodInfo.GetBaseDefinition();

            if ((baseDefinition is not null) && !object.Equals(baseDefinition, methodInfo))
            {
                result.Add(baseDefinition);
            }
        }

        // Interface methods

        if (alsoInterfaces && (declaringType is not null) && !declaringType.IsInterface)
        {
            var interfaces = declaringType.GetInterfaces();
            if ((interfaces is not null) && interfaces.Any())
            {
                foreach (var interfaceType in interfaces)
                {
                    try
                    {
                        // This will fail if the declaringType does not implement this particular interface (maybe a public surface method implemented in another class)
                        var interfaceMap = declaringType.GetInterfaceMap(interfaceType);

                        // IndexOf is a collection extension defined elsewhere; TargetMethods and
                        // InterfaceMethods are parallel arrays, so the same index gives the
                        // implemented interface method.
                        int index = interfaceMap.TargetMethods.IndexOf(methodInfo);
                        if (index >= 0)
                        {
                            result.Add(interfaceMap.InterfaceMethods[index]);
                        }
                    }
                    catch (Exception)
                    {
                        // Interface is not found in declaringType; just do nothing
                    }
                }
            }
        }

        // The array may hold several entries, for example a base-class override together with one
        // or more interface members.
        return result.ToArray();
    }
}
