/*
 * Reports whether code runs under a designer, either through the WPF design-mode flag on a new
 * element or through the executing assembly's name starting with "VS-", case ignored.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    internal static class NameScopeHelper
    {
        public static bool IsDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject()) || (Assembly.GetExecutingAssembly().GetName().Name?.StartsWith("VS-", StringComparison.OrdinalIgnoreCase) ?? false);
        }
    }
}
