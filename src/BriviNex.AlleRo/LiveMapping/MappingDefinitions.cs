using System;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Object storing a mapping definition for a type member.
    /// </summary>
    [ComVisible(false)]
    public sealed class UAMemberMappingDefinition : AbstractMemberMappingDefinition
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        public UAMemberMappingDefinition([NotNull] string name)
            : base(name.PassThroughNonNull(nameof(name)))
        {
        }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UADataAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UADataAttribute DataAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UADataChangeFilterAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UADataChangeFilterAttribute DataChangeFilterAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAEndpointAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAEndpointAttribute EndpointAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAMemberAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAMemberAttribute MemberAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAMonitoringAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAMonitoringAttribute MonitoringAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UANodeAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UANodeAttribute NodeAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UASubscriptionAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UASubscriptionAttribute SubscriptionAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAReadAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAReadAttribute ReadAttribute { get; set; }

        /// <summary>
        /// Loads the custom attributes from the specified member information.
        /// </summary>
        /// <param name="memberInfo">The member information.</param>
        /// <param name="mappingProvider">The mapping provider.</param>
        public override void LoadFromMemberInfo(MemberInfo memberInfo, AbstractMappingProvider mappingProvider)
        {
            memberInfo.RequiresNotNull(nameof(memberInfo));
            mappingProvider.RequiresNotNull(nameof(mappingProvider));

            // The base load runs before the UA-specific attributes are read, so that the common
            // mapping settings are in place first.
            base.LoadFromMemberInfo(memberInfo, mappingProvider);
            // Each lookup passes inherit as true, so an attribute declared on an overridden base
            // member also applies; a member with no such attribute leaves the property null.
            DataAttribute = memberInfo.GetCustomAttribute<UADataAttribute>(true);
            DataChangeFilterAttribute = memberInfo.GetCustomAttribute<UADataChangeFilterAttribute>(true);
            EndpointAttribute = memberInfo.GetCustomAttribute<UAEndpointAttribute>(true);
            MemberAttribute = memberInfo.GetCustomAttribute<UAMemberAttribute>(true);
            MonitoringAttribute = memberInfo.GetCustomAttribute<UAMonitoringAttribute>(true);
            NodeAttribute = memberInfo.GetCustomAttribute<UANodeAttribute>(true);
            ReadAttribute = memberInfo.GetCustomAttribute<UAReadAttribute>(true);
            SubscriptionAttribute = memberInfo.GetCustomAttribute<UASubscriptionAttribute>(true);
        }

        /// <summary>
        /// Determines whether the specified member information contains custom attributes that require this
        /// definition be loaded.
        /// </summary>
        /// <param name="memberInfo">The member information.</param>
        /// <returns>true if the mapping settings should be loaded; otherwise, false.</returns>
        public override bool ShouldLoadFromMemberInfo(MemberInfo memberInfo)
        {
            // This check decides whether LoadFromMemberInfo runs at all, so every attribute read
            // there must also be tested here, or a member carrying only that attribute would be
            // skipped.
            memberInfo.RequiresNotNull(nameof(memberInfo));

            // UAReadAttribute and UASubscriptionAttribute may be placed on classes, structs,
            // methods, events, fields and properties, so both are listed for members too.
            return
                memberInfo.HasCustomAttribute(typeof(UADataAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UADataChangeFilterAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UAEndpointAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UAMemberAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UAMonitoringAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UANodeAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UAReadAttribute)) ||
                memberInfo.HasCustomAttribute(typeof(UASubscriptionAttribute)) ||
                base.ShouldLoadFromMemberInfo(memberInfo);
        }
    }

    /// <summary>
    /// Object storing a mapping definition for a type.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UATypeMappingDefinition : AbstractTypeMappingDefinition
    {
        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UADataChangeFilterAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UADataChangeFilterAttribute DataChangeFilterAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UANamespaceAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UANamespaceAttribute NamespaceAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UANodeIdTemplateAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UANodeIdTemplateAttribute NodeIdTemplateAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAMonitoringAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAMonitoringAttribute MonitoringAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UAReadAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UAReadAttribute ReadAttribute { get; set; }

        /// <summary>
        /// Gets or sets the associated attribute of type <see cref="UASubscriptionAttribute"/>.
        /// </summary>
        [CanBeNull]
        public UASubscriptionAttribute SubscriptionAttribute { get; set; }

        /// <summary>
        /// Loads the custom attributes from a specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="mappingProvider">The mapping provider.</param>
        public override void LoadFromType(Type type, AbstractMappingProvider mappingProvider)
        {
            type.RequiresNotNull(nameof(type));
            mappingProvider.RequiresNotNull(nameof(mappingProvider));

            // As with members, the base runs first and the UA attributes are then read with
            // inheritance, so a derived class picks up attributes from its base class.
            base.LoadFromType(type, mappingProvider);
            DataChangeFilterAttribute = type.GetCustomAttribute<UADataChangeFilterAttribute>(true);
            NamespaceAttribute = type.GetCustomAttribute<UANamespaceAttribute>(true);
            NodeIdTemplateAttribute = type.GetCustomAttribute<UANodeIdTemplateAttribute>(true);
            MonitoringAttribute = type.GetCustomAttribute<UAMonitoringAttribute>(true);
            ReadAttribute = type.GetCustomAttribute<UAReadAttribute>(true);
            SubscriptionAttribute = type.GetCustomAttribute<UASubscriptionAttribute>(true);
        }

        /// <summary>
        /// Determines whether the specified type contains a custom attribute that requires this definition
        /// be loaded.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>true if the mapping settings should be loaded; otherwise, false.</returns>
        public override bool ShouldLoadFromType(Type type)
        {
            type.RequiresNotNull(nameof(type));

            // Only UATypeAttribute is tested here, so a type carrying other UA attributes but
            // neither UATypeAttribute nor a base-recognized marker is not loaded, and those
            // attributes are ignored.
            return
                base.ShouldLoadFromType(type) ||
                type.HasCustomAttribute(typeof(UATypeAttribute));
        }

        /// <summary>
        /// Creates an instance of member mapping definition (or its derivatives).
        /// </summary>
        /// <param name="name">The name of the mapping definition.</param>
        /// <returns>An instance of member mapping definition.</returns>
        [NotNull]
        protected override AbstractMemberMappingDefinition NewMemberMappingDefinition(string name)
        {
            // Overriding this factory is what makes member definitions for UA types
            // UAMemberMappingDefinition, so their UA attributes get loaded.
            return new UAMemberMappingDefinition(name);
        }
    }
}
