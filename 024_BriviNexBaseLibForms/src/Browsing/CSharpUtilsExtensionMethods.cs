/*
 * Resets an object's properties to the values declared by their DefaultValueAttribute, using
 * reflection over the public and non-public instance properties of the object's runtime type. For
 * each property it first checks ResetPropertyUsingDefaultValueAttribute, which can opt the
 * property out. It then compares the current value with the default, writes only when they differ,
 * and returns how many properties were changed.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib;
using BriviNex.BaseLib.PortableExecutableFormat;

#endregion


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Provides extension methods to C# language constructs.
    /// </summary>
    static class CSharpUtilsExtensionMethods
    {
        /// <summary>
        ///   Resets properties that are marked by both attributes
        ///   <see cref="ResetPropertyUsingDefaultValueAttribute"/> and <see cref="DefaultValueAttribute"/>,
        ///   using the default value provided by <see cref="DefaultValueAttribute"/>s.
        /// </summary>
        /// <param name="o">
        /// </param>
        /// <param name="initInheritedProperties"></param>
        /// <returns></returns>
        public static int ResetPropertiesUsingDefaultAttributes([NotNull] object o, bool initInheritedProperties)
        {
            int resetPropertyCount = 0;

            // The runtime type is used, not the static type, so properties declared on a derived
            // class are seen; a null o fails here with a NullReferenceException.
            Type type = o.GetType();
            PropertyInfo[] propertyInfos =
                type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // With initInheritedProperties false, only properties declared directly on the
                // runtime type pass; those declared on a base class are skipped.
                if (initInheritedProperties ||
                    (propertyInfo.DeclaringType != null) && (propertyInfo.DeclaringType == type))
                {
                    // A property without the opt-out attribute is reset; only an attribute whose
                    // Reset is false stops it.
                    bool shouldReset = true;
                    object[] resetPropertyUsingDefaultValueAttributes =
                        propertyInfo.GetCustomAttributes(
                        typeof(ResetPropertyUsingDefaultValueAttribute), initInheritedProperties);
                    if (resetPropertyUsingDefaultValueAttributes.Length > 0)
                    {
                        // When several attributes are returned, the last one in the array decides.
                        ResetPropertyUsingDefaultValueAttribute resetPropertyUsingDefaultValueAttribute =
                            resetPropertyUsingDefaultValueAttributes[resetPropertyUsingDefaultValueAttributes.Length - 1] as
                            ResetPropertyUsingDefaultValueAttribute;
                        if ((resetPropertyUsingDefaultValueAttribute != null) &&
                            !resetPropertyUsingDefaultValueAttribute.Reset)
                        {
                            shouldReset = false;
                        }
                    }

                    if (shouldReset)
                    {
                        object[] defaultValueAttributes =
                            propertyInfo.GetCustomAttributes(
                            typeof(DefaultValueAttribute), initInheritedProperties);
                        if (defaultValueAttributes.Length > 0)
                        {
                            DefaultValueAttribute defaultValueAttribute = defaultValueAttributes[defaultValueAttributes.Length - 1] as DefaultValueAttribute;
                            // A null default is never applied, and a property already equal to its
                            // default is neither written nor counted: with DefaultValue(5), a
                            // current value of 5 is left alone, while 3 is set to 5 and adds one
                            // to the count.
                            if ((defaultValueAttribute != null) && (defaultValueAttribute.Value != null) &&
                                !defaultValueAttribute.Value.Equals(
                                    propertyInfo.GetValue(o, BindingFlags.GetProperty, null, null, null)))
                            {
                                propertyInfo.SetValue(o, defaultValueAttribute.Value, BindingFlags.SetProperty, null,
                                                      null, null);
                                resetPropertyCount++;
                            }
                        }
                    }
                }
            }

            return resetPropertyCount;
        }
    }
}
