using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal;
using BriviNex.BaseLib.Testing;

// ReSharper disable BadControlBracesIndent
namespace BriviNex.BaseLib.Presentation.ComponentModel
{
    /// <summary>
    /// Represents a simple component that you can use to provide a user interface response
    /// to error conditions found by a user. Check validity and report possible problems
    /// by displaying an error message in WPF exceptions tooltip.
    /// </summary>
    [System.Serializable]
    [Category("Extender Providers")]
    [System.CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Redirects Error extended property to standard error handling in WPF.")]
    [ProvideProperty("Error", typeof(object))]
    [ToolboxBitmap(typeof(System.Windows.Forms.ErrorProvider))]
    [BriviNex.BaseLib.Annotations.DesignableAttribute]
    [BriviNex.BaseLib.Presentation.ComponentModel.Internal.WpfToolboxItem(
        "BriviNex.BaseLib.Toolbox.BaseCommonToolboxItem, BriviNex.BaseLibVS, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverterWpf))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Error Provider")]
    public class ErrorProvider : Component, IExtenderProvider
    {
        // ------------------------------------------------------------------------
        /// <summary>
        /// Determines whether this component can extend the specified extendee.
        /// </summary>
        /// <param name="extendee">The object to be extended.</param>
        /// <returns>True if the object can be extended, otherwise false.</returns>
        public bool CanExtend([NotNull] object extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            if (extendee is UIElement)
                return true;
            // A proxy can be extended only when the object behind it is a UIElement.
            if ((extendee as IObjectProxy)?.ProxiedObject is UIElement)
                return true;
            return false;
        }

        // ------------------------------------------------------------------------
        #region Extender Methods

        // ------------------------------------------------------------------------
        /// <summary>
        /// Sets the error description string for the specified component.
        /// </summary>
        /// <param name="component">The component to set the error description string for.</param>
        /// <param name="value">The error description string.</param>
        public void SetError([NotNull] object component, [CanBeNull] string value)
        {
            Always.RequiresNotNull(component, nameof(component));

            // The element can be given directly or through a proxy. Anything else is ignored
            // without error.
            UIElement element = component as UIElement ?? (component as IObjectProxy)?.ProxiedObject as UIElement;
            if (element != null)
            {
                BindingExpressionBase bindingExpression = null;
                Binding binding = BindingOperations.GetBinding(element, Live.ExtensionsProperty);
                ErrorValidationRule rule = FindOwnRule(binding);

                // A null or an empty string both mean clearing the error.
                bool isAboutToSetError = !string.IsNullOrEmpty(value);

                // Clearing never creates a binding or a rule. If no rule was found, nothing
                // changes.
                if (!isAboutToSetError)
                {
                    // We are not setting any error, it is simple - just reset it on existing binding
                    if (rule != null)
                    {
                        rule.Error = value;
                        bindingExpression = BindingOperations.GetBindingExpressionBase(element, Live.ExtensionsProperty);
                        if (bindingExpression != null)
                        {
                            Validation.ClearInvalid(bindingExpression);
                            bindingExpression.ValidateWithoutUpdate();
                        }
                    }
                }
                else
                {
                    // We are about to set an error.

                    // Create a rule and a binding first, if they do not exist
                    if (binding == null)
                    {
                        // Binding does not exist at all
                        rule = new ErrorValidationRule(_id) {Error = value};
                        // The binding exists only to carry the validation rule. OneWayToSource
                        // with an Explicit trigger means the element's value is never pushed
                        // anywhere on its own, and the rule itself serves as the binding source.
                        binding = new Binding { Mode = BindingMode.OneWayToSource, UpdateSourceTrigger = UpdateSourceTrigger.Explicit };
                        binding.ValidationRules.Add(rule);
                        binding.Source = rule;
                        binding.Path = new PropertyPath("Value");
                        // Without this flag, the element's Validation.Error event would not be
                        // raised for errors from this binding.
                        binding.NotifyOnValidationError = true;
                        // The expression returned here is reused below, so it does not have to be
                        // looked up again.
                        bindingExpression = BindingOperations.SetBinding(element, Live.ExtensionsProperty, binding);
                    }
                    else if (rule == null)
                    {
                        // We do not have an error validation rule of our own on the binding
                        rule = new ErrorValidationRule(_id) {Error = value};
                        // An existing binding on the property is kept, and only this provider's
                        // rule is added to it.
                        binding.ValidationRules.Add(rule);
                    }
                    else
                    {
                        rule.Error = value;
                    }

                    // Get binding expression
                    if (bindingExpression == null)
                        bindingExpression = BindingOperations.GetBindingExpressionBase(element, Live.ExtensionsProperty);

                    // Make WPF re-validate the binding
                    if (bindingExpression != null)
                    {
                        // Runs the binding's validation rules without writing any value back to
                        // the source.
                        bindingExpression.ValidateWithoutUpdate();

                        // Nothing happened, let's make it happen
                        if (isAboutToSetError && (!bindingExpression.HasError) && (rule != null) && (binding != null))
                        {
                            // This runs only if re-validation left the expression without an
                            // error. It forces the error in directly, with the message as error
                            // content, so the standard WPF error template still shows it.
                            Validation.MarkInvalid(bindingExpression, new ValidationError(rule, binding, value, null));
                        }
                    }
                }
            }
        }

        // ------------------------------------------------------------------------
        /// <summary>
        /// Gets the current error description string for the specified element.
        /// </summary>
        /// <param name="component">The element to get the error description string for.</param>
        /// <returns>The error description string.</returns>
        [Category("Appearance"), Description("Gets the current error description string for the specified element."),
        CanBeNull, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string GetError([NotNull] object component)
        {
            Always.RequiresNotNull(component, nameof(component));

            ErrorValidationRule rule = null;
            UIElement element = component as UIElement ?? (component as IObjectProxy)?.ProxiedObject as UIElement;
            if (element != null)
            {
                Binding binding = BindingOperations.GetBinding(element, Live.ExtensionsProperty);
                rule = FindOwnRule(binding);
            }
            // Null when the component does not resolve to a UIElement, or when no
            // ErrorValidationRule is on its binding.
            return rule?.Error;
        }

        // ------------------------------------------------------------------------
        /// <summary>
        /// Finds this provider's rule among the validation rules of the binding.
        /// </summary>
        /// <param name="binding">The binding, or null when the element has none.</param>
        /// <returns>The rule, or null when the binding carries none of this provider's rules.</returns>
        [CanBeNull]
        private ErrorValidationRule FindOwnRule([CanBeNull] Binding binding)
        {
            if (binding?.ValidationRules != null)
            {
                foreach (var existingRule in binding.ValidationRules)
                {
                    // Each provider instance has its own id, so several providers on one element
                    // keep separate rules. The loop stops at the first rule carrying this
                    // provider's id.
                    if (existingRule is ErrorValidationRule rule && _id.Equals(rule.ErrorProviderId))
                        return rule;
                }
            }
            return null;
        }

        // ------------------------------------------------------------------------
        [UsedImplicitly]
        private bool ShouldSerializeError([NotNull] IComponent component)
        {
            // The error is never written into designer-generated code.
            return false;
        }

        // ------------------------------------------------------------------------
        [UsedImplicitly]
        private void ResetError([NotNull] IComponent component)
        {
            // The designer's Reset command clears the error through the same path as setting it to
            // null.
            SetError(component, null);
        }

        // ------------------------------------------------------------------------
        // ------------------------------------------------------------------------
        #endregion

        // ------------------------------------------------------------------------
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Guid _id = System.Guid.NewGuid();
    }
}
// ReSharper restore BadControlBracesIndent
