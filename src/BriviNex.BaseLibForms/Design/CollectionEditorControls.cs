using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Collection of WinForms controls that are needed to create a collection editor.
    /// </summary>
    /// <remarks>
    /// The way to use this helper class is to instantiate it in your constructor and then connect the individual
    /// controls like this:
    /// <code>
    /// // Initial setup
    /// var components = new CollectionEditorControls(this);
    /// components.AddDownMenu = addDownContextMenuStrip;
    /// components.AddRemoveTableLayoutPanel.SizeChanged += delegate { updateSizeAndFormLocation(); };
    /// components.CancelButton = cancelButton;
    /// components.DownButton = downButton;
    /// components.Listbox = listBox;
    /// components.MembersLabel = membersLabel;
    /// components.OkButton = okButton;
    /// components.PropertyGrid = propertyGrid;
    /// components.UpButton = upButton;
    /// 
    /// // Tie handlers to the controls
    /// UpButton.Click += delegate { MoveItem(-1); };
    /// DownButton.Click += delegate { MoveItem(1); };
    /// 
    /// // When the dialog closes...
    /// OkButton.DialogResult = DialogResult.OK;
    /// </code>
    /// </remarks>
    [ComVisible(false)]
    public class CollectionEditorControls
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CollectionEditorControls([NotNull] Form form)
        {
            // Form is the only property set at construction and is never null; every other control
            // reference stays null until assigned.
            Always.RequiresNotNull(form, nameof(form));

            Form = form;
        }

        /// <summary>
        /// "Add" dropdown menu control.
        /// </summary>
        [CanBeNull]
        public ContextMenuStrip AddDownMenu
        {
            get;
            // The setter is internal, so only code inside this assembly can wire controls in;
            // outside callers can only read them.
            internal set;
        }

        /// <summary>
        /// Layout panel that contains the "Add" dropdown and the "Remove" buttons.
        /// </summary>
        /// <remarks>
        /// The use-case for this control is to update the form size when the <c>SizeChanged</c> event fires,
        /// since the width of the "Add" dropdown button changes depending on the number of available items to add.
        /// </remarks>
        [CanBeNull]
        public TableLayoutPanel AddRemoveTableLayoutPanel
        {
            get;
            // Consumers resize the form on SizeChanged because the Add dropdown's width depends on
            // how many item types can be added.
            internal set;
        }

        /// <summary>
        /// "Cancel" button control.
        /// </summary>
        [CanBeNull]
        public Button CancelButton
        {
            get;
            internal set;
        }

        /// <summary>
        /// "Down" button control.
        /// </summary>
        [CanBeNull]
        public Button DownButton
        {
            get;
            internal set;
        }

        /// <summary>
        /// Main form of the dialog containing these controls.
        /// </summary>
        [NotNull]
        public Form Form
        {
            // Get-only and set once in the constructor, so the owning form never changes for the
            // life of this object.
            get;
        }

        /// <summary>
        /// Listbox control to display the collection's members.
        /// </summary>
        [CanBeNull]
        public ListBox Listbox
        {
            get;
            internal set;
        }

        /// <summary>
        /// Label control to display the word "Members:" next to the listbox.
        /// </summary>
        [CanBeNull]
        public Label MembersLabel
        {
            get;
            internal set;
        }

        /// <summary>
        /// "OK" button control.
        /// </summary>
        [CanBeNull]
        public Button OkButton
        {
            get;
            internal set;
        }

        /// <summary>
        /// The standard <see cref="PropertyGrid"/> control that is used for the item properties.
        /// </summary>
        [CanBeNull]
        public PropertyGrid PropertyGrid
        {
            get;
            internal set;
        }

        /// <summary>
        /// "Up" button control.
        /// </summary>
        [CanBeNull]
        public Button UpButton
        {
            get;
            internal set;
        }

        /// <summary>
        /// Object invariant check.
        /// This method is conditionally called by the infrastructure.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
