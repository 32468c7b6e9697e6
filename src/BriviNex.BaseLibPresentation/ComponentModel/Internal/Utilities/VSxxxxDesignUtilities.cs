using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using BriviNex.BaseLib.Extensions.Internal;
using JetBrains.Annotations;
using Microsoft.Win32;

using System.Windows;
using System.Windows.Controls;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// Utility methods for handling class types used for Microsoft Visual Studio / Expression Blend design-time features.
    /// </summary>
    internal static class VSxxxxDesignUtilities
    {
        /// <summary>
        /// Returns the true runtime type of the specified object.
        /// </summary>
        /// <remarks>
        /// If the Visual Studio designer is doing its magic underneath, this function returns the actual system type of the object.
        /// </remarks>
        [NotNull]
        public static Type GetTrueRuntimeType([NotNull] object anyObject)
        {
            var result = anyObject.GetType();
            // Types with no full name, such as generic parameters, cannot be designer wrappers and
            // are returned unchanged.
            if (result.FullName == null)
            {
                return result;
            }

            // Make a quick determination whether this object is being messed around with by the .NET Designer.
            if (
                !result.FullName.StartsWith("Microsoft.VisualStudio", StringComparison.Ordinal)
                &&
                !result.FullName.StartsWith("Microsoft.Expression.WpfPlatform", StringComparison.Ordinal)
                )
            {
                return result;
            }

            // A small shortcut to speed things up.
            if (string.Equals(result.FullName, "Microsoft.VisualStudio.DesignTools.WpfDesigner.InstanceBuilders.WindowInstance", StringComparison.Ordinal)
                ||
                string.Equals(result.FullName, "Microsoft.Expression.WpfPlatform.InstanceBuilders.WindowInstance", StringComparison.Ordinal))
            {
                return typeof(Window);
            }

            // Another small shortcut to speed things up.
            if (string.Equals(result.FullName, "Microsoft.VisualStudio.DesignTools.WpfDesigner.InstanceBuilders.PageInstance", StringComparison.Ordinal)
                ||
                string.Equals(result.FullName, "Microsoft.Expression.WpfPlatform.InstanceBuilders.PageInstance", StringComparison.Ordinal))
            {
                return typeof(Page);
            }

            // Let's not fail in the underlying code...
            try
            {
                // Determine whether an object is in a dictionary in the InstanceBuilderContext.InstanceDictionary
                // ReSharper disable once PossibleMultipleEnumeration
                var propertyDescriptors = TypeDescriptor.GetProperties(anyObject).Cast<PropertyDescriptor>();
                PropertyDescriptor instanceBuilderContextPropertyDescriptor = null;
                // ReSharper disable once PossibleMultipleEnumeration
                foreach (var propertyDescriptor in propertyDescriptors)
                {
                    // The designer attaches its instance builder context as an extra property with
                    // this exact name; ordinal comparison, first match only.
                    if (string.Equals(propertyDescriptor.Name, "WpfMiscDesignTimeProperties.InstanceBuilderContext", StringComparison.Ordinal))
                    {
                        instanceBuilderContextPropertyDescriptor = propertyDescriptor;
                        break;
                    }
                }

                var instanceBuilderContext = instanceBuilderContextPropertyDescriptor?.GetValue(anyObject);
                if (instanceBuilderContext != null)
                {
                    var target = instanceBuilderContext.TryGetPropertyValueOnNearestLevel("Target");
                    if (target?.TryGetPropertyValueOnNearestLevel("InstanceDictionary") is IEnumerable instanceDictionaryEnumerable)
                    {
                        foreach (var instanceDictionaryEntry in instanceDictionaryEnumerable)
                        {
                            if (instanceDictionaryEntry != null)
                            {
                                var instanceDictionaryEntryKey = instanceDictionaryEntry.TryGetPropertyValueOnNearestLevel("Key");
                                // The key shouldn't really be null, but let's watch out, anyway.
                                if (anyObject == instanceDictionaryEntryKey)
                                {
                                    var instanceDictionaryEntryValue = instanceDictionaryEntry.TryGetPropertyValueOnNearestLevel("Value");
                                    if (instanceDictionaryEntryValue != null)
                                    {
                                        // If we are inside InstanceDictionary, then derive the target from the TargetType property
                                        var targetType = instanceDictionaryEntryValue.TryGetPropertyValueOnNearestLevel("TargetType");
                                        // The real type is read from the entry value's TargetType,
                                        // then its RuntimeType; if either step yields no Type, the
                                        // search continues with the next entry.
                                        if (targetType?.TryGetPropertyValueOnNearestLevel("RuntimeType") is Type type)
                                        {
                                            return type;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

            }
            catch
            {
                // Ignore any failure; fall back to the type determined above.
            }

            // We could not find the type. Fall back to the possibly bogus type.
            return result;
        }

    }
}
