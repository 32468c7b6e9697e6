using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Provides a string converter whose standard values are obtained by calling a
    /// "Get&lt;PropertyName&gt;Values" method of the component that owns the property.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ValuesStandardPropertyConverter : StringConverter
    {
        //------------------------------------------------------------------------------------
        // ValuesStandardPropertyConverter.GetStandardValues
        //------------------------------------------------------------------------------------

        /// <summary>
        /// Gets a collection of standard values for the data type this validator is designed for.
        /// </summary>
        /// <param name="context">A type descriptor through which additional context can be provided.</param>
        /// <returns>
        /// An array of standard values for the data type.
        /// </returns>
        [CanBeNull]
        public static TypeConverter.StandardValuesCollection GetStandardValuesImplementation(
            [NotNull] ITypeDescriptorContext context)
        {
            Always.RequiresNotNull(context, nameof(context));

            object instance = context.Instance;
            // Null here means no list is shown, while GetStandardValuesSupported still reports
            // true.
            if (instance == null)
                return null;
            // The runtime type is used, so a method declared on a derived class is found.
            Type type = instance.GetType();
            PropertyDescriptor propertyDescriptor = context.PropertyDescriptor;
            if (propertyDescriptor == null)
                return null;
            string propertyName = propertyDescriptor.Name;
            // For a property named Color this looks for GetColorValues, and IgnoreCase also
            // accepts getcolorvalues.
            string methodName = "Get" + propertyName + "Values";
            const BindingFlags bindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static |
                                              BindingFlags.Public | BindingFlags.NonPublic;
            // With no parameter types given, more than one match throws AmbiguousMatchException.
            // That includes overloads and names differing only in case under IgnoreCase. Private
            // methods of base types are not found, and without FlattenHierarchy their static
            // methods are not found either.
            MethodInfo methodInfo = type.GetMethod(methodName, bindingFlags);
            if (methodInfo == null)
                return null;
            object target = MemberInfoExtension.IsStatic(methodInfo) ? null : instance;
            // The method is called with no arguments, so it must take none. A result that is not a
            // StandardValuesCollection, such as a string array, turns into null. Exceptions from
            // the method arrive wrapped in TargetInvocationException.
            return methodInfo.Invoke(target, null) as TypeConverter.StandardValuesCollection;
        }

        /// <summary>
        /// Gets a collection of standard values for the data type this validator is designed for.
        /// </summary>
        /// <param name="context">A type descriptor through which additional context can be provided.</param>
        /// <returns>
        /// An array of standard values for the data type.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="context"/> is a null reference.</exception>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Always.RequiresNotNull(context, nameof(context));

            return GetStandardValuesImplementation(context);
        }

        /// <summary>
        /// Gets a value indicating whether this object supports a standard set of values that can be picked from a list.
        /// </summary>
        /// <param name="context">A type descriptor through which additional context can be provided.</param>
        /// <returns>
        /// true if <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues"/>should be called to find a common set of values the object supports;
        /// otherwise, false.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="context"/> is a null reference.</exception>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            Always.RequiresNotNull(context, nameof(context));

            // Always true, even when no values method exists. Exclusivity is not overridden, so
            // the list does not restrict typed input.
            return true;
        }
    }
}
