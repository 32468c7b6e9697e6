using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Persistence.Stores.Extensions;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Defines the context for mapping of classes and their members to and from an <i>OPC DA</i> server,
    /// based on the entire context at the site of the mapped member.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAMappingContext : CommonMappingContext
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAMappingContext"/> class.
        /// </summary>
        public DAMappingContext()
            : this(serverDescriptor: null, groupParameters: DAGroupParameters.Default, nodePathTemplateString: null,
                itemIdTemplateString: null, nodeDescriptor: null, readParameters: DAReadParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAMappingContext"/> class as a shallow copy of
        /// an existing instance.
        /// </summary>
        /// <param name="template">
        /// A template to copy.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAMappingContext([NotNull] DAMappingContext template)
            : this((template.ServerDescriptor == null) ? null : new ServerDescriptor(template.ServerDescriptor),
                  (template.GroupParameters == null) ? null : new DAGroupParameters(template.GroupParameters),
                  template.NodePathTemplateString, template.ItemIdTemplateString,
                  (template.NodeDescriptor == null) ? null : new DANodeDescriptor(template.NodeDescriptor),
                  (template.ReadParameters == null) ? null : new DAReadParameters(template.ReadParameters))
        {
            // The check runs only after the chained constructor, so a null template fails with a
            // NullReferenceException while reading its properties and this line is never reached.
            // Each non-null sub-object is copied through its own copy constructor, while the two
            // template strings are shared.
            ContractUtils.RequiresNotNull(template, "template");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAMappingContext"/> class.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="groupParameters">
        /// The parameters of the OPC group.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Context for the tree browsing context.
        /// </param>
        /// <param name="readParameters">
        /// Parameters of a read operation.
        /// </param>
        public DAMappingContext([CanBeNull] ServerDescriptor serverDescriptor, [CanBeNull] DAGroupParameters groupParameters,
            [CanBeNull] DANodeDescriptor nodeDescriptor, [CanBeNull] DAReadParameters readParameters)
            : this(serverDescriptor, groupParameters, nodePathTemplateString: null, itemIdTemplateString: null,
                  nodeDescriptor: nodeDescriptor, readParameters: readParameters)
        {
        }

        /// <summary>
        /// This is the constructor every other one delegates to. Every argument may be null and is
        /// stored without validation, so a null here means "not specified" for that part of the
        /// context. The base constructor receives only the server descriptor.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public DAMappingContext([CanBeNull] ServerDescriptor serverDescriptor, [CanBeNull] DAGroupParameters groupParameters,
            [CanBeNull] string nodePathTemplateString, [CanBeNull] string itemIdTemplateString,
            [CanBeNull] DANodeDescriptor nodeDescriptor, [CanBeNull] DAReadParameters readParameters)
            : base(serverDescriptor)
        {
            // The properties are set in order but stay independent, so no ordering depends on
            // them. A null property remains null until a mapping definition replaces it.
            GroupParameters = groupParameters;
            NodePathTemplateString = nodePathTemplateString;
            ItemIdTemplateString = itemIdTemplateString;
            NodeDescriptor = nodeDescriptor;
            ReadParameters = readParameters;
        }

        #endregion

        #region Overloaded Operators

        /// <summary>
        /// Determines whether the specified instances are considered equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// True if both instances are considered equal.
        /// </returns>
        public static bool operator ==([CanBeNull] DAMappingContext left, [CanBeNull] DAMappingContext right)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(left, right))
                return true;

            // If one is null, but not both, return false.
            if (((object)left == null) || ((object)right == null))
                return false;

            // Both sides are non-null here and of the same static type, so this calls the private
            // typed Equals, which also compares the base state.
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=([CanBeNull] DAMappingContext left, [CanBeNull] DAMappingContext right)
        {
            // This is defined through == so that the two operators always agree, including when
            // either side is null.
            return !(left == right);
        }

        #endregion

        /// <summary>
        /// Expands the node template with placeholders.
        /// </summary>
        /// <param name="nodeTemplate">
        /// Node template to expand.
        /// </param>
        /// <param name="parentNodePath">
        /// Path to parent node.
        /// </param>
        /// <param name="parentItemId">
        /// ItemId of parent item.
        /// </param>
        /// <param name="browseName">
        /// Browse name for template parameter.
        /// </param>
        /// <returns>
        /// The expanded template.
        /// </returns>
        [NotNull]
        private static string ExpandNodeTemplate([NotNull] string nodeTemplate,
            [CanBeNull] string parentNodePath, [CanBeNull] string parentItemId, [CanBeNull] string browseName)
        {
            ContractUtils.RequiresNotNull(nodeTemplate, "nodeTemplate");
            ContractUtils.EnsuresNotNullResult<string>();

            // A missing parent node path becomes "/" so that templates that refer to it still get
            // a root path. A missing parent item ID or browse name stays unset, and a template
            // that names it fails.
            var variableStore = new VariableParameterResolver<object>();
            variableStore.SetVariable("ParentNodePath", parentNodePath ?? "/");
            if (parentItemId != null)
                variableStore.SetVariable("ParentItemId", parentItemId);
            if (browseName != null)
                variableStore.SetVariable("BrowseName", browseName);

            string resultString = new MacroExpander(variableStore).ExpandString(nodeTemplate, out IEnumerable<string> unresolvedMacros);
            // Any unresolved variable counts as failure.
            if (unresolvedMacros.Any())
                throw new MappingException(Resource1.DAMappingContext_ExpandNodeTemplate_Errors);

            return resultString;
        }

        /// <summary>
        /// Resolves the combination of the <see cref="DAMappingContext"/> node descriptor, <see cref="NodePathTemplateString"/>,
        /// <see cref="ItemIdTemplateString"/>, and the information from the <see cref="DANodeAttribute"/> into a <see cref="DANodeDescriptor"/>.
        /// </summary>
        /// <remarks>
        /// The origin of the node information does not influence the required extent of supplied
        /// source attributes - data from any origin may or may not be provided,
        /// same as it is in a <see cref="DANodeDescriptor"/>.
        /// </remarks>
        /// <param name="nodeDescriptor">
        /// The node descriptor.
        /// </param>
        /// <param name="nodePathTemplateString">
        /// The node path template string.
        /// </param>
        /// <param name="itemIdTemplateString">
        /// The item identifier string.
        /// </param>
        /// <param name="memberName">
        /// Name of the member.
        /// </param>
        /// <param name="nodeAttribute">
        /// The node attribute.
        /// </param>
        /// <returns>
        /// The resulting node descriptor.
        /// </returns>
        [NotNull]
        private static DANodeDescriptor ResolveNodeDescriptor([CanBeNull] DANodeDescriptor nodeDescriptor,
            [CanBeNull] string nodePathTemplateString, [CanBeNull] string itemIdTemplateString,
            [NotNull] string memberName, [NotNull] DANodeAttribute nodeAttribute)
        {
            // The name passed for reporting is "nodeDescriptor", although the value checked is
            // nodeAttribute. The node descriptor itself may be null, and is then treated as having
            // no parent path or item ID.
            ContractUtils.RequiresNotNull(nodeAttribute, "nodeDescriptor");
            ContractUtils.RequiresNotNull(memberName, "memberName");
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();

            string nodePath = nodeAttribute.NodePath;
            string itemId = nodeAttribute.ItemId;

            // Values set explicitly on the attribute always win. The context templates and the
            // member name fill only the parts left null.
            if (nodePath == null)
            {
                // The node path uses the node path template when one is present, otherwise the
                // item ID template, otherwise the plain member name. For example, with only an
                // item ID template set, the node path is that template expanded.
                nodePath = ((nodePathTemplateString ?? itemIdTemplateString) == null)
                    ? memberName : ExpandNodeTemplate(nodePathTemplateString ?? itemIdTemplateString, nodeDescriptor?.NodePath, nodeDescriptor?.ItemId, memberName);
            }

            if (itemId == null)
            {
                // The item ID draws only on the item ID template and never on the node path
                // template. Without it, the item ID is the member name.
                itemId = (itemIdTemplateString == null) ? memberName
                    : ExpandNodeTemplate(itemIdTemplateString, nodeDescriptor?.NodePath, nodeDescriptor?.ItemId, memberName);
            }

            // The browse path is the one the attribute gives, relative to that of the parent node.
            BrowsePath browsePath = (nodeAttribute.BrowsePath == null) ? null
                : BrowsePath.Parse(nodeDescriptor?.BrowsePath, nodeAttribute.BrowsePath);

            return new DANodeDescriptor(nodePath, itemId, browsePath);
        }

        /// <summary>
        /// Resolves the combination of the <see cref="GroupParameters"/>
        /// and the <see cref="DASubscriptionAttribute"/> into a <see cref="DAGroupParameters"/>.
        /// </summary>
        /// <param name="groupParameters">
        /// The OPC group parameters without resolution of null attributes.
        /// </param>
        /// <param name="subscriptionAttribute">
        /// The current subscription attribute.
        /// </param>
        /// <returns>
        /// The resulting <see cref="DAGroupParameters"/>
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static DAGroupParameters ResolveGroupParameters([CanBeNull] DAGroupParameters groupParameters,
            [NotNull] DASubscriptionAttribute subscriptionAttribute)
        {
            ContractUtils.RequiresNotNull(subscriptionAttribute, "subscriptionAttribute");
            ContractUtils.EnsuresNotNullResult<DAGroupParameters>();

            // The attribute values that are given override those of the current parameters.
            var result = (groupParameters == null) ? new DAGroupParameters() : new DAGroupParameters(groupParameters);
            if (subscriptionAttribute.RequestedUpdateRate != DASubscriptionAttribute.DefaultRequestedUpdateRate)
                result.RequestedUpdateRate = subscriptionAttribute.RequestedUpdateRate;
            if (subscriptionAttribute.PercentDeadband != DASubscriptionAttribute.DefaultPercentDeadband)
                result.PercentDeadband = subscriptionAttribute.PercentDeadband;
            if (subscriptionAttribute.Locale != DASubscriptionAttribute.DefaultLocale)
                result.Locale = subscriptionAttribute.Locale;
            return result;
        }

        /// <summary>
        /// Resolves the combination of the <see cref="ReadParameters"/>
        /// and the <see cref="DAReadAttribute"/> into a <see cref="DAReadParameters"/>.
        /// </summary>
        /// <param name="readParameters">
        /// The current read.
        /// </param>
        /// <param name="readAttribute">
        /// The current read attribute.
        /// </param>
        /// <returns>
        /// The resulting <see cref="DAReadParameters"/>
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static DAReadParameters ResolveReadParameters([CanBeNull] DAReadParameters readParameters,
            [NotNull] DAReadAttribute readAttribute)
        {
            // The name passed for reporting is "readParameters", although the value checked is
            // readAttribute.
            ContractUtils.RequiresNotNull(readAttribute, "readParameters");
            ContractUtils.EnsuresNotNullResult<DAReadParameters>();

            // The read attribute gives the data source and the value age.
            return new DAReadParameters(readAttribute.DataSource, readAttribute.ValueAge);
        }

        /// <summary>
        /// Gets or sets the parameters of the OPC group.
        /// </summary>
        /// <value>
        /// The OPC group parameters.
        /// </value>
        [CanBeNull]
        public DAGroupParameters GroupParameters { get; set; }

        /// <summary>
        /// Gets or sets the item ID template string.
        /// </summary>
        [CanBeNull]
        public string ItemIdTemplateString { get; set; }

        /// <summary>
        /// Gets or sets the context for the tree browsing context.
        /// </summary>
        /// <value>
        /// The browsing context.
        /// </value>
        [CanBeNull]
        public DANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// Gets or sets the node path template string.
        /// </summary>
        [CanBeNull]
        public string NodePathTemplateString { get; set; }

        /// <summary>
        /// Gets or sets the parameters of a read operation.
        /// </summary>
        /// <value>
        /// The read parameters.
        /// </value>
        [CanBeNull]
        public DAReadParameters ReadParameters { get; set; }

        /// <summary>
        /// Applies the member mapping definition to the current context, modifying it.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// Member mapping definition.
        /// </param>
        public override void ApplyMemberMappingDefinition(AbstractMemberMappingDefinition memberMappingDefinition)
        {
            // The base state is updated first, and only then are the DA-specific parts resolved.
            // The cast throws InvalidCastException when the definition is not a
            // DAMemberMappingDefinition.
            base.ApplyMemberMappingDefinition(memberMappingDefinition);

            var definition = (DAMemberMappingDefinition)memberMappingDefinition;

            if (definition.SubscriptionAttribute != null)
                GroupParameters = ResolveGroupParameters(GroupParameters, definition.SubscriptionAttribute);

            // Node resolution reads the templates currently in the context, so it sees whatever
            // the enclosing type's mapping definition set before this call.
            if (definition.NodeAttribute != null)
                NodeDescriptor = ResolveNodeDescriptor(NodeDescriptor, NodePathTemplateString, ItemIdTemplateString,
                    definition.Name, definition.NodeAttribute);

            if (definition.ReadAttribute != null)
                ReadParameters = ResolveReadParameters(ReadParameters, definition.ReadAttribute);

        }

        /// <summary>
        /// Applies the type mapping definition to the current context, modifying it.
        /// </summary>
        /// <param name="typeMappingDefinition">
        /// Type mapping definition.
        /// </param>
        public override void ApplyTypeMappingDefinition(AbstractTypeMappingDefinition typeMappingDefinition)
        {
            base.ApplyTypeMappingDefinition(typeMappingDefinition);

            var definition = (DATypeMappingDefinition)typeMappingDefinition;

            // Both templates are replaced together, even when the attribute leaves one of them
            // null. A null template therefore clears the one inherited from an outer type.
            if (definition.ItemIdTemplateAttribute != null)
            {
                NodePathTemplateString = definition.ItemIdTemplateAttribute.NodePathTemplateString;
                ItemIdTemplateString = definition.ItemIdTemplateAttribute.ItemIdTemplateString;
            }

            if (definition.ReadAttribute != null)
                ReadParameters = ResolveReadParameters(ReadParameters, definition.ReadAttribute);

            if (definition.SubscriptionAttribute != null)
                GroupParameters = ResolveGroupParameters(GroupParameters, definition.SubscriptionAttribute);

        }

        /// <summary>
        /// Creates a copy of this mapping context.
        /// </summary>
        public override object Clone()
        {
            return new DAMappingContext(this);
        }

        #region Object methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare to the current object.
        /// </param>
        /// <returns>
        /// true if the specified <paramref name="obj" /> is equal to the current object; 
        /// otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Since the class is sealed, the is test also guarantees the exact type, so equality
            // stays symmetric.
            return (obj is DAMappingContext) && Equals((DAMappingContext)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor chain wrap around on overflow instead of
            // throwing. The fields mixed in here are the same ones compared in Equals, which keeps
            // the hash consistent with equality.
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (GroupParameters?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ItemIdTemplateString?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (NodeDescriptor?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (NodePathTemplateString?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ReadParameters?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        private bool Equals([NotNull] DAMappingContext other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Strings are compared ordinally and case-sensitively. The static Equals is used for
            // the sub-objects so that two nulls compare as equal.
            return base.Equals(other) &&
                   Equals(GroupParameters, other.GroupParameters) &&
                   string.Equals(ItemIdTemplateString, other.ItemIdTemplateString) &&
                   Equals(NodeDescriptor, other.NodeDescriptor) &&
                   string.Equals(NodePathTemplateString, other.NodePathTemplateString) &&
                   Equals(ReadParameters, other.ReadParameters);
        }

        #endregion
    }
}
