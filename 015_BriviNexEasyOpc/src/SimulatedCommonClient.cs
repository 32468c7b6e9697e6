/*
 * Holds the state shared by simulated clients: a dictionary of Computer objects keyed by string.
 * It also offers static helpers that derived code uses to raise errors and build node identifiers.
 * Construct creates the dictionary, which the invariant then requires to be non-null. Reset and
 * ShouldSerialize clear the dictionary in place and skip it when it is empty. Equality depends on
 * contents: Equals2 accepts only objects of exactly the same runtime type, then compares the two
 * dictionaries entry by entry after sorting them by key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Common simulated client for OPC-DA, OPC-A&amp;E and OPC-HDA.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TestOption("UnequalTest", false)]
    [ToolboxItem(false)]
    public class SimulatedCommonClient : NotifyingWidget
    {
        //==================================================================================================
        // protected part

        #region protected

        #region Class invariant

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.ComputerDictionary != null);
        }

        #endregion

        #region Static methods

        /// <summary>
        /// This returns normally only when no exception is given, which is what the Ensures clause
        /// states. Any non-null exception is wrapped as the inner exception of a new OpcException
        /// with a resource message and thrown.
        /// </summary>
        protected static void CheckException([CanBeNull] Exception exception)
        {
            Contract.Ensures(exception == null);
            if (exception != null)
                throw new OpcException(Resource1.SimulatedCommonClient_CheckException_Message, -1, exception);
        }

        /// <summary>
        /// This builds the exception but does not throw it. The caller decides whether to throw it
        /// or return it.
        /// </summary>
        [NotNull]
        protected static Exception CreateException([NotNull, LocalizationRequired(true)] string message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Contract.Ensures(Contract.Result<Exception>() != null);
            return new SimulatedCOMException(message);
        }

        /// <summary>
        /// This joins the browse names with dots; for example, names "Machine" and "Temp" give
        /// "Machine.Temp". A path with no browse names gives an empty string, not null.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static string MakeNodeId([NotNull] BrowsePath browsePath)
        {
            if (browsePath == null)
                throw new ArgumentNullException(nameof(browsePath));
            Contract.Ensures(Contract.Result<string>() != null);
            return String.Join(".", browsePath.BrowseNames);
        }

        #endregion

        #endregion

        //==================================================================================================
        // implementation part

        #region Instantiation

        void Construct()
        {
            // This is the only assignment of ComputerDictionary in this class, because its setter
            // is private.
            this.ComputerDictionary = new Dictionary<string, Computer>();
            Contract.Assert(this.ComputerDictionary != null);
        }

        #endregion

        #region Properties

        [Description("The computers available.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<string, Computer> ComputerDictionary { get; private set; }

        #endregion

        #region Reset and ShouldSerialize methods

        /// <summary>
        /// This clears the dictionary rather than replacing it, so the non-null invariant still
        /// holds afterward.
        /// </summary>
        protected void ResetComputerDictionary()
        {
            this.ComputerDictionary.Clear();
        }

        protected bool ShouldSerializeComputerDictionary()
        {
            // The dictionary is serialized only when it holds at least one computer.
            return this.ComputerDictionary.Count != 0;
        }

        #endregion

        #region Object methods overriding

        /// <summary>
        /// Dictionary enumeration order is not defined, so both sides are sorted by key before
        /// comparing. For example, {"B": c2, "A": c1} and {"A": c1, "B": c2} both become A, B and
        /// compare equal. Each pair uses KeyValuePair's default equality, which compares both the
        /// key and the Computer value. Different counts give false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] SimulatedCommonClient other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return
                this.ComputerDictionary.OrderBy(pair => pair.Key).
                SequenceEqual(other.ComputerDictionary.OrderBy(pair => pair.Key));
        }

        /// <summary>
        /// This overrides the base equality hook. A null argument gives false and the same
        /// reference gives true.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact-type check means an instance of a derived class never equals an instance
            // of its base, so equality stays symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((SimulatedCommonClient) obj);
        }

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] SimulatedCommonClient left, [CanBeNull] SimulatedCommonClient right)
        {
            // This calls the inherited two-argument Equals instead of ==, because == here would
            // call this operator again without end. Neither operand is dereferenced here, so null
            // operands are allowed.
            bool result = Equals(left, right);
            return result;
        }

        public static bool operator !=([CanBeNull] SimulatedCommonClient left, [CanBeNull] SimulatedCommonClient right)
        {
            // This is defined as the negation of the same call, so == and != always give opposite
            // results.
            bool result = !Equals(left, right);
            return result;
        }

        #endregion
    }
}
