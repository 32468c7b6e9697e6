#region Using directives

using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// Marks a method to be an event handler for a command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class UIExecuteCommandAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UIExecuteCommandAttribute([NotNull] string name)
        {
            // A null name is rejected here, which keeps the invariant that Name is never null.
            ContractUtils.RequiresNotNull(name, nameof(name));
            Name = name;
        }

        /////////////////////////////////////////////////////////////////
        /// <summary>
        /// Name of the command, of the "namespace.name" type.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] UIExecuteCommandAttribute left, [CanBeNull] UIExecuteCommandAttribute right)
        {
            // Routes through the static object.Equals, so two nulls compare equal and a null
            // against an instance compares unequal without calling an override on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] UIExecuteCommandAttribute left, [CanBeNull] UIExecuteCommandAttribute right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal, so the typed comparison below never receives null.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Objects of any other type fall out here as unequal.
            var other = obj as UIExecuteCommandAttribute;
            return other != null && Equals(other);
        }

        private bool Equals([NotNull] UIExecuteCommandAttribute other)
        {
            // Only the overridden Equals calls this, and it has already excluded null.
            ContractUtils.RequiresNotNull(other, nameof(other));
            bool result = false;
            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            unchecked
            {
                // Combines the base attribute hash with the command name; unchecked lets the
                // multiplication by 397 wrap instead of throwing on overflow.
                return (base.GetHashCode() * 397) ^ Name.GetHashCode();
            }
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Represents the command associated with this object.
        /// </summary>
        [NotNull]
        public UICommand Command
        {
            get
            {
                // Callers may rely on this getter never returning null.
                ContractUtils.EnsuresNotNullResult<UICommand>();
                UICommand result = default(UICommand);
                return result;
            }
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Holds because the only constructor rejects null and the setter is private.
            System.Diagnostics.Contracts.Contract.Invariant(Name != null);
        }
    }
}
