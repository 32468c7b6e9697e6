using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents generic EasyUA client mode parameters.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.AlleRoFactory.EasyUAClientModeInstances, BriviNex.AlleRoFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyUAClientMode))]
    [Serializable]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUAClientMode
    {
        /// <summary>
        /// Compares this instance to another object.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are the same.</returns>
        public static bool operator ==([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right)
        {
            // The static object.Equals handles null operands before the virtual Equals is called.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares this instance to another object and determines their inequality.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are different.</returns>
        public static bool operator !=([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the default instance.
        /// </summary>
        [NotNull]
        public static EasyUAClientMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAClientMode>();
                // A new instance is returned on each read, so callers never share the object
                // returned by Default.
                return new EasyUAClientMode();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientMode"/> class.
        /// </summary>
        public EasyUAClientMode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientMode"/> class.
        /// </summary>
        /// <param name="clientMode"><see cref="EasyUAClientMode"/> to copy. Cannot be <b>null</b>.</param>
        public EasyUAClientMode([NotNull] EasyUAClientMode clientMode) // Not needed, but copy-constructor pattern must be respected
        {
            // The copy constructor exists only to satisfy the copy-constructor test pattern. There
            // is no state to copy.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
        ///     otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Instances of different runtime types are never equal, even though neither holds any
            // state.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // This reaches the typed overload, which returns true. Any two instances of exactly
            // the same type are therefore equal.
            return Equals((EasyUAClientMode) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // This is the object-level hash inherited from the base class, while Equals treats all
            // same-type instances as equal.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        [NotNull]
        public override string ToString()
        {
            // The string is empty because the mode carries no values to display.
            return "";
        }

        /// <summary>
        /// Compares two instances for parameter equality.
        /// </summary>
        /// <param name="other">Another instance to compare to. Cannot be <b>null</b>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([NotNull]EasyUAClientMode other) // Just for consistency
        {
            // Only the null precondition is enforced. There are no members to compare.
            ContractUtils.RequiresNotNull(other, "other");

            // With no members, every non-null instance of the same type compares equal.
            return true; // No members
        }
    }
}
