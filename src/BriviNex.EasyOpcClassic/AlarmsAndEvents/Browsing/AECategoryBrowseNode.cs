using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <content>
    /// The <see cref="AECategoryBrowseNode"/> class.
    /// </content>
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AECategoryBrowseNode : IAECategoryBrowseNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryBrowseNode"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="categoryElement">The information about the OPC-A&amp;E category.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AECategoryBrowseNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] AECategoryElement categoryElement)
            : this(serverDescriptor, categoryElement.CategoryId, categoryElement)
        {
            // Both the null checks here run through the private constructor, which also checks the
            // server descriptor. The category ID is taken from the element, so this node and one
            // built from the same server and ID without an element are not equal, because equality
            // also compares the element.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(categoryElement, nameof(categoryElement));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryBrowseNode"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="categoryId">The event category ID.</param>
        public AECategoryBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId)
            : this(serverDescriptor, categoryId, null)
        {
            // With this constructor CategoryElement stays null, so the node carries only the ID.
            // Equality and hashing treat null as a distinct element value.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryBrowseNode"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="categoryId">The event category ID.</param>
        /// <param name="categoryElement">The information about the OPC-A&amp;E category. If null, it will be fetched as needed using OPC browsing.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private AECategoryBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId,
            [CanBeNull] AECategoryElement categoryElement)
        {
            // This is the only place the properties are assigned. They have private setters and
            // nothing else in the class writes them, so the hash code stays stable once the node
            // is built.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
            CategoryElement = categoryElement;
        }

        /// <summary>
        /// Performs an equality check on two values of type <see cref="AECategoryBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>true</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AECategoryBrowseNode left, [CanBeNull] AECategoryBrowseNode right)
        {
            // This resolves to the static object.Equals, which returns true for two nulls and
            // false for one null. Otherwise it calls the virtual Equals(object), so the operator
            // and Equals always agree.
            return Equals(left, right);
        }

        /// <summary>
        /// Performs an inequality check on two values of type <see cref="AECategoryBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>false</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>true</c> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AECategoryBrowseNode left, [CanBeNull] AECategoryBrowseNode right)
        {
            // This mirrors the == operator through object.Equals, so != is always the exact
            // negation of ==.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E category.
        /// </summary>
        /// <value>
        /// Information about the OPC-A&amp;E category.
        /// </value>
        [CanBeNull]
        [Description("Gets the information about the OPC-A&amp;E category.")]
        [DefaultValue(null)]
        public AECategoryElement CategoryElement { get; private set; }

        /// <summary>
        /// Gets the event category ID.
        /// </summary>
        /// <value>
        /// The event category ID.
        /// </value>
        [Description("Gets the event category ID.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(UInt32.MaxValue - 1L)]
        [ValidValue((long)UInt32.MaxValue)]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(UInt32.MaxValue + 1L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        public long CategoryId { get; private set; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        /// <value>
        /// The OPC server descriptor.
        /// </value>
        [NotNull]
        [Description("Gets the OPC server descriptor.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal, because the instance itself exists.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only the exact runtime type can compare equal, so a derived node is never equal to a
            // base node with the same values. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the types were just found identical.
            return Equals((AECategoryBrowseNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return ServerDescriptor.GetHashCode() * 397 ^ (CategoryElement?.GetHashCode() ?? 0) ^ CategoryId.GetHashCode();
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The ID is formatted with the default "G" format, so no group separators are added.
            // For example, 1000 renders as "1000". The culture could only affect a negative sign.
            return CategoryId.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Determines whether the specified <see cref="AECategoryBrowseNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="AECategoryBrowseNode" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AECategoryBrowseNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AECategoryBrowseNode other)
        {
            // Callers reach this only through Equals(object) after the null check. The check
            // guards direct calls from derived types.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // These are the same three fields that feed GetHashCode. If a field is added to one,
            // it must be added to the other, or equal nodes could hash differently.
            return
                // ServerDescriptor.
                ServerDescriptor == other.ServerDescriptor &&
                // CategoryElement.
                Equals(CategoryElement, other.CategoryElement) &&
                // CategoryId.
                CategoryId == other.CategoryId;
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // This holds because every constructor path ends in the private constructor, which
            // rejects a null server descriptor.
            Contract.Invariant(ServerDescriptor != null);
        }
    }
}
