/*
 * Represents one host in a browse tree by its name, optionally with a HostElement holding data
 * gathered about that host. An empty name, AnyHostName, means any host. Any and Local build new
 * nodes on each access, and those compare equal by value rather than by reference.
 * FromComputerBrowseNode maps null or any-computer nodes to Any, local ones to Local, and others
 * to a lower-cased machine name. Equality needs the exact same runtime type, an ordinal match on
 * host name and equal host elements, while hashing uses the name alone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a host node.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Facet("BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.HostBrowseNodeContent, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public class HostBrowseNode
    {
        /// <summary>
        /// An empty host name means non-specific host.
        /// </summary>
        public const string AnyHostName = "";

        /// <summary />
        public HostBrowseNode([NotNull] string hostName)
            : this(hostName, null)
        {
            // This check runs after the chained constructor, which checks the name as well.
            ContractUtils.RequiresNotNull(hostName, "hostName");
        }

        /// <summary />
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public HostBrowseNode([NotNull] HostElement hostElement)
            : this(hostElement.HostName, hostElement)
        {
            ContractUtils.RequiresNotNull(hostElement, "hostElement");
            // A host element whose HostName is null is rejected with ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(hostElement.HostName != null);
        }


        /// <summary />
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected HostBrowseNode([NotNull] string hostName, [CanBeNull] HostElement hostElement)
        {
            // Every public constructor ends here, so this is where the non-null name rule holds
            // for each instance; HostElement may be null.
            ContractUtils.RequiresNotNull(hostName, "hostName");
            HostName = hostName;
            HostElement = hostElement;
        }

        /// <summary>
        /// Represents the "any host" node, which signifies that the node represents an object on any host.
        /// </summary>
        [NotNull]
        public static HostBrowseNode Any
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<HostBrowseNode>();
                // A new instance is built on every access, so test for it with ==, Equals or
                // IsAny, not ReferenceEquals.
                return new HostBrowseNode(AnyHostName);
            }
        }


        /// <summary>
        /// Represents the local machine.
        /// </summary>
        [NotNull]
        public static HostBrowseNode Local
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<HostBrowseNode>();
                // Under the ordinal equality below, this node equals only nodes named exactly
                // "localhost", even though IsLocal may be true for other names.
                return new HostBrowseNode("localhost");
            }
        }


        /// <summary />
        public static bool operator ==([CanBeNull] HostBrowseNode left, [CanBeNull] HostBrowseNode right)
        {
            return Equals(left, right);
        }


        /// <summary />
        public static bool operator !=([CanBeNull] HostBrowseNode left, [CanBeNull] HostBrowseNode right)
        {
            return !Equals(left, right);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Read by the Code Contracts tooling; GetHashCode and ToString depend on a non-null
            // name.
            System.Diagnostics.Contracts.Contract.Invariant(HostName != null);
        }


        /// <summary />
        [NotNull]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static HostBrowseNode FromComputerBrowseNode([CanBeNull] ComputerBrowseNode computerBrowseNode)
        {
            ContractUtils.EnsuresNotNullResult<HostBrowseNode>();
            // A null input is treated like an any-computer node, so this method never returns
            // null.
            if (computerBrowseNode == null || computerBrowseNode.IsAny)
                return Any;
            // The local test runs before the name is copied, so a local computer node becomes the
            // "localhost" form, not its machine name.
            if (computerBrowseNode.IsLocal)
                return Local;
            // Example: machine names "BUILD01" and "Build01" both give a node named "build01", so
            // the two nodes are equal despite the ordinal comparison used by Equals.
            return new HostBrowseNode(computerBrowseNode.MachineName.ToLowerInvariant());
        }

        #region Public Properties


        /// <summary>
        /// Contains information gathered about a host.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains information gathered about a host.")]
        public HostElement HostElement
        {
            get;
            private set;
        }


        /// <summary>
        /// The name of the host.
        /// </summary>
        [DefaultValue("localhost")]
        [Description("The name of the host.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string HostName
        {
            get;
            private set;
        }
        #endregion


        #region Public "Classification" Properties


        /// <summary>
        /// Determines whether the node represents a non-specific host.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the node represents a non-specific host.")]
        public bool IsAny
        {
            // ReSharper disable once ConvertPropertyToExpressionBody
            [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
            get { return this.HostName == AnyHostName; }
        }


        /// <summary>
        /// Determines whether the host name is a local host.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the host name is a local host.")]
        public bool IsLocal
        {
            // The name counts as local if either helper check holds; this is computed on every
            // read, not stored.
            get { return HostNameUtilities.IsLocalHostOrAddress(this.HostName) || HostNameUtilities.IsThisComputerName(this.HostName); }
        }
        #endregion


        #region Public Methods


        /// <summary>
        /// Determines whether a specified object is equal to this node.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type check, so a subclass instance never equals a base instance with the
            // same name; this keeps Equals symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((HostBrowseNode)obj);
        }


        /// <summary>
        /// Host name match.
        /// </summary>
        public bool HostNameMatch([NotNull] string otherHostName)
        {
            ContractUtils.RequiresNotNull(otherHostName, "otherHostName");
            // Matching is done by HostNameUtilities.Match, so it follows that helper's rules, not
            // the ordinal comparison used by Equals.
            return HostNameUtilities.Match(this.HostName, otherHostName);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return HostName.GetHashCode();
        }


        /// <summary>
        /// Returns a string that represents the current node.
        /// </summary>
        public override string ToString()
        {
            // The Any node prints as an empty string.
            return HostName;
        }

        #endregion


        #region Protected Methods


        /// <summary>
        /// Determines whether the current host node is equal to another host node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] HostBrowseNode other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Nodes with the same name but unequal host elements are not equal; hashing on the
            // name alone stays consistent, because equal nodes always share a name.
            return string.Equals(this.HostName, other.HostName, StringComparison.Ordinal) &&
                   Equals(this.HostElement, other.HostElement);
        }
        #endregion
    }
}
