using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.LiveMapping;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.LiveBinding
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Serves as a base class for all common binding types.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class CommonBinding : MappingBinding
    {
        /// <summary>
        /// Shared reference value for the default descriptor; ResetServerDescriptor copies it
        /// rather than assigning it, so later edits to a binding's descriptor never change this
        /// instance.
        /// </summary>
        [NotNull]
        private static readonly ServerDescriptor DefaultServerDescriptor = ServerDescriptor.Null;

        /// <summary>
        /// Must stay non-null after construction; the object invariant below checks this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonBinding"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is intended for use by other bindings only.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected CommonBinding([NotNull] CommonBinding binding)
            : base(binding)
        {
            // The base constructor has already run with the argument by the time this check
            // executes, so a null argument may fail inside the base before this check reports it.
            ContractUtils.RequiresNotNull(binding, "binding");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonBinding"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is intended for use by the Visual Studio Designer.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected CommonBinding([NotNull] IContainer container)
            : base(container)
        {
            // Checked after the base constructor has run, as in the copy constructor above.
            ContractUtils.RequiresNotNull(container, "container");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonBinding"/> class.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor (containing the ProgID of the OPC server).</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected CommonBinding([NotNull] ServerDescriptor serverDescriptor)
            : base()
        {
            // The descriptor is only checked here; this constructor calls the parameterless base
            // constructor and never passes the argument to it.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        }

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // Keeps the static default non-null, because reset and the serialization check both
            // dereference or compare against it.
            Contract.Invariant(DefaultServerDescriptor != null);
        }

        #region Operators

        /// <summary>
        /// Implements operator ==.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>true if the two objects are equal.</returns>
        /// <remarks>
        /// Under normal circumstances, this can be a simple call to the <see cref="M:Object.Equals(object,object)"/>
        /// method, because this is the implementation that C# compiler itself provides.
        /// However, CA1046 analysis rule caused us to create and override additional equality members instead
        /// of inheriting them.
        /// These may or may not be added to another overload, and so we need to provide our own version.
        /// </remarks>
        public static bool operator ==(
            [CanBeNull] CommonBinding left, [CanBeNull] CommonBinding right)
        {
            // Uses the static Object.Equals, which handles null and reference identity before it
            // calls the virtual Equals. Calling == on the operands here would recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements operator !=.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>false if the two objects are equal.</returns>
        /// <remarks>
        /// Under normal circumstances, this can be a simple call to the <see cref="M:Object.Equals(object,object)"/>
        /// method, because this is the implementation that C# compiler itself provides.
        /// However, CA1046 analysis rule caused us to create and override additional equality members instead
        /// of inheriting them.
        /// These may or may not be added to another overload, and so we need to provide our own version.
        /// </remarks>
        public static bool operator !=(
            [CanBeNull] CommonBinding left, [CanBeNull] CommonBinding right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true for
            // the same pair.
            return !Equals(left, right);
        }

        #endregion // Operators

        /// <summary>
        /// Gets the current mapper of the binding.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new CommonMapper CurrentMapper
        {
            // Direct cast, not as: a mapper that is not a CommonMapper throws
            // InvalidCastException, while a null mapper passes through as null.
            get { return (CommonMapper) base.CurrentMapper; }
        }

        /// <summary>
        /// Gets or sets a value identifying an OPC server.
        /// </summary>
        /// <value>
        /// OPC server descriptor (containing the ProgID of the OPC server).
        /// </value>
        [Category("Source")]
        [NotNull, PropertyBehavior(true)]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                // Promises a non-null result to contract checkers and callers such as
                // GetHashCode2, which dereference the value without a null check.
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return default(ServerDescriptor);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected with ArgumentNullException, which matches the InvalidValue
                // attribute on the property.
                ContractUtils.RequiresNotNull(value, "value");
                Contract.Ensures(_serverDescriptor != null);
            }
        }

        /// <summary>
        /// Gets or sets a set of server families to search in the specified order.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Source")]
        protected ServerFamilies ServerFamilies { get; set; }

        /// <summary>
        ///  Called by MappingBinding when [Re]construction of the object is needed.
        /// </summary>
        protected override void Construct()
        {
            // The base class resets its own state first, so that derived defaults are applied on
            // top of it and not overwritten.
            base.Construct();
            // Reset all properties to their default values here.
            ResetServerDescriptor();
            // The search order goes back to the library default on every reconstruction, not only
            // at creation.
            ServerFamilies = ServerFamilies.Default;
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] CommonBinding other)
        {
            // This typed overload expects a non-null argument of the same runtime type; Equals2
            // makes sure of both before it calls it.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Determines whether the current instance of the object is equal to <paramref name="obj"/> or not.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected override bool Equals2(object obj)
        {
            // Order matters: the null test comes before obj.GetType(), which would otherwise
            // throw.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, not "is". A base instance and a derived instance are never equal,
            // which keeps equality symmetric across the hierarchy.
            if (obj.GetType() != GetType()) return false;
            return Equals((CommonBinding) obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        protected override int GetHashCode2()
        {
            // XOR-combines with the base hash. Because ServerDescriptor is mutable, changing it
            // while the binding sits in a hash set or dictionary leaves it in the wrong bucket.
            var hashCode = base.GetHashCode2();
            // ReSharper disable NonReadonlyFieldInGetHashCode
            hashCode ^= ServerDescriptor.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
            return hashCode;
        }

        /// <summary>
        /// Resets the server descriptor to its default value.
        /// </summary>
        protected void ResetServerDescriptor()
        {
            // Copies the default so the shared static instance is never aliased and changed
            // through this binding.
            ServerDescriptor = new ServerDescriptor(DefaultServerDescriptor);
        }

        /// <summary>
        /// Tells if the ServerDescriptor should be serialized.
        /// </summary>
        protected bool ShouldSerializeServerDescriptor()
        {
            // Uses ServerDescriptor's own inequality against the default, so a value that only
            // equals the default is left out of designer serialization.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor and setter must leave _serverDescriptor assigned, or this
            // invariant fails.
            Contract.Invariant(_serverDescriptor != null);
        }

        /// <summary>
        /// Handler signature for descriptor PropertyChanged notifications; both arguments must be
        /// non-null.
        /// </summary>
        private void ServerDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }
    }
}
