using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A class that provides a set of named size factors.
    /// </summary>
    [ComVisible(false)]
    [Description("The size factor of a user interface element (e.g. a control, a form, or a dialog).")]
    public static class SizeFactors
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // NamedValues is a static readonly field set at type initialization and must never be
            // null.
            Contract.Invariant(NamedValues != null);
        }

        /// <summary>
        /// Gets a value that represents the extra-large size factor.
        /// </summary>
        [Description("A extra-large size.")]
        public static SizeF ExtraLarge
        {
            get { return new SizeF(2F, 2F); }
        }

        /// <summary>
        /// Gets a value that represents the large size factor.
        /// </summary>
        [Description("A large size.")]
        public static SizeF Large
        {
            // Each step scales both sides by √2, which doubles the area. Small is about 0.707,
            // Normal 1, Large about 1.414 and ExtraLarge 2, so each size has twice the area of the
            // one before.
            get { return new SizeF((Single) Math.Sqrt(2), (Single) Math.Sqrt(2)); }
        }

        /// <summary>
        /// Gets a value that represents the normal size factor.
        /// </summary>
        [Description("A normal size.")]
        public static SizeF Normal
        {
            get { return new SizeF(1F, 1F); }
        }

        /// <summary>
        /// Gets a value that represents the small size factor.
        /// </summary>
        [Description("A small size.")]
        public static SizeF Small
        {
            // The reciprocal is taken in single precision, so Small × Large may differ from
            // exactly 1 by rounding.
            get { return new SizeF(1 / (Single) Math.Sqrt(2), 1 / (Single) Math.Sqrt(2)); }
        }

        /// <summary>
        /// Gets the static instance of the <see cref="PropertyNamedValues"/> class.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly PropertyNamedValues NamedValues = new PropertyNamedValues(typeof (SizeFactors));
    }
}
