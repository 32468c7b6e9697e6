/*
 * Defines a command object identified by a name and an optional State value, with equality,
 * hashing and text built from those two. Equals(object) rejects null, accepts the same reference
 * and rejects any object whose exact runtime type differs before it defers to the typed protected
 * Equals. A subclass instance therefore never equals a base-class instance. The == and !=
 * operators go through the static object.Equals, which settles reference and null cases before
 * calling the override. The invariant method requires the name field to stay non-null for the
 * object's whole life.
 */
#pragma warning disable

#region Using Directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UICommand
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        public UICommand()
        {
            // The name defaults to the runtime type name. For example, a subclass SaveCommand
            // built with no arguments is named "SaveCommand".
            _name = GetType().Name;
        }

        public UICommand([NotNull] string name)
        {
            // A null name is rejected here, before the object is used.
            ContractUtils.RequiresNotNull(name, "name");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UICommand([CanBeNull] object state)
        {
            _name = GetType().Name;
            // Null is allowed for State, and it then adds nothing to the hash code.
            State = state;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UICommand([NotNull] string name, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(name, "name");
        }

        public static bool operator ==([CanBeNull] UICommand left, [CanBeNull] UICommand right)
        {
            // object.Equals(left, right) returns true for the same reference or two nulls and
            // false when only one side is null. Otherwise it calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UICommand left, [CanBeNull] UICommand right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// This conversion lets a plain string be passed where a UICommand is expected. A null
        /// string is rejected, and the result is promised non-null.
        /// </summary>
        [NotNull]
        public static implicit operator UICommand([NotNull] string name)
        {
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.EnsuresNotNullResult<UICommand>();
            return default(UICommand);
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
                // Setting Name to null breaks the non-null name invariant, so the setter rejects
                // it.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        [CanBeNull]
        public object State { get; set; }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type comparison keeps equality symmetric between a base instance and a
            // subclass instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UICommand)obj);
        }

        public override int GetHashCode()
        {
            // The name hash is multiplied by 397 and XORed with the State hash, and a null State
            // counts as 0. With name hash h and no State, the result is h * 397.
            return (_name.GetHashCode() * 397) ^ (State?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            // Only the name is shown; State is left out of the text.
            return _name;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] UICommand other)
        {
            // Equals(object) has already ruled out null before it reaches this overload.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_name != null);
        }
    }
}
