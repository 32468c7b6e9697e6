using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="IEasyUASubscriber.SubscriptionResolved"/> event.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUASubscriptionResolvedEventArgs))]
    [ComVisible(true)]
    [Description("Provides data for the IEasyUASubscriber.SubscriptionResolved event.")]
    [Designable]
    [DisplayName("AlleRo Subscription Resolved Event Arguments")]
    [Guid("74C6F7D0-288C-433B-ACAC-6FC86769AFEA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUASubscriptionResolvedEventArgs : EventArgs, ICloneable, ComTypes._EasyUASubscriptionResolvedEventArgs
    {
        //=== Constructors, destructors

        #region <<Constructors, destructors>> -------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionResolvedEventArgs"/> class.
        /// </summary>
        public EasyUASubscriptionResolvedEventArgs()
            : this(UADataSetSubscriptionDescriptor.Null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionResolvedEventArgs"/> class, by copying
        /// all the properties from the specified object.
        /// </summary>
        /// <param name="easyUASubscriptionResolvedEventArgs">An object to copy the properties from. Cannot be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="easyUASubscriptionResolvedEventArgs"/> parameter is <c>null</c>.
        /// </exception>
        public EasyUASubscriptionResolvedEventArgs([NotNull] EasyUASubscriptionResolvedEventArgs easyUASubscriptionResolvedEventArgs)
        {
            // The base is EventArgs and has no copy constructor, so the null check is done here.
            Always.RequiresNotNull(easyUASubscriptionResolvedEventArgs, nameof(easyUASubscriptionResolvedEventArgs));

            // The descriptor is copied so the clone and the source do not share it.
            _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(easyUASubscriptionResolvedEventArgs.DataSetSubscriptionDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the type <see cref="EasyUASubscriptionResolvedEventArgs"/> by using values provided
        /// as arguments.
        /// </summary>
        /// <param name="dataSetSubscriptionDescriptor">Received dataset subscription descriptor.</param>
        /// <exception cref="ArgumentNullException">
        /// One of the parameters is <c>null</c>.
        /// </exception>
        public EasyUASubscriptionResolvedEventArgs([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // The default constructor passes UADataSetSubscriptionDescriptor.Null here, so the
            // field is never null.
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

            // The caller's descriptor is kept by reference.
            _dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor;
        }

        #endregion

        //=== Operators

        #region <<Operators>> -----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether two specified object have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUASubscriptionResolvedEventArgs left, [CanBeNull] EasyUASubscriptionResolvedEventArgs right)
        {
            // This compares by value through the virtual Equals and handles null.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUASubscriptionResolvedEventArgs left, [CanBeNull] EasyUASubscriptionResolvedEventArgs right)
        {
            return !object.Equals(left, right);
        }
        #endregion

        //=== Own Public Instance Properties

        #region <<Own Public Instance Properties>> --------------------------------------------------------------------

        /// <summary>
        /// Gets or sets dataset subscription descriptor.
        /// </summary>
        /// <value>
        /// Dataset subscription descriptor. The default is <see cref="UADataSetSubscriptionDescriptor.Null"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="value" /> is <c>null</c>.
        /// </exception>
        [Description("Contains information needed to subscribe to a dataset.")]
        [DisplayName("DataSet Subscription Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
        {
            // Never null: the constructors and the setter reject null.
            get { return _dataSetSubscriptionDescriptor; }
            // To clear, assign UADataSetSubscriptionDescriptor.Null.
            set { _dataSetSubscriptionDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        //=== Overridden Instance Methods

        #region <<Overridden Instance Methods>> -----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            // Null never equals an instance.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so subclass instances are not equal to base ones.
            if (obj.GetType() != GetType())
                return false;

            return Equals((EasyUASubscriptionResolvedEventArgs)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash combines the exact type and the descriptor, matching what Equals compares.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                return (GetType().GetHashCode()*397) ^ _dataSetSubscriptionDescriptor.GetHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The text is the descriptor text alone; this class adds nothing to it.
            return DataSetSubscriptionDescriptor.ToString();
        }

        /// <summary>
        /// Makes a clone of this object.
        /// </summary>
        /// <returns>Clone of this object.</returns>
        public virtual object Clone()
        {
            // The clone is made through the copy constructor, which copies the descriptor.
            return DeepClone();
        }
        #endregion

        //=== ComTypes._EasyUASubscriptionResolvedEventArgs Members

        #region <<ComTypes._EasyUASubscriptionResolvedEventArgs Members>> ---------------------------------------------

        /// <summary>
        /// Gets the string representation of the event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUASubscriptionResolvedEventArgs.DisplayString => ToString();

        /// <summary>
        /// This call resolves to object.GetType, since the interface method is explicit and is not
        /// visible without a cast.
        /// </summary>
        Type ComTypes._EasyUASubscriptionResolvedEventArgs.GetType()
        {
            return GetType();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="EasyUASubscriptionResolvedEventArgs"/> is equal to the current object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="EasyUASubscriptionResolvedEventArgs"/> is equal to the current <see cref="EasyUASubscriptionResolvedEventArgs"/>; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] EasyUASubscriptionResolvedEventArgs other)
        {
            // The public Equals overload ensures other is never null here.
            Always.RequiresNotNull(other, nameof(other));

            // Only the descriptor is compared; there is no base state to compare beyond EventArgs.
            return _dataSetSubscriptionDescriptor.Equals(other._dataSetSubscriptionDescriptor);
        }

        // === Private part

        #region <<Private part>> --------------------------------------------------------------------------------------

        /// <summary>
        /// Makes a deep clone of this object.
        /// </summary>
        /// <returns>Deep clone of this object.</returns>
        [NotNull]
        private EasyUASubscriptionResolvedEventArgs DeepClone()
        {
            // The copy constructor checks the source for null and copies the descriptor.
            return new EasyUASubscriptionResolvedEventArgs(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This pairs with ShouldSerializeDataSetSubscriptionDescriptor for designer reset and
        /// persistence.
        /// </summary>
        private void ResetDataSetSubscriptionDescriptor()
        {
            DataSetSubscriptionDescriptor = UADataSetSubscriptionDescriptor.Null;
        }

        /// <summary>
        /// The comparison uses the overloaded operator, so it is by value.
        /// </summary>
        private bool ShouldSerializeDataSetSubscriptionDescriptor()
        {
            return DataSetSubscriptionDescriptor != UADataSetSubscriptionDescriptor.Null;
        }

        #endregion

        //=== Private Instance Fields

        #region <<Private Instance Fields>> --------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UADataSetSubscriptionDescriptor _dataSetSubscriptionDescriptor;
        #endregion
    }
}
