using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Default interface compositor factory.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class InterfaceCompositorFactory : IInterfaceCompositorFactory
{
    /// <summary>
    /// A singleton instance.
    /// </summary>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    public static readonly InterfaceCompositorFactory Instance = new InterfaceCompositorFactory();

    /// <summary>
    /// Private, so the Instance singleton is the only way to get a factory from outside the class.
    /// </summary>
    private InterfaceCompositorFactory()
    {
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Returns an interface compositor for an interface.
    /// </summary>
    /// <param name="type">A type to obtain the compositor (interface object) from.</param>
    /// <returns>An instance of a <see cref="IInterfaceCompositor"/> type, or <strong>null</strong> if no compositor type is available.</returns>
    /// <remarks>
    /// <para>Thread safety: Safe.</para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public IInterfaceCompositor Create(Type type)
    {
        // Get the type of the compositor
        var compositorType = GetCompositorType(type);
        // Returns null instead of throwing when the interface has no compositor type. Otherwise
        // Activator needs a public parameterless constructor, and the cast throws
        // InvalidCastException if the type does not implement IInterfaceCompositor.
        if (compositorType == null)
            return null;
        // Create the object
        var obj = Activator.CreateInstance(compositorType);
        // Return
        return (IInterfaceCompositor)obj;
    }

    /// <summary>
    /// Returns type of an interface compositor for an interface.
    /// </summary>
    /// <param name="type">A type to obtain the compositor type from.</param>
    /// <returns>An instance of a <strong>Type</strong> representing the <see cref="IInterfaceCompositor"/> type.</returns>
    /// <remarks>
    /// <para>Thread safety: Safe.</para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [CanBeNull]
    protected virtual Type GetCompositorType([NotNull] Type type)
    {
        // Virtual so derived factories can look up compositor types another way. A null result
        // makes Create return null.
        ContractUtils.RequiresNotNull(type, "type");

        var result = default(Type);
        return result;
    }
}
}
