using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.UX;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ResourceDescriptor"/> component property that contains a <b>file</b> URL.
    /// </summary>
    /// <example>
    /// <para>Normally, this designer would be applied when annotating a property using an attribute:</para>
    /// <code language="cs">
    /// [Editor(@"BriviNex.BaseLib.Forms.Design.FileResourceDescriptorDesigner, BriviNex.BaseLibForms, Version=3.11.76.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(UITypeEditor))]
    /// public ResourceDescriptor ResourceDescriptor { get; set; }
    /// </code>
    /// </example>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class FileResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>, IDefaultAction, IControlReadOnly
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
        /// This text is shared by the default action description and the Select File verb, so the
        /// two always agree.
        /// </summary>
        private const string SelectFileDescription = @"Select existing file by browsing.";

        // ------------------------------------------------------------------

        /// <summary>
        /// Allow the <b>Select File</b> command.
        /// </summary>
        /// <value><c>true</c> if allow; otherwise, <c>false</c>.</value>
        public bool AllowSelectFile { get; set; } = true;

        /// <summary>
        /// Allow the <b>File Existence Test</b> command.
        /// </summary>
        /// <value><c>true</c> if allow; otherwise, <c>false</c>.</value>
        public bool AllowFileExistenceTest{ get; set; } = true;

        // ========================================================================

        /// <summary>
        /// Returns the default action description.
        /// </summary>
        /// <value>Default action description.</value>
        /// <remarks>
        /// <para>This property supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public virtual string DefaultActionDescription => SelectFileDescription;

        /// <summary>
        /// Returns the default action display name.
        /// </summary>
        /// <value>Default action display name.</value>
        /// <remarks>
        /// <para>This property supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public virtual string DefaultActionDisplayName => @"Select File";

        /// <summary>
        /// Performs the default action in the design-time environment.
        /// </summary>
        /// <remarks>
        /// <para>This method supports the <see cref="IDefaultAction"/> interface.</para>
        /// </remarks>
        public override void DoDefaultAction()
        {
            var value = Value;
            if (value is not null && AllowSelectFile && (!ReadOnly))
            {
                // With no value there is nothing to write the chosen path into, so the default
                // action does nothing.
                OnSelectFileClick(value);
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
                // Selecting a file writes the property, so this verb is hidden in read-only mode;
                // the existence test below only reads and stays available.
                if (AllowSelectFile && (!ReadOnly))
                {
                    result.Add(new CommandVerb("Select &File...", () => OnSelectFileClick(resourceDescriptor))
                    {
                        Description = SelectFileDescription,
                    });
                }
                if (AllowFileExistenceTest)
                {
                    // The verb is enabled only when the URL string is a file URL; other schemes
                    // show it greyed out.
                    result.Add(new CommandVerb("File &Existence Test", () => OnFileExistenceTestClick(resourceDescriptor))
                    {
                        Category = "Troubleshooting",
                        Enabled = UriUtilities.IsFile(resourceDescriptor.UrlString),
                    });
                }
                return result;
            }
        }

        /// <summary>
        /// Called when "File Existence Test" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnFileExistenceTestClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            var serviceProvider = Component?.Site;
            var interactionProvider = serviceProvider?.GetService<IInteractionProvider>();
            if (interactionProvider is null)
            {
                // Without an interaction provider from the site there is no way to report the
                // result, so the test is skipped silently.
                return;
            }

            var urlString = resourceDescriptor.UrlString;
            FileUtilities.UrlStringExistenceTest(interactionProvider, serviceProvider, urlString, true);
        }

        /// <summary>
        /// Called when "Select File" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnSelectFileClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // The filter and default extension come from the site when it offers a provider;
                // otherwise the dialog keeps its own defaults.
                var fileDialogParametersProvider = Component?.Site?.GetService<IObjectProvider<FileDialogParameters>>();
                if (fileDialogParametersProvider is not null)
                {
                    var fileDialogParameters = fileDialogParametersProvider.QueryObject();
                    openFileDialog.DefaultExt = fileDialogParameters.DefaultExt;
                    openFileDialog.Filter = fileDialogParameters.Filter;
                }
                // A URL that cannot be turned into a local path yields an empty file name instead
                // of null.
                openFileDialog.FileName = UriUtilities.SafeGetFileLocalPath(resourceDescriptor.UrlString) ?? "";

                var dialogResult = openFileDialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    // On cancel the method returns before the change notification, so a cancelled
                    // dialog leaves the value and its listeners untouched.
                    return;
                }

                // The chosen local path is stored as a file URI string, not as a plain path.
                var urlString = UriUtilities.MakeFileUriString(openFileDialog.FileName ?? "");

                resourceDescriptor.UrlString = urlString;
            }

            // The notification is sent after the dialog is disposed, and only when a new URL was
            // written.
            Component?.Site?.GetService<IValueChangedNotificationSink>()?.OnValueChanged(resourceDescriptor);
        }
    }
}
