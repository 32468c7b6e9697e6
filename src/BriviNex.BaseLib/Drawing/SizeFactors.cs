using System;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.Drawing
{
    /// <summary>
    /// The size factor of a user interface element (e.g. a control, a form, or a dialog).
    ///</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.Description("The size factor of a user interface element (e.g. a control, a form, or a dialog).")]
    public static class SizeFactors
    {
        #region Public Static Properties

        /// <summary>
        /// Named lookup over the public static SizeF members of this class; Find below resolves
        /// names by reflection, so renaming a property changes the names callers can look up.
        /// </summary>
        [NotNull]
        public static readonly PropertyOrFieldNamedValues NamedValues = new PropertyOrFieldNamedValues(null, typeof(SizeFactors), typeof(SizeF));

        /// <summary>
        /// An extra-large size.
        /// </summary>
        [System.ComponentModel.Description("An extra-large size.")]
        public static SizeF ExtraLarge
        {
            get
            {
                return new SizeF(2, 2);
            }
        }

        /// <summary>
        /// An extra tall appearance.
        /// </summary>
        [System.ComponentModel.Description("An extra tall appearance.")]
        public static SizeF ExtraTall
        {
            get
            {
                return new SizeF(1, 2);
            }
        }

        /// <summary>
        /// An extra wide appearance.
        /// </summary>
        [System.ComponentModel.Description("An extra wide appearance.")]
        public static SizeF ExtraWide
        {
            get
            {
                return new SizeF(2, 1);
            }
        }

        /// <summary>
        /// A large size.
        /// </summary>
        [System.ComponentModel.Description("A large size.")]
        public static SizeF Large
        {
            get
            {
                // Each step in the scale multiplies a side by the square root of two, so two steps
                // double it: Large is about 1.414 and ExtraLarge is 2.
                return new SizeF((float)Math.Sqrt(2.0), (float)Math.Sqrt(2.0));
            }
        }

        /// <summary>
        /// A large size with tall appearance.
        /// </summary>
        [System.ComponentModel.Description("A large size with tall appearance.")]
        public static SizeF LargeTall
        {
            get
            {
                // Width takes the Large step and height the ExtraLarge step, so 100 by 100 becomes
                // about 141 by 200.
                return new SizeF((float)Math.Sqrt(2.0), 2);
            }
        }

        /// <summary>
        /// A large size with wide appearance.
        /// </summary>
        [System.ComponentModel.Description("A large size with wide appearance.")]
        public static SizeF LargeWide
        {
            get
            {
                return new SizeF(2, (float)Math.Sqrt(2.0));
            }
        }

        /// <summary>
        /// A normal size.
        /// </summary>
        [System.ComponentModel.Description("A normal size.")]
        public static SizeF Normal
        {
            get
            {
                return new SizeF(1, 1);
            }
        }

        /// <summary>
        /// A small size.
        /// </summary>
        [System.ComponentModel.Description("A small size.")]
        public static SizeF Small
        {
            get
            {
                // The reciprocal of the Large step, so Small times Large gives Normal; 100 becomes
                // about 70.7, which truncates to 70 in Multiply.
                return new SizeF(1f / (float)Math.Sqrt(2.0), 1f / (float)Math.Sqrt(2.0));
            }
        }

        /// <summary>
        /// A tall appearance.
        /// </summary>
        [System.ComponentModel.Description("A tall appearance.")]
        public static SizeF Tall
        {
            get
            {
                // Only the height grows by one step, so a 100 by 100 element becomes 100 by about
                // 141.
                return new SizeF(1, (float)Math.Sqrt(2.0));
            }
        }

        /// <summary>
        /// A wide appearance.
        /// </summary>
        [System.ComponentModel.Description("A wide appearance.")]
        public static SizeF Wide
        {
            get
            {
                return new SizeF((float)Math.Sqrt(2.0), 1);
            }
        }

        /// <summary>
        /// Tries to get the value of a public constant, read-only or static field,
        /// or of a public, read-only, non-indexed static property of the class by the given name.
        ///</summary>
        ///
        /// <param name="name">
        /// The name of the constant, the field, or the property.
        /// </param>
        /// <param name="sizeFactor">
        /// On return, the value of the field or the property.
        /// </param>
        ///
        /// <returns>
        /// <c>true</c> if the name exists in the class, <c>false</c> if the name does not exist in the class.
        /// </returns>
        public static bool Find([NotNull] string name, out SizeF sizeFactor)
        {
            // A null name is rejected here before any reflection lookup is attempted.
            Always.RequiresNotNull(name, nameof(name));

            object objectValue;
            if (!typeof(SizeFactors).AttemptGetPropertyOrFieldValue(null, name, out objectValue))
            {
                // The out value is always assigned, so callers must check the return value instead
                // of the factor.
                sizeFactor = default;
                return false;
            }
            // A matching name whose value is not a SizeF reports false rather than throwing on the
            // cast below.
            if (!(objectValue is SizeF))
            {
                sizeFactor = default;
                return false;
            }
            sizeFactor = (SizeF)objectValue;
            return true;
        }
        #endregion

        #region Private Static Methods

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion
    }
}
