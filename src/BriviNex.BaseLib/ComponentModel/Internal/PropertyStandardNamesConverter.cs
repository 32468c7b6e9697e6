#region Using directives

using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Supports a converter that can present the names of the properties of the instance as a combo box list.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PropertyStandardNamesConverter : StringConverter
{
    /// <summary>
    /// Gets a collection of standard values for the data type this type converter is designed for when
    /// provided with a format context.
    /// </summary>
    [ElementsCanBeNull]
    public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext context)
    {
        // The instance is read from the context, so a missing context is rejected before use.
        Always.RequiresNotNull(context, nameof(context));

        var instance = context.Instance;
        // Without an instance there is no type to read property names from, so no list is offered.
        if (instance == null)
            return null;

        // Names come from the runtime type of the instance, so derived-class properties are listed
        // too.
        return new StandardValuesCollection(NamedValues.GetPropertyNamedValues(instance.GetType()).Names.ToList());
    }

    /// <summary>
    /// Gets a value indicating if this object supports a standard set of values that can be picked
    /// from a list.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        // Only the list is offered; exclusivity is not overridden here, so free text entry still
        // follows the StringConverter default.
        return true;
    }
}

}
