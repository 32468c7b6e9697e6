using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Design
{
    /// <summary>
    /// Represents parameters for <see cref="PropertyGridFormEditor.Edit"/> method.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    public class PropertyGridFormEditorParameters : Parameters
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PropertyGridFormEditorParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="propertyGridFormEditorParameters"></param>
        public PropertyGridFormEditorParameters([NotNull] PropertyGridFormEditorParameters propertyGridFormEditorParameters)
            : base(Always.PassThroughNonNull(propertyGridFormEditorParameters, "propertyGridFormEditorParameters"))
        {
            // A null source is rejected up front, so every copied value below comes from a real
            // instance.
            Always.RequiresNotNull(propertyGridFormEditorParameters, "propertyGridFormEditorParameters");

            // The base constructor copies the base part; only these two strings are copied here.
            // Strings are immutable, so sharing them keeps the copy independent of the source.
            SizeFactorName = propertyGridFormEditorParameters.SizeFactorName;
            Title = propertyGridFormEditorParameters.Title;
        }

        /// <summary>
        /// Gets the default parameters as a fresh new object.
        /// </summary>
        /// <value>
        /// Default value for this property.
        /// </value>
        /// <remarks>
        /// <para>
        /// The default parameters can also be obtained by using the default constructor; this property
        /// is provided for convenience, for cases where the <c>new</c> keyword is not desirable,
        /// for instance such as in default parameters in COM-visible objects.
        /// </para>
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static PropertyGridFormEditorParameters Default
        {
            // A fresh instance on every call, so a caller mutating the result cannot change the
            // defaults seen by anyone else.
            get { return new PropertyGridFormEditorParameters(); }
        }

        /// <summary>
        /// Gets or sets the size factor, specified as the size factor name (such as "<c>Large</c>").
        /// </summary>
        /// <value>
        /// The value for this property. The default value is <c>"Normal"</c>.
        /// </value>
        /// <seealso cref="SizeFactor"/>
        [PropertyBehavior(true)]
        [CanBeNull]
        public string SizeFactorName { get; set; } = "Normal";

        /// <summary>
        /// Gets the resulting size factor.
        /// </summary>
        /// <value>
        /// The value for this property.
        /// </value>
        /// <seealso cref="SizeFactorName"/>
        public SizeF SizeFactor
        {
            get
            {
                SizeF sizeFactor;
                // A null name is looked up as the empty string. Any name that Find does not
                // resolve falls back to the Normal factor, so this getter never reports a failed
                // lookup.
                if (!SizeFactors.Find(SizeFactorName ?? string.Empty, out sizeFactor))
                    return SizeFactors.Normal;
                return sizeFactor;
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The value for this property. The default value is <c>null</c>.
        /// </value>
        [PropertyBehavior(true)]
        [CanBeNull]
        public string Title { get; set; }

        #region Equivalence

        /// <summary>
        /// Determines whether the specified object is included in the set defined by this object.
        /// </summary>
        /// <param name="obj">The object to be compared to this instance.</param>
        /// <returns>
        /// <c>true</c> if the object passed is included in the set defined by this object;
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so a subclass instance never equals a base instance
            // even with identical values.
            if (obj.GetType() != GetType())
                return false;
            return Equals((PropertyGridFormEditorParameters) obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// An hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Wraps on overflow because of unchecked. A null name contributes 0, matching
                // Equals, where two null names compare equal.
                hashCode = (hashCode*397) ^ (SizeFactorName?.GetHashCode() ?? 0);
                // Title is XORed in without the 397 multiplier, so it mixes more weakly than
                // SizeFactorName. The result must stay consistent with the fields compared in
                // Equals.
                hashCode = hashCode ^ (Title?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>
        /// The copy of the object. This method creates a deep copy.
        /// </returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so a clone carries only what that constructor
            // copies.
            return DeepClone();
        }

        #endregion

        #region Internal stuff

        /// <summary>
        /// Determines whether this object is equivalent to another,
        /// without using an instance of <see cref="object"/>.
        /// </summary>
        /// <param name="other">The object to be compared to this instance.</param>
        /// <returns>
        /// <b>true</b> if objects are equivalent; <b>false</b> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The <paramref name="other" /> object must be of exactly the same class as <b>this</b> object.
        /// </para>
        /// </remarks>
        protected bool Equals([NotNull] PropertyGridFormEditorParameters other)
        {
            // Called only after the null, reference and exact-type checks in Equals(object), but
            // it still guards direct callers.
            Always.RequiresNotNull(other, "other");

            // string.Equals is ordinal and case-sensitive. "Large" and "large" differ here even if
            // Find might accept both.
            return (base.Equals(other)) &&
                string.Equals(SizeFactorName, other.SizeFactorName) &&
                (string.Equals(Title, other.Title));
        }

        [NotNull]
        private PropertyGridFormEditorParameters DeepClone()
        {
            return new PropertyGridFormEditorParameters(this);
        }

        #endregion
    }
}
