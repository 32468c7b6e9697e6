using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Provides methods dealing with the <see cref="VariableParameterResolver{TObject}"/> type.
/// </summary>
[ComVisible(false)]
public static class VariableParameterResolver
{
    /// <summary>
    /// Returns an empty instance of the <see cref="VariableParameterResolver{TObject}"/> class, i.e. one without registered values.
    /// </summary>
    [NotNull]
    public static VariableParameterResolver<TObject> Empty<TObject>()
    {
        // A new instance is created on every call, rather than a shared one being returned.
        return new VariableParameterResolver<TObject>();
    }
}
