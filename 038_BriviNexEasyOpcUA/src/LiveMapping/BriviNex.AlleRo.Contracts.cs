#if CONTRACTS_FULL
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region UADataAttribute
    [ComVisible(false)]
    [MeansImplicitUse]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
        AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UADataAttribute : Attribute
    {
        #region UADefault Members

        [NotNull]
        public static Type DefaultValueType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                return default(Type);
            }
        }

        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;
        public const UADataMappingKind DefaultKind = UADataMappingKind.Value;
        public const UADataMappingOperations DefaultOperations = UADataMappingOperations.All;


        #endregion UADefault Members

        public UADataAttribute()
        {
            AttributeId = DefaultAttributeId;
            ValueType = DefaultValueType;
            ValueTypeProvidedBy = null;
            IndexRangeList = UAIndexRangeList.Empty;
            Kind = DefaultKind;
            Operations = DefaultOperations;
        }
        
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant((_valueType == null) || (_valueTypeProvidedBy == null));
            Contract.Invariant(IndexRangeList != null);
        }

        public UAAttributeId AttributeId { get; set; }

        [CanBeNull]
        public Type ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
                if (value != null)
                {
                    _valueTypeProvidedBy = null;
                }
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Type _valueType = DefaultValueType;

        [CanBeNull]
        public string ValueTypeProvidedBy
        {
            get
            {
                return _valueTypeProvidedBy;
            }
            set
            {
                _valueTypeProvidedBy = value;
                if (value != null)
                {
                    _valueType = null;
                }
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _valueTypeProvidedBy;
        
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAIndexRangeList IndexRangeList { get; set; }

        public UADataMappingKind Kind { get; set; }

        public UADataMappingOperations Operations { get; set; }
    }
    #endregion UADataAttribute


    #region UADataChangeFilterAttribute
    /// <summary>
    /// Data change filter attribute, for monitored data change filters.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property |
            AttributeTargets.Field | AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UADataChangeFilterAttribute : Attribute
    {
        #region UADefault Members

        public const UADeadbandType DefaultDeadbandType = UADeadbandType.None;
        public const double DefaultDeadbandValue = 0;
        public const bool DefaultEnabled = true;
        public const UADataChangeTrigger DefaultTrigger = UADataChangeTrigger.StatusValue;

        #endregion UADefault Members

        public UADataChangeFilterAttribute()
        {
            DeadbandType = DefaultDeadbandType;
            DeadbandValue = DefaultDeadbandValue;
            Enabled = DefaultEnabled;
            Trigger = DefaultTrigger;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UADeadbandType DeadbandType { get; set; }

        public double DeadbandValue { get; set; }

        public bool Enabled { get; set; }

        public UADataChangeTrigger Trigger { get; set; }
    }
    #endregion UADataChangeFilterAttribute


    #region UAEndpointAttribute
    /// <summary>
    /// Endpoint attribute, defining endpoint specification for the mapped entity.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAEndpointAttribute : Attribute
    {
        #region UADefault Members

        public const string DefaultUrlString = "opc.tcp:";

        #endregion UADefault Members

        public UAEndpointAttribute()
        {
            UrlString = DefaultUrlString;
        }

        /// <summary>
        /// URL string that specifies the endpoint.
        /// </summary>
        [CanBeNull]
        public string UrlString { get; set; }
    }
    #endregion UAEndpointAttribute


    #region UAMemberAttribute
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [MeansImplicitUse]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAMemberAttribute : Attribute
    {
        public UAMemberAttribute()
        {
        }
    }
    #endregion UAMemberAttribute


    #region UAMonitoringAttribute
    [ComVisible(false)]
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAMonitoringAttribute : Attribute
    {
        #region UADefault Members

        public const int DefaultQueueSize = 0;
        public const int DefaultSamplingInterval = 1000;

        #endregion UADefault Members

        public UAMonitoringAttribute()
        {
            QueueSize = DefaultQueueSize;
            SamplingInterval = DefaultSamplingInterval;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(UAUtilities.IsValidQueueSize(QueueSize));
            Contract.Invariant(UAUtilities.IsValidSamplingInterval(SamplingInterval));
        }

        public int QueueSize { get; set; }

        public int SamplingInterval { get; set; }

    }
    #endregion UAMonitoringAttribute


    #region UANamespaceAttribute
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    public sealed class UANamespaceAttribute : Attribute
    {
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uri", Justification = "It is what it is.")]
        public UANamespaceAttribute([CanBeNull] string uriString)
        {
            UriString = uriString;
        }

        [CanBeNull]
        public string UriString { get; private set; }
    }
    #endregion UANamespaceAttribute


    #region UANodeAttribute
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |  AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [MeansImplicitUse]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UANodeAttribute : Attribute
    {
        [CanBeNull]
        public string BrowsePath { get; set; }

        public bool Deferred { get; set; }

        [CanBeNull]
        public string NodeId { get; set; }
    }
    #endregion UANodeAttribute


    #region UANodeIdTemplateAttribute
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    public sealed class UANodeIdTemplateAttribute : Attribute
    {
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "id", Justification = "It is what it is.")]
        public UANodeIdTemplateAttribute([CanBeNull] string nodeIdTemplateString)
        {
            NodeIdTemplateString = nodeIdTemplateString;
        }

        [CanBeNull]
        public string NodeIdTemplateString { get; private set; }
    }
    #endregion UANodeIdTemplateAttribute


    #region UAReadAttribute
    [ComVisible(false)]
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAReadAttribute : Attribute
    {
        #region UADefault Members

        public const double DefaultMaximumAge = int.MaxValue;

        #endregion UADefault Members

        public UAReadAttribute()
        {
            MaximumAge = DefaultMaximumAge;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(UAUtilities.IsValidMaximumAge(MaximumAge));
        }

        public double MaximumAge { get; set; }
    }
    #endregion UAReadAttribute


    #region UASubscriptionAttribute
    /// <summary>
    /// Subscription attribute, defining the subscription for the mapped entity.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property |
            AttributeTargets.Field | AttributeTargets.Event)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "COM visibility is granted on a higher level.")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UASubscriptionAttribute : Attribute
    {
        #region UADefault Members

        public const byte DefaultPriority = 255;
        public const int DefaultPublishingInterval = 1000;

        #endregion UADefault Members

        public UASubscriptionAttribute()
        {
            Priority = DefaultPriority;
            PublishingInterval = DefaultPublishingInterval;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(UAUtilities.IsValidPublishingInterval(PublishingInterval));
        }

        public byte Priority { get; set; }

        public int PublishingInterval { get; set; }

    }
    #endregion UASubscriptionAttribute


    #region UATypeAttribute
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "COM visibility is granted on a higher level.")]
    [MeansImplicitUse]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UATypeAttribute : Attribute
    {
        public UATypeAttribute()
        {
        }
    }
    #endregion UATypeAttribute


    [ComVisible(false)]
    public sealed class UAMemberMappingDefinition : AbstractMemberMappingDefinition
    {
        public UAMemberMappingDefinition([NotNull] string name)
            : base(name)
        {
            ContractUtils.RequiresNotNull(name, "name");
        }

        [CanBeNull]
        public UADataAttribute DataAttribute { get; set; }

        [CanBeNull]
        public UADataChangeFilterAttribute DataChangeFilterAttribute { get; set; }

        [CanBeNull]
        public UAEndpointAttribute EndpointAttribute { get; set; }

        [CanBeNull]
        public UAMemberAttribute MemberAttribute { get; set; }

        [CanBeNull]
        public UAMonitoringAttribute MonitoringAttribute { get; set; }

        [CanBeNull]
        public UANodeAttribute NodeAttribute { get; set; }

        [CanBeNull]
        public UASubscriptionAttribute SubscriptionAttribute { get; set; }

        [CanBeNull]
        public UAReadAttribute ReadAttribute { get; set; }

        public override void LoadFromMemberInfo(System.Reflection.MemberInfo memberInfo, AbstractMappingProvider mappingProvider)
        {
            base.LoadFromMemberInfo(memberInfo, mappingProvider);
            DataAttribute = memberInfo.GetCustomAttribute<UADataAttribute>(true);
            DataChangeFilterAttribute = memberInfo.GetCustomAttribute<UADataChangeFilterAttribute>(true);
            EndpointAttribute = memberInfo.GetCustomAttribute<UAEndpointAttribute>(true);
            MemberAttribute = memberInfo.GetCustomAttribute<UAMemberAttribute>(true);
            MonitoringAttribute = memberInfo.GetCustomAttribute<UAMonitoringAttribute>(true);
            NodeAttribute = memberInfo.GetCustomAttribute<UANodeAttribute>(true);
            ReadAttribute = memberInfo.GetCustomAttribute<UAReadAttribute>(true);
            SubscriptionAttribute = memberInfo.GetCustomAttribute<UASubscriptionAttribute>(true);
        }

        public override bool ShouldLoadFromMemberInfo(System.Reflection.MemberInfo memberInfo)
        {
            if (memberInfo.HasCustomAttribute(typeof(UADataAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UADataChangeFilterAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UAEndpointAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UAMemberAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UAMonitoringAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UANodeAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UAReadAttribute), true))
                return true;
            if (memberInfo.HasCustomAttribute(typeof(UASubscriptionAttribute), true))
                return true;
            return base.ShouldLoadFromMemberInfo(memberInfo);
        }
    }


    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UATypeMappingDefinition : AbstractTypeMappingDefinition
    {
        [CanBeNull]
        public UADataChangeFilterAttribute DataChangeFilterAttribute { get; set; }

        [CanBeNull]
        public UANamespaceAttribute NamespaceAttribute { get; set; }

        [CanBeNull]
        public UANodeIdTemplateAttribute NodeIdTemplateAttribute { get; set; }

        [CanBeNull]
        public UAMonitoringAttribute MonitoringAttribute { get; set; }

        [CanBeNull]
        public UAReadAttribute ReadAttribute { get; set; }

        [CanBeNull]
        public UASubscriptionAttribute SubscriptionAttribute { get; set; }

        public override void LoadFromType(Type type, AbstractMappingProvider mappingProvider)
        {
            base.LoadFromType(type, mappingProvider);
            DataChangeFilterAttribute = type.GetCustomAttribute<UADataChangeFilterAttribute>(true);
            NamespaceAttribute = type.GetCustomAttribute<UANamespaceAttribute>(true);
            NodeIdTemplateAttribute = type.GetCustomAttribute<UANodeIdTemplateAttribute>(true);
            MonitoringAttribute = type.GetCustomAttribute<UAMonitoringAttribute>(true);
            ReadAttribute = type.GetCustomAttribute<UAReadAttribute>(true);
            SubscriptionAttribute = type.GetCustomAttribute<UASubscriptionAttribute>(true);
        }

        public override bool ShouldLoadFromType(Type type)
        {
            return base.ShouldLoadFromType(type) || type.HasCustomAttribute(typeof(UATypeAttribute), true);
        }

        protected override AbstractMemberMappingDefinition NewMemberMappingDefinition(string name)
        {
            return new UAMemberMappingDefinition(name);
        }

    }

}

#endif
#pragma warning restore 1591
