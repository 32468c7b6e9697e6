using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Transfer
{
    /// <summary>
    /// Represents an attribute that specifies whether a method argument (or an object property) is object-type input argument,
    /// an object-type output argument, or both, or none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ArgumentDirectionsAttribute : Attribute
    {
        /// <summary>
        /// The default value of the argument directions property.
        /// </summary>
        public const ArgumentDirections DefaultArgumentDirections = ArgumentDirections.InputOutput;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArgumentDirectionsAttribute"/> class.
        /// </summary>
        /// <param name="argumentDirections">The argument directions.</param>
        public ArgumentDirectionsAttribute(ArgumentDirections argumentDirections)
        {
            // Any enum value is accepted unchecked, including combined or undefined values.
            ArgumentDirections = argumentDirections;
        }


        /// <summary>
        /// Determines whether the specified <see cref="ArgumentDirectionsAttribute" />
        /// instances are considered equal.
        /// </summary>
        /// <param name="left">The first <see cref="ArgumentDirectionsAttribute" />
        /// to compare.</param>
        /// <param name="right">The second <see cref="ArgumentDirectionsAttribute" />
        /// to compare.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] ArgumentDirectionsAttribute left, [CanBeNull] ArgumentDirectionsAttribute right)
        {
            // object.Equals handles null on either side, so comparing with null never throws.
            return object.Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified <see cref="ArgumentDirectionsAttribute" />
        /// instances are considered not equal.
        /// </summary>
        /// <param name="left">The first <see cref="ArgumentDirectionsAttribute" />
        /// to compare.</param>
        /// <param name="right">The second <see cref="ArgumentDirectionsAttribute" />
        /// to compare.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered not equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] ArgumentDirectionsAttribute left, [CanBeNull] ArgumentDirectionsAttribute right)
        {
            return !object.Equals(left, right);
        }


        /// <summary>
        /// Gets the argument directions.
        /// </summary>
        public ArgumentDirections ArgumentDirections { get; private set; }


        /// <summary>
        /// Determines whether the specified object instances are equal.
        /// </summary>
        /// <param name="obj">Object to compare with the current
        /// instance.</param>
        /// <returns>
        /// <b>true</b> if <i>left</i> and <i>right</i> are considered equal, otherwise <b>false</b>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Comparison uses ArgumentDirections explicitly rather than Attribute's
            // reflection-based field comparison.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as ArgumentDirectionsAttribute;
            return other != null && Equals(other);
        }


        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// An integer hash code.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // unchecked lets the multiply by 397 wrap around instead of throwing under checked
                // arithmetic.
                result = (result * 397) ^ ArgumentDirections.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// When overridden in a derived class, indicates whether the value of this instance is the default value for the derived class.
        /// </summary>
        /// <returns>
        /// <b>true</b> if this instance is the default attribute for the class, otherwise <b>false</b>.
        /// </returns>
        public override bool IsDefaultAttribute()
        {
            // This matches DefaultArgumentDirections, so an attribute carrying InputOutput reports
            // itself as the default and behaves as if the attribute were absent.
            return ArgumentDirections == ArgumentDirections.InputOutput;
        }

        private bool Equals([NotNull] ArgumentDirectionsAttribute other)
        {
            // The class is sealed, so the cast in Equals(object) never sees a subclass.
            return base.Equals(other) && (ArgumentDirections == other.ArgumentDirections);
        }
    }
}
