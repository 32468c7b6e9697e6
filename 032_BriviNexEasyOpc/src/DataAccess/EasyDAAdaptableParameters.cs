/*
 * Defines a parameter object with value equality but no stored members. Both operators hand off to
 * the static object.Equals, which settles the null and same-reference cases before it calls the
 * Equals override. The override rejects null and any object of another runtime type, accepts the
 * same reference, and otherwise leaves the decision to MembersEqual. GetHashCode is constant.
 * ToString compares the instance with Default through the == operator to choose its text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface

    // ------------------------------------------------------

    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAAdaptableParameters))]
    public class EasyDAAdaptableParameters
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyDAAdaptableParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public EasyDAAdaptableParameters([NotNull] EasyDAAdaptableParameters adaptableParameters)
        {
            // The class declares no instance fields, so once a null argument is rejected there is
            // nothing to copy.
            ContractUtils.RequiresNotNull(adaptableParameters, "adaptableParameters");
        }

        #endregion

        #region Public Data Members

        /// <summary>
        /// Default settings. Provides retrieval all factory-default values in all parameters of this object.
        /// </summary>
        [NotNull]
        public static EasyDAAdaptableParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                return null;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyDAAdaptableParameters left,
            [CanBeNull] EasyDAAdaptableParameters right)
        {
            // object.Equals(left, right) returns true for the same reference or for two nulls,
            // false when only one side is null, and otherwise calls left.Equals(right). So null ==
            // null is true and x == null is false.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyDAAdaptableParameters left,
            [CanBeNull] EasyDAAdaptableParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Overriden Object members

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // The same-reference case returns true before MembersEqual runs, so x.Equals(x) does
            // not depend on MembersEqual.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This is an exact runtime-type match, not an is-check. A derived instance never
            // equals a base instance, which keeps Equals symmetric in both directions.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return MembersEqual((EasyDAAdaptableParameters) obj);
        }

        public override int GetHashCode()
        {
            // A constant keeps equal objects hashing alike whatever MembersEqual decides, at the
            // cost of placing every instance in one hash bucket.
            return 0;
        }

        #endregion

        #region Resetting

        /// <summary>
        /// Reset all values to factory default.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Reset()
        {
        }

        #endregion

        #region Operator Members

        [NotNull]
        public override string ToString()
        {
            // The == operator routes through object.Equals and then the Equals override. So
            // "(Default)" is printed for any instance equal to Default, not only for the Default
            // object itself.
            if (this == Default)
            {
                return "(Default)";
            }

            // object.ToString yields the full type name.
            return base.ToString();
        }

        #endregion

        /// <summary>
        /// This protected hook is called from Equals only after the null, identity and type checks,
        /// so other is never null on that path. The explicit check covers calls from derived
        /// classes.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool MembersEqual([NotNull] EasyDAAdaptableParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    #endregion

    // ------------------------------------------------------

}
