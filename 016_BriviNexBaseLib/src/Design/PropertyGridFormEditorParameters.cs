using System;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Drawing;

namespace BriviNex.BaseLib.Design
{

    /// <summary>
    /// Parameters for <see cref="Design.PropertyGridFormEditor"/>.
    /// </summary>

    [CLSCompliant(true)]
    [ComVisible(false)]
    [Annotations.Designable(false)]
    [Testing.InheritTesters(false)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PropertyGridFormEditorParameters
        : Parameters
    {
        /// <summary>
        /// Gets or sets name of a <see cref="SizeF"/> factor, defined in <see cref="SizeFactors"/>.
        /// </summary>
        /// <value>
        /// Name of a <see cref="SizeF"/> factor, defined in <see cref="SizeFactors"/>
        /// class, or <c>null</c>, in which case the <see cref="SizeFactors.Normal"/> factor is used.
        /// </value>

        [CanBeNull]
        [Testing.PropertyBehavior(true)]
        public string SizeFactorName { get; set; } = "Normal";

        /// <summary>
        /// <c>PropertyGridFormEditorParameters</c> class default constructor.
        /// </summary>

        public PropertyGridFormEditorParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>PropertyGridFormEditorParameters</c> class as a copy of the given one.
        /// </summary>
        /// <param name="propertyGridFormEditorParameters">
        /// <c>PropertyGridFormEditorParameters</c> instance to construct a copy of.
        /// </param>

        public PropertyGridFormEditorParameters([NotNull] PropertyGridFormEditorParameters propertyGridFormEditorParameters)
        {
            Diagnostics.Always.RequiresNotNull(propertyGridFormEditorParameters, nameof(propertyGridFormEditorParameters));

            // Both settings are strings and are copied by reference, which is enough for a deep
            // copy because strings are immutable. Any new mutable member added later needs its own
            // copy here.
            SizeFactorName = propertyGridFormEditorParameters.SizeFactorName;
            Title = propertyGridFormEditorParameters.Title;
        }

        /// <summary>
        /// Default parameters, a new instance.
        /// </summary>
        /// <value>
        /// A new instance of type <c>PropertyGridFormEditorParameters</c>, initialized by a call to
        /// the class default constructor. Never returns <c>null</c>.
        /// </value>

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        public static PropertyGridFormEditorParameters Default
        {
            // A fresh instance is returned on every read, so callers may change the result without
            // affecting other users of Default.
            get { return new PropertyGridFormEditorParameters(); }
        }

        /// <summary>
        /// Gets the resulting <see cref="SizeF"/> factor to use in the editor GUI as per the parameters.
        /// </summary>
        /// <value>
        /// A <see cref="SizeF"/> factor with the name specified in <see cref="SizeFactorName"/>, or
        /// one defined in <see cref="SizeFactors.Normal"/> if <see cref="SizeFactorName"/> is <c>null</c>.
        /// </value>

        public SizeF SizeFactor
        {
            get
            {
                // A null name is looked up as an empty string, and any name that SizeFactors.Find
                // does not recognise, including the empty one, falls back to SizeFactors.Normal
                // instead of failing, so an unknown name set through the property grid never
                // throws here.
                if (!(SizeFactors.Find(SizeFactorName ?? string.Empty, out SizeF sizeFactor)))
                    return SizeFactors.Normal;

                return sizeFactor;
            }
        }

        /// <summary>
        /// Gets or sets the title text of the editor dialog.
        /// </summary>

        [CanBeNull]
        [Testing.PropertyBehavior(true)]
        public string Title { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>

        public override bool Equals(object obj)
        {
            // ReSharper disable PossibleNullReferenceException  // False alarm

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required rather than an "is" test, so a derived parameters
            // class never compares equal to a base instance even when every shared field matches,
            // which keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((PropertyGridFormEditorParameters) obj);

            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object, suitable for use for hashing.
        /// </returns>

        public override int GetHashCode()
        {
            // Multiplying the base hash by 397 before the XOR keeps it from cancelling against an
            // equal field hash. Null strings contribute 0, matching string.Equals treating two
            // nulls as equal in the protected Equals.
            return base.GetHashCode() * 397
                ^ (SizeFactorName?.GetHashCode() ?? 0)
                ^ (Title?.GetHashCode() ?? 0)
                ^ 0;
        }


        /// <summary>
        /// Returns a clone of the object.
        /// </summary>
        /// <returns>Cloned object.</returns>

        public override object Clone()
        {
            // Clone goes through the copy constructor, so it copies exactly what that constructor
            // copies, and any state the constructor omits is missing from clones too.
            return DeepClone();
        }

        protected bool Equals([NotNull] PropertyGridFormEditorParameters other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            // The base comparison runs first so inherited Parameters state takes part in equality.
            // Any property added to this class must be added here, in GetHashCode and in the copy
            // constructor together.
            return base.Equals((Parameters) other)
                && string.Equals(SizeFactorName, other.SizeFactorName)
                && string.Equals(Title, other.Title);
        }

        /// <summary>
        /// Makes and returns a deep copy of this object.
        /// </summary>
        /// <returns>
        /// The copy of this object.
        /// </returns>

        [NotNull]
        private PropertyGridFormEditorParameters DeepClone()
        {
            var result = new PropertyGridFormEditorParameters(this);
            return result;
        }
    }
}
