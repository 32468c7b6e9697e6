using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reflection.Extensions
{

/// <summary>
/// Extension methods for <see cref="PropertyInfo"/>, containing members with nonstandard (extended) signatures.
/// </summary>
[ComVisible(false)]
public static class PropertyInfoExtensionR
{

#region Extension Methods

    /// <summary>
    /// Returns an array of all base <see cref="PropertyInfo"/>s.
    /// </summary>
    /// <param name="propertyInfo"> The <see cref="PropertyInfo"/> to work with. </param>
    /// <param name="alsoInterfaces"> If <b>true</b>, processes interfaces, too. </param>
    /// <returns> Returns the array of base <see cref="PropertyInfo"/>s. </returns>
    /// <remarks>
    /// This implementation checks the get/set accessor methods of the property.
    /// </remarks>
    [NotNull]
    [ItemNotNull]
    public static PropertyInfo[] GetBaseProperties([NotNull] this PropertyInfo propertyInfo, bool alsoInterfaces)
    {
        Always.RequiresNotNull(propertyInfo, nameof(propertyInfo));

        List<PropertyInfo> result = new List<PropertyInfo>();

        // Getter bases come first, then any not yet seen through the setter.
        foreach (MethodInfo accessor in new[] { propertyInfo.GetMethod, propertyInfo.SetMethod })
        {
            MethodInfo[] baseMethods = accessor?.GetBaseMethods(alsoInterfaces);
            if (baseMethods is null)
                continue;
            foreach (MethodInfo methodInfo in baseMethods)
            {
                PropertyInfo declaringPropertyInfo = methodInfo.GetDeclaringPropertyInfo();
                if ((declaringPropertyInfo is not null) && (! result.Contains(declaringPropertyInfo)))
                {
                    result.Add(declaringPropertyInfo);
                }
            }
        }

        return result.ToArray();
    }

#endregion

}

}
