using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Navigation.Internal
{

/// <summary>
/// Converts a <see cref="BrowsePath"/> object to different subsidiary objects.
/// </summary>

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class BrowsePathConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Determines whether the converter can convert a <see cref="BrowsePath"/> object to the specified type.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="destinationType">The type we want to convert to.</param>
    /// <returns><c>true</c> if the conversion is supported; otherwise, <c>false</c>.</returns>
    /// <exception cref="System.ArgumentNullException">destinationType</exception>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        if (destinationType == typeof(InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the <see cref="BrowsePath" /> object to another type.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The value to convert.</param>
    /// <param name="destinationType">The type to convert to.</param>
    /// <returns>
    /// The conversion result.
    /// </returns>
    /// <exception cref="System.ArgumentException">The value is not a <see cref="BrowsePath" /> object.</exception>
    /// <exception cref="System.ArgumentNullException">destinationType</exception>
    [System.Security.SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        var browsePath = value as BrowsePath;

        // Null is allowed through here; any other non-BrowsePath value is rejected before a
        // conversion is attempted.
        if (value != null && browsePath is null)
        {
            throw new ArgumentException(Resource1.BrowsePathConverter_ConvertTo_NotABrowsePath, nameof(value)).SetErrorId("BriviNex.{49492CA6}");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            // For null the result is an empty string, not an InstanceDescriptor.
            if (value == null)
                return string.Empty;

            // An empty path is serialized as a call to the parameterless constructor. Any other
            // path uses the IEnumerable<string> constructor with its names copied into an array.
            if (browsePath!.Length == 0)
            {
                return new InstanceDescriptor(typeof(BrowsePath).GetConstructor(Type.EmptyTypes), null);
            }

            return new InstanceDescriptor(typeof(BrowsePath).GetConstructor(new[] { typeof(IEnumerable<string>) }),
                new object[] { browsePath.BrowseNames.ToArray() }
            );
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}

}
