using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     Provides a type converter to convert <c>Uri</c> property objects to and from values,
///     using common choices provided by <see cref="ValueChoices" /> composite type converter attribute.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, " +
        "PublicKeyToken=c45dd07c296c13ff")]
public class UriValuesStandardPropertyConverter : UriTypeConverter
{
    /// <inheritdoc cref="TypeConverter.GetStandardValues(ITypeDescriptorContext)" />
    [ItemCanBeNull]
    public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context)
    {
        // A context is required because the standard values are read from the property it
        // describes.
        Always.RequiresNotNull(context);

        return ValuesStandardPropertyConverter.GetStandardValuesImplementation(context);
    }

    /// <inheritdoc cref="TypeConverter.GetStandardValuesSupported" />
    public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
    {
        Always.RequiresNotNull(context);

        // Standard values are always offered, even when the list they produce is empty.
        return true;
    }
}
