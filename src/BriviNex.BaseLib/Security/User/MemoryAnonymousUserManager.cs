using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Represents an in-memory implementation of a user manager for the anonymous user.
    /// </summary>
    /// <remarks>
    /// Only the security role IDs assigned to the anonymous user can be persisted in this manager.
    /// (In other words, the anonymous user always exists, and cannot be removed or renamed.)
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [DisplayName("Memory Anonymous User Manager")]
    [Description("An in-memory implementation of a user manager for anonymous users.")]
    [Designable(true)]
    public class MemoryAnonymousUserManager : Info, IAnonymousUserManager
    {
        #region Construction

        /// <summary>
        /// Default initialization.
        /// </summary>
        [ThrowsNothing]
        public MemoryAnonymousUserManager()
        {
        }


        /// <summary>
        /// Initialization with security role IDs.
        /// </summary>
        /// <param name="securityRoleIds">The security role IDs assigned to the anonymous user.</param>
        /// <exception cref="ArgumentNullException"><i>securityRoleIds</i> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">Element of <i>securityRoleIds</i> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public MemoryAnonymousUserManager([NotNull] [ElementsNotNull]
            IEnumerable<string> securityRoleIds)
        {
            // Checked before UnionWith so that a null argument fails with the documented
            // ArgumentNullException.
            Always.RequiresNotNull(securityRoleIds, nameof(securityRoleIds));

            // UnionWith adds each ID once under the set's own equality, so ["a","a","b"] stores
            // two entries. An empty sequence leaves the set empty, the same as the default
            // constructor.
            this.SecurityRoleIdSet.UnionWith(securityRoleIds);
        }
        #endregion

        #region Copy Construction
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"><i>other</i> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public MemoryAnonymousUserManager([NotNull] MemoryAnonymousUserManager other) :
            this(Always.PassThroughNonNull(other, nameof(other)).SecurityRoleIdSet)
        {
        }
        #endregion

        #region Equality & Hashcode support
        /// <summary>
        /// Tests equality with another object.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the specified objects are equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] MemoryAnonymousUserManager left,
            [CanBeNull] MemoryAnonymousUserManager right) =>
            Equals(left, right);

        /// <summary>
        /// Tests inequality with another object.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the specified objects are not equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] MemoryAnonymousUserManager left,
            [CanBeNull] MemoryAnonymousUserManager right) => !Equals(left, right);
        #endregion

        #region Private Fields
        /// <summary>
        /// The initializer gives the public constructors an empty set. The deserialization
        /// constructor then replaces it with the stored set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private readonly StringSet _securityRoleIdSet = new StringSet();
        #endregion

        #region Serialization Support

        /// <summary>
        /// Deserialization initialization.
        /// </summary>
        /// <param name="info">Serialized information.</param>
        /// <param name="context">Context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected MemoryAnonymousUserManager([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key is a literal, not nameof. It must stay equal to the one written in
            // GetObjectData, and renaming the property does not change it.
            this._securityRoleIdSet = info.GetObjectNotNull<StringSet>("SecurityRoleIdSet");
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the (modifiable) set of security role IDs assigned to the anonymous user.
        /// </summary>
        [ThrowsNothing]
        [Editor("BriviNex.BaseLib.Forms.Design.StringSetEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Security Role ID Set")]
        [Description("The (modifiable) set of security role IDs assigned to anonymous users.")]
        public ISet<string> SecurityRoleIdSet => this._securityRoleIdSet;
        #endregion

        #region Helpers
        /// <summary>
        /// Determines whether this property should be serialized. Helper method.
        /// </summary>
        /// <returns>True if serialization should take place.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeSecurityRoleIdSet()
        {
            // Found by name by System.ComponentModel. An empty set is not written to
            // designer-generated code.
            return this.SecurityRoleIdSet.Count != 0;
        }
        #endregion

        #region Equality support
        /// <summary>
        /// Tests equality with another object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if the specified objects are equal, false otherwise.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Same order as in UserRecordInfo: null and same-reference exits first, then an
            // exact-type check that keeps equality symmetric and makes the cast safe.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((MemoryAnonymousUserManager)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>A number representing the hash code.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]        
        public override int GetHashCode()
        {
            // The set is hashed by its count, since Equals compares items with SetEquals.
            return base.GetHashCode() * 397 ^ this._securityRoleIdSet.Count;
        }
        #endregion

        #region Serialization support
        /// <summary>
        /// Populates a serialization information object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is <b>null</b>.</exception>
        /// <exception cref="SerializationException">An underlying exception occurred while performing serialization
        /// of a property. The original exception is the <c>InnerException</c> property of the exception.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before base.GetObjectData, so a null info fails here with
            // ArgumentNullException.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Stores the StringSet object itself under the same literal key that the
            // deserialization constructor reads.
            info.AddValue("SecurityRoleIdSet", this._securityRoleIdSet);
        }
        #endregion

        #region Object overrides
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [ThrowsNothing]
        public override string ToString()
        {
            // Produces, for example, "Memory; SecurityRoleIdSet=[admin, guest]", in the set's
            // enumeration order. An empty set gives "Memory; SecurityRoleIdSet=[]".
            return "Memory; SecurityRoleIdSet=[" + String.Join(", ", this.SecurityRoleIdSet) + "]";
        }
        #endregion

        #region ICloneable support
        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A new object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The copy constructor unions the other set into a fresh one. Adding or removing roles
            // on the clone therefore leaves the original unchanged.
            return this.DeepClone();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Tests equality with another <see cref="MemoryAnonymousUserManager"/> object.
        /// </summary>
        /// <param name="other">The object to compare with.</param>        
        [MustUseReturnValue]
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] MemoryAnonymousUserManager other)
        {
            // Subclasses can call this without the type check in Equals(object), so it checks for
            // null itself.
            Always.RequiresNotNull(other, nameof(other));
            // SetEquals ignores order and duplicates: {"a","b"} equals {"b","a"}, unlike the
            // ordered array comparison in UserRecordInfo.
            return base.Equals(other)
                && this._securityRoleIdSet.SetEquals(other._securityRoleIdSet);
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private Info DeepClone() => new MemoryAnonymousUserManager(this);
        #endregion
    }
}
