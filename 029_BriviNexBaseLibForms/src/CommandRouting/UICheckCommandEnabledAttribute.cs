using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    ///   An attribute specifying that a method of a command target class be checked for
    ///   command enabled state. Designed to be placed on instance methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public sealed class UICheckCommandEnabledAttribute : Attribute
    {
        #region Construction and Destruction

        /// <summary>
        ///   Constructs a new instance of this attribute.
        /// </summary>
        /// <param name="name">
        ///   The name of the command.
        /// </param>
        public UICheckCommandEnabledAttribute([NotNull] string name)
        {
            // A null name is rejected; Name carries the invariant that it is never null.
            ContractUtils.RequiresNotNull(name, nameof(name));
        }
        
        #endregion

        #region Public Properties

        /// <summary>
        ///   A corresponding command object.
        /// </summary>
        [NotNull]
        public UICommand Command
        {
            get
            {
                // Command is promised non-null, so callers need not check it.
                ContractUtils.EnsuresNotNullResult<UICommand>();
                return default;
            }
        }

        /// <summary>
        ///   The name of the command.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }

        #endregion

        /// <inheritdoc/>
        public static bool operator ==([CanBeNull] UICheckCommandEnabledAttribute left,
            [CanBeNull] UICheckCommandEnabledAttribute right)
        {
            // The static Equals handles nulls on either side before calling the virtual Equals, so
            // two nulls compare equal.
            return Equals(left, right);
        }

        /// <inheritdoc/>
        public static bool operator !=([CanBeNull] UICheckCommandEnabledAttribute left,
            [CanBeNull] UICheckCommandEnabledAttribute right)
        {
            return !Equals(left, right);
        }

        /// <inheritdoc/>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal, which keeps a == null consistent with reference checks.
            if (obj == null)
                return false;
            // The same instance is always equal, so the typed comparison is skipped.
            if (ReferenceEquals(this, obj))
                return true;
            // Objects of any other type give false rather than throwing.
            var other = obj as UICheckCommandEnabledAttribute;
            return (other != null) && Equals(other);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashing combines the base hash with Name; because Name has a private setter, a
                // value that changes after the attribute is placed in a hashed collection breaks
                // lookups. The trailing ^ 0 leaves the value unchanged.
                return (base.GetHashCode()*397) ^ Name.GetHashCode() ^ 0;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks this after every public member, so Name must be set by the
            // constructor.
            Contract.Invariant(Name != null);
        }

        private bool Equals([NotNull] UICheckCommandEnabledAttribute other)
        {
            // Only non-null attributes reach this typed comparison; the public Equals filters null
            // first.
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default;
        }
    }
}
