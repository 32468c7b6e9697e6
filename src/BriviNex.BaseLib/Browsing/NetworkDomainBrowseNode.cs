using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a node of an entry in a computer browser.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public class NetworkDomainBrowseNode
    {
        /// <summary />
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NetworkDomainBrowseNode([NotNull] string domainName)
        {
            // An empty name is allowed here, and IsNetwork reports true for it.
            ContractUtils.RequiresNotNull(domainName, "domainName");
            DomainName = domainName;
        }

        /// <summary />
        public static bool operator ==([CanBeNull] NetworkDomainBrowseNode left, [CanBeNull] NetworkDomainBrowseNode right)
        {
            // Null on both sides compares equal through the static object.Equals.
            return Equals(left, right);
        }


        /// <summary />
        public static bool operator !=([CanBeNull] NetworkDomainBrowseNode left, [CanBeNull] NetworkDomainBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// DomainName must never be null, because GetHashCode and ToString use it without a check.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(DomainName != null);
        }

        #region Public Properties


        /// <summary>
        /// The name of the domain.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the domain.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DomainName
        {
            get;
            private set;
        }
        #endregion


        #region Public "Classification" Properties


        /// <summary>
        /// Determines whether the node represents a network.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the node represents a network.")]
        public bool IsNetwork
        {
            // ReSharper disable once ConvertPropertyToExpressionBody
            get { return this.DomainName.IsEmpty(); }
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
            // Nodes of different runtime types never compare equal, even when their names match.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((NetworkDomainBrowseNode)obj);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return DomainName.GetHashCode();
        }


        /// <summary>
        /// Returns a string that represents the current node.
        /// </summary>
        public override string ToString()
        {
            return DomainName;
        }

        #endregion


        #region Protected Methods


        /// <summary>
        /// Determines whether the current domain node is equal to another domain node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] NetworkDomainBrowseNode other)
        {
            // Callers reach this only with a non-null node of the same runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return DomainName == other.DomainName;
        }
        #endregion
    }
}
