using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a string converter that asks the object for the drop-down items using a method named
/// 'Get' + property name + 'Values'.
/// </summary>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ValuesStandardPropertyConverter : StringConverter
{
    /// <summary>
    /// Gets a collection of standard values for the data type of that this type converter is designed for,
    /// getting the values from the object, as the general design for the <see cref="ValuesAttribute" />
    /// describes.
    /// </summary>
    [CanBeNull]
    [ItemCanBeNull]
    public static StandardValuesCollection GetStandardValuesImplementation([NotNull] ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        object instance = context.Instance;
        if (instance == null)
            return null;

        Type instanceType = instance.GetType();

        PropertyDescriptor propertyDescriptor = context.PropertyDescriptor;
        if (propertyDescriptor == null)
            return null;

        string propertyName = propertyDescriptor.Name;
        // For a property named Mode, the method looked up is GetModeValues, matched ignoring case.
        string valuesMethodName = "Get" + propertyName + "Values";
        // Public, non-public, static and instance methods, inherited ones included, are all
        // searched. GetMethod throws AmbiguousMatchException when more than one overload matches.
        MethodInfo method = instanceType.GetMethod(
            valuesMethodName,
            BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
            BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
        if (method == null)
            return null;

        // Static methods are invoked without a target. The method must take no parameters, since
        // no arguments are passed.
        object objectForInvoke = method.IsStatic ? null : instance;
        // A result of any other type, including null, gives null. Exceptions thrown by the method
        // arrive wrapped in TargetInvocationException.
        return method.Invoke(objectForInvoke, null) as StandardValuesCollection;
    }

    /// <summary>
    /// Gets a collection of standard values for the data type of that this type converter is designed for,
    /// getting the values from the object, as the general design for the <see cref="ValuesAttribute" />
    /// describes.
    /// </summary>
    /// <param name="context"></param>
    [ItemCanBeNull]
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        return GetStandardValuesImplementation(context);
    }

    /// <summary>
    /// Gets a value indicating whether this object supports a standard set of values that can be picked from a list.
    /// </summary>
    /// <param name="context"></param>
    /// <returns><b>true</b> if <see cref="TypeConverter.GetStandardValues(Object)" /> should be called. Otherwise, <b>false</b>.</returns>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        // Always true; a null collection from the lookup simply means no drop-down list.
        return true;
    }
}
}
