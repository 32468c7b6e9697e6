using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// AllowMultiple lets one method check several commands; TypeId below includes the command, so
    /// each instance stays distinct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class UICheckCommandEnabledAttribute : Attribute
    {
        /// <summary>
        /// Name is converted to a UICommand each time the Command property is read.
        /// </summary>
        public UICheckCommandEnabledAttribute([NotNull] string name)
        {
            name.RequiresNotNull(nameof(name));

            this.Name = name;
        }

        #region Comparison operator overload members

        /// <summary>
        /// Indicates whether one <see cref="UICheckCommandEnabledAttribute" /> instance is equal to another.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>true if the instances are equal; otherwise false.</returns>
        public static bool operator ==([CanBeNull] UICheckCommandEnabledAttribute left, [CanBeNull] UICheckCommandEnabledAttribute right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Indicates whether one <see cref="UICheckCommandEnabledAttribute" /> instance is not equal to another.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>true if the instances are not equal; otherwise false.</returns>
        public static bool operator !=([CanBeNull] UICheckCommandEnabledAttribute left, [CanBeNull] UICheckCommandEnabledAttribute right)
        {
            return (!object.Equals(left, right));
        }

        #endregion

        [NotNull]
        public UICommand Command => (UICommand) this.Name;

        [NotNull]
        public string Name { get; }

        /// <summary>
        /// Without a distinct TypeId per command, multiple instances of this attribute on one
        /// method would be treated as the same attribute.
        /// </summary>
        public override object TypeId => this.GetType().FullName + '\0' + this.Command;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "BaseObjectEqualsIsObjectEquals")]
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal to an instance.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            var other = obj as UICheckCommandEnabledAttribute;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Provides the hash code for the object.
        /// </summary>
        /// <returns>Hash code for the object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "BaseObjectGetHashCodeCallInGetHashCode")]
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The factor 397 mixes the base hash with the name's hash; unchecked lets overflow
            // wrap instead of throwing.
            unchecked
            {
                var result = base.GetHashCode();
                result = (result * 397) ^ this.Name.GetHashCode();
                result = result ^ 0;
                return result;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Name != null);
        }

        private bool Equals([NotNull] UICheckCommandEnabledAttribute other)
        {
            // Requires both the base attribute equality and an exact, case-sensitive match of
            // Name.
            return base.Equals(other) && this.Name == other.Name;
        }
    }
}
