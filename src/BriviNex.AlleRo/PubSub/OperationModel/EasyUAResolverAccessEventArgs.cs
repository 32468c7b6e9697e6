using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="IEasyUASubscriber.ResolverAccess"/> event.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAResolverAccessEventArgs))]
    [ComVisible(true)]
    [Description("Provides data for the IEasyUASubscriber.ResolverAccess event.")]
    [Designable]
    [DisplayName("AlleRo Resolver Access Event Arguments")]
    [Guid("A832053F-E56A-4790-BCA5-B38AEA2E9865")]
    public class EasyUAResolverAccessEventArgs : ExceptionEventArgs, ComTypes._EasyUAResolverAccessEventArgs
    {
        //=== Constructors, destructors

        #region <<Constructors, destructors>> -------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAResolverAccessEventArgs"/> class.
        /// </summary>
        public EasyUAResolverAccessEventArgs()
            : this(Empty, UAPubSubResolverDescriptor.Null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAResolverAccessEventArgs"/> class, by copying
        /// all the properties from the specified object.
        /// </summary>
        /// <param name="easyUAResolverAccessEventArgs">An object to copy the properties from. Cannot be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="easyUAResolverAccessEventArgs"/> parameter is <c>null</c>.
        /// </exception>
        public EasyUAResolverAccessEventArgs([NotNull] EasyUAResolverAccessEventArgs easyUAResolverAccessEventArgs)
            : base(Always.PassThroughNonNull(easyUAResolverAccessEventArgs, nameof(easyUAResolverAccessEventArgs)))
        {
            // The descriptor is copied so the clone and the source do not share it; the base copy
            // constructor copies the exception data.
            _resolverDescriptor = new UAPubSubResolverDescriptor(easyUAResolverAccessEventArgs.ResolverDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the type <see cref="EasyUAResolverAccessEventArgs"/> by using values provided
        /// as arguments.
        /// </summary>
        /// <param name="exceptionEventArgs">Information retained about the exception.</param>
        /// <param name="resolverDescriptor">Resolver descriptor used.</param>
        /// <exception cref="ArgumentNullException">
        /// One of the parameters is <c>null</c>.
        /// </exception>
        public EasyUAResolverAccessEventArgs([NotNull] ExceptionEventArgs exceptionEventArgs, [NotNull] UAPubSubResolverDescriptor resolverDescriptor)
            : base(Always.PassThroughNonNull(exceptionEventArgs, nameof(exceptionEventArgs)))
        {
            // The base constructor has already checked exceptionEventArgs.
            Always.RequiresNotNull(resolverDescriptor, nameof(resolverDescriptor));

            // The caller's descriptor is kept by reference.
            _resolverDescriptor = resolverDescriptor;
        }

        #endregion

        //=== Operators

        #region <<Operators>> -----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether two specified object have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUAResolverAccessEventArgs left, [CanBeNull] EasyUAResolverAccessEventArgs right)
        {
            // This compares by value through the virtual Equals and handles null.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUAResolverAccessEventArgs left, [CanBeNull] EasyUAResolverAccessEventArgs right)
        {
            return !object.Equals(left, right);
        }
        #endregion

        //=== Own Public Instance Properties

        #region <<Own Public Instance Properties>> --------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the descriptor of the UAPubSub resolver that has been used.
        /// </summary>
        /// <value>
        /// A descriptor of the UAPubSub resolver. The default is <see cref="UAPubSubResolverDescriptor.Null"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="value" /> is <c>null</c>.
        /// </exception>
        [Description("Descriptor of the PubSub resolver that has been used.")]
        [DisplayName("Resolver Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAPubSubResolverDescriptor ResolverDescriptor
        {
            // Never null: the constructors and the setter reject null.
            get { return _resolverDescriptor; }
            // To clear, assign UAPubSubResolverDescriptor.Null, since null throws.
            set { _resolverDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        //=== Overridden Instance Methods

        #region <<Overridden Instance Methods>> -----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null never equals an instance.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Only instances of the exact same type are compared.
            if (obj.GetType() != GetType())
                return false;

            return Equals((EasyUAResolverAccessEventArgs) obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // unchecked lets the multiply and XOR wrap on overflow.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                return (base.GetHashCode() * 397) ^ _resolverDescriptor.GetHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The text has the form "[descriptor] base text", with the resolver first.
            return $"[{ResolverDescriptor}] {base.ToString()}";
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // The clone is made through the copy constructor, so the descriptor is not shared.
            return DeepClone();
        }

        #endregion

        //=== ComTypes._EasyUAResolverAccessEventArgs Members

        #region <<ComTypes._EasyUAResolverAccessEventArgs Members>> ---------------------------------------------------

        /// <summary>
        /// Gets the string representation of the event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAResolverAccessEventArgs.DisplayString => ToString();

        /// <summary>
        /// This explicit implementation exposes the runtime type to COM.
        /// </summary>
        Type ComTypes._EasyUAResolverAccessEventArgs.GetType()
        {
            return base.GetType();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="EasyUAResolverAccessEventArgs"/> is equal to the current object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="EasyUAResolverAccessEventArgs"/> is equal to the current <see cref="EasyUAResolverAccessEventArgs"/>; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] EasyUAResolverAccessEventArgs other)
        {
            // The public Equals overload ensures other is never null here.
            Always.RequiresNotNull(other, nameof(other));

            // Equality combines the base exception data with the descriptor, so both must match.
            return base.Equals(other) && _resolverDescriptor.Equals(other._resolverDescriptor);
        }

        // === Private part

        #region <<Private part>> --------------------------------------------------------------------------------------

        /// <summary>
        /// Makes a deep clone of this object.
        /// </summary>
        /// <returns>Deep clone of this object.</returns>
        [NotNull]
        private EasyUAResolverAccessEventArgs DeepClone()
        {
            // The copy constructor both checks the source for null and copies it.
            return new EasyUAResolverAccessEventArgs(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This pairs with ShouldSerializeResolverDescriptor for designer reset and persistence.
        /// </summary>
        private void ResetResolverDescriptor()
        {
            ResolverDescriptor = UAPubSubResolverDescriptor.Null;
        }

        /// <summary>
        /// The comparison uses the overloaded operator, so it is by value.
        /// </summary>
        private bool ShouldSerializeResolverDescriptor()
        {
            return ResolverDescriptor != UAPubSubResolverDescriptor.Null;
        }

        #endregion

        //=== Private Instance Fields

        #region <<Private Instance Fields>> --------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPubSubResolverDescriptor _resolverDescriptor;

        #endregion
    }
}
