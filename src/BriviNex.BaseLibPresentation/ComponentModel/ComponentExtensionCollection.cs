using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel
{
/// <summary>
/// Provides collection of component extension.
/// </summary>
[Serializable]
[Designable]
[TypeConverter(typeof(CollectionConverter))]
[DisplayName("Component Extension Collection")]
[Description("Provides collection of component extension.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ComponentExtensionCollection : Collection<ComponentExtension>
{
    /// <summary>
    /// Initializes an instance of this class.
    /// </summary>
    public ComponentExtensionCollection()
    : base()
    {
    }
}
}
