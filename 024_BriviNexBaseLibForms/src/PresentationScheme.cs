/*
 * Holds two unrelated pieces of the forms library: a comparer that orders list view items by the
 * ResultNotification stored in their Tag, and a scheme of six text styles for rich text output.
 * The comparer places nulls and untagged items first, then sorts by remaining time ascending with
 * the infinite value -1 last, and breaks ties on the item text. The scheme builds its styles in
 * the constructor from the original style of a temporary RichTextBuilder, giving each one a
 * colour, font or font style. Every style setter rejects null, so all six styles stay set after
 * construction.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using Diag=System.Diagnostics;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Forms.Browsing;

#endregion


namespace BriviNex.BaseLib.Forms
{
    #region Internal ParallelNotifierListViewItemComparer class

    /// <summary>
    /// Sorts ascending only; the inline comments leave descending order to the ListView's own sort
    /// order setting.
    /// </summary>
    internal class ParallelNotifierListViewItemComparer : System.Collections.IComparer
    {
        #region IComparer interface implementation

        [System.Security.SecuritySafeCritical]
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            // Arguments that are not ListViewItem instances become null and are treated exactly
            // like null arguments.
            ListViewItem itemX = x as ListViewItem;
            ListViewItem itemY = y as ListViewItem;
            // Null items sort before any other item, and two nulls compare equal.
            if (itemX == null)
            {
                if (itemY == null)
                    return 0;
                return -1;
            }

            if (itemY == null)
                return 1;

            // Items whose Tag holds no ResultNotification rank the same way as null items: first,
            // and equal to each other.
            ResultNotification resultNotificationX = itemX.Tag as ResultNotification;
            ResultNotification resultNotificationY = itemY.Tag as ResultNotification;
            if (resultNotificationX == null)
            {
                if (resultNotificationY == null)
                    return 0;
                return -1;
            }

            if (resultNotificationY == null)
                return 1;

            // Equal remaining times, including both being -1, fall back to the item text, with
            // null text ordered first.
            if (resultNotificationX.TimeRemainingMilliseconds == resultNotificationY.TimeRemainingMilliseconds)
            {
                if (itemX.Text == null)
                {
                    if (itemY.Text == null)
                        return 0;
                    return -1;
                }

                if (itemY.Text == null)
                    return 1;

                // Do not use SortOrder.Descending - it reverses the sort for us on the ListView level
                return Browsing.SafeNativeMethods.StrCmpLogicalW(itemX.Text, itemY.Text);
            }

            // Infinite periods (-1): keep at the end always
            if (resultNotificationX.TimeRemainingMilliseconds == -1)
                return 1;
            // X being -1 was handled just above, so a -1 on Y here puts X first. Past this point
            // the times differ, so the final comparison never yields 0: 200 against 500 gives -1,
            // and 500 against 200 gives 1.
            if (resultNotificationY.TimeRemainingMilliseconds == -1)
                return -1;

            // Do not use SortOrder.Descending - it reverses the sort for us on the ListView level
            return resultNotificationX.TimeRemainingMilliseconds >= resultNotificationY.TimeRemainingMilliseconds ? 1 : -1;
        }

        #endregion
    }

    #endregion


    /// <summary>
    ///   Presentation scheme, i.e. holds various <see cref="TextStyle"/> settings.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PresentationScheme
    {
        #region Construction

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <contract>
        /// </contract>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        public PresentationScheme()
        {
            // The builder is created only to read its OriginalStyle, on which every style below is
            // based, and it is disposed when the constructor finishes.
            using (RichTextBuilder richTextBuilder = new RichTextBuilder())
            {
                // monospaceFont tracks a font that the constructor still has to dispose if
                // something fails.
                Font monospaceFont = null;
                try
                {
                    // Uses the generic monospace family at the size of the builder's original
                    // font.
                    monospaceFont = new Font(FontFamily.GenericMonospace, richTextBuilder.OriginalStyle.Font.Size);
                    this.CodeStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Blue, monospaceFont);
                    // Once the font has been passed to the TextStyle and stored, the local
                    // reference is cleared, so the catch block below does not dispose a font that
                    // is now in use.
                    monospaceFont = null;
                }
                catch (Exception)
                {
                    // If the Font constructor itself threw, monospaceFont is still null and
                    // nothing is disposed; the exception is always rethrown unchanged.
                    if (monospaceFont != null)
                        monospaceFont.Dispose();
                    throw;
                }
                // The remaining styles share the original style and differ only in colour or, for
                // TypeStyle, bold weight; LabelStyle keeps the original style with no change.
                this.DataStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.DarkBlue);
                this.ErrorStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Red);
                this.LabelStyle = new TextStyle(richTextBuilder.OriginalStyle);
                this.TextStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Maroon);
                this.TypeStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.SteelBlue, FontStyle.Bold);
            }
        }

        #endregion

        #region Public object

        /// <summary>
        ///   Gets the default instance, i.e. "factory settings" values.
        /// </summary>
        /// <contract>
        ///   <result name="notnull"></result>
        /// </contract>
        /// <remarks>
        ///   This default instance is the same as the default constructor will create.
        /// </remarks>
        [NotNull]
        public static PresentationScheme Default
        {
            // A new scheme, with its own fonts and a temporary RichTextBuilder, is built on every
            // read, so changes made to one returned instance never show up in the next.
            get { return new PresentationScheme(); }
        }

        #endregion

        #region Public properties

        /// <summary>
        ///   Gets or sets the style used for code.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle CodeStyle
        {
            get { return _codeStyle; }
            set
            {
                // Every style setter checks for null the same way and throws
                // ArgumentNullException, matching the InvalidValue attribute; the constructor also
                // goes through these setters.
                Contract.Requires<ArgumentNullException>(value != null);
                _codeStyle = value;
            }
        }

        /// <summary>
        ///   Gets or sets the style used for data.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle DataStyle
        {
            get { return _dataStyle; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _dataStyle = value;
            }
        }

        /// <summary>
        ///   Gets or sets the style used for errors.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle ErrorStyle
        {
            get { return _errorStyle; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _errorStyle = value;
            }
        }

        /// <summary>
        ///   Gets or sets the style used for labels.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle LabelStyle
        {
            get { return _labelStyle; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _labelStyle = value;
            }
        }

        /// <summary>
        ///   Gets or sets the style used for text.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle TextStyle
        {
            get { return _textStyle; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _textStyle = value;
            }
        }

        /// <summary>
        ///   Gets or sets the style used for types.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle TypeStyle
        {
            get { return _typeStyle; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _typeStyle = value;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The six backing fields are written only by their setters, so after construction none of
        /// them is null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _codeStyle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _dataStyle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _errorStyle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _labelStyle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _textStyle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _typeStyle;

        #endregion
    }

}
