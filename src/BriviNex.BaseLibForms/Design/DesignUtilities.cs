using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design.Extensions;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Helpers for designers and UI type editors.
    /// </summary>
    [ComVisible(false)]
    public static class DesignUtilities
    {
        /// <summary>
        /// Finds the value of a property of the object being edited in the context (the instance of the
        /// <see cref="ITypeDescriptorContext"/> given as the service provider).
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="provider">The service provider; the value is found only when it is an
        /// <see cref="ITypeDescriptorContext"/> with an instance.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value">Receives the value when it is found and is of type <typeparamref name="T"/>; otherwise it
        /// keeps its value.</param>
        /// <returns><b>true</b> if the value was found; <b>false</b> otherwise.</returns>
        public static bool FindPropertyValueInContext<T>([CanBeNull] this IServiceProvider provider,
            [NotNull] string propertyName, ref T value)
        {
            Always.RequiresNotNull(propertyName, nameof(propertyName));

            var context = provider as ITypeDescriptorContext;
            object instance = context?.Instance;
            // With multiple selected objects, the context instance is an array of them; the first one stands for all.
            if (instance is object[] instances)
                instance = instances.Length != 0 ? instances[0] : null;
            if (instance == null)
                return false;

            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(instance)[propertyName];
            if (propertyDescriptor == null)
                return false;
            object propertyValue = propertyDescriptor.GetValue(instance);
            if (!(propertyValue is T typedValue))
                return false;
            value = typedValue;
            return true;
        }

        /// <summary>
        /// Finds the value of the first of the properties that is present in the context (see
        /// <see cref="FindPropertyValueInContext{T}(IServiceProvider,string,ref T)"/>).
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="provider">The service provider.</param>
        /// <param name="propertyNames">The names of the properties, in the order of preference.</param>
        /// <param name="value">Receives the value found.</param>
        /// <returns><b>true</b> if a value was found; <b>false</b> otherwise.</returns>
        public static bool FindPropertyValueInContext<T>([CanBeNull] this IServiceProvider provider,
            [NotNull, ItemNotNull] IEnumerable<string> propertyNames, ref T value)
        {
            Always.RequiresNotNull(propertyNames, nameof(propertyNames));

            foreach (string propertyName in propertyNames)
                if (FindPropertyValueInContext(provider, propertyName, ref value))
                    return true;
            return false;
        }

        /// <summary>
        /// Gets the menu items for the verbs of the designer of a value.
        /// </summary>
        /// <param name="serviceProvider">The service provider for the designer.</param>
        /// <param name="value">The value.</param>
        /// <param name="readOnly">Whether the value is read-only; the designer is then informed through
        /// <see cref="IControlReadOnly"/> when it supports it, and hides the verbs that modify the value.</param>
        /// <returns>The menu items; an empty list when the value has no designer, or the designer has no verbs.</returns>
        [NotNull]
        [ItemNotNull]
        public static IReadOnlyList<ToolStripItem> GetToolStripMenuItemListForDesignerVerbs([NotNull] IServiceProvider serviceProvider,
            [NotNull] object value, bool readOnly)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(value, nameof(value));

            var result = new List<ToolStripItem>();
            IDesigner designer = TypeDescriptorUtilities.CreateAndInitializeDesignerForValue(value, typeof(IDesigner), serviceProvider);
            if (designer == null)
                return result;
            if (designer is IControlReadOnly controlReadOnly)
                controlReadOnly.ReadOnly = readOnly;
            DesignerVerbCollection designerVerbs = designer.Verbs;
            if (designerVerbs != null)
                result.AddRange(designerVerbs.ToToolStripItems());
            return result;
        }

        /// <summary>
        /// Applies the <see cref="EditorParameterAttribute"/>-s for the parameters of an editor: those on the type of the
        /// value, and then those on the property being edited.
        /// </summary>
        /// <param name="context">The context of the editor. Can be <b>null</b>.</param>
        /// <param name="value">The value being edited. Can be <b>null</b>.</param>
        /// <param name="parameters">The parameters to set.</param>
        public static void RetrieveEditorParameters([CanBeNull] ITypeDescriptorContext context, [CanBeNull] object value,
            [NotNull] object parameters)
        {
            Always.RequiresNotNull(parameters, nameof(parameters));

            if (value != null)
                ApplyEditorParameters(TypeDescriptor.GetAttributes(value), parameters);
            PropertyDescriptor propertyDescriptor = context?.PropertyDescriptor;
            if (propertyDescriptor != null)
                ApplyEditorParameters(propertyDescriptor.Attributes, parameters);
        }

        /// <summary>
        /// Shows an error that has occurred at design time, through the UI service of the designer when there is one.
        /// </summary>
        /// <param name="serviceProvider">The service provider (usually the site of the component). Can be <b>null</b>.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="title">The title of the message.</param>
        /// <param name="errorId">The identification of the error.</param>
        public static void ShowError([CanBeNull] IServiceProvider serviceProvider, [NotNull] Exception exception,
            [NotNull] string title, [NotNull] string errorId)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(errorId, nameof(errorId));

            var uiService = serviceProvider?.GetService(typeof(IUIService)) as IUIService;
            if (uiService != null)
            {
                uiService.ShowError(exception, title);
                return;
            }
            ErrorBox.ShowException(null, title, exception, errorId);
        }

        private static void ApplyEditorParameters([NotNull] AttributeCollection attributes, [NotNull] object parameters)
        {
            Type parametersType = parameters.GetType();
            foreach (Attribute attribute in attributes)
            {
                if (!(attribute is EditorParameterAttribute editorParameterAttribute))
                    continue;
                if (!editorParameterAttribute.ParametersType.IsAssignableFrom(parametersType))
                    continue;
                PropertyInfo propertyInfo = parametersType.GetProperty(editorParameterAttribute.PropertyName,
                    BindingFlags.Instance | BindingFlags.Public);
                if (propertyInfo == null || !propertyInfo.CanWrite)
                    throw new ArgumentException($"The editor parameters of type \"{parametersType}\" have no settable property named \"{editorParameterAttribute.PropertyName}\".",
                        nameof(attributes));
                propertyInfo.SetValue(parameters, editorParameterAttribute.Value);
            }
        }
    }
}
