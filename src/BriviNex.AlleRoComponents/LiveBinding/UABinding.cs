using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.LiveBinding.Internal;
using BriviNex.EasyOpc.UA.LiveMapping;
using C = System.Diagnostics.Contracts.Contract;

namespace BriviNex.EasyOpc.UA.LiveBinding
{
    /// <summary>
    /// A class that represents a data binding connecting a .NET control to an OPC-UA server.
    /// </summary>
    [ComVisible(false), CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    #if !BriviNex_NoObsolete && !BriviNex_NoObsolete1
    [Obsolete("This class is only made available to assist in migrating older code.")]
    #endif
    [TypeConverter(typeof(UADataBindingTypeConverter))]
    public /* explicit(ClassesMustBeUnsealed) */ class UABinding : MappingBinding
    {
        /// <summary>
        /// Default value for the <see cref="EndpointDescriptor"/> property, formatted for
        /// use in the <see cref="UADataBindingFactory.MakeFormattedDataBinding"/> method.
        /// </summary>
        public const string DefaultAsString = "";

        #region Private Static Fields

        // More constraints in the invariant section below.
        [NotNull]
        private static readonly UAEndpointDescriptor DefaultEndpointDescriptor = new UAEndpointDescriptor();

        #endregion

        #region Private Fields

        // More constraints in the invariant section below.
        #pragma warning disable 169 // "Never used" - seems to be a bug in compiler, property is being used
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEndpointDescriptor _endpointDescriptor;
        #pragma warning restore 169

        /// <summary>
        /// Set while the invariant is being evaluated, or while a property change suspends it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _evaluatingInvariant;

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinding"/> class with default property values.
        /// </summary>
        protected UABinding()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinding"/> class as a copy of another binding.
        /// </summary>
        protected UABinding([NotNull] UABinding binding)
            : base(binding)
        {
            C.Requires<ArgumentNullException>(binding != null, "binding");
            EndpointDescriptor = new UAEndpointDescriptor(binding.EndpointDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinding"/> class with the specified container.
        /// </summary>
        protected UABinding([NotNull] IContainer container)
            : base(container)
        {
            C.Requires<ArgumentNullException>(container != null, "container");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinding"/> class with the specified endpoint.
        /// </summary>
        protected UABinding([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            C.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            EndpointDescriptor = endpointDescriptor;
        }

        #endregion

        /// <summary>
        /// Determines whether two specified instances of the <see cref="UABinding"/> class are equal.
        /// </summary>
        /// <param name="left">First object to compare, or <see langword="null"/>.</param>
        /// <param name="right">The second object to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left" /> and <paramref name="right" /> are equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] UABinding left, [CanBeNull] UABinding right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UABinding"/> class are not equal.
        /// </summary>
        /// <param name="left">First object to compare, or <see langword="null"/>.</param>
        /// <param name="right">The second object to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] UABinding left, [CanBeNull] UABinding right)
        {
            return !object.Equals(left, right);
        }

        #region Public Properties

        #region Obsolete Properties

        /// <summary>
        /// The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.
        /// </summary>
        /// <remarks>
        /// This is an ambient property; setting it from within the
        /// <see cref="System.ComponentModel.ISupportInitialize.BeginInit"/>
        /// and <see cref="ISupportInitialize.EndInit"/> methods signals that all bindings that do not have value for the property
        /// and that are descendants of the object that controls the batch initialization shall get the new value.
        /// </remarks>
        [Category("Binding")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DefaultValue((string) null)]
        [Description("The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.")]
        // False positive: return value would be not null if a non-null value was given
        [CanBeNull]
        public new UABindingGroup BindingGroup
        {
            get { return (UABindingGroup) base.BindingGroup; }
            set
            {
                bool wasEvaluatingInvariant = _evaluatingInvariant;
                _evaluatingInvariant = true;
                base.BindingGroup = value;
                _evaluatingInvariant = wasEvaluatingInvariant;
                ContractInvariantMethod();
            }
        }

        /// <summary>
        /// Used mapper.
        /// </summary>
        /// <remarks>
        /// This is a run-time only property.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        // False positive: return value would be not null if a non-null value was given
        [CanBeNull]
        public UAClientMapper CurrentMapper
        {
            get { return (UAClientMapper) base.CurrentMapper; }
        }

        /// <summary>
        /// Used mapping.
        /// </summary>
        /// <remarks>
        /// This is a run-time only property.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        // False positive: return value would be not null if a non-null value was given
        [CanBeNull]
        public UAMapping CurrentMapping
        {
            get { return (UAMapping) base.CurrentMapping; }
        }

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        [Category("Source")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(typeof(UAEndpointDescriptor), DefaultAsString)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                C.Ensures(C.Result<UAEndpointDescriptor>() != null);
                return _endpointDescriptor;
            }

            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                C.Requires<ArgumentNullException>(value != null, "value");
                bool wasEvaluatingInvariant = _evaluatingInvariant;
                _evaluatingInvariant = true;
                UAEndpointDescriptor oldEndpointDescriptor = _endpointDescriptor;
                if (ObjectUtilities.IsNotNull(_endpointDescriptor))
                    _endpointDescriptor.PropertyChanged -= EndpointDescriptorOnPropertyChanged;
                _endpointDescriptor = value;
                _endpointDescriptor.PropertyChanged += EndpointDescriptorOnPropertyChanged;
                // And now send a single notification for the whole property
                if (EndpointDescriptor != oldEndpointDescriptor)
                    OnPropertyChanged("EndpointDescriptor");
                _evaluatingInvariant = wasEvaluatingInvariant;
                ContractInvariantMethod();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a string that represents the current object.
        /// </summary>
        /// <returns>Text that represents the object. This text can be passed to <see cref="UADataBindingFactory.MakeFormattedDataBinding(object,object,string,string)"/>
        /// method of <see cref="UADataBinding"/> class.</returns>
        public string ToLongString()
        {
            return String.Concat(ToString(), ";EndpointDescriptor=", EndpointDescriptor);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <see langword="true"/> if the specified object is equal to the current object;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UABinding other)
        {
            C.Requires<ArgumentNullException>(other != null, "other");
            return base.Equals(other)
                   && _endpointDescriptor.Equals(other._endpointDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinding"/> class
        /// with default property values.
        /// </summary>
        protected /* sealed */ override void Construct()
        {
            base.Construct();
            ResetEndpointDescriptor(); // to ensure the invariants
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the specified object is equal to the current object;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABinding) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        protected override int GetHashCode2()
        {
            unchecked
            {
                int result = base.GetHashCode2();
                result = (result * 397) ^ _endpointDescriptor.GetHashCode();
                return result;
            }
        }

        #region Private Methods

        private void EndpointDescriptorOnPropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            C.Requires<ArgumentNullException>(sender != null, "sender");
            C.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

            // The ".", which is the only difference from the two-parameter version, is used to compose a "deeper" event
            base.OnPropertyChanged("EndpointDescriptor." + propertyChangedEventArgs.PropertyName);
        }

        private void ResetEndpointDescriptor()
        {
            C.Ensures(_endpointDescriptor != null);
            EndpointDescriptor = new UAEndpointDescriptor(DefaultEndpointDescriptor); // must copy
        }

        private bool ShouldSerializeEndpointDescriptor()
        {
            return EndpointDescriptor != DefaultEndpointDescriptor;
        }

        #endregion

        [ContractInvariantMethod]
        protected override void ContractInvariantMethod()
        {
            base.ContractInvariantMethod();
            if (!_evaluatingInvariant)
            {
                _evaluatingInvariant = true;
                try
                {
                    C.Invariant(DefaultEndpointDescriptor != null);
                    C.Invariant(_endpointDescriptor != null);
                }
                finally
                {
                    _evaluatingInvariant = false;
                } // finally
            }
        } // ContractInvariantMethod
    } // class UABinding
}
