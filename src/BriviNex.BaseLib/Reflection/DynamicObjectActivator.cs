namespace BriviNex.BaseLib.Reflection;

using BaseLib.Internal;
using Diagnostics;

//  This class provides highly dynamic activator that supports 3 typeName syntax:
//  (a) With explicit assembly name: example: "BriviNex.BaseLib.Reflection.DynamicObjectActivator, BriviNex.BaseLib"
//  (b) With fully-qualified type within assembly list specified in constructor: example "BriviNex.BaseLib.Reflection.DynamicObjectActivator"
//  (c) With a type within imported namespaces list, specified in constructor: example "DynamicObjectActivator"

[ComVisible(false)]
public class DynamicObjectActivator :
    IObjectActivator
{
    [NotNull]
    private readonly ReflectionObjectActivator _reflectionObjectActivator;

    public DynamicObjectActivator(
        [ItemNotNull] [NotNull]
        IReadOnlyList<Assembly> assemblyList,
        [ItemNotNull] [NotNull]
        IReadOnlyList<string> importedNamespaceList)
    {
        Always.RequiresAllNotNull(assemblyList);
        Always.RequiresAllNotNull(importedNamespaceList);

        this._reflectionObjectActivator = new ReflectionObjectActivator(assemblyList, importedNamespaceList);
    }

    /// <exclude />
    public Exception TryCreateTypedInstance<TInstance>(string typeName, object[] args, out TInstance typedInstance)
    {
        Always.RequiresNotNull(typeName);
        // A comma marks an assembly-qualified name, form (a). Any other name is looked up in the
        // lists given to the constructor.
        IObjectActivator activator = typeName.Contains(",") ? UniversalObjectActivator.Instance : this._reflectionObjectActivator;
        return activator.TryCreateTypedInstance(typeName, args, out typedInstance);
    }
}
