using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// <c>Resource Private Class</c>
    /// Provides access to the information about the profile of the underlying UA server,
    /// such as maximum number of subscriptions per session.
    /// </summary>
    [Designable(false)]
    internal class UAServerProfileData : Info
    {
        // -------------------------------------------
        // Construction and Destruction
        // -------------------------------------------

        /// <summary>
        /// <c>Constructor. Creates a an unitialized instance.</c>
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.UA.Toolkit.Client.UAServerProfileData.UAServerProfileData(BriviNex.EasyOpc.UA.Toolkit.Client.UAServerProfileData)">
        /// Copy constructor</seealso>
        public UAServerProfileData()
        { }

        #region Internal constructors
        /// <summary>
        /// <c>Constructor. Copies.</c>
        /// </summary>
        /// <param name="serverProfileData">Source instance</param>
        /// <seealso cref="BriviNex.EasyOpc.UA.Toolkit.Client.UAServerProfileData.UAServerProfileData()">
        /// Basic constructor</seealso>
        public UAServerProfileData([NotNull] UAServerProfileData serverProfileData)
        {
            // The private field of the source is copied directly; both members are value types, so
            // the copy shares no state with the source.
            _maximumSubscriptionsPerSession = serverProfileData._maximumSubscriptionsPerSession;
            ServerProfileLevel = serverProfileData.ServerProfileLevel;
        }
        #endregion

        #region Public operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAServerProfileData left, [CanBeNull] UAServerProfileData right)
        {
            // The static object.Equals is used, so two nulls compare equal, a single null compares
            // unequal, and the virtual Equals override is otherwise reached.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAServerProfileData left, [CanBeNull] UAServerProfileData right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Maximum concurrent subscriptions per session the server is capable of.
        /// </summary>
        [PropertyBehavior(true)]
        public int MaximumSubscriptionsPerSession
        {
            get => _maximumSubscriptionsPerSession;
            // ReSharper disable once ConvertToAutoProperty
            set => _maximumSubscriptionsPerSession = value;
        }

        /// <summary>
        /// Level of support of the underlying server's profile.
        /// </summary>
        [PropertyBehavior(true)]
        public UAServerProfileLevel ServerProfileLevel { get; set; }
        #endregion

        #region Overridden methods

        /// <summary>
        /// Returns whether the object equals to another object.
        /// </summary>
        /// <param name="obj">
        /// Other object to compare with.
        /// </param>
        /// <returns>
        /// true if objects are equal
        /// </returns>
        public override bool Equals(object obj)
        {
            // Try simple things first
            if (obj is null) return false;
            // The exact type is compared rather than using "is", so a derived instance never
            // equals a base instance, keeping equality symmetric.
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;

            // Delegate to the strongly typed method
            return Equals((UAServerProfileData)obj);
        }

        /// <summary>
        /// Returns a hash code for the instance.
        /// </summary>
        /// <returns>
        /// Hash code of the object.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the base hash with both fields. Example: with a base hash of 1, 10
            // subscriptions and level 2, ((1*397)^10)*397^2 = 391*397^2 = 155227^2 = 155225. This
            // must stay consistent with Equals, which compares the same three parts.
            return ((base.GetHashCode() * 397) ^ _maximumSubscriptionsPerSession) * 397 ^ (int)ServerProfileLevel;
        }

        /// <summary>
        /// <c>Clone</c> method implementation for the <c>ICloneable</c> interface.
        /// </summary>
        /// <returns>
        /// Clone of the object.
        /// </returns>
        public override object Clone()
        {
            // The clone goes through the copy constructor, so any field added later must also be
            // copied there or the clone will lose it.
            return DeepClone();
        }
        #endregion

        #region Protected and private methods

        /// <summary>
        /// Strongly typed method checking equality with another instance of the same kind.
        /// </summary>
        protected bool Equals([NotNull] UAServerProfileData other)
        {
            // Make sure to compare base
            return base.Equals(other) &&
                   _maximumSubscriptionsPerSession == other._maximumSubscriptionsPerSession &&
                   ServerProfileLevel == other.ServerProfileLevel;
        }

        /// <summary>
        /// Creates a "deep" clone of its instance; implemented by the copy-constructor. 
        /// </summary>
        /// <returns>
        /// Clone of the object.
        /// </returns>
        [NotNull]
        private UAServerProfileData DeepClone()
        {
            // The copy constructor copies only this class's fields and calls the base
            // parameterless constructor, so base-class state is not copied here.
            return new UAServerProfileData(this);
        }
        #endregion

        #region Private fields
        private int _maximumSubscriptionsPerSession;
        #endregion
    }
}
