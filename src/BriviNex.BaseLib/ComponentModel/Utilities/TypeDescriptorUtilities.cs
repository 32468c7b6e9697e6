using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Design;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Utilities;

/// <summary>
/// Provides utility methods for TypeDescriptor.
/// </summary>
[ComVisible(false)]
public static class TypeDescriptorUtilities
{
    /// <summary>
    /// Creates a component designer suitable for a specified component.
    /// The found designer is nitialized ("sited") with the component.
    /// </summary>
    /// <param name="component">
    /// Component to find a designer for, as an <see cref="IComponent"/>; may not be null.
    /// </param>
    /// <param name="designerBaseType">
    /// Designer base type to find a designer instance of; may not be null.
    /// </param>
    /// <returns>
    /// Named designer, if found; null, if not found.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method calls <see cref="CreateDesignerWithWorkaround(System.ComponentModel.IComponent,System.Type)"/>
    /// and if it returns valid designer, its <b>TypeDescriptor.Initialize</b> method is called
    /// with the <paramref name="component"/> parameter.
    /// </para>
    /// </remarks>
    /// <seealso cref="CreateDesignerWithWorkaround(System.ComponentModel.IComponent,System.Type)"/>
    [CanBeNull]
    public static IDesigner? CreateAndInitializeDesigner([NotNull] IComponent component, [NotNull] Type designerBaseType)
    {
        // Both arguments are required; a missing designer is reported by returning null, not by
        // throwing.
        Always.RequiresNotNull(component);
        Always.RequiresNotNull(designerBaseType);

        // Create designer for component. (Care for CreateDesigner bug.)
        var designer = CreateDesignerWithWorkaround(component, designerBaseType);

        // Verify a designer was found
        if (designer == null)
        {
            // The designer is null here; nothing is initialized.
            return (designer);
        }

        // Initialize ("site") the designer with the component
        designer.Initialize(component);

        // done
        return (designer);
    }

    /// <summary>
    /// Creates a designer instance of specified base type for a value specified by its data (not by a component).
    /// </summary>
    /// <typeparam name="TValue">
    /// Type of value.
    /// </typeparam>
    /// <param name="value">
    /// Value; may not be null.
    /// </param>
    /// <param name="designerBaseType">
    /// Designer base type to find a designer instance of.
    /// </param>
    /// <param name="serviceProvider">
    /// Service provider; may be null.
    /// </param>
    [CanBeNull]
    public static IDesigner? CreateAndInitializeDesignerForValue<TValue>
        ([NotNull] TValue value, [NotNull] Type designerBaseType, [CanBeNull] IServiceProvider? serviceProvider)
    {
        Always.RequiresNotNull(value);
        Always.RequiresNotNull(designerBaseType);

        // Wraps a plain value in a component so the descriptor machinery can look for a designer
        // for it.
        var valueComponent = new ValueComponent<TValue>(value);
        if (serviceProvider != null)
        {
            // A site is attached only when services are given, so designers that query services
            // through the site find none otherwise.
            valueComponent.Site = new Site(serviceProvider, valueComponent);
        }

        // Create designer for component.
        var result = CreateAndInitializeDesigner(valueComponent, designerBaseType);

        // done
        return (result);
    }

    /// <summary>
    /// Creates a designer specified base type for a component, including fix for .NET Framework bug.
    /// </summary>
    /// <param name="component">
    /// Component to create a designer for, as an <see cref="IComponent"/>; may not be null.
    /// </param>
    /// <param name="designerBaseType">
    /// Designer base type to find a designer instance of; may not be null.
    /// </param>
    /// <returns>
    /// Named designer, if found; null, if not found.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method tries to find the designer using <b>TypeDescriptor.CreateDesigner</b> method.
    /// However, this method may not always return a designer according to .NET Framework documentation
    /// (actually it is a .NET Framework bug - see below). To overcome this problem, the method
    /// inspects whether the <paramref name="component"/> object has a custom <see cref="DesignerAttribute"/> applied,
    /// and whether its base type equals <paramref name="designerBaseType"/> parameter. If successful,
    /// the designer instance is created manually using <b>Activator.CreateInstance</b> with parameter
    /// <b>nonPublic</b> set to true. This mitigates an additional problem with .NET Framework,
    /// that would otherwise cause official .NET Framework designers (like <b>ControlDesigner</b>)
    /// that are not abstract and that would successfully be created would not find any of their protected
    /// methods (<b>IDesigner.Initialize</b> for example).
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static IDesigner? CreateDesignerWithWorkaround([NotNull] IComponent component, [NotNull] Type designerBaseType)
    {
        // If this method returns a designer, it is not yet initialized;
        // CreateAndInitializeDesigner handles that.
        Always.RequiresNotNull(component);
        Always.RequiresNotNull(designerBaseType);

        // First, try to create using the "official" way. (Workaround for CreateDesigner bug.)
        var designer = TypeDescriptor.CreateDesigner(component, designerBaseType);
        // The standard lookup wins when it succeeds; the attribute scan below runs only when it
        // returns null.
        if (designer != null)
        {
            return designer;
        }

        // Fish for the DesignerAttribute custom attribute on a component
        Type? designerType = null;
        // Only attributes on the component's own runtime type are read; attributes added through
        // TypeDescriptor providers are not seen here.
        foreach (var designerAttribute in component.GetType().GetCustomAttributes<DesignerAttribute>())
        {
            // Type.GetType resolves only names it can load from here, so a name without an
            // assembly may fail to resolve.
            var designerBaseTypeFromAttribute = Type.GetType(designerAttribute.DesignerBaseTypeName);

            // Workaround – it may be that we didn't find the type because DesignerBaseTypeName is "System.ComponentModel.Design.IDesigner"
            if (designerBaseTypeFromAttribute == null &&
                designerAttribute.DesignerBaseTypeName == typeof(IDesigner).FullName)
            {
                // Handles the case where the base type name is the interface name but did not
                // resolve.
                designerBaseTypeFromAttribute = typeof(IDesigner);
            }

            // Needs an exact type match; a designer declared for a derived or base designer type
            // is not picked.
            if (designerBaseTypeFromAttribute != null && (designerBaseTypeFromAttribute == designerBaseType))
            {
                // If the designer type fails to load, the loop goes on to the next attribute
                // instead of stopping.
                designerType = Type.GetType(designerAttribute.DesignerTypeName);
                if (designerType != null)
                {
                    // The first matching attribute whose designer type loads wins.
                    break;
                }
            }
        }

        // If we found the designer type, try to instantiate it manually, (workaround for CreateDesigner problem).
        if (designerType != null)
        {
            // The true argument allows non-public constructors. Throws if there is no
            // parameterless constructor, or if the created object is not an IDesigner.
            designer = (IDesigner?) Activator.CreateInstance(designerType, true);
        }

        // done
        return designer;
    }
}
