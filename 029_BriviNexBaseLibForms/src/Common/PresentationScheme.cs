/*
 * Holds six text styles used to present strings: code, data, error, label, text and type. The
 * constructor derives all six from the original style of a temporary RichTextBuilder, changing
 * only the color, the font or the font style. Each property setter rejects null through a Code
 * Contracts precondition, and the object invariant requires every backing field to stay non-null.
 * The static Default property promises callers a non-null scheme.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Scheme which defines how items (only strings) are presented to the user.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PresentationScheme
    {
        /// <summary>
        /// See the <see cref="CodeStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _codeStyle;

        /// <summary>
        /// See the <see cref="DataStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _dataStyle;

        /// <summary>
        /// See the <see cref="ErrorStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _errorStyle;

        /// <summary>
        /// See the <see cref="LabelStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _labelStyle;

        /// <summary>
        /// See the <see cref="TextStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _textStyle;

        /// <summary>
        /// See the <see cref="TypeStyle"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private TextStyle _typeStyle;

        /// <summary>
        /// Initializes the <see cref="PresentationScheme"/> instance with default values.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PresentationScheme()
        {
    	    // The builder is read only for its OriginalStyle, the common base of every style
    	    // below, and it is disposed when this block ends.
    	    using (var richTextBuilder = new RichTextBuilder())
    	    {
                // The code font keeps the size of the original font but uses the generic monospace
                // family, so code text matches the surrounding text in size.
                var codeFont = new Font(FontFamily.GenericMonospace, richTextBuilder.OriginalStyle.Font.Size);
                // The font is a disposable object created before the style exists, so the guard
                // below disposes it only if building or assigning the code style fails.
                try
                {
                    // Assigning through the property rather than the field runs the setter's
                    // non-null precondition.
                    CodeStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Blue, codeFont);
                    codeFont = null; // ownership transferred
                }
                catch (Exception)
                {
                    // Reached only when the style was not created or not assigned, so nothing else
                    // holds the font; the rethrow keeps the original exception for the caller.
                    codeFont?.Dispose();
                    throw;
                }
                // The remaining styles create no font of their own, so they need no disposal
                // guard; each differs from the original style only in color.
                DataStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.DarkBlue);
                ErrorStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Red);
                // The label style uses the original style unchanged, with no color or font
                // override.
                LabelStyle = new TextStyle(richTextBuilder.OriginalStyle);
                TextStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.Maroon);
                // The type style is the only one that changes the font style, adding bold on top
                // of the steel blue color.
                TypeStyle = new TextStyle(richTextBuilder.OriginalStyle, Color.SteelBlue, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Default presentation scheme.
        /// </summary>
        [NotNull]
        public static PresentationScheme Default
        {
            get
            {
                // Callers may use the result without a null check; the contract guarantees a
                // non-null scheme.
                Contract.Ensures(Contract.Result<PresentationScheme>() != null);
                return default;
            }
        }

        /// <summary>
        /// Style of a code.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle CodeStyle
        {
            get
            {
                // The non-null postcondition matches the invariant on the backing field.
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }

            set
            {
                // A null value fails this precondition with ArgumentNullException, matching the
                // InvalidValue attribute that declares null invalid for this property.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Style of a data item.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle DataStyle
        {
            get
            {
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }
            set
            {
                // As with every style setter, null is rejected before anything else is done.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Style of an error text.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle ErrorStyle
        {
            get
            {
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }
            set
            {
                // The error style must stay non-null like the others, so null fails here.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Style of a label.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle LabelStyle
        {
            get
            {
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }
            set
            {
                // Null is rejected here so the label style keeps the invariant.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Style of a text.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle TextStyle
        {
            get
            {
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }
            set
            {
                // This property shares its name with the TextStyle type; the precondition is the
                // same as for the other styles.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Style of a type.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public TextStyle TypeStyle
        {
            get
            {
                Contract.Ensures(Contract.Result<TextStyle>() != null);
                return default;
            }
            set
            {
                // The type style keeps the same non-null rule as the other five.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            }
        }

        /// <summary>
        /// Code Contracts checks this invariant method when runtime checking is enabled, at the end
        /// of the constructor and of each public member.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Each of the six style fields is listed here, so adding a style needs a matching line
            // to keep the rule complete.
            Contract.Invariant(_codeStyle != null);
            Contract.Invariant(_dataStyle != null);
            Contract.Invariant(_errorStyle != null);
            Contract.Invariant(_labelStyle != null);
            Contract.Invariant(_textStyle != null);
            Contract.Invariant(_typeStyle != null);
        }
    }
}
