using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing.Internal
{
    /// <summary>
    /// An OPC-UA endpoint browse node.
    /// </summary>
    [Facet("BriviNex.EasyOpc.UA.Forms.Internal.UAEndpointBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [CLSCompliant(true), System.Runtime.InteropServices.ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAEndpointBrowseNode : EndpointBrowseNode, ICloneable, IUAEndpointBrowseNode
    {
        /// <summary>
        /// The application element backing field. See the associated <see cref="ApplicationElement" />
        /// property.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UAApplicationElement _applicationElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseNode"/> class.
        /// </summary>
        /// <param name="applicationElement">
        /// Application element. See the <see cref="UAEndpointBrowseNode.ApplicationElement"/> property.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="applicationElement" /> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public UAEndpointBrowseNode([NotNull] UAApplicationElement applicationElement)
            : this((UAEndpointDescriptor)applicationElement.DiscoveryUriString, applicationElement, Guid.Empty)
        {
            // This check runs after the chained constructor, which has already read
            // DiscoveryUriString from the argument. The descriptor comes from an explicit
            // conversion of that string, and the uniquifier starts as Guid.Empty.
            ContractUtils.RequiresNotNull(applicationElement, "applicationElement");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseNode" /> class.
        /// </summary>
        /// <param name="endpointBrowseNode">An UA-Endpoint browse node to copy the properties from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UAEndpointBrowseNode([NotNull] UAEndpointBrowseNode endpointBrowseNode)
            : this(new UAEndpointDescriptor(endpointBrowseNode.EndpointDescriptor),
                endpointBrowseNode.ApplicationElement == null ? null : new UAApplicationElement(endpointBrowseNode.ApplicationElement),
                endpointBrowseNode.Uniquifier)
        {
            // The descriptor and the application element are copied into new instances, but the
            // uniquifier is kept. This is unlike Duplicate, which gives the new node a fresh
            // uniquifier.
            ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. See the <see cref="UAEndpointBrowseNode.EndpointDescriptor"/> property.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor" /> is <c>null</c>.</exception>
        public UAEndpointBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor)
            : this(endpointDescriptor, null, Guid.Empty)
        {
            // No application element is given, so ApplicationName stays null and the uniquifier is
            // Guid.Empty.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseNode" /> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. See the <see cref="EndpointBrowseNode.EndpointDescriptor" /> property.
        /// </param>
        /// <param name="applicationElement">
        /// Application element. See the <see cref="ApplicationElement"/> property.
        /// </param>
        /// <param name="uniquifier">
        /// The uniquifier. See the <see cref="Uniquifier"/> property.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor" /> is <c>null</c>.</exception>
        public UAEndpointBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor,
            [CanBeNull] UAApplicationElement applicationElement, Guid uniquifier)
            : base(endpointDescriptor, applicationElement == null ? null : applicationElement.ApplicationName)
        {
            // The base constructor has already received the application name. The
            // ApplicationElement setter below writes the same value again, keeping the element and
            // the name in step.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");

            // Assigning through the property rather than the field also refreshes
            // base.ApplicationName.
            ApplicationElement = applicationElement;
            Uniquifier = uniquifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseNode" /> class.
        /// </summary>
        /// <param name="endpointDescriptorString">
        /// String representation of UA-Endpoint descriptor.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptorString" /> is <c>null</c>.</exception>
        internal UAEndpointBrowseNode([NotNull] string endpointDescriptorString)
            : this(new UAEndpointDescriptor(endpointDescriptorString))
        {
            // The string is parsed by the UAEndpointDescriptor constructor before this check runs.
            ContractUtils.RequiresNotNull(endpointDescriptorString, "endpointDescriptorString");
        }

        /// <summary>
        /// A uniquifier which allows to uniquely distinguish the node should all other parameters be equal.
        /// </summary>
        [Description("Allows to uniquely distinguish the node should all other parameters be equal.")]
        [DefaultValue(typeof(Guid), "")]
        public Guid Uniquifier { get; private set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public object Clone()
        {
            // A clone keeps the same uniquifier, so it is not told apart from the original the way
            // a duplicate is.
            return DeepClone();
        }

        /// <summary>
        /// Gets the OPC-UA endpoint descriptor.
        /// </summary>
        [Description("Gets the OPC-UA endpoint descriptor.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public new UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                // The cast relies on every descriptor stored through this class's constructors and
                // setter being a UAEndpointDescriptor.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                // ReSharper disable once RedundantBaseQualifier -- Need for .NET 4.0, otherwise CS0411
                return (UAEndpointDescriptor)base.EndpointDescriptor;
            }
            protected set
            {
                // The invariant that EndpointDescriptor is never null depends on this check.
                ContractUtils.RequiresNotNull(value, "value");
                // ReSharper disable once RedundantBaseQualifier -- Need for .NET 4.0, otherwise CS0411
                base.EndpointDescriptor = value;
            }
        }

        /// <summary>
        /// Gets the information about the OPC-UA application.
        /// </summary>
        /// <value>The application description.</value>
        [Description("Gets the information about the OPC-UA application.")]
        [CanBeNull]
        [DefaultValue(null)]
        public UAApplicationElement ApplicationElement
        {
            get { return _applicationElement; }
            protected set
            {
                _applicationElement = value;
                // Clearing the element also clears the application name, so the name never
                // outlives its element.
                base.ApplicationName = _applicationElement == null ? null : _applicationElement.ApplicationName;
            }
        }

        /// <summary>
        /// Creates a copy of this object that is different (has different <see cref="Uniquifier" />), but otherwise identical.
        /// </summary>
        public IUAEndpointBrowseNode Duplicate()
        {
            // MemberwiseClone copies references, so the duplicate shares the descriptor and
            // application element objects with this node.
            UAEndpointBrowseNode newEndpointBrowseNode = DeepClone();
            // The fresh uniquifier is the only thing that lets Equals and MatchNode tell the
            // duplicate apart from its source.
            newEndpointBrowseNode.Uniquifier = Guid.NewGuid();
            return newEndpointBrowseNode;
        }

        /// <summary>
        /// Returns true if <paramref name="left" /> and <paramref name="right" /> are equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        public static bool operator ==([CanBeNull] UAEndpointBrowseNode left, [CanBeNull] UAEndpointBrowseNode right)
        {
            // With two arguments this call resolves to the static object.Equals. That handles a
            // null on either side, then calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Returns true if <paramref name="left" /> and <paramref name="right" /> are not equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        public static bool operator !=([CanBeNull] UAEndpointBrowseNode left, [CanBeNull] UAEndpointBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// It is important that while endpoint browse nodes may be equal, their matching endpoints address space nodes may 
        /// not. Accidentally treating non-matching nodes as equal may lead to undesired effects, e.g. inability to expand 
        /// certain branches. That's why the <see cref="Uniquifier"/> is compared as well.
        /// 
        /// Comparison includes the difference between <see cref="ApplicationElement"/> being present
        /// or not, but does not include comparison of <see cref="ApplicationElement"/> when both are
        /// present and not <c>null</c>.
        /// </remarks>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEndpointBrowseNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The uniquifier is left out of the hash, so duplicates share a hash code while
                // still comparing unequal. That is allowed for hash codes.
                int result = base.GetHashCode();
                result ^= EndpointDescriptor.GetHashCode();
                result ^= ApplicationElement == null ? 0 : 1;
                return result;
            }
        }

        /// <summary>
        /// Gets a <see cref="T:System.String"/> representation for this instance.
        /// </summary>
        /// <returns>
        /// <see cref="T:System.String"/> that represents this instance.
        /// </returns>
        /// <remarks>This method returns <see cref="EndpointDescriptor"/> string representation.</remarks>
        public override string ToString()
        {
            return EndpointDescriptor.ToString();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAEndpointBrowseNode other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The &= operator does not short-circuit, so every comparison below runs even after a
            // mismatch.
            bool result = base.Equals(other);
            result &= EndpointDescriptor == other.EndpointDescriptor;
            result &= ApplicationElement == null ?
                other.ApplicationElement == null : other.ApplicationElement != null;
            result &= BaseLib.Utilities.Internal.GuidUtilities.Match(Uniquifier, other.Uniquifier);
            return result;
        }

        [NotNull]
        UAEndpointBrowseNode DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointBrowseNode>();

            // The copy shares references with this node, and every field keeps its value,
            // including Uniquifier.
            var uaEndpointBrowseNode = (UAEndpointBrowseNode)MemberwiseClone();

            return uaEndpointBrowseNode;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        void ObjectInvariant()
        {
        }
    }
}
