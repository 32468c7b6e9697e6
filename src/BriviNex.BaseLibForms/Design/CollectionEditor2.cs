using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Design
{
    /// ------------------------------------------------------------------------------------------------
    /// <summary>
    /// Provides a user interface that allows adding and removing the contents of a collection.
    /// </summary>
    /// ------------------------------------------------------------------------------------------------
    [ComVisible(false)]
    public class CollectionEditor2 : CollectionEditor
    {
        #region Constructors

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionEditor2"/> class using
        /// the specified collection type.
        /// </summary>
        /// <param name="type">The type of the collection for this editor to edit.</param>
        /// <remarks>
        /// Although the collection type that you pass to this constructor can be any named type object,
        /// it must derive from <see cref="System.Collections.IList"/> to be able to provide the edit value.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        public CollectionEditor2([NotNull] Type type) : base(Always.PassThroughNonNull(type, nameof(type)))
        {
        }

        #endregion

        #region Public Properties

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the parameters to be supplied by the caller that influence editor behavior
        /// and appearance.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        [NotNull]
        public CollectionEditorParameters Parameters { get; } = new CollectionEditorParameters();

        #endregion

        #region Protected Properties

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets or sets a value indicating whether the collection form allows the collection to be edited.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        protected bool? CollectionEditable { get; set; }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets or sets the horizontal width of the left part of the split window.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        protected int? HorizontalSplitWidth { get; set; }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the value being edited.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        protected object ValueBeingEdited { get; private set; }

        #endregion

        #region Protected Methods

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the task of reverting the collection back to its original state, if the user
        /// cancels changes made in the collection editor.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        protected override void CancelChanges()
        {
            base.CancelChanges();
            // EditValue reads this flag after base.EditValue returns and hands back the original
            // value when it is set.
            _cancelled = true;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates a new form to display and edit the current collection.
        /// </summary>
        /// <returns>
        /// A <see cref="CollectionForm"/> to provide as the user interface for editing the collection.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        protected override CollectionForm CreateCollectionForm()
        {
            // Call the base implementation first.
            CollectionForm collectionForm = base.CreateCollectionForm();

            // Prepare the adapter.
            var collectionEditorControls = new CollectionEditorControls(collectionForm)
            {
                AddDownMenu = collectionForm.GetFieldValueOrNull67<ContextMenuStrip>("addDownMenu"),
                AddRemoveTableLayoutPanel = collectionForm.GetFieldValueOrNull67<TableLayoutPanel>("addRemoveTableLayoutPanel"),
                CancelButton = collectionForm.GetFieldValueOrNull67<Button>("cancelButton"),
                DownButton = collectionForm.GetFieldValueOrNull67<Button>("downButton"),
                Listbox = collectionForm.GetFieldValueOrNull67<ListBox>("listbox"),
                MembersLabel = collectionForm.GetFieldValueOrNull67<Label>("membersLabel"),
                OkButton = collectionForm.GetFieldValueOrNull67<Button>("okButton"),
                PropertyGrid = FindPropertyGrid(collectionForm),
                UpButton = collectionForm.GetFieldValueOrNull67<Button>("upButton"),
            };

            // Call our controls implementation.
            ModifyControls(collectionForm, collectionEditorControls);

            // Set whether the collection is editable, if specified.
            if (CollectionEditable != null)
            {
                // Do not check CanModify, since that is probably not defined yet at this moment.
                InitializeCollectionEditablePropertyInfo.Value.SetValue(collectionForm, CollectionEditable);
            }

            // Return the edited collection form.
            return collectionForm;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Edits the value of the specified object using the specified service provider
        /// and context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that can be used
        /// to gain additional context information.</param>
        /// <param name="provider">A service provider object through which editing
        /// services may be obtained.</param>
        /// <param name="value">The object to edit the value of.</param>
        /// <returns>
        /// The new value of the object. If the value of the object has not changed, this should
        /// return the same object it was passed.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Parameters are read first because cloning, batch initialization and CanCancel below
            // all depend on them.
            DesignUtilities.RetrieveEditorParameters(context, value, Parameters);

            // We will edit a clone, so that the originally edited object remains intact.
            object clone = value;
            if (Parameters.AttemptToClone)
            {
                clone = CloneValue(clone);
                // Reference comparison: CloneValue returns its argument when it cannot clone.
                // Editing then works on the original itself, so cancel is switched off, and
                // ModifyControls hides the Cancel button and relabels OK.
                if (clone == value)
                {
                    // We are unable to clone, so we can't cancel. Just assume that the user
                    // is satisfied with changes, including no changes at all.
                    Parameters.CanCancel = false;
                }
            }

            // Inhibit updates.
            ISupportInitialize iSupportInitialize = null;
            if (Parameters.BatchInitialize)
            {
                // BeginInit goes to the value being edited, which is the clone when cloning
                // succeeded. EndInit in finally pairs with it even when editing throws.
                iSupportInitialize = clone as ISupportInitialize;
                if (iSupportInitialize != null)
                {
                    iSupportInitialize.BeginInit();
                }
            }

            // The item types, the cancel flag and the edited value are saved here and restored in
            // finally, so a nested EditValue on this instance leaves the outer edit's state
            // intact.
            Type[] oldNewItemTypes = NewItemTypes;
            bool oldCancelled = _cancelled;
            object oldValueBeingEdited = ValueBeingEdited;

            object newValue;
            bool cancelled;
            try
            {
                // Clearing the base class's cached item types makes it work them out again for
                // this value instead of reusing those of an earlier edit.
                SetNewItemTypes(null);
                // Reset so that only a cancel during this edit is seen; CancelChanges sets it
                // while base.EditValue runs.
                _cancelled = false;
                ValueBeingEdited = clone;

                newValue = base.EditValue(context, provider, clone);
            }
            finally
            {
                // Reenable updates.
                if (iSupportInitialize != null)
                {
                    iSupportInitialize.EndInit();
                }

                SetNewItemTypes(oldNewItemTypes);
                ValueBeingEdited = oldValueBeingEdited;

                // Read before the outer edit's flag is put back on the next line.
                cancelled = _cancelled;
                _cancelled = oldCancelled;
            }

            // A cancel returns the original value whatever base.EditValue produced; the clone is
            // dropped.
            return cancelled ? value : newValue;
        }

        #endregion

        #region Private Methods

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Finds the property grid.
        /// </summary>
        /// <param name="collectionForm">The collection form.</param>
        /// <returns>
        /// The property grid; <b>null</b> if not found.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        private static PropertyGrid FindPropertyGrid([NotNull] CollectionForm collectionForm)
        {
            // Only tables that are direct children of the form are searched, one level deep; the
            // first property grid found is used.
            foreach (Control containerControl in collectionForm.Controls.Cast<Control>())
            {
                if (containerControl is TableLayoutPanel table)
                {
                    var propertyGrid = (PropertyGrid)table.Controls.Cast<Control>().FirstOrDefault(
                        (Control c) => c is PropertyGrid);
                    if (propertyGrid != null)
                    {
                        return propertyGrid;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Protected Methods

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Clones the specified value for editing.
        /// </summary>
        /// <param name="editValue">Value to clone.</param>
        /// <returns>
        /// A clone of <paramref name="editValue"/>, or the original object
        /// <paramref name="editValue"/> if cloning failed.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        protected virtual object CloneValue([CanBeNull] object editValue)
        {
            // Returning editValue itself signals that cloning failed; EditValue detects this by
            // reference.
            return ObjectUtilities.WeakClone(editValue);
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the display text for the collection item type.
        /// </summary>
        /// <param name="type">The type</param>
        /// <returns>
        /// Display text for the collection item type, if the default display text is to be overridden; <b>null</b>, otherwise.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [CanBeNull]
        protected virtual string GetTypeDisplayText([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Null keeps the menu item's default text.
            return null;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Modifies the controls.
        /// </summary>
        /// <param name="collectionForm">The collection form.</param>
        /// <param name="collectionEditorControls">The collection editor controls adapter.</param>
        /// <exception cref="Exception">
        /// Default behavior. See <see cref="Control.CreateControl()"/> method for other cases when
        /// exceptions can be thrown.
        /// </exception>
        /// --------------------------------------------------------------------------------------------
        [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
        protected virtual void ModifyControls([NotNull] CollectionForm collectionForm,
            [NotNull] CollectionEditorControls collectionEditorControls)
        {
            Always.RequiresNotNull(collectionForm, nameof(collectionForm));
            Always.RequiresNotNull(collectionEditorControls, nameof(collectionEditorControls));

            // Possibly widen the control.
            if (HorizontalSplitWidth != null)
            {
                // Runs only when both the list box and the grid were found, because the width
                // change is shared between them.
                if (((collectionEditorControls != null) && (collectionEditorControls.Listbox != null)) &&
                    (collectionEditorControls.PropertyGrid != null))
                {
                    int leftPaneRight = collectionEditorControls.Listbox.Location.X +
                        collectionEditorControls.Listbox.Size.Width;
                    // List box at X 10 and 200 wide ends at 210. A split width of 300 gives an
                    // increase of 90, so the list box grows to 290 and the grid moves right by 90
                    // and shrinks by 90, keeping its right edge. A split width left of the list
                    // box's right edge gives a negative increase: the list box shrinks and the
                    // grid widens.
                    int widthIncrease = (int)(HorizontalSplitWidth - leftPaneRight);
                    collectionEditorControls.Listbox.Width += widthIncrease;
                    collectionEditorControls.PropertyGrid.Location =
                        new Point(collectionEditorControls.PropertyGrid.Location.X + widthIncrease,
                        collectionEditorControls.PropertyGrid.Location.Y);
                    collectionEditorControls.PropertyGrid.Width -= widthIncrease;
                }
            }

            // If the collection cannot be cancelled, modify the OK button.
            if (!Parameters.CanCancel && collectionEditorControls != null &&
                (collectionEditorControls.CancelButton != null) && (collectionEditorControls.OkButton != null))
            {
                collectionEditorControls.CancelButton.Hide();
                collectionEditorControls.OkButton.Text = Resource1.CollectionEditor2_CloseButtonText;
                // OK takes the Cancel button's place and size, so the one remaining button sits
                // where Cancel was.
                collectionEditorControls.OkButton.Location = collectionEditorControls.CancelButton.Location;
                collectionEditorControls.OkButton.Size = collectionEditorControls.CancelButton.Size;
            }

            // Enlarge/shrink the form and all its controls.
            collectionEditorControls.Form.Size = collectionEditorControls.Form.Size.Multiply(Parameters.SizeFactor);

            // Possibly override the title.
            if (Parameters.Title != null)
            {
                collectionEditorControls.Form.Text = Parameters.Title;
            }

            // Possibly override the members' label.
            if ((Parameters.MembersLabel != null) && (collectionEditorControls.MembersLabel != null))
            {
                collectionEditorControls.MembersLabel.Text = Parameters.MembersLabel;
            }

            // Possibly override the labels in the adding menu.
            if (collectionEditorControls.AddDownMenu != null)
            {
                foreach (ToolStripItem toolStripItem in collectionEditorControls.AddDownMenu.Items)
                {
                    if (toolStripItem != null)
                    {
                        // The item type is read from a private field of the menu item. Items
                        // without that field, or with no override text, keep the base text.
                        var itemType = toolStripItem.GetFieldValueOrNull67<Type>("itemType");
                        if (itemType != null)
                        {
                            string typeDisplayText = GetTypeDisplayText(itemType);
                            if (typeDisplayText != null)
                            {
                                toolStripItem.Text = typeDisplayText;
                            }
                        }
                    }
                }
            }

            // Possibly hide buttons and necessary controls if so desired.
            if (collectionEditorControls.DownButton != null)
            {
                // Up and down buttons are shown only when ordering is supported.
                collectionEditorControls.DownButton.Visible = Parameters.SupportOrdering;
            }

            PropertyGrid propertyGrid = collectionEditorControls.PropertyGrid;
            if (propertyGrid != null)
            {
                if (Parameters.ShowPropertyNameInHelp)
                {
                    // The extensions are turned on when the form loads, through the propertyGrid
                    // local captured here.
                    collectionForm.Load += (_, _) =>
                    {
                        propertyGrid.EnablePropertyGridExtensions(
                            contextMenuStrip: false,
                            propertyNameInDescription: true,
                            memberHelp: false,
                            keepSplitterDuringChangeSize: false);
                    };
                }
                propertyGrid.CommandsVisibleIfAvailable = true;
                propertyGrid.HelpVisible = true;
                // We need EventsTab to be available.

                if (Parameters.ShowEventsTab)
                {
                    // The events tab is added only on request.
                    propertyGrid.PropertyTabs.AddTabType(typeof(EventsTab));
                }
            }

            if (collectionEditorControls.UpButton != null)
            {
                collectionEditorControls.UpButton.Visible = Parameters.SupportOrdering;
            }

            // With adding and removing unsupported, the add/remove panel is hidden and the list
            // box extended down to the panel's bottom. A list box bottom of 200 and a panel bottom
            // of 230 add 30 to its height.
            if (!Parameters.SupportAddRemove && collectionEditorControls != null &&
                (collectionEditorControls.Listbox != null) && (collectionEditorControls.AddRemoveTableLayoutPanel != null))
            {
                // Front-end item adding and removing unsupported.

                collectionEditorControls.AddRemoveTableLayoutPanel.Hide();

                // The list box occupies the part that other than the items.
                collectionEditorControls.Listbox.Height = collectionEditorControls.Listbox.Height +
                    (collectionEditorControls.AddRemoveTableLayoutPanel.Bottom - collectionEditorControls.Listbox.Bottom);
            }
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the new item types in the base class.
        /// </summary>
        /// <param name="newItemTypes">The new item types.</param>
        /// --------------------------------------------------------------------------------------------
        protected void SetNewItemTypes([CanBeNull] [ItemNotNull] Type[] newItemTypes)
        {
            // Writes the base class's private item-type field directly. Null is accepted, but a
            // non-null array may not contain null entries.
            NewItemTypesFieldInfo.SetValue(this, Always.PassThroughNullOrAllNonNull(newItemTypes, nameof(newItemTypes)));
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Both field names are tried; the result is null when neither exists.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly FieldInfo NewItemTypesFieldInfo = typeof(CollectionEditor).GetField("newItemTypes", BindingFlags.Instance | BindingFlags.NonPublic) ??
            typeof(CollectionEditor).GetField("_newItemTypes", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The non-public CollectionEditable property is looked up once, on first use.
        /// </summary>
        [NotNull]
        private static readonly Initialize<PropertyInfo> InitializeCollectionEditablePropertyInfo =
            new Initialize<PropertyInfo>(() =>
                typeof(CollectionEditor.CollectionForm).GetProperty("CollectionEditable",
                    BindingFlags.Instance | BindingFlags.NonPublic));

        /// <summary>
        /// Set by CancelChanges during a single EditValue call; EditValue saves and restores it
        /// around the edit.
        /// </summary>
        private bool _cancelled;
        #endregion
    }
}
