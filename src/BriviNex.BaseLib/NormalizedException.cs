/*
 * Turns any exception into a serializable, comparable copy: the wrapping constructor copies
 * message, HResult, help link, source and type name, and wraps the inner chain recursively. User
 * data live in an observable dictionary whose changes are mirrored into NormalizedData as text,
 * and NormalizedData is what binary, data contract and XML serialization carry; after reading,
 * RefreshData rebuilds Data from it. Equality and hashing go by these copied values, not identity.
 * InitializeData must run before any data are touched, and the _updatingData flag keeps the two
 * dictionaries from rebuilding each other in a loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Portable;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Utilities.Internal;
using ComTypes = BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///     A normalized exception.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Designable]
    [Description("A normalized exception.")]
    [ComVisible(true)]
    [Guid("4D34388A-9BE9-449B-BC7B-04F177BFF5E7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._NormalizedException))]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [Serializable]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.NormalizedExceptionInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(StringDictionary2))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NormalizedException : Exception, ComTypes._NormalizedException, IXmlSerializable
    {
        #region Construction

        // The message names the runtime type, so a subclass built this way reports its own name;
        // OriginalType stays null and OriginalTypeName empty.
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public NormalizedException()
        {
            _aMessage = String.Format(CultureInfo.CurrentCulture, "Normalized exception of type '{0}', was thrown.",
                GetType());
            _originalTypeName = "";
            InitializeData();
            _constructed = true;
        }

        // Copies the original's visible state instead of keeping the original. If the original's
        // inner exception is an IOException whose own inner is a NormalizedException N, the result
        // holds a new NormalizedException for the IOException, and that one's inner is N itself,
        // not a copy.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public NormalizedException([NotNull] Exception originalException)
        {
            ContractUtils.RequiresNotNull(originalException, "originalException");

            // A null message becomes empty so Message never returns null.
            _aMessage = originalException.Message ?? "";
            _originalType = originalException.GetType();
            // FullName may be null, so the empty fallback keeps the non-null rule that
            // ObjectInvariant checks.
            _originalTypeName = _originalType.FullName ?? "";
            Exception innerException = originalException.InnerException;
            if (innerException != null)
                _normalizedInnerException = innerException as NormalizedException ?? new NormalizedException(innerException);
            HResult = originalException.HResult;
            HelpLink = originalException.HelpLink;
            Source = originalException.Source;
            // Must run before the loop below: the loop writes into _data, and only the handler
            // subscribed here mirrors those writes into _normalizedData.
            InitializeData();
            // The user-defined data are kept; their normalized form holds their text.
            foreach (DictionaryEntry entry in originalException.Data)
            {
                // Keys are stored by their text and an entry whose key gives no text is dropped;
                // with original Data {42: true}, Data gets "42" → true and NormalizedData "42" →
                // "True".
                string key = entry.Key?.ToString();
                if (key != null)
                    _data[key] = entry.Value;
            }
            _constructed = true;
        }

        #endregion

        #region Operators

        // Null-aware through object.Equals: both null gives true, one null false, otherwise the
        // virtual Equals(object) decides.
        public static bool operator ==([CanBeNull] NormalizedException left, [CanBeNull] NormalizedException right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] NormalizedException left, [CanBeNull] NormalizedException right)
        {
            return !Equals(left, right);
        }

        #endregion

        // InitializeData runs before NormalizedData is read so the read dictionary replaces the
        // fresh empty one; Data itself is filled later, in OnDeserializedMethod. OriginalType is
        // not among the keys, so only its name comes back.
        [SuppressMessage("Microsoft.Usage", "CA2236:CallBaseClassMethodsOnISerializableTypes")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NormalizedException([NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // The same keys as in GetObjectData. The stack trace and target site cannot be restored.
            _aMessage = info.GetString("Message") ?? "";
            _normalizedInnerException = (NormalizedException)info.GetValue("NormalizedInnerException", typeof(NormalizedException));
            InitializeData();
            var normalizedData = (StringDictionary2)info.GetValue("NormalizedData", typeof(StringDictionary2));
            // A null stored value keeps the empty dictionary from InitializeData, so
            // NormalizedData stays non-null.
            if (normalizedData != null)
                _normalizedData = normalizedData;
            HResult = info.GetInt32("HResult");
            HelpLink = info.GetString("HelpLink");
            Source = info.GetString("Source");
            _originalTypeName = info.GetString("OriginalTypeName") ?? "";
        }

        bool _constructed;

        // The private setter is used by ReadXml.
        [DefaultValue(null)]
        [Description("Normalized inner exception.")]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public NormalizedException NormalizedInnerException
        {
            get { return _normalizedInnerException; }
            private set { _normalizedInnerException = value; }
        }

        // Set only by the wrapping constructor; null after default construction and after any
        // deserialization, which carry only OriginalTypeName.
        [DefaultValue(null)]
        [Description("Type of the exception before normalization.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "This is a base class.")]
        public Type OriginalType
        {
            get { return _originalType; }
        }

        // Returns the live dictionary, not a copy, so a caller's writes reach NormalizedData
        // through DataOnCollectionChanged; XML leaves it out and carries NormalizedData instead.
        [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "This is a base class.")]
        [XmlIgnore]
        public override IDictionary Data {
            get {
                ContractUtils.EnsuresNotNullResult<IDictionary>();

                return _data;
            }
        }

        [Description("Normalized data.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "This is a base class.")]
        [DataMember]
        [NotNull]
        public StringDictionary2 NormalizedData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringDictionary2>();

                return _normalizedData;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _normalizedData = value;
            }
        }

        // Backed by _aMessage, which the constructors and ReadXml set, so the base class's own
        // message is not what callers see.
        [Description("Gets a message that describes the current exception.")]
        public override string Message
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return _aMessage;
            }
        }

        [Description("Exception type name before normalization.")]
        [DataMember]
        [DefaultValue("")]
        public string OriginalTypeName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return _originalTypeName;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _originalTypeName = value;
            }
        }

        // Requires the exact same runtime type, so a subclass instance never equals a base
        // instance even when all compared values match.
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((NormalizedException) obj);
        }

        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers",
            MessageId = "System.Exception.Message", Justification = "Message is read-only here.")]
        public override int GetHashCode()
        {
            return Message.GetHashCode() ^ _originalTypeName.GetHashCode();
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Usage", "CA2236:CallBaseClassMethodsOnISerializableTypes")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            info.AddValue("Message", Message);
            info.AddValue("NormalizedInnerException", NormalizedInnerException);
            info.AddValue("NormalizedData", NormalizedData);
            info.AddValue("HResult", HResult);
            info.AddValue("HelpLink", HelpLink);
            info.AddValue("Source", Source);
            info.AddValue("StackTrace", StackTrace);
            info.AddValue("TargetSite", TargetSite);
            info.AddValue("OriginalTypeName", OriginalTypeName);
        }

        // IXmlSerializable convention: no schema is supplied.
        public virtual XmlSchema GetSchema()
        {
            return (null);
        }

        // Rebuilds NormalizedData from all of _data on any change instead of applying the single
        // change, so it doesn't depend on which action the event reports. After Data["a"] = 1 and
        // Data["b"] = null, NormalizedData holds "a" → "1" and "b" → null.
        private void DataOnCollectionChanged(
            [NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");

            // The normalized data follow the data: each value is kept as its text.
            if (_updatingData)
                return;
            // Cleared in finally so a throwing ToString doesn't leave mirroring switched off for
            // good.
            _updatingData = true;
            try
            {
                _normalizedData.Clear();
                foreach (KeyValuePair<string, object> pair in _data)
                    _normalizedData.Add(pair.Key, pair.Value?.ToString());
            }
            finally
            {
                _updatingData = false;
            }
        }

        /// <summary>
        /// Creates the empty data dictionaries, and makes the normalized data follow the data.
        /// </summary>
        private void InitializeData()
        {
            // Each call replaces both dictionaries, so a caller that must keep an existing
            // NormalizedData saves and restores it, as RefreshData does.
            _data = new ObservableDictionary<string, object>();
            _normalizedData = new StringDictionary2();
            _data.CollectionChanged += DataOnCollectionChanged;
        }

        #region Serializable form and data

        // Backing value of Message.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        string _aMessage;
        [NotNull]
        readonly object _serialize = new object();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        string _originalTypeName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        NormalizedException _normalizedInnerException;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        Type _originalType;
        // Null only until InitializeData runs; RefreshData handles that case.
        [CanBeNull]
        ObservableDictionary<string, object> _data;
        [CanBeNull]
        StringDictionary2 _normalizedData;
        // True while one dictionary is being rebuilt from the other; the handler then returns at
        // once, so RefreshData's writes into _data don't clear the NormalizedData it is
        // enumerating.
        bool _updatingData;

        // Code Contracts invariant: when runtime checking is on, these fields must be non-null
        // after each public member.
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_aMessage != null);
            System.Diagnostics.Contracts.Contract.Invariant(_originalTypeName != null);
            System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
        }

        // Called once the whole object graph has been read, after the serialization constructor,
        // so Data can be rebuilt from the restored text form.
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            RefreshData();
            _constructed = true;
        }

        // Inverse of DataOnCollectionChanged, but values come back as text: a Data entry 3 that
        // went through serialization returns as the string "3".
        void RefreshData()
        {
            ContractUtils.RequiresNotNullState(_normalizedData, "_normalizedData != null");

            // The data are rebuilt from their normalized (text) form, which is what is serialized.
            if (_data == null)
            {
                // InitializeData would swap the dictionary just read for an empty one, so it is
                // kept aside and put back.
                StringDictionary2 normalizedData = _normalizedData;
                InitializeData();
                _normalizedData = normalizedData;
            }
            // Stops the handler so filling _data doesn't rebuild _normalizedData while it is
            // enumerated below.
            _updatingData = true;
            try
            {
                _data.Clear();
                foreach (DictionaryEntry entry in _normalizedData)
                    _data[(string)entry.Key] = entry.Value;
            }
            finally
            {
                _updatingData = false;
            }
        }
        #endregion Serializable form and data

        // Namespace for every element ReadXml and WriteXml handle; both sides must use the same
        // one.
        [NotNull]
        string XmlNs
        { get { ContractUtils.EnsuresNotNullResult<string>(); return ObjectUtilities.DataContractStaticNamespace<NormalizedException>(this); } }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            reader.MoveToContent();
            reader.ReadStartElement();

            _aMessage = reader.ReadElementStringNonNull("Message", XmlNs);
            NormalizedInnerException = reader.DeserializeIfPresent<NormalizedException>("NormalizedInnerException", XmlNs);
            // Cleared first so an absent NormalizedData element leaves the dictionary empty
            // instead of keeping earlier content.
            NormalizedData.Clear();
            if (reader.IsStartElement("NormalizedData", XmlNs))
                NormalizedData = reader.DeserializeNotNull<StringDictionary2>("NormalizedData", XmlNs);
            HResult = reader.ReadElementContentAsIntWithDefault("HResult", XmlNs, 0);
            HelpLink = reader.ReadElementContentAsStringIfPresent("HelpLink", XmlNs);
            Source = reader.ReadElementContentAsStringIfPresent("Source", XmlNs);
            
            OriginalTypeName = reader.ReadElementContentAsStringWithDefault("OriginalTypeName", XmlNs, "");
                
            reader.ReadEndElement();
            // The data follow the normalized data just read.
            RefreshData();
        }

        // COM display text is the exception's ToString result, passed as a BSTR.
        string ComTypes._NormalizedException.DisplayString
        {
            [return: MarshalAs(UnmanagedType.BStr)] get { return ToString(); }
        }

        // COM clients see the exception's own Data dictionary through a wrapper.
        Collections.ComTypes._Dictionary ComTypes._NormalizedException.Data =>
            new Collections.Internal.DictionaryWrapper(Data);

        // COM clients get a copy of the normalized data in the dictionary type of the COM interface.
        Collections.Specialized.StringStringDictionary ComTypes._NormalizedException.NormalizedData
        {
            // Builds a new copy on every get, so edits made through it never reach this exception.
            get
            {
                var result = new Collections.Specialized.StringStringDictionary();
                foreach (DictionaryEntry entry in NormalizedData)
                    result.Add((string)entry.Key, (string)entry.Value);
                return result;
            }
        }

        // Compares the copied values; inner exceptions go through the != operator, which recurses
        // down the whole inner chain. NormalizedData must have the same count and the same text
        // under each key; Data is compared only through that text form.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] NormalizedException other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            if ((Message != other.Message) || (_originalTypeName != other._originalTypeName) || (HResult != other.HResult) ||
                (HelpLink != other.HelpLink) || (Source != other.Source) || (NormalizedInnerException != other.NormalizedInnerException))
                return false;
            if (NormalizedData.Count != other.NormalizedData.Count)
                return false;
            foreach (DictionaryEntry entry in NormalizedData)
            {
                if ((string)entry.Value != other.NormalizedData[(string)entry.Key])
                    return false;
            }
            return true;
        }

        // Designer hooks found by name: Data and NormalizedData are persisted only when non-empty,
        // Message always.
        private bool ShouldSerializeData()
        {
            return Data.Count > 0;
        }

        private bool ShouldSerializeNormalizedData()
        {
            return NormalizedData.Count > 0;
        }

        private bool ShouldSerializeMessage()
        {
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void WriteXml(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            writer.WriteElementString("Message", XmlNs, Message);
            writer.SerializeIfNotNull<NormalizedException>("NormalizedInnerException", XmlNs, NormalizedInnerException);
            if (NormalizedData.Count > 0)
                writer.Serialize<StringDictionary2>("NormalizedData", XmlNs, NormalizedData);
            writer.WriteElementStringAsIntWithDefault("HResult", XmlNs, HResult, 0);
            writer.WriteElementStringIfNotNull("HelpLink", XmlNs, HelpLink);
            writer.WriteElementStringIfNotNull("Source", XmlNs, Source);
            writer.WriteElementStringWithDefault("OriginalTypeName", XmlNs, OriginalTypeName, "");
        }
    }
}
