using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A combination of <see cref="TextStyle"/> instances that define how a set of special texts
    /// are to be presented.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PresentationScheme
    {
        /// <summary>
        /// InvalidValue declares that assigning null must raise ArgumentNullException. The
        /// InvalidDataMemberTester listed on the class checks each field against this.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _codeStyle;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _dataStyle;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _errorStyle;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _labelStyle;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _textStyle;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private TextStyle _typeStyle;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PresentationScheme()
        {
            // The builder is used only to read OriginalStyle as the base of every style. It is
            // disposed when the constructor ends, whether or not an exception is thrown.
            using (RichTextBuilder builder = new RichTextBuilder())
            {
                Font fixedWidthFont = null;
                try
                {
                    // Use a monospaced family at the same point size as the builder's original
                    // font, so code text is no larger or smaller than the text around it.
                    fixedWidthFont = new Font(FontFamily.GenericMonospace, builder.OriginalStyle.Font.Size);
                    CodeStyle = new TextStyle(builder.OriginalStyle, Color.Blue, fixedWidthFont);
                    // Clear the local once the TextStyle has been built with it, so that the catch
                    // block below cannot dispose a font that CodeStyle now refers to.
                    fixedWidthFont = null;
                }
                catch (Exception)
                {
                    // Reached only if creating the font or the TextStyle throws. The font would
                    // otherwise be left undisposed, so it is disposed here before the exception is
                    // rethrown unchanged.
                    if (fixedWidthFont != null)
                        fixedWidthFont.Dispose();
                    throw;
                }
                // Apart from CodeStyle, each style starts from the original style and differs only
                // in colour or font style. LabelStyle keeps the original unchanged, and TypeStyle
                // adds bold.
                DataStyle = new TextStyle(builder.OriginalStyle, Color.DarkBlue);
                ErrorStyle = new TextStyle(builder.OriginalStyle, Color.Red);
                LabelStyle = new TextStyle(builder.OriginalStyle);
                TextStyle = new TextStyle(builder.OriginalStyle, Color.Maroon);
                TypeStyle = new TextStyle(builder.OriginalStyle, Color.SteelBlue, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Gets the default preset.
        /// </summary>
        [NotNull]
        public static PresentationScheme Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PresentationScheme>();
                return default(PresentationScheme);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for formatting of source code.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle CodeStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                // A null style is rejected with ArgumentNullException. This matches the
                // InvalidValue attribute and the non-null class invariant.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for data.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle DataStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for error message.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle ErrorStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for labels,
        /// which are non-data artifacts (e.g. field names).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle LabelStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for text.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TextStyle TextStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TextStyle"/> used for types, properties and other language elements
        /// of the source code. 
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public TextStyle TypeStyle
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TextStyle>();
                return default(TextStyle);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// All six style fields must be non-null after construction and after every public call.
        /// The setters reject null for this reason, and the constructor assigns every property.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_codeStyle != null);
            Contract.Invariant(_dataStyle != null);
            Contract.Invariant(_errorStyle != null);
            Contract.Invariant(_labelStyle != null);
            Contract.Invariant(_textStyle != null);
            Contract.Invariant(_typeStyle != null);
        }
    }
}
