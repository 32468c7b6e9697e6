using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Provides a parameter resolver that is a composition of other parameter resolvers.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CompositeParameterResolver<TObject> : InterfaceCompositorBase<IParameterResolver<TObject>>,
    IParameterResolver<TObject> where TObject : class
{
    /// <summary>
    /// Implements IParameterResolver.ResolveParameter.
    /// </summary>
    public bool ResolveParameter(string name, bool ignoreCase, out TObject obj)
    {
        // Validate arguments
        Always.RequiresNotNull(name, nameof(name));

        // Delegate
        foreach (var parameterResolver in Interfaces)
        {
            // Resolvers are tried in order, and the first one that succeeds decides. With no
            // resolvers, the result is false and obj is null.
            if (parameterResolver.ResolveParameter(name, ignoreCase, out obj))
            {
                return true;
            }
        }

        // Not found
        obj = null;
        return false;
    }
}
