using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ResourceDescriptor"/> component property that contains a <b>folder</b> URL.
    /// </summary>
    /// <example>
    /// <para>Normally, this designer would be applied when annotating a property using an attribute:</para>
    /// <code language="cs">
    /// [Editor(@"BriviNex.BaseLib.Forms.Design.FolderResourceDescriptorDesigner, BriviNex.BaseLibForms, Version=3.11.76.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(UITypeEditor))]
    /// public ResourceDescriptor ResourceDescriptor { get; set; }
    /// </code>
    /// </example>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class FolderResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>, IDefaultAction, IControlReadOnly
    {
        /// <summary>
        /// Gets or sets or sets a boolean value that indicates that designers that support this property are
        /// in read-only mode.
        /// </summary>
        /// <value>
        ///   <c>True</c> if the editor should be in read-only mode; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// <para>When set to <b>true</b>, the designer will not allow the user to modify the
        /// underlying property value.</para>
        /// </remarks>
        public bool ReadOnly { get; set; }


        /// <summary>
        /// This text is shared by the default action description and the Select Folder verb.
        /// </summary>
        private const string SelectFolderDescription = @"Select existing folder by browsing.";

        // ------------------------------------------------------------------

        /// <summary>
        /// Allow the <b>Select Folder</b> command.
        /// </summary>
        /// <value><c>true</c> if allow; otherwise, <c>false</c>.</value>
        public bool AllowSelectFolder { get; set; } = true;

        // ========================================================================

        /// <summary>
        /// Returns the default action description.
        /// </summary>
        /// <value>Default action description.</value>
        /// <remarks>
        /// <para>This property supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public virtual string DefaultActionDescription => SelectFolderDescription;

        /// <summary>
        /// Returns the default action display name.
        /// </summary>
        /// <value>Default action display name.</value>
        /// <remarks>
        /// <para>This property supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public virtual string DefaultActionDisplayName => @"Select Folder";

        /// <summary>
        /// Performs the default action in the design-time environment.
        /// </summary>
        /// <remarks>
        /// <para>This method supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public override void DoDefaultAction()
        {
            var value = Value;
            if (value is not null && AllowSelectFolder && (!ReadOnly))
            {
                // A null value has no descriptor to update, so the default action does nothing.
                OnSelectFolderClick(value);
            }
        }

        /// <summary>
        /// Gets the verbs that the component designer wants to make available.
        /// </summary>
        /// <value>The designer verbs.</value>
        /// <remarks>
        /// <para>The IDE can use the verbs to add extra commands to a designer's menu.</para>
        /// </remarks>
        [CanBeNull]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                var resourceDescriptor = Value;
                if (resourceDescriptor is null)
                {
                    // Returning null rather than an empty collection means no verbs are offered
                    // while the property is unset.
                    return null;
                }

                // We create the collection on demand, rather than caching it, so that
                // particular commands (such as "Test Operator Browse") can be conditionally
                // hidden in descendant classes by overriding this property

                var result = new DesignerVerbCollection();
                // Selecting a folder writes the property, so this verb is hidden in read-only
                // mode. That leaves an empty collection, since this is the only verb.
                if (AllowSelectFolder && (!ReadOnly))
                {
                    result.Add(new CommandVerb("Select &Folder...", () => OnSelectFolderClick(resourceDescriptor))
                    {
                        Description = SelectFolderDescription,
                    });
                }
                return result;
            }
        }

        /// <summary>
        /// Called when "Select Folder" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnSelectFolderClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the folder currently stored; a URL that yields no local path
                // starts it with an empty selection.
                dialog.SelectedPath = UriUtilities.SafeGetFileLocalPath(resourceDescriptor.UrlString) ?? "";

                var dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    // On cancel the method returns before the change notification, leaving the
                    // value as it was.
                    return;
                }
                // The folder path is stored as a file URI string, the same form the file designer
                // uses.
                var urlString = UriUtilities.MakeFileUriString(dialog.SelectedPath ?? "");

                resourceDescriptor.UrlString = urlString;
            }

            // Listeners are notified only after a new URL has been written to the descriptor.
            Component?.Site?.GetService<IValueChangedNotificationSink>()?.OnValueChanged(resourceDescriptor);
        }
    }
}
