using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
    /// Serves as a base class for attributes parameterized by a certain value.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes")]
	[AttributeUsage(AttributeTargets.All)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	public abstract class ValueBaseAttribute : Attribute
	{
		#region Constructors

		/// <exclude/>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]

		protected ValueBaseAttribute([NotNull] Type type, [CanBeNull] string value)
		{
			ContractUtils.RequiresNotNull(type, "type");
		}


		/// <exclude/>
		protected ValueBaseAttribute(char value)
		{
			// A char is stored boxed, so Value returns an object of type char.
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(byte value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(short value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(int value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(long value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(float value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(double value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute(bool value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute([CanBeNull] string value)
		{
			_value = value;
		}


		/// <exclude/>
		protected ValueBaseAttribute([CanBeNull] object value)
		{
			// The object overload catches any argument type that no narrower overload matches.
			_value = value;
		}
		#endregion
		#region Public Properties

        /// <summary>
        /// Value.
        /// </summary>
        [CanBeNull]
        public virtual Object Value
		{
			// This getter is virtual, so derived attributes may convert or validate the stored
			// value. Equals compares through this getter, not through the field.
			get { return _value; }
		}
		#endregion

		#region Public and Protected Methods

		/// <summary>
		/// Determines whether the specified object is equal to the <see cref="ValueBaseAttribute" />.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <returns>
		/// <para>True if specified object is equal to this one.</para>
		/// <para>False otherwise.</para>
		/// </returns>
		public override Boolean Equals([CanBeNull] Object obj)
		{
			// Both operands are Object-typed, so this is reference identity.
			if (obj == this)
				return true;

            // Any ValueBaseAttribute subclass can match here, so two different subclasses holding
            // the same value compare equal.
            ValueBaseAttribute other = obj as ValueBaseAttribute;
            if (other != null)
			{
                // This uses the boxed value's own Equals, so the types must match exactly: a boxed
                // int 1 does not equal a boxed long 1.
                if (Value != null)
                    return Value.Equals(other.Value);
                // A null Value equals only another null Value.
                return (other.Value == null);
			}
			return false;
		}

		/// <inheritdoc/>
        public override int GetHashCode()
		{
			// Equals compares only Value, while this hash comes from the base class.
			return base.GetHashCode();
		}
		#endregion
        #region Protected Methods

        /// <summary>
        /// Sets the value of the instance.
        /// </summary>
        /// <param name="value">
        /// <para>The new value of the <see cref="Value"/> property.</para>
        /// <para>This argument is of object type, but the actual value should match the expected type of the attribute.</para>
        /// </param>
        protected void SetValue([CanBeNull] object value)
        {
            // This replaces the stored value after construction. Any hash computed earlier may no
            // longer match.
            _value = value;
        }
        #endregion
		#region Private Data Members

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;
		#endregion
	}
}
