using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.LiveBinding
{
    /// <summary>
    /// A specialized <see cref="MappingBinding"/> to be embedded in a <see cref="CommonBinder"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class CommonBinding : MappingBinding
    {
        /// <summary>
        /// Default value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        private static readonly ServerDescriptor DefaultServerDescriptor = ServerDescriptor.Null;

        // The constructors that the derived bindings call.
        protected CommonBinding()
        {
        }

        protected CommonBinding([NotNull] CommonBinding binding)
            : base(binding)
        {
        }

        protected CommonBinding([NotNull] IContainer container)
            : base(container)
        {
        }

        protected CommonBinding([NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ServerDescriptor = serverDescriptor;
        }

        /// <summary>
        /// Compares equality of two CommonBinding instances.
        /// </summary>
        /// <returns>True if one instance is equal to another one according to our criteria.</returns>
        public static bool operator ==([CanBeNull] CommonBinding left, [CanBeNull] CommonBinding right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Compares non-equality of two CommonBinding instances.
        /// </summary>
        /// <returns>True if one instance is not equal to another one according to our criteria.</returns>
        public static bool operator !=([CanBeNull] CommonBinding left, [CanBeNull] CommonBinding right)
        {
            return !Equals(left, right);
        }

        /// <inheritdoc/>
        protected override void Construct()
        {
            // Default values for properties
            base.Construct();
            ResetServerDescriptor();

            this.ServerFamilies = ServerFamilies.All;
        }

        /// <summary>
        /// Indicates whether the current CommonBinding instance is equal to another one,
        /// without performing type conversion.
        /// </summary>
        /// <param name="other">CommonBinding instance to be compared for equality with the current instance.</param>
        /// <returns>True if the current instance is equal to the other one.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] CommonBinding other)
        {
            Contract.Requires<ArgumentNullException>(other != null, nameof(other));

            if (!base.Equals(other))
                return false;
            if (this.ServerDescriptor != other.ServerDescriptor)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">An <see cref="System.Object"/> instance to compare with this instance.</param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((CommonBinding) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </summary>
        /// <returns>A hash code for the current <see cref="System.Object"/>.</returns>
        protected override int GetHashCode2()
        {
            return base.GetHashCode2() ^ this.ServerDescriptor.GetHashCode();
        }

        #region Private Methods

        /// <summary>
        /// Called when a property on the <see cref="ServerDescriptor"/> object changes.
        /// </summary>
        private void ServerDescriptorOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, nameof(sender));
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, nameof(propertyChangedEventArgs));

            OnPropertyChanged(nameof(ServerDescriptor));
        }

        /// <summary>
        /// Resets the <see cref="ServerDescriptor"/> property to default value.
        /// </summary>
        private void ResetServerDescriptor()
        {
            ServerDescriptor = new ServerDescriptor(DefaultServerDescriptor);
        }

        /// <summary>
        /// Determines whether the <see cref="ServerDescriptor"/> property needs to be serialized.
        /// </summary>
        /// <returns>True if the <see cref="ServerDescriptor"/> property needs to be serialized.</returns>
        private bool ShouldSerializeServerDescriptor()
        {
            return this.ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion

        #region Contract Invariant Methods

#if CONTRACTS_FULL

        /// <summary>
        /// Contract invariant object.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private void ObjectInvariant()
        {
            // ReSharper disable ImplicitlyCapturedClosure

            Contract.Invariant(DefaultServerDescriptor != null);

            Contract.Invariant(this._serverDescriptor != null);

            // ReSharper restore ImplicitlyCapturedClosure
        }

#endif

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing field for <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor;

        #endregion

        #region Public Properties

        /// <summary>
        /// The current mapper for the associated component.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new CommonMapper CurrentMapper
        {
            get { return (CommonMapper) base.CurrentMapper; }
        }

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        [Category("Source")]
        [Description("Contains information necessary to identify " +
                     "and connect to an OPC server, such as the server's ProgID.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ProgID")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                return this._serverDescriptor;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                Contract.Ensures(this._serverDescriptor != null);

                // Hook back to what we have - in order to fire change events for us
                var oldValue = this._serverDescriptor;
                if (ObjectUtilities.IsNotNull(oldValue))
                    oldValue.PropertyChanged -= ServerDescriptorOnPropertyChanged;
                this._serverDescriptor = value;
                this._serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;

                if (this.ServerDescriptor != oldValue)
                    OnPropertyChanged(nameof(this.ServerDescriptor));
            }
        }

        /// <summary>
        /// OPC server families.
        /// </summary>
        [Browsable(false)]
        [Category("Source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ServerFamilies ServerFamilies
        {
            get { return this._serverFamilies; }
            set { this._serverFamilies = value; }
        }

        /// <summary>
        /// Backing field for <see cref="ServerFamilies"/> property.
        /// </summary>
        private ServerFamilies _serverFamilies;

        #endregion
    }
}
