/*
 * Creates an object from a type name by searching the assemblies and imported namespaces given at
 * construction, then passes the found type and arguments to ActivatorUtilities. Failures are
 * returned as exceptions rather than thrown, and the out instance is left at default.
 */
namespace BriviNex.BaseLib.Reflection;

using BaseLib.Internal;
using BaseLib.Utilities.Internal;
using Diagnostics;
using Utilities;

[ComVisible(false)]
public class ReflectionObjectActivator :
    IObjectActivator
{
    [ItemNotNull]
    [NotNull]
    private readonly IReadOnlyList<Assembly> _assemblyList;

    [ItemNotNull]
    [NotNull]
    private readonly IReadOnlyList<string> _importedNamespaceList;

    public ReflectionObjectActivator(
        [ItemNotNull] [NotNull]
        IReadOnlyList<Assembly> assemblyList,
        [ItemNotNull] [NotNull]
        IReadOnlyList<string> importedNamespaceList)
    {
        Always.RequiresAllNotNull(assemblyList);
        Always.RequiresAllNotNull(importedNamespaceList);

        this._assemblyList = assemblyList;
        this._importedNamespaceList = importedNamespaceList;
    }

    /// <exclude />
    public Exception TryCreateTypedInstance<TInstance>(string typeName, object[] args, out TInstance typedInstance)
    {
        Always.RequiresNotNull(typeName);

        // A lookup error is passed back unchanged; a null type with no error means nothing
        // matched, which is reported below.
        var exception = AssemblyUtilities.TryFindSingleType(this._assemblyList, this._importedNamespaceList, typeName, out var type);
        if (exception is not null)
        {
            typedInstance = default;
            return exception;
        }

        if (type is null)
        {
            typedInstance = default;
            // The message carries the sizes of both search lists, which helps tell an empty
            // configuration from a misspelt name.
            return new MemberNotFoundException(
                $"Type \"{typeName}\" not found by reflection (assemblies: {this._assemblyList.Count}, imported namespaces: {this._importedNamespaceList.Count})")
                .SetErrorId("BriviNex.{5C0DF96A}");
        }

        return ActivatorUtilities.TryCreateTypedInstance(type, args, out typedInstance);
    }
}
