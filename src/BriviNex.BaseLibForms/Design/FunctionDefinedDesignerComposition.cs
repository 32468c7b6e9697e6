using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Represents a designer composition represented using user-provided designer discovery functions.
    /// </summary>

    [ComVisible(false)]
    public class FunctionDefinedDesignerComposition : IDesignerComposition
    {
        /// <summary>Function to get the default designer type.</summary>
        [NotNull]
        private readonly Func<IComponent, Type, Type> _getDefaultDesignerTypeFunction;

        /// <summary>Function to get the designer type List.</summary>
        [NotNull]
        private readonly Func<IComponent, Type, IReadOnlyList<Type>> _getDesignerTypesFunction;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionDefinedDesignerComposition"/> class.
        /// </summary>
        /// <param name="getDefaultDesignerTypeFunction">The function to get the default designer type.</param>
        /// <param name="getDesignerTypesFunction">The function to get the designer type List.</param>
        public FunctionDefinedDesignerComposition([NotNull] Func<IComponent, Type, Type> getDefaultDesignerTypeFunction,
            [NotNull] Func<IComponent, Type, IReadOnlyList<Type>> getDesignerTypesFunction)
        {
            Always.RequiresNotNull(getDefaultDesignerTypeFunction, nameof(getDefaultDesignerTypeFunction));
            Always.RequiresNotNull(getDesignerTypesFunction, nameof(getDesignerTypesFunction));

            // Both functions are stored as given and are called on every request, so any caching
            // or fallback logic belongs to the caller.
            _getDefaultDesignerTypeFunction = getDefaultDesignerTypeFunction;
            _getDesignerTypesFunction = getDesignerTypesFunction;
        }

        /// <summary>
        /// Gets the default designer type to use as the Visual Studio designer for the given component.
        /// </summary>
        /// <param name="component">The component for which to get the default designer type.</param>
        /// <param name="designerBaseType">The type of designer for which to get the default. This
        /// accepts <see cref="T:System.Type" /> of any <see cref="T:System.ComponentModel.Design.IDesigner" />.</param>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of class to use as the designer for the component.
        /// </returns>
        /// <example>
        /// This is an example of a method in a designer class that uses the <see cref="M:BriviNex.BaseLib.Forms.Design.IDesignerComposition.GetDefaultDesignerType(System.ComponentModel.IComponent,System.Type)" /> method to get the default designer type.
        /// <code>
        /// public override void PerformEditDefault(IServiceProvider serviceProvider, bool online)
        /// {
        ///     IDesignerHost designerHost = (IDesignerHost)serviceProvider.GetService(typeof(IDesignerHost));
        ///     var designer = (ComponentDesigner)designerHost.GetDesigner(_component);
        ///     IDesignerComposition designerComposition = designer.DesignerComposition;
        /// 
        ///     // Get the default designer type
        ///     Type defaultDesignerType = designerComposition.GetDefaultDesignerType(_component, designer.GetType());
        ///     IDesigner defaultDesigner = (IDesigner)_designerHost.GetDesigner(_component, defaultDesignerType);
        ///     if (defaultDesigner == null)
        ///         return;
        /// 
        ///     // Set the online/offline status.
        ///     DsServerEditingDesigner dsServerEditingDesigner = defaultDesigner as DsServerEditingDesigner;
        ///     if (dsServerEditingDesigner != null)
        ///         dsServerEditingDesigner.OnlineDesign = online;
        /// 
        ///     defaultDesigner.DoDefaultAction();
        /// }
        /// </code>
        /// </example>
        public Type GetDefaultDesignerType(IComponent component, Type designerBaseType)
        {
            // Both arguments are checked here, so the supplied function can rely on receiving
            // non-null values.
            Always.RequiresNotNull(component, nameof(component));
            Always.RequiresNotNull(designerBaseType, nameof(designerBaseType));

            // The result comes straight from the supplied function; a null return is passed on
            // unchecked.
            return _getDefaultDesignerTypeFunction(component, designerBaseType);
        }

        /// <summary>
        /// Gets a list of supported designer types for the specified component.
        /// </summary>
        /// <param name="component">The component for which to retrieve a list of supported designer types.</param>
        /// <param name="designerBaseType">The type of designer.</param>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IReadOnlyList`1" /> that contains vendor-specific designer classes that derive from <see cref="T:System.ComponentModel.Design.IDesigner" />. These classes are not the designers themselves, just the classes.
        /// </returns>
        /// <remarks>
        /// The <see cref="M:BriviNex.BaseLib.Forms.Design.IDesignerComposition.GetDesignerTypes(System.ComponentModel.IComponent,System.Type)" /> method is called from
        /// <see cref="M:BriviNex.BaseLib.Design.DesignerBase`1.GatherDesignerList" />.
        /// </remarks>
        public IReadOnlyList<Type> GetDesignerTypes(IComponent component, Type designerBaseType)
        {
            Always.RequiresNotNull(component, nameof(component));
            Always.RequiresNotNull(designerBaseType, nameof(designerBaseType));

            // The returned list is not copied or filtered, so the caller gets whatever list
            // instance the function produced.
            return _getDesignerTypesFunction(component, designerBaseType);
        }
    }
}
