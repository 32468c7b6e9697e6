namespace BriviNex.BaseLib.Reflection.Extensions
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Extension methods of the <see cref = "TypeInfo"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class TypeInfoExtensionR
    {
        /// <summary>
        /// Gets type's base types.
        /// </summary>
        /// <param name="typeInfo">Type information.</param>
        /// <param name="alsoInterfaces">if set to <c>true</c> also interfaces are considered as base types.</param>
        /// <returns>Array of base types.</returns>
        [NotNull]
        [ElementsNotNull]
        public static TypeInfo[] GetBaseTypes([NotNull] this TypeInfo typeInfo, bool alsoInterfaces)
        {
            Always.RequiresNotNull(typeInfo, nameof(typeInfo));

            var result = new List<TypeInfo>();
            // Only the direct base class is added, not the whole chain; it is absent for
            // System.Object and interfaces, so the array may be empty.
            if (typeInfo.BaseType is TypeInfo baseType)
            {
                result.Add(baseType);
            }

            if (alsoInterfaces)
            {
                // GetInterfaces also returns interfaces inherited through base types, and they
                // follow the base class in the result.
                var interfaces = typeInfo.GetInterfaces();
                if ((interfaces != null) && interfaces.Any())
                {
                    foreach (var interfaceType in interfaces)
                    {
                        if (interfaceType is TypeInfo interfaceTypeInfo)
                        {
                            result.Add(interfaceTypeInfo);
                        }
                    }
                }
            }

            // A fresh array is returned on every call, so callers may change it freely.
            return result.ToArray();
        }
    }
}
