using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Composition;

[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AttributeBasedInterfaceCompositorFactory : IInterfaceCompositorFactory
{
    /// <summary>
    /// An instance of this type that can be used anywhere.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static readonly AttributeBasedInterfaceCompositorFactory Instance = new();
        
    /// <summary>
    /// Private so that Instance is the only way to obtain this factory.
    /// </summary>
    private AttributeBasedInterfaceCompositorFactory()
    {
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Creates a value of interface compositor for a given service type.
    /// </summary>
    public IInterfaceCompositor? Create(Type type, IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        (Type? compositorType, bool withServiceProvider) = GetCompositorType(type);
        if (compositorType == null)
            return null;

        // With the flag set, the compositor type must have a constructor taking the service
        // provider, otherwise Activator throws.
        return withServiceProvider
            ? (IInterfaceCompositor?) Activator.CreateInstance(compositorType, serviceProvider)
            : (IInterfaceCompositor?) Activator.CreateInstance(compositorType);
    }

    protected virtual (Type? type, bool withServiceProvider) GetCompositorType([JetBrains.Annotations.NotNull] Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Note that IDisposable is hardcoded here, which is a bit of a hack.
        // IDisposable cannot have the InterfaceCompositor attribute, because it is defined in CLR,
        // at too low level for the attribute class to be referenced (at least it seems so at the first sight).
        if (type == typeof(IDisposable))
            return (typeof(DisposableCompositor), false);

        // Get the InterfaceCompositor attribute from the type; currently we only accept custom attributes
        if (TypeUtilities.TryGetCustomAttribute(type, out InterfaceCompositorAttribute? attribute) != null)
            return (null, false);
        // A null attribute means the interface is not composable, so no compositor is created.
        if (attribute == null)
            return (null, false);

        // Resolve compositor type
        if (TypeUtilities.TryGetType(attribute.CompositorTypeName, true, out Type? compositorType) != null)
            return (null, false);

        // A type name that fails to resolve has already returned null above, so compositorType is
        // set here.
        return (compositorType, attribute.WithServiceProvider);
    }
}
