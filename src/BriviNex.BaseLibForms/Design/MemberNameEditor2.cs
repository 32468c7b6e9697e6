using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor intended to edit <see cref="MemberName"/> properties.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MemberNameEditor2 : FormsUITypeEditor
    {
        public override bool IsDropDownResizable => true;

        [CanBeNull]
        protected IWindowsFormsEditorService GetAndRememberEditorService([JetBrains.Annotations.NotNull] IServiceProvider provider)
        {
            Diagnostics.Always.RequiresNotNull(provider, "provider");

            // The service is kept so MemberInput_CommandInvoked can close the drop-down; each edit
            // overwrites it, and it stays null when the provider offers none.
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            return _editorService;
        }

        /// <summary>
        /// Shows the member selection drop-down.
        /// </summary>
        [CanBeNull]
        protected virtual object ShowInput([JetBrains.Annotations.NotNull] IWindowsFormsEditorService editorService,
            [CanBeNull] object value, [JetBrains.Annotations.NotNull] MemberNameEditorFactory factory)
        {
            Diagnostics.Always.RequiresNotNull(editorService, "editorService");
            Diagnostics.Always.RequiresNotNull(factory, "factory");

            // DropDownControl blocks until the drop-down closes, so the control can be disposed
            // straight after the choice is read.
            using (var memberInput = new MemberInput())
            {
                memberInput.BeginInit();
                memberInput.CommandButtonsVisible = true;
                memberInput.Members = factory.Members;
                memberInput.MemberTypeFilter = factory.DefaultMemberTypeFilter;
                memberInput.DefaultMemberName = factory.DefaultMemberName;
                // A value that is not a string starts with no selection.
                memberInput.SelectedMemberName = value as string;
                memberInput.EndInit();
                // The command buttons close the drop-down through the editor service cached above.
                memberInput.CommandInvoked += MemberInput_CommandInvoked;

                editorService.DropDownControl(memberInput);
                // Escape, or closing with nothing selected, keeps the original value; otherwise
                // only the member's name string is stored.
                if (memberInput.EscapePressed)
                {
                    return value;
                }

                var memberInfo = memberInput.SelectedMember;
                if (memberInfo == null)
                {
                    return value;
                }

                return memberInfo.Name;
            }
        }

        protected void MemberInput_CommandInvoked([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            Diagnostics.Always.RequiresNotNull(sender, "sender");
            Diagnostics.Always.RequiresNotNull(e, "e");

            // Nothing can be closed if no editor service was cached.
            if (_editorService != null)
                _editorService.CloseDropDown();
        }

        /// <summary>
        /// When overridden in a derived class, edits the value.
        /// </summary>
        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Ensure we have provider, or get out of the way and give the type editor chance to do something else.
            if (provider == null)
                return null;

            // Get an editor service - without that we! cannot even continue!
            IWindowsFormsEditorService editorService = GetAndRememberEditorService(provider);
            if (editorService == null)
                return base.UnsafeEditValue(context, provider, value);

            // We need either a target object or a source object
            // Do we have an event target
            object targetObject = null;
            // "TargetObject" wins over "TargetComponent", which is looked up only when the first
            // gives nothing; the source is resolved the same way. Both target and source may be
            // found.
            DesignUtilities.FindPropertyValueInContext(provider, "TargetObject", ref targetObject);

            // Do we have some other target object?
            if (targetObject == null)
                DesignUtilities.FindPropertyValueInContext(provider, "TargetComponent", ref targetObject);

            // Do we have an event source?
            object sourceObject = null;
            DesignUtilities.FindPropertyValueInContext(provider, "SourceObject", ref sourceObject);

            // Do we have some other event source?
            if (sourceObject == null)
                DesignUtilities.FindPropertyValueInContext(provider, "SourceComponent", ref sourceObject);

            // Get out of the way, we have nothing useful to do.
            if (targetObject == null && sourceObject == null)
                return base.UnsafeEditValue(context, provider, value);

            // objectType may stay null; the factory then uses the runtime type of the target or
            // source.
            Type objectType = null;
            // Let the UnsafeEditValue implementation be aware of ObjectType, which need not necessarily be
            // the exact object's type.
            DesignUtilities.FindPropertyValueInContext(provider, "ObjectType", ref objectType);

            IExtenderProvider extenderProvider = null;
            DesignUtilities.FindPropertyValueInContext(provider, "ExtenderProvider", ref extenderProvider);

            IExtenderEventProvider extenderEventProvider = null;
            DesignUtilities.FindPropertyValueInContext(provider, "ExtenderEventProvider", ref extenderEventProvider);

            // Only public instance members are offered; static and non-public members never
            // appear.
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            var factory = new MemberNameEditorFactory(targetObject, sourceObject, extenderProvider, extenderEventProvider, objectType, bindingFlags);
            return ShowInput(editorService, value, factory);
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        [CanBeNull]
        private IWindowsFormsEditorService _editorService;
    }
}
