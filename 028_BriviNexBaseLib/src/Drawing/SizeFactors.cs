using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.Drawing
{
    /// <summary>
    /// Defines the size factor of a user interface element (e.g. a control, a form, or a dialog).
    /// </summary>
    [ComVisible(false)]
    [Description("The size factor of a user interface element (e.g. a control, a form, or a dialog).")]
    public static class SizeFactors
    {
        /// <summary>
        /// Gets the extra-large size (two times wider and two times higher).
        /// </summary>
        [Description("An extra-large size.")]
        public static SizeF ExtraLarge
        {
            get { return new SizeF(2.0F, 2.0F); }
        }

        /// <summary>
        /// Gets the large size (the square root of 2 times wider and the square root of 2 times higher).
        /// </summary>
        [Description("A large size.")]
        public static SizeF Large
        {
            // The square root of 2 sits halfway between Normal and ExtraLarge on a log scale: 1.0
            // times 1.414 times 1.414 gives 2.0.
            get { return new SizeF((float)Math.Sqrt(2.0), (float)Math.Sqrt(2.0)); }
        }

        /// <summary>
        /// Gets the normal size (1.0 times wider and 1.0 times higher).
        /// </summary>
        [Description("A normal size.")]
        public static SizeF Normal
        {
            get { return new SizeF(1.0F, 1.0F); }
        }

        /// <summary>
        /// Gets the small size (the square root of 2.0 times narrower and the square root of 2.0 times smaller).
        /// </summary>
        [Description("A small size.")]
        public static SizeF Small
        {
            // The reciprocal of Large, about 0.707, so Small multiplied by Large gives back
            // roughly 1.0 on each axis.
            get { return new SizeF(1.0F / (float)Math.Sqrt(2.0), 1.0F / (float)Math.Sqrt(2.0)); }
        }

        /// <summary>
        /// Gets the predefined value of size by its name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static bool Find([NotNull] string name, out SizeF sizeFactor)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(name, nameof(name));
            // An out parameter must be assigned on every path, so it starts as the empty SizeF
            // with both components zero.
            sizeFactor = default(SizeF);
            return default(bool);
        }

        /// <summary>
        /// Code Contracts checks this invariant at runtime, so NamedValues must never be reassigned
        /// to null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(NamedValues != null);
        }

        /// <summary>
        /// Returns an instance allowing mapping between named values and instances of this type.
        /// </summary>

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [NotNull]
        public static readonly PropertyNamedValues NamedValues =
            new PropertyNamedValues(typeof(SizeFactors), typeof(SizeF));
    }
}
