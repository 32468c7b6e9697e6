/*
 * Displays error, warning and info messages as stacked, wrapping labels in a scrollable panel,
 * each message optionally prefixed by a small image. The three ObservableCollection properties are
 * watched through CollectionChanged. Any change to a collection or an image property calls
 * UpdateControls, which disposes every label and rebuilds the list: errors first, then warnings,
 * then info, separated by half a line. When the messages are shorter than the control, the block
 * is moved down to its bottom. The Reset and ShouldSerialize pairs let the designer restore and
 * persist the defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>Implements a control that displays grouped info, warning and error messages.</summary>
    // ReSharper disable RedundantNameQualifier
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DisplayName("Messages Panel")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    public class MessagesPanel : UserControl
    {
        /// <summary>
        /// Info messages have no image by default, so they are drawn without the indent that image
        /// messages get.
        /// </summary>
        private const Image? DefaultInfoImage = null;
        /// <summary>
        /// These are shared resource images; each label gets its own scaled copy, so UpdateControls
        /// never disposes these instances.
        /// </summary>
        [NotNull] private static readonly Image DefaultErrorImage = Resource1.Error;
        [NotNull] private static readonly Image DefaultWarningImage = Resource1.exclamation_shield;

        #region Construction and destruction

        // ------------------------------------------------------------------
        // Construction and destruction
        // ------------------------------------------------------------------

        public MessagesPanel()
        {
            // panel1 must exist before the collections are assigned, because each setter
            // subscribes to the new collection and calls UpdateControls.
            InitializeComponent();
            // Each setter runs while the remaining collection fields are still null, which
            // AddMessages tolerates. After these three lines, every field holds an empty,
            // subscribed collection.
            ErrorMessages = new ObservableCollection<string>();
            InfoMessages = new ObservableCollection<string>();
            WarningMessages = new ObservableCollection<string>();
        }


        [UsedImplicitly]
        [ContractInvariantMethod]
        private static void ClassInvariant()
        {
            // Guards that the resource images were loaded, since the Reset methods and the field
            // initializers use them directly.
            Contract.Invariant(DefaultErrorImage != null);
            Contract.Invariant(DefaultWarningImage != null);
        }

        #endregion

        #region Event handling

        // ------------------------------------------------------------------
        // Event handling
        // ------------------------------------------------------------------

        private void MessagesOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Any add, remove, replace or reset in any of the three lists rebuilds the whole
            // panel, not just the changed entry.
            UpdateControls();
        }
        #endregion

        #region Private methods

        // ------------------------------------------------------------------
        // Private methods
        // ------------------------------------------------------------------

        

        private void AddMessage([CanBeNull] Image? image, [NotNull] string text, ref int y, ref bool isFirst)
        {
            // Six leading spaces leave room for the image, which is drawn at the top left over the
            // start of the text.
            var messageText = image is null ? text : "      " + text;

            KryptonWrapLabel label = new KryptonWrapLabel
            {
                AutoSize = false,
                Image = image,
                ImageAlign = ContentAlignment.TopLeft,
                Text = messageText,
                TextAlign = ContentAlignment.MiddleLeft
            };

            // Measuring without a width limit gives the height of one line in the label's font;
            // that line height sizes both the gap and the image.
            Size textWithoutWrappingSize = TextRenderer.MeasureText(messageText, label.Font);
            int textHeight = textWithoutWrappingSize.Height;

            // isFirst is shared by ref across all three groups, so only the very first message has
            // no gap above it. Every later message gets half a line; a 13 px line gives 6 px
            // through integer division.
            if (isFirst)
                isFirst = false;
            else
                y += textHeight/2;
            label.Location = new Point(0, y);

            // Replaces the image with a new Bitmap scaled to a square one line high;
            // UpdateControls disposes this copy together with the label.
            label.Image = image is null ? null : new Bitmap(image, textHeight, textHeight);
            // Labels are 24 px narrower than the panel; the height here only seeds the wrapped
            // measurement.
            Size proposedLabelSize = new Size(panel1.Width - 24, textHeight);
            // WordBreak measures the text wrapped to that width, so a long message grows to
            // several lines; 6 px are added as padding.
            Size textSize = TextRenderer.MeasureText(messageText, label.Font, proposedLabelSize, TextFormatFlags.WordBreak);
            label.Size = new Size(proposedLabelSize.Width, textSize.Height + 6);
            panel1.Controls.Add(label);
            // y now marks the bottom of this label and is where the next message starts.
            y += label.Height;
        }

        private void AddMessages([CanBeNull] Image? image, [CanBeNull] IEnumerable<string> messages, ref int y, ref bool isFirst)
        {
            // A null list adds nothing; this happens while the constructor is still assigning the
            // first collections.
            if (messages is null)
                return;

            foreach (string message in messages)
            {
                AddMessage(image, message, ref y, ref isFirst);
            }
        }

        #endregion

        #region Public properties

        // ------------------------------------------------------------------
        // Public properties
        // ------------------------------------------------------------------

        [Description("The image that will be displayed with error messages.")]
        [DisplayName("Error Image")]
        [CanBeNull]
        public Image? ErrorImage
        {
            get => _errorImage;
            set
            {
                // The panel is rebuilt even when the same image is assigned again.
                _errorImage = value;
                UpdateControls();
            }
        }


        [Description("The error messages that will be displayed.")]
        [DisplayName("Error Messages")]
        [NotNull]
        [TypeConverter(typeof(CollectionConverter))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        public ObservableCollection<string> ErrorMessages
        {
            get
            {
                Contract.Ensures(Contract.Result<ObservableCollection<string>>() != null);

                // </ContractSection>

                return _errorMessages;
            }
            set
            {
                // A null collection is rejected before any state changes.
                Always.RequiresAllNotNull(value, nameof(value));
                // </ContractSection>

                // Same value => quick retun.
                if (ReferenceEquals(value, _errorMessages))
                    return;
                // </QuickReturn>

                // Unsubscribe browsable properties from the old value.
                if (_errorMessages != null)
                    _errorMessages.CollectionChanged -= MessagesOnCollectionChanged;

                // Unsubscribing first stops a replaced collection from triggering rebuilds of this
                // panel; the old collection's items are left untouched.
                _errorMessages = value;

                // Subscribe browsable properties to the new value.
                _errorMessages.CollectionChanged += MessagesOnCollectionChanged;

                // The rebuild shows the new collection's current contents at once.
                UpdateControls();
            }
        }

        [Description("The image that will be displayed with info messages.")]
        [DisplayName("Info Image")]
        [CanBeNull]
        public Image? InfoImage
        {
            get => _infoImage;
            set
            {
                _infoImage = value;
                UpdateControls();
            }
        }

        [Description("The info messages that will be displayed.")]
        [DisplayName("Info Messages")]
        [NotNull]
        [TypeConverter(typeof(CollectionConverter))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        public ObservableCollection<string> InfoMessages
        {
            get
            {
                Contract.Ensures(Contract.Result<ObservableCollection<string>>() != null);

                // </ContractSection>

                return _infoMessages;
            }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                // </ContractSection>

                // Same value => quick retun.
                if (ReferenceEquals(value, _infoMessages))
                    return;

                // </QuickReturn>

                // Unsubscribe browsable properties from the old value.
                if (_infoMessages != null)
                    _infoMessages.CollectionChanged -= MessagesOnCollectionChanged;

                // Same swap as ErrorMessages: the old collection stops notifying, the new one is
                // subscribed, and the panel is rebuilt.
                _infoMessages = value;

                // Subscribe browsable properties to the new value.
                _infoMessages.CollectionChanged += MessagesOnCollectionChanged;

                UpdateControls();
            }
        }

        [Description("The warning messages that will be displayed.")]
        [DisplayName("Warning Messages")]
        [NotNull]
        [TypeConverter(typeof(CollectionConverter))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        public ObservableCollection<string> WarningMessages
        {
            get
            {
                Contract.Ensures(Contract.Result<ObservableCollection<string>>() != null);

                //</ContractSection>

                return _warningMessages;
            }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                //</ContractSection>

                // Same value => quick retun.
                if (ReferenceEquals(value, _warningMessages))
                    return;
                // </QuickReturn>

                // Unsubscribe browsable properties from the old value.
                if (_warningMessages != null)
                    _warningMessages.CollectionChanged -= MessagesOnCollectionChanged;

                // Same swap as ErrorMessages, applied to the warning list.
                _warningMessages = value;

                // Subscribe browsable properties to the new value.
                _warningMessages.CollectionChanged += MessagesOnCollectionChanged;

                UpdateControls();
            }
        }

        [Description("The image that will be displayed with warning messages.")]
        [DisplayName("Warning Image")]
        [CanBeNull]
        public Image? WarningImage
        {
            get => _warningImage;
            set
            {
                _warningImage = value;
                UpdateControls();
            }
        }


        #endregion

        private void UpdateControls()
        {
            // Children are copied first because Clear and Dispose would otherwise change
            // panel1.Controls while it is being enumerated.
            var oldControls = new List<Control>();
            foreach (Control control in panel1.Controls)
                oldControls.Add(control);
            panel1.Controls.Clear();
            foreach (Control control in oldControls)
            {
                // The label's image is the scaled Bitmap made in AddMessage, not the shared
                // property image, so it is read before the label is disposed and then disposed
                // itself.
                Image? oldImage = (control as KryptonWrapLabel)?.Image;
                control.Dispose();
                oldImage?.Dispose();
            }

            int y = 0;
            bool isFirst = true;

            // The call order sets the display order: errors, then warnings, then info. y and
            // isFirst carry over from one group to the next.
            AddMessages(ErrorImage, _errorMessages, ref y, ref isFirst);
            AddMessages(WarningImage, _warningMessages, ref y, ref isFirst);
            AddMessages(InfoImage, _infoMessages, ref y, ref isFirst);

            // Bottom-aligns short content: with a Height of 75 and messages ending at y = 40,
            // every label moves down by 35. When the messages are taller, nothing moves and the
            // auto-scrolling panel provides a scroll bar.
            int distanceFromTop = Height - y;
            if (distanceFromTop > 0)
            {
                // Move down all already-added controls.
                foreach (Control control in panel1.Controls)
                {
                    control.Location = new Point(control.Location.X, control.Location.Y + distanceFromTop);
                }
            }
        }

        #region Property-Related Methods (Visual Studio support)

        // ------------------------------------------------------------------
        // Property-Related Methods (Visual Studio support)
        // ------------------------------------------------------------------

        private void ResetErrorImage()
        {
            // Restores the shared resource instance. ShouldSerializeErrorImage compares by
            // reference, so a different image that looks the same is still serialized.
            ErrorImage = DefaultErrorImage;
        }

        private bool ShouldSerializeErrorImage()
        {
            return !ReferenceEquals(ErrorImage, DefaultErrorImage);
        }

        private void ResetErrorMessages()
        {
            ErrorMessages = new ObservableCollection<string>();
        }

        private bool ShouldSerializeErrorMessages()
        {
            // An empty list is the reset state and is not written to designer code.
            return ErrorMessages.Count != 0;
        }

        private void ResetInfoImage()
        {
            InfoImage = DefaultInfoImage;
        }

        private bool ShouldSerializeInfoImage()
        {
            // The info default is null, so any assigned image is serialized.
            return InfoImage != null;
        }

        private void ResetInfoMessages()
        {
            InfoMessages = new ObservableCollection<string>();
        }

        private bool ShouldSerializeInfoMessages()
        {
            return InfoMessages.Count != 0;
        }

        private void ResetWarningImage()
        {
            // Restores the shared resource instance that ShouldSerializeWarningImage compares
            // against by reference.
            WarningImage = DefaultWarningImage;
        }

        private bool ShouldSerializeWarningImage()
        {
            return !ReferenceEquals(WarningImage, DefaultWarningImage);
        }

        private void ResetWarningMessages()
        {
            // Assigns a new empty collection rather than clearing the current one, so the old
            // instance keeps its items and stops notifying this panel.
            WarningMessages = new ObservableCollection<string>();
        }

        private bool ShouldSerializeWarningMessages()
        {
            return WarningMessages.Count != 0;
        }

        #endregion


        #region Components

        // ------------------------------------------------------------------
        // Components
        // ------------------------------------------------------------------

        [UsedImplicitly]
        [ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // panel1 is created in InitializeComponent and hosts every message label.
            Contract.Invariant(panel1 != null);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The message labels are children of panel1 and are disposed with it by the base
            // Control.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll on a panel that fills the whole control makes messages taller than the
        /// control scrollable.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 75);
            this.panel1.TabIndex = 0;
            // 
            // MessagesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "MessagesPanel";
            this.Size = new System.Drawing.Size(300, 75);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private fields

        // ------------------------------------------------------------------
        // Private fields
        // ------------------------------------------------------------------

        [NotNull, ItemNotNull]
        private ObservableCollection<string> _errorMessages;

        /// <summary>
        /// The three collection fields are null only until the constructor assigns them through the
        /// properties.
        /// </summary>
        [NotNull, ItemNotNull]
        private ObservableCollection<string> _infoMessages;

        [NotNull, ItemNotNull]
        private ObservableCollection<string> _warningMessages;

        /// <summary>
        /// Initialized from the defaults so that the Reset and ShouldSerialize methods agree with a
        /// newly created control.
        /// </summary>
        [CanBeNull]
        private Image? _errorImage = DefaultErrorImage;

        [CanBeNull]
        private Image? _infoImage = DefaultInfoImage;

        [CanBeNull]
        private Image? _warningImage = DefaultWarningImage;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Docked to fill the control, so its width, which AddMessage reads, follows the control's
        /// width.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel panel1;

        #endregion
    }
}
#pragma warning restore 1591
