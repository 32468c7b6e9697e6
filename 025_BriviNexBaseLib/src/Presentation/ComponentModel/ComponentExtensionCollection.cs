namespace BriviNex.BaseLib.Presentation.ComponentModel
{
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

    /// <summary>
    /// Provides collection of component extensions.
    /// </summary>
    [Serializable]
    [Designable]
    [Description("Provides collection of component extension.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComponentExtensionCollection : Collection<ComponentExtension>
    {
    }
}
