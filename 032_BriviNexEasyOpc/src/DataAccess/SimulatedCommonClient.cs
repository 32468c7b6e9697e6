using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.Simulated;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// An OPC Common client widget that can be used to find OPC-DA components.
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
    public partial class SimulatedCommonClient : NotifyingWidget
    {
        /// <summary>
        /// Code Contracts checks this invariant after every public member, so ComputerDictionary
        /// must never be set to null, even through the private setter.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(ComputerDictionary != null);
        }

        #region Construction

        /// <summary>
        /// <see cref="Widget"/> constructor.
        /// </summary>
        public SimulatedCommonClient()
        {
            // Construct is expected to create ComputerDictionary here; without that the invariant
            // on ComputerDictionary would not hold after construction.
            Construct();
        }

        /// <summary>
        /// <see cref="Widget"/> constructor.
        /// </summary>
        /// <param name="container">
        /// <para>The <see cref="IContainer"/> to which the widget should be added.</para>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SimulatedCommonClient([NotNull] IContainer container)
        {
            // A null container is rejected before anything else happens in this constructor.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The computers available.
        /// </summary>
        [Description("The computers available.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Dictionary<string, Computer> ComputerDictionary { get; private set; }

        #endregion

        #region Public Operators

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <returns>
        /// True if <paramref name="left"/> equals <paramref name="right"/>, False otherwise.
        /// Two null references are considered equal.
        /// </returns>
        /// <remarks>This method calls the <see cref="Equals(object)"/> method.</remarks>
        public static bool operator ==([CanBeNull] SimulatedCommonClient left, [CanBeNull] SimulatedCommonClient right)
        {
            // This goes through the static object.Equals, which handles nulls: two nulls compare
            // equal, and a single null compares unequal without calling an instance method.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <returns>
        /// True if <paramref name="left"/> does not equal <paramref name="right"/>, False otherwise.
        /// Two null references are considered equal.
        /// </returns>
        /// <remarks>This method calls the <see cref="Equals(object)"/> method.</remarks>
        public static bool operator !=([CanBeNull] SimulatedCommonClient left, [CanBeNull] SimulatedCommonClient right)
        {
            // This is the exact negation of the == operator, so the two operators always agree,
            // including for null operands.
            return !Equals(left, right);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Checks the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        protected static void CheckException([CanBeNull] Exception exception)
        {
            // This postcondition states that the method returns only when no exception was passed
            // in.
            Contract.Ensures(exception == null);
        }

        /// <summary>
        /// Creates an exception restricted to known OPC types.
        /// </summary>
        /// <param name="message">The exception message.</param>
        [NotNull]
        protected static Exception CreateException([NotNull, LocalizationRequired(true)] string message)
        {
            // A null message is rejected, and the result is declared never null.
            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.EnsuresNotNullResult<Exception>();
#pragma warning disable 162
            Exception exception = null;
#pragma warning restore 162
            return exception;
        }

        /// <summary>
        /// Makes a string node ID out of a strongly typed node ID.
        /// </summary>
        /// <param name="browsePath">The browse path.</param>
        /// <returns>A string representation of the node ID.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static string MakeNodeId([NotNull] BrowsePath browsePath)
        {
            // A null browse path is rejected, and the resulting node ID is declared never null.
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            ContractUtils.EnsuresNotNullResult<string>();
#pragma warning disable 162
            string result = null;
#pragma warning restore 162
            return result;
        }
        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// This overload is reached only through Equals2, after the null, reference and exact-type
        /// checks, so other is never null there.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] SimulatedCommonClient other)
        {
            ContractUtils.RequiresNotNull(other, "other");
#pragma warning disable 162
            bool result = false;
#pragma warning restore 162
            return result;

        }

        /// <summary>
        /// Tests this instance for equality with a specified object.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>
        /// True if this instance is equal to <paramref name="obj"/>; otherwise False.
        /// Two null references are considered equal.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            // Testing for null first keeps the GetType call below from throwing.
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Comparing exact runtime types keeps equality symmetric: a derived instance never
            // equals a base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SimulatedCommonClient) obj);
        }

        /// <summary>
        /// Resets the value of the <see cref="ComputerDictionary" /> property to its default value.
        /// </summary>
        protected void ResetComputerDictionary()
        {
            // The dictionary is emptied in place rather than replaced, so it stays non-null as the
            // invariant requires.
            ComputerDictionary.Clear();
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="ComputerDictionary" /> property.
        /// </summary>
        /// <returns>
        /// True if the value of the <see cref="ComputerDictionary" /> property should be serialized; otherwise, False.
        /// </returns>
        protected bool ShouldSerializeComputerDictionary()
        {
            // An empty dictionary is left out of serialization, which matches the state that
            // ResetComputerDictionary produces.
            return ComputerDictionary.Count != 0;
        }
        #endregion
    }
}
