/*
 * Type converter for folders that lets a folder be written out as a constructor call. It accepts
 * InstanceDescriptor as a target, builds a default folder from an empty string, and leaves every
 * other conversion to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A type converter for UAFolder.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class UAFolderConverter : ExpandableObjectConverter
{
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof (InstanceDescriptor))
            return true;
        return base.CanConvertTo(context, destinationType);
    }


    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Null is not a string, so only an empty string takes this branch, and null goes to the
        // base converter.
        if (value is string stringValue && string.IsNullOrEmpty(stringValue))
            return new UAFolder();
        return base.ConvertFrom(context, culture, value);
    }


    [SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        UAFolder folder = value as UAFolder;
        // A non-folder value throws before the destination type is even looked at.
        if (value is not null && folder is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a UAServerFolder, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{00A77F0A}");
        if (destinationType == typeof (InstanceDescriptor))
        {
            // With no folder at all, the result is an empty string instead of an
            // InstanceDescriptor.
            if (value is null)
                return string.Empty;
            // A folder without a name is described by the parameterless constructor. One named
            // Pumps is described by the single-string constructor with Pumps as the argument.
            if (string.IsNullOrEmpty(folder.Name))
            {
                return new InstanceDescriptor(typeof (UAFolder).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
            }
            return new InstanceDescriptor(typeof (UAFolder).GetConstructor(new[] {typeof (string)}), new object[] {folder.Name});
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

}
