using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    partial class EasyAEClientHoldPeriods
    {
        #region Overridden Object methods

        /// <summary>Compares this object with another EasyAEClientHoldPeriods.</summary>
        /// <param name="other">The other object to compare. Can be <c>null</c> (<c>Nothing</c> in
        /// Visual Basic).</param>
        /// <returns><c>true</c> if the objects are considered equal; <c>false</c> otherwise.</returns>

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyAEClientHoldPeriods other)
        {
            // The cast to object avoids the overloaded ==, which calls back into Equals and would
            // recurse.
            if ((object)other == null)
                return false;

            // ServerDetach is the only value compared. Two instances that differ only in
            // base-class state still count as equal.
            return other.ServerDetach == ServerDetach;
        }

        /// <summary>Determines whether the specified <see cref="object"/> is equal to
        /// the current <see cref="object"/>.</summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns><c>true</c> if the objects are considered equal; <c>false</c> otherwise.</returns>

        public override bool Equals([CanBeNull] object obj)
        {
            // Requires the exact run-time type. The class is sealed, so this accepts only
            // EasyAEClientHoldPeriods instances.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            var other = (EasyAEClientHoldPeriods) obj;
            return Equals(other);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data
        /// structures like a hash table. </returns>

        public override int GetHashCode()
        {
            // This hashes the same single field that Equals compares, so equal objects give equal
            // hashes. For example, 10000 hashes to 10000. Changing ServerDetach while the object
            // is a hash key moves it to a different bucket.
            return ServerDetach.GetHashCode();
        }

        #endregion

        #region ICloneable implementation

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>A new object that is a copy of this instance.</returns>

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone has the same values and no
            // PropertyChanged subscribers.
            return DeepClone();
        }

        #endregion
    }

    #endregion
}
