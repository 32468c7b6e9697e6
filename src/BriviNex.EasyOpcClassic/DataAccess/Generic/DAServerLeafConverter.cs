/*
 * Lets designers and serializers turn a server leaf of type TServerLeaf into a constructor call
 * and back. ConvertTo picks one of three constructor shapes: no arguments, name only, or name plus
 * access rights. It decides by whether the leaf's access rights equal the default and whether its
 * name is empty, then wraps the chosen ConstructorInfo and arguments in an InstanceDescriptor.
 * ConvertFrom handles only an empty string itself; everything else, including expandable property
 * display, is left to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Generic;

#pragma warning disable 1591

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.Generic
// ReSharper restore CheckNamespace
{

internal class DAServerLeafConverter<TServerLeaf> : ExpandableObjectConverter where TServerLeaf : DAServerLeaf, new()
{
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Advertising InstanceDescriptor is what makes code-generating serializers ask ConvertTo
        // for a constructor call; every other destination is answered by
        // ExpandableObjectConverter.
        if (destinationType == typeof(InstanceDescriptor))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // An empty string stands for a leaf created by the parameterless constructor.
        if ((value as string) != null && String.IsNullOrEmpty((string) value))
        {
            return new TServerLeaf();
        }
        return base.ConvertFrom(context, culture, value);
    }

    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        TServerLeaf serverLeaf = value as TServerLeaf;
        // A null value passes this check and is handled below; any non-null object that is not a
        // TServerLeaf is rejected before the destination type is even looked at.
        if ((value != null) && (serverLeaf == null))
        {
            throw new ArgumentException(
                String.Format(CultureInfo.CurrentCulture, Resource1.DAServerLeafConverter_ConvertTo_NotADAServerLeaf,
                    typeof(TServerLeaf),
                    value.GetType()), "value");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
                return String.Empty;

            // Default access rights need not be passed, so a shorter constructor is used: a leaf
            // named "Tank1" becomes new TServerLeaf("Tank1"), and one with a null or empty name
            // becomes new TServerLeaf().
            if (serverLeaf.AccessRights == DAServerLeaf.DefaultAccessRights)
            {
                ConstructorInfo constructorInfo;

                if (String.IsNullOrEmpty(serverLeaf.Name))
                {

                    // Parameterless constructor.
                    constructorInfo = typeof(TServerLeaf).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[0]);
                }

                // One parameter constructor.
                constructorInfo = typeof(TServerLeaf).GetConstructor(new[] {typeof(string)});
                return new InstanceDescriptor(constructorInfo, new[] {serverLeaf.Name});
            }

            {
                // Non-default access rights need the two-argument constructor even when the name
                // is empty, so both values are passed.
                var constructorInfo = typeof(TServerLeaf).GetConstructor(new[] {typeof(string), typeof(DAAccessRight)});
                return new InstanceDescriptor(constructorInfo, new object[] {serverLeaf.Name, serverLeaf.AccessRights});
            }
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.Generic
