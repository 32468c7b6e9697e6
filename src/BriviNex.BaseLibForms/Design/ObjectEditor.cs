using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for editing objects using an interactive user interface.
    /// </summary>
    /// <seealso cref="FormsUITypeEditor" />
    /// <seealso cref="ObjectEditor"/>
    /// <seealso cref="PointEditor"/>
    /// <seealso href="ba31f3be-810c-4da2-903d-56f40111835b"/>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible",
        Justification = "The issue is with System.Drawing.Design.UITypeEditor in wrappers.")]
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class ObjectEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Edits the specified value using the editor style indicated by the <see cref="UITypeEditor.GetEditStyle()" /> method.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <param name="provider">A service provider object through which editing services may be obtained.</param>
        /// <param name="value">An instance of the value being edited.</param>
        /// <returns>
        /// An instance of the value
        /// that may have been modified.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="value" /> is not a valid value for the editor.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The method is called without having first called <see cref="UITypeEditor.GetEditStyle()" />. 
        /// -or-
        /// The <see cref="UITypeEditor.EditValue(System.Object)" />value does not
        /// return a value of correct type (in Debug build).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// A required argument has a <c>null</c> value.
        /// </exception>
        protected override object UnsafeEditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            // A null provider is swapped for an empty one, so the service lookups below never need
            // their own null checks.
            IServiceProvider userInterfaceServiceProvider = provider ?? NullServiceProvider.Instance;
            Type valueType = value?.GetType();

            bool fullBox = false;
            object instance = context?.Instance;
            var propertyDescriptor = context?.PropertyDescriptor;
            bool readOnly = propertyDescriptor?.IsReadOnly ?? false;
            var descriptorPropertyType = propertyDescriptor?.PropertyType;
            Type formalType = descriptorPropertyType ?? typeof(object);
            bool polymorphic = false;
            // An abstract declared type cannot be created as it stands, so the editor must let the
            // user pick a concrete type.
            if (formalType.IsAbstract)
                polymorphic = true;

            if ((instance != null) && (propertyDescriptor != null))
            {
                // The attributes are read from the property as declared on the instance's runtime
                // type, matched by the descriptor's name. They can only switch fullBox and
                // polymorphic on, never off.
                var property = instance.GetType().GetProperty(propertyDescriptor.Name);
                var nullableData = property?.GetCustomAttribute<NullableDataAttribute>();
                if ((nullableData != null) && nullableData.Nullable)
                    fullBox = true;
                var polymorphicData = property?.GetCustomAttribute<PolymorphicDataAttribute>();
                if ((polymorphicData != null) && polymorphicData.Polymorphic)
                    polymorphic = true;
            } //if

            // A null value has no runtime type, so the declared property type is used in its
            // place.
            if (valueType == null)
                valueType = descriptorPropertyType;
            Type actualType = valueType;

            // This reads a non-public property of the provider by reflection. When that property
            // is absent, the host control comes from the IWin32Window handle instead.
            Control gridEntryHost = userInterfaceServiceProvider.GetType()
                .GetProperty("GridEntryHost", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(userInterfaceServiceProvider) as Control;
            if (gridEntryHost == null)
            {
                var userInterfaceControl = userInterfaceServiceProvider.GetService<IWin32Window>();
                gridEntryHost = (userInterfaceControl == null) ? null : Control.FromHandle(userInterfaceControl.Handle);
            } //if
            // Runtime services are found from the host control. Without a host control, an empty
            // provider stands in.
            IServiceProvider runtimeServiceProvider = gridEntryHost?.FindRuntimeServiceProvider() ?? NullServiceProvider.Instance;

            // Runtime services are listed ahead of the property grid's own services.
            var serviceProvider = new CollectionServiceProvider { runtimeServiceProvider, userInterfaceServiceProvider };

            IInteractionProvider interactionProvider = WindowsFormsInteractionProvider.UserDriven;

            // Sanity check
            if (!fullBox && (value == null))
            {
                interactionProvider.Fault(serviceProvider, "Object Editor Error",
                    "Object editor encountered an unexpected null value.");
                return null;
            } //if

            // ----

            if (readOnly)
            {
                // A read-only value is shown as exactly its own type: no type switching and no
                // null box.
                polymorphic = false;
                formalType = actualType ?? typeof(object);
            } //if
            if (readOnly)
                fullBox = false;

            // Just for description
            string title = readOnly
                ? ((actualType == null) ? "Object Viewer" : actualType.GetDisplayName() + " (Read-Only)")
                : ((actualType == null) ? "Object Editor" : actualType.GetDisplayName());
            // Both this and the earlier argument are always the inverse of readOnly.
            bool editable = !readOnly;

            // Get the interaction
            var interaction = interactionProvider.GetService<IObjectInteraction>();
            if (interaction == null)
            {
                interactionProvider.Fault(serviceProvider,
                    "Object Editor Error",
                    $"Cannot edit value, because object interaction is not available from the interaction provider '{interactionProvider}'.");
                return null;
            } //if

            // Do it
            interaction.ShowValue(serviceProvider, value,
                fullBox, polymorphic, !readOnly, actualType, formalType,
                title, editable, out object result);
            // Whatever ShowValue puts in result is returned, including null.
            return result;
        } //UnsafeEditValue

        /// <summary>
        /// Gets the editor style used by the <see cref="UITypeEditor.EditValue(System.Object)" />
        /// method.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <returns>
        /// A <see cref="System.Drawing.Design.UITypeEditorEditStyle" /> value that indicates the style of editor used by <see cref="UITypeEditor.EditValue(ITypeDescriptorContext, IServiceProvider, object)">EditValue</see>.
        /// </returns>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        } //UnsafeGetEditStyle
    } //ObjectEditor
} //BriviNex.BaseLib.Forms.Design
