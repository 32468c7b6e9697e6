/*
 * Declares Code Contracts contract classes, one for each interface named in a ContractClassFor
 * attribute, so that those interfaces gain preconditions and postconditions without holding code
 * themselves. Each class is abstract and implements its interface. Members that carry conditions
 * get bodies made only of ContractUtils or Contract.Requires calls followed by a default return.
 * Members without conditions stay abstract. The recurring rules are non-null Clone results,
 * non-null object arguments and setter values, and range checks on numeric setters, some of which
 * are delegated to UAUtilities. Where an interface declares GetType, it is implemented explicitly
 * by returning the runtime type.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.ComTypes
{

    /// <summary>
    /// Contracts for attribute data. Clone, DisplayValue and the StatusCode getter promise non-null
    /// results, and StatusCode rejects a null assignment. Timestamps, Value, SetValue and the
    /// status flags are abstract, so they carry no conditions here.
    /// </summary>
    [ContractClassFor(typeof(_UAAttributeData))]
    internal abstract class _UAAttributeDataContract : _UAAttributeData
    {
        public abstract string DisplayString { get; }

        public abstract Type ValueType { get; }


        /// <summary>
        /// Only the postcondition matters here: implementations must return a non-null copy. The
        /// default return exists just so the method compiles. The same pattern holds for every
        /// Clone in this file.
        /// </summary>
        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract DateTime ServerTimestamp { get; set; }

        public abstract DateTime ServerTimestampLocal { get; set; }

        public abstract DateTime SourceTimestamp { get; set; }

        public abstract DateTime SourceTimestampLocal { get; set; }

        public UAStatusCode StatusCode
        {
            get
            {
                
                // The getter's postcondition is stated for UAStatusCode, the property type.
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();
                return default(UAStatusCode);
            }
            set
            {
                // Assigning null to StatusCode breaks this precondition, which is reported under
                // the parameter name "value".
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public abstract object Value { get; set; }

        public string DisplayValue()
        {
            
            // Every implementation of DisplayValue must return a string, never null, although an
            // empty string is not excluded by this condition.
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        public abstract void SetValue(object value);

        public abstract bool HasValue { get; }

        public abstract bool HasBadStatus { get; }

        public abstract bool HasGoodStatus { get; }

        public abstract bool HasUncertainStatus { get; }

        /// <summary>
        /// The protected constructor fits an abstract class that is never instantiated directly.
        /// </summary>
        protected _UAAttributeDataContract() { }

        /// <summary>
        /// Explicit implementation of the interface's GetType. The unqualified call inside resolves
        /// to object.GetType, not back to this member, so it returns the runtime type without
        /// recursing. The same forwarding appears in the other classes.
        /// </summary>
        Type _UAAttributeData.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for an attribute field. Clone and the Operand getter promise non-null results, and
    /// Operand refuses null. State and SetState are left without conditions, so null state is not
    /// rejected here.
    /// </summary>
    [ContractClassFor(typeof(_UAAttributeField))]
    internal abstract class UAAttributeFieldContract : _UAAttributeField
    {
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }


        public abstract void SetState(object state);

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand Operand
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand>();
                return default(BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        protected UAAttributeFieldContract() { }

        Type _UAAttributeField.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for the attribute field collection. Every object-typed item argument must be
    /// non-null. The index arguments of Insert, RemoveAt and the indexer are not range-checked
    /// here, so bounds rules are left to implementations.
    /// </summary>
    [ContractClassFor(typeof(_UAAttributeFieldCollection))]
    internal abstract class UAAttributeFieldCollectionContract : _UAAttributeFieldCollection
    {
        public abstract UAAttributeField this[int index] { get; set; }

        public abstract int Count { get; }


        public abstract System.Collections.IEnumerator GetEnumerator();

        public abstract void Clear();

        public abstract void RemoveAt(int index);

        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");

        }

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");

            // This placeholder result has no meaning. Only the non-null precondition on item
            // applies to Contains.
            return default(bool);
        }

        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            
            return default(int);
        }

        public void Insert(int index, object item)
        {
            // Only item is checked: an Insert with a negative index but a non-null item passes
            // this contract.
            ContractUtils.RequiresNotNull(item, "item");
            
        }

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            
            return default(bool);
        }

        protected UAAttributeFieldCollectionContract() { }
    }


    /// <summary>
    /// Contracts for browse parameters. Clone promises a non-null result, and CombineWith requires
    /// a non-null argument. Direction, subtype and node class settings are unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UABrowseParameters))]
    internal abstract class _UABrowseParametersContract : _UABrowseParameters
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract UABrowseDirections BrowseDirections { get; set; }

        public abstract bool IncludeSubtypes { get; set; }

        public abstract BriviNex.EasyOpc.UA.AddressSpace.UANodeClass NodeClasses { get; set; }


        public void CombineWith(object other)
        {
            // Passing null to CombineWith fails here, before any combining logic in an
            // implementation would run.
            ContractUtils.RequiresNotNull(other, "other");
            
            
            
        }

        protected _UABrowseParametersContract() { }

        Type _UABrowseParameters.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for the call-service exception interface. The standard exception members and
    /// ServiceResult are abstract and unconstrained. Only InputArgumentExceptionArray promises
    /// something: a non-null array, which may still be empty.
    /// </summary>
    [ContractClassFor(typeof(_UACallServiceException))]
    internal abstract class _UACallServiceExceptionContract : _UACallServiceException
    {
        public abstract string DisplayString { get; }

        public abstract string Message { get; }

        public abstract string StackTrace { get; }

        public abstract string HelpLink { get; set; }

        public abstract string Source { get; set; }

        public abstract Exception InnerException { get; }

        public abstract System.Reflection.MethodBase TargetSite { get; }

        public abstract Exception GetBaseException();

        public abstract void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

        public abstract int InternalCode { get; }

        public abstract UAServiceResult ServiceResult { get; }

        public abstract System.Reflection.MethodBase ServiceTargetSite { get; }


        public object[] InputArgumentExceptionArray
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<object[]>();
                return default(object[]);
            }
        }

        protected _UACallServiceExceptionContract() { }

        Type _UACallServiceException.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for a data change filter. Beyond Clone, only assignments to DeadbandValue are
    /// constrained. DeadbandType and Trigger accept any value.
    /// </summary>
    [ContractClassFor(typeof(_UADataChangeFilter))]
    internal abstract class _UADataChangeFilterContract : _UADataChangeFilter
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract UADeadbandType DeadbandType { get; set; }

        public double DeadbandValue
        {
            set
            {
                // This property has only a setter here, so reads are unconstrained.
                // UAUtilities.IsValidDeadbandValue decides which values pass, and a failing value
                // raises ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(value));
            }
        }

        public abstract UADataChangeTrigger Trigger { get; set; }

        protected _UADataChangeFilterContract() { }

        Type _UADataChangeFilter.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for an endpoint descriptor. UrlString, Prefix and UserIdentity getters promise
    /// non-null strings or objects, UserIdentity rejects null, and Port is range-checked. The
    /// remaining URL parts, credentials and NetworkSecurity are unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UAEndpointDescriptor))]
    internal abstract class _UAEndpointDescriptorContract : _UAEndpointDescriptor
    {
        public abstract string DisplayString { get; }

        public abstract BriviNex.BaseLib.Security.NetworkSecurity NetworkSecurity { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string Authority { get; set; }

        public abstract string PathAndQuery { get; set; }

        public abstract string SchemeAndAuthority { get; set; }

        public abstract string UserInfo { get; set; }

        public string UrlString
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The empty setter adds no precondition, so assigning null to UrlString is not
            // rejected by this contract, even though the getter must return non-null.
            set { }
        }

        public abstract string Fragment { get; set; }

        public abstract string Host { get; set; }

        public abstract bool IsNull { get; }

        public abstract string Password { get; set; }

        public abstract string Path { get; set; }

        public int Port
        {
            set
            {
                // Accepts -1 plus the range 0 through 0xFFFF (65535). For example, 443 and -1
                // pass, while -2 and 65536 raise ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>((-1 <= value) && (value <= 0xFFFF), "value");
            }
        }

        public string Prefix
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public abstract string Query { get; set; }

        public abstract string Scheme { get; set; }

        public abstract string UserName { get; set; }

        /// <summary>
        /// UserIdentity must never be null in either direction: getters return an object and
        /// setters refuse null.
        /// </summary>
        public BriviNex.BaseLib.IdentityModel.User.UserIdentity UserIdentity
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.IdentityModel.User.UserIdentity>();
                return default(BriviNex.BaseLib.IdentityModel.User.UserIdentity);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        protected _UAEndpointDescriptorContract() { }

        Type _UAEndpointDescriptor.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for event data. BaseEvent and FieldResults must be non-null, and FieldResults
    /// cannot be set to null.
    /// </summary>
    [ContractClassFor(typeof(_UAEventData))]
    internal abstract class UAEventDataContract : _UAEventData
    {
        public abstract string DisplayString { get; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public BriviNex.EasyOpc.UA.AlarmsAndConditions.UABaseEventObject BaseEvent
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.AlarmsAndConditions.UABaseEventObject>();
                return default(BriviNex.EasyOpc.UA.AlarmsAndConditions.UABaseEventObject);
            }
        }

        public UAFieldResultDictionary FieldResults
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<UAFieldResultDictionary>();
                return default(UAFieldResultDictionary);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public void SetFieldValue(object attributeField, object value)
        {
            // Only attributeField is required. The value argument has no condition, so a null
            // field value is allowed by this contract.
            ContractUtils.RequiresNotNull(attributeField, "attributeField");
            
        }

        protected UAEventDataContract() { }

        Type _UAEventData.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for an event filter. SelectClauses is non-null in both directions, and Add and
    /// Remove need a non-null select clause. WhereClause is abstract and unconstrained, so this
    /// contract does not forbid a null where clause.
    /// </summary>
    [ContractClassFor(typeof(_UAEventFilter))]
    internal abstract class _UAEventFilterContract : _UAEventFilter
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public _UAAttributeFieldCollection SelectClauses
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<_UAAttributeFieldCollection>();
                return default(_UAAttributeFieldCollection);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public abstract BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement WhereClause { get; set; }


        public void Add(object selectClause)
        {
            ContractUtils.RequiresNotNull(selectClause, "selectClause");
            
        }

        public void Remove(object selectClause)
        {
            ContractUtils.RequiresNotNull(selectClause, "selectClause");
            
        }

        protected _UAEventFilterContract() { }

        Type _UAEventFilter.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for the field result dictionary. Every key argument must be non-null. Add also
    /// requires a non-null item, and the indexer promises a non-null ValueResult.
    /// </summary>
    [ContractClassFor(typeof(_UAFieldResultDictionary))]
    internal abstract class UAFieldResultDictionaryContract : _UAFieldResultDictionary
    {
        public abstract int Count { get; }


        public abstract System.Collections.IEnumerator GetEnumerator();

        public abstract void Clear();

        public void Add(object key, object item)
        {
            ContractUtils.RequiresNotNull(key, "key");
            ContractUtils.RequiresNotNull(item, "item");
            
        }

        public bool ContainsKey(object key)
        {
            ContractUtils.RequiresNotNull(key, "key");

            return default(bool);
        }

        public bool Remove(object key)
        {
            ContractUtils.RequiresNotNull(key, "key");

            return default(bool);
        }

        /// <summary>
        /// Only the key is checked. The out parameter has to be assigned before returning, which is
        /// why value is set to default.
        /// </summary>
        public bool TryGetValue(object key, out object value)
        {
            ContractUtils.RequiresNotNull(key, "key");

            value = default(object);
            return default(bool);
        }

        public BriviNex.BaseLib.OperationModel.ValueResult this[object key]
        {
            get
            {
                // Both conditions sit in the getter: a null key fails first, and any
                // implementation returning null for a valid key breaks the postcondition.
                ContractUtils.RequiresNotNull(key, "key");
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.OperationModel.ValueResult>();

                return default(BriviNex.BaseLib.OperationModel.ValueResult);
            }
        }

        protected UAFieldResultDictionaryContract() { }
    }


    /// <summary>
    /// Contracts for an index range. Minimum and Maximum must not be negative, and SetRange also
    /// requires them to be ordered. IsSingle is unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UAIndexRange))]
    internal abstract class _UAIndexRangeContract : _UAIndexRange
    {
        public abstract string DisplayString { get; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract bool IsSingle { get; }

        public int Maximum
        {
            set
            {
                // Each setter checks only its own value against zero. The ordering between Minimum
                // and Maximum is enforced only through SetRange, so setting Minimum above Maximum
                // one property at a time is not caught here.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int Minimum
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        /// <summary>
        /// The checks run in the listed order. For example, (2, 5) and (3, 3) pass; (-1, 4) fails
        /// the first check with ArgumentOutOfRangeException; (5, 2) passes both range checks but
        /// fails the ordering check with ArgumentException.
        /// </summary>
        public void SetRange(int minimum, int maximum)
        {
            Contract.Requires<ArgumentOutOfRangeException>(minimum >= 0);
            Contract.Requires<ArgumentOutOfRangeException>(maximum >= 0);
            Contract.Requires<ArgumentException>(minimum <= maximum);
            
        }


        protected _UAIndexRangeContract() { }

        Type _UAIndexRange.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for an index range list. Its item rules match the attribute field collection, and
    /// Clone must return non-null. ArrayLength, LongArrayLength and AsString have no conditions.
    /// </summary>
    [ContractClassFor(typeof(_UAIndexRangeList))]
    internal abstract class _UAIndexRangeListContract : _UAIndexRangeList
    {
        public abstract UAIndexRange this[int index] { get; set; }

        public abstract int Count { get; }


        public abstract System.Collections.IEnumerator GetEnumerator();

        public abstract void Clear();

        public abstract void RemoveAt(int index);

        public abstract int ArrayLength { get; }

        public abstract string AsString { get; }

        public abstract long LongArrayLength { get; }



        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            
        }

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");

            return default(bool);
        }

        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");

            return default(int);
        }

        public void Insert(int index, object item)
        {
            // Only item is checked: Insert with an index out of bounds is not rejected by this
            // contract.
            ContractUtils.RequiresNotNull(item, "item");
            
        }

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");

            return default(bool);
        }

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        protected _UAIndexRangeListContract() { }
    }


    /// <summary>
    /// Contracts for monitoring parameters. QueueSize and SamplingInterval assignments are
    /// validated through UAUtilities. DataChangeFilter and EventFilter are unconstrained, so null
    /// filters pass this contract.
    /// </summary>
    [ContractClassFor(typeof(_UAMonitoringParameters))]
    internal abstract class _UAMonitoringParametersContract: _UAMonitoringParameters
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract UADataChangeFilter DataChangeFilter { get; set; }

        public abstract UAEventFilter EventFilter { get; set; }

        public int QueueSize
        {
            set
            {
                // UAUtilities.IsValidQueueSize decides which sizes pass. A rejected size raises
                // ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidQueueSize(value));
            }
        }

        public int SamplingInterval
        {
            set
            {
                // UAUtilities.IsValidSamplingInterval defines the valid range, and any value it
                // rejects raises ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(value));
            }
        }

        protected _UAMonitoringParametersContract() { }

        Type _UAMonitoringParameters.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for a node descriptor. ArgumentString, BrowsePath and NodeId getters promise
    /// non-null results, BrowsePath and NodeId refuse null, and Match needs a non-null argument.
    /// HasBrowsePath and HasNodeId are unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UANodeDescriptor))]
    internal abstract class _UANodeDescriptorContract : _UANodeDescriptor
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public string ArgumentString
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public BriviNex.EasyOpc.UA.Navigation.UABrowsePath BrowsePath
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Navigation.UABrowsePath>();
                return default(BriviNex.EasyOpc.UA.Navigation.UABrowsePath);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public abstract bool HasBrowsePath { get; }

        public abstract bool HasNodeId { get; }

        public BriviNex.EasyOpc.UA.AddressSpace.UANodeId NodeId
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.AddressSpace.UANodeId>();
                return default(BriviNex.EasyOpc.UA.AddressSpace.UANodeId);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public bool Match(object other)
        {
            // Match rejects null outright, so comparing against a missing descriptor fails the
            // precondition rather than returning false.
            ContractUtils.RequiresNotNull(other, "other");

            return default(bool);
        }

        protected _UANodeDescriptorContract() { }

        Type _UANodeDescriptor.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// Contracts for read parameters. Beyond Clone, only assignments to MaximumAge are constrained.
    /// </summary>
    [ContractClassFor(typeof(_UAReadParameters))]
    internal abstract class _UAReadParametersContract : _UAReadParameters
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public double MaximumAge
        {
            set
            {
                // Unlike the other range checks, this one calls UAUtilities.ValidateMaximumAge
                // rather than Contract.Requires, so the outcome for a rejected value depends on
                // that method. The parameter name passed is "value".
                UAUtilities.ValidateMaximumAge(value, "value");
            }
        }

        protected _UAReadParametersContract() { }

        Type _UAReadParameters.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// Contracts for a service result. AdditionalInfo, Text, QualifiedSymbolicId and StatusCode
    /// getters promise non-null results, and the last two refuse null. Description and InnerResult
    /// are unconstrained.
    /// </summary>
    [ContractClassFor(typeof(_UAServiceResult))]
    internal abstract class _UAServiceResultContract : _UAServiceResult
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public string AdditionalInfo
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The empty setter adds no precondition: assigning null to AdditionalInfo is not
            // rejected here, even though reading it must yield non-null.
            set { }
        }

        public abstract string Description { get; set; }

        public abstract UAServiceResult InnerResult { get; set; }

        public BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName QualifiedSymbolicId
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName>();
                return default(BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        public string Text
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public UAStatusCode StatusCode
        {
            get
            {
                
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();
                return default(UAStatusCode);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                
            }
        }

        protected _UAServiceResultContract() { }

        Type _UAServiceResult.GetType()
        {
            return GetType();
        }
    }


    /// <summary>
    /// Contracts for a status code. The numeric setters are bounded to 0..0xFFFF, 0..0xFFF or 0..3.
    /// The boolean flags, InternalValue and StatusInfo carry no conditions.
    /// </summary>
    [ContractClassFor(typeof(_UAStatusCode))]
    internal abstract class _UAStatusCodeContract : _UAStatusCode
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public int CodeBits
        {
            set
            {
                // CodeBits accepts 0 through 65535: 0 and 65535 pass, while -1 and 65536 raise
                // ArgumentOutOfRangeException. FlagBits below uses the same bounds.
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && (value <= 0xFFFF), "value");
            }
        }

        public short Condition
        {
            set
            {
                // The range is narrower here, 0 through 0xFFF (4095). Because the type is short,
                // both negative values and 4096..32767 are rejected.
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && (value <= 0xFFF), "value");
            }
        }

        public int FlagBits
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && (value <= 0xFFFF), "value");
            }
        }

        public abstract bool HasDataValueInfo { get; }

        public UAInfoType InfoType
        {
            set
            {
                // The value is compared against zero and, after a cast to int, against 3. Only
                // underlying values 0, 1, 2 and 3 pass, so a cast such as (UAInfoType)4 or a
                // negative value fails. LimitInfo and Severity repeat this check.
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && ((int)value <= 3), "value");
            }
        }

        public abstract int InternalValue { get; set; }

        public UALimitInfo LimitInfo
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && ((int)value <= 3), "value");
            }
        }

        public abstract bool Overflow { get; set; }

        public UASeverity Severity
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>((value >= 0) && ((int)value <= 3), "value");
            }
        }

        public abstract bool SemanticsChanged { get; set; }

        public abstract BriviNex.BaseLib.Data.StatusInfo StatusInfo { get; }

        public abstract bool StructureChanged { get; set; }

        public abstract bool IsBad { get; }

        public abstract bool IsGood { get; }

        public abstract bool IsUncertain { get; }

        protected _UAStatusCodeContract() { }

        Type _UAStatusCode.GetType()
        {
            return GetType();
        }
    }



    /// <summary>
    /// Contracts for subscription parameters. Beyond Clone, only PublishingInterval assignments are
    /// validated. Priority is a byte, so any value from 0 to 255 is accepted.
    /// </summary>
    [ContractClassFor(typeof(_UASubscriptionParameters))]
    internal abstract class _UASubscriptionParametersContract : _UASubscriptionParameters
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }


        public object Clone()
        {
            
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract byte Priority { get; set; }

        public int PublishingInterval
        {
            set
            {
                // UAUtilities.IsValidPublishingInterval decides validity, and a rejected interval
                // raises ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(value));
            }
        }

        protected _UASubscriptionParametersContract() { }

        Type _UASubscriptionParameters.GetType()
        {
            return GetType();
        }
    }
}
