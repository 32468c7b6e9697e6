using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// A UI type editor that allows the selection of a (static or instance) member path via a multiple-level
    /// drop-down control.
    /// Intended to be derived.
    /// </summary>
    /// <remarks>
    ///
#pragma warning disable 1587
    /// <threadsafety static="false" instance="false" />
#pragma warning restore 1587
    /// </remarks>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MemberPathEditor2 : MemberNameEditor2
    {
        #region Methods, protected

        /// <summary>
        /// Called by <see cref="MemberNameEditor2.EditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)" /> to show user interface that allows to input member name and
        /// to determine its final value.
        /// This implementation shows a member input user control.
        /// </summary>
        /// <param name="editorService">Editor service.
        /// Must not be a <see langword="null" /> reference.
        /// </param>
        /// <param name="value">Value to be edited.</param>
        /// <param name="factory">MemberName Editor Factory.
        /// Must not be a <see langword="null" /> reference.
        /// </param>
        /// <returns>Edited value.</returns>
        protected override object ShowInput([NotNull] System.Windows.Forms.Design.IWindowsFormsEditorService editorService, object value,
            [NotNull] MemberNameEditorFactory factory)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(editorService, nameof(editorService));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(factory, nameof(factory));

            // The control is disposed once the drop-down closes, so its handler subscription ends
            // with it.
            using (var memberInput = new BriviNex.BaseLib.Forms.Common.MemberPathInput())
            {
                // Only a MemberPathEditorFactory supplies a member info provider and a final
                // member type filter; with any other factory both stay at null and default.
                var factoryAsMemberPathEditorFactory = factory as MemberPathEditorFactory;

                // Properties are set between BeginInit and EndInit so the control rebuilds its
                // lists once, with the selected path applied after the members and filters it
                // depends on.
                memberInput.BeginInit();
                memberInput.CommandButtonsVisible = true;
                memberInput.MemberInfoProvider = factoryAsMemberPathEditorFactory?.CreateMemberPathMemberInfoProvider();
                memberInput.Members = factory.Members;
                memberInput.MemberTypeFilter = factory.DefaultMemberTypeFilter;
                memberInput.DefaultMemberPath = factory.DefaultMemberName;
                memberInput.AllowedFinalMemberTypes = factoryAsMemberPathEditorFactory?.FinalMemberTypeFilter ?? default;
                // A value that is not a string selects no path.
                memberInput.SelectedMemberPath = value as string;
                memberInput.EndInit();
                memberInput.CommandInvoked += this.MemberInput_CommandInvoked;
                editorService.DropDownControl(memberInput);

                // Escape leaves the incoming value unchanged, whatever path the control shows when
                // the drop-down closes.
                if (memberInput.EscapePressed)
                    return value;

                // A drop-down closed without a selection yields null here, so the old value is
                // kept rather than cleared.
                var selectedMemberPath = memberInput.SelectedMemberPath;
                return (selectedMemberPath ?? value);
            }
        }

        #endregion
    }
}
