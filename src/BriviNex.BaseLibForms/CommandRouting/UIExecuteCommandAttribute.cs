using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Defines, using the attribute syntax (applied to a method definition), that the method is to handle a command
    /// (presentation-level specification, represented by the <see cref="UICommand"/> class, executing command).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
    [ComVisible(false)]
    public sealed class UIExecuteCommandAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// Case-sensitive name of the command.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="name"/> is a <b>null</b> reference.
        /// </exception>
        public UIExecuteCommandAttribute([NotNull] string name)
        {
            // Rejecting null here keeps Name non-null for the lifetime of the instance, which
            // GetHashCode and the Name comparison in Equals rely on.
            Always.RequiresNotNull(name, nameof(name));
            Name = name;
        }

        /// <summary>
        /// Indicates whether the values of two <see cref="UIExecuteCommandAttribute"/> objects are equal.
        /// </summary>
        /// <param name="left">
        /// The first object to compare.
        /// <b>null</b> (<b>Nothing</b> in Visual Basic) is a valid value.
        /// </param>
        /// <param name="right">
        /// The second object to compare.
        /// <b>null</b> (<b>Nothing</b> in Visual Basic) is a valid value.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <see cref="UIExecuteCommandAttribute"/> objects are equal;
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UIExecuteCommandAttribute left,
            [CanBeNull] UIExecuteCommandAttribute right)
        {
            // Object.Equals returns true when both sides are null and false when only one is.
            // Otherwise it defers to the overridden Equals, so the operator never dereferences a
            // null operand.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the values of two <see cref="UIExecuteCommandAttribute"/> objects are not equal.
        /// </summary>
        /// <param name="left">
        /// The first object to compare.
        /// <b>null</b> (<b>Nothing</b> in Visual Basic) is a valid value.
        /// </param>
        /// <param name="right">
        /// The second object to compare.
        /// <b>null</b> (<b>Nothing</b> in Visual Basic) is a valid value.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <see cref="UIExecuteCommandAttribute"/> objects are not equal;
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UIExecuteCommandAttribute left,
            [CanBeNull] UIExecuteCommandAttribute right)
        {
            // Negates the same comparison as the equality operator, so the two operators always
            // give opposite results.
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// Command value corresponding to the <see cref="Name"/> property.
        /// </summary>
        [NotNull]
        public UICommand Command => Name;

        /// <summary>
        /// Case-sensitive name of the command.
        /// </summary>
        [NotNull]
        public string Name { get; }

        /// <summary>
        /// When implemented in a derived class, gets a unique identifier for this <see cref="UIExecuteCommandAttribute"/>.
        /// </summary>
        /// <value>
        /// A unique identifier for this <see cref="UIExecuteCommandAttribute"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// When two or more attribute instances are declared and their <see cref="TypeId"/> properties are equal,
        /// only one of the attributeset is returned by the <see cref="System.Attribute.GetCustomAttribute(System.Reflection.ICustomAttributeProvider,Type)"/> method or
        /// the <see cref="System.Attribute.GetCustomAttributes(System.Reflection.ICustomAttributeProvider,Type)"/> method.
        /// </para>
        /// <para>
        /// The implementation of the Hash function uses <see cref="TypeId"/> to identify unique attributes.
        /// </para>
        /// </remarks>
        public override object TypeId => GetType().FullName + '\0' + Command;

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">
        /// An object to compare with this instance of <see cref="UIExecuteCommandAttribute"/>.
        /// <b>null</b> (<b>Nothing</b> in Visual Basic) is a valid value.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> is an instance of <see cref="UIExecuteCommandAttribute"/>
        /// and equals the value of this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal, and checking it first skips the type test.
            if (obj == null)
                return false;
            // Same instance: equal without comparing fields.
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as UIExecuteCommandAttribute;
            // The cast to object forces a reference null check. Using the overloaded != here would
            // call Object.Equals, which calls back into this method and recurses without end.
            return (object)other != null && Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance of <see cref="UIExecuteCommandAttribute"/>,
        /// suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [MustUseReturnValue]
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            // Equal instances must produce equal hashes. Attribute.GetHashCode is computed from
            // the runtime type's field values, and Name is stored in such a field, so two
            // attributes with the same name hash alike. Multiplying by 397 spreads the base hash
            // before the XOR.
            return (base.GetHashCode()*397)
                   ^ Name.GetHashCode()
                   ^ 0;
        }

        /// <summary>
        /// Defines invariants used in Code Contracts.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Only reached with a non-null UIExecuteCommandAttribute, so no null or type check is
        /// repeated here.
        /// </summary>
        private bool Equals([NotNull] UIExecuteCommandAttribute other)
        {
            // Attribute.Equals compares the runtime type and field values. The explicit Name
            // comparison is ordinal, so "Open" and "open" are different commands.
            return base.Equals(other)
                   && Name == other.Name;
        }
    }
}
