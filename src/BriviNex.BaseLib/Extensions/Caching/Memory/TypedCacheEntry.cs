using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

////// A typed form of the .
///
///
/// The key type.
/// The value type.
[ComVisible(false)]
public class TypedCacheEntry<TKey, TItem> :
    ITypedCacheEntry<TKey, TItem>, IXmlSerializable
{
    /// 
    /// 
    ///
    /// Constructor.
    public TypedCacheEntry()
    {
    }

    /// 
    ///
    /// Destructor.
    ~TypedCacheEntry()
    {
        // There are no resources to release, but the finalizer still routes through Dispose(false)
        // so derived classes get the standard pattern.
        Dispose(false);
    }

    /// 
    /// 
    ///
    /// This method releases unmanaged resources and performs other cleanup operations.
    public void Dispose()
    {
        // Execute cleanup code
        Dispose(true);

        // Do not rerun finalizers (= destructors) on this object anymore
        GC.SuppressFinalize(this);
    }

    public DateTimeOffset? AbsoluteExpiration { get; set; }

    public TimeSpan? AbsoluteExpirationRelativeToNow { get; set; }

    public TKey Key
    {
        get
        {
            // The key is only set by ReadXml, so a default-constructed entry that was never read
            // throws here; a value-type key is never null and so never throws.
            if (_key is null)
                throw new InvalidOperationException().SetErrorId("BriviNex.{52445A3C}");
            return _key;
        }
    }

    /// <summary>
    /// The lists are created once per entry and never replaced, so callers add to them rather than
    /// assign.
    /// </summary>
    public IList<IChangeToken> ExpirationTokens { get; } = new List<IChangeToken>();

    public IList<PostEvictionCallbackRegistration> PostEvictionCallbacks { get; } =
        new List<PostEvictionCallbackRegistration>();

    public CacheItemPriority Priority { get; set; }

    public long? Size { get; set; }

    public TimeSpan? SlidingExpiration { get; set; }

    public TItem Value { get; set; }

    /// 
    /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should
    /// return a  from this method. If you want Schema Definition Language (XSD) information to be
    /// included in the schema, you should apply the   attribute
    /// that points to a static method that returns an  to the implementing
    /// class.
    ///
    ///
    /// An  that describes the XML representation of the object that is produced
    /// by the  method and consumed by the
    /// 
    /// method.
    /// 
    [ComVisible(false)]
    [ThrowsNothing]
    public virtual XmlSchema /*?*/ GetSchema()
    {
        // Returning null follows the IXmlSerializable convention.
        return null;
    }

    /// 
    /// Generates an object from its XML representation.
    /// 
    /// 
    /// The  stream from which the object is deserialized.
    /// 
    ///
    /// The  argument is .
    ///
    [ComVisible(false)]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public virtual void ReadXml(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        /* In general, classes implementing IXmlSerializable must write and read their own wrapping elements.
         * However, this method is is typically used within other objects' serialization like this:
         *
         * <Construct ObjectName="NameFilter">
         * <Filter>
         * <Construct ObjectName="NameOr">
         *   <Items>
         *      <Construct ObjectName="NameEquals">
         *         <Value xsi:nil="true" />
         *
         * This would not work without automatic wrapping element support. Therefore, custom writing of wrapping elements
         * to write items has been introduced into the serializer, and this is what we are counting on here
         * (when it's reading, there is an XmlReader method for that).
         */

        reader.MoveToContent();
        // Captured before ReadStartElement, which moves past the element and loses this
        // information.
        var isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement(); // skip custom wrapping element
        // An empty wrapping element such as <Entry/> has no end tag, so reading children or an end
        // element would fail; the entry then keeps its defaults and an unset key.
        if (!isEmptyElement)
        {
            ReadXmlElement(reader);
            reader.ReadEndElement();
        }
    }

    /// 
    /// Converts an object into its XML representation.
    /// 
    /// 
    /// The  stream to which the object is serialized.
    /// 
    ///
    /// The  argument is .
    ///
    [ComVisible(false)]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public virtual void WriteXml(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        // Writing is not supported; only the reading direction is implemented, and the null check
        // still runs first so a null writer gets ArgumentNullException.
        throw new InvalidOperationException().SetErrorId("BriviNex.{9F72287A}");
    }

    /// 
    ///
    /// 
    ///
    /// `true` if managed objects should be disposed; otherwise, `false`.
    protected virtual void Dispose(bool disposing)
    {
        // No resources to free
    }

    /// 
    /// Reads the XML representation from the specified reader.
    /// 
    /// 
    /// The  to read from.
    /// 
    ///
    /// The  argument is .
    ///
    /// XML deserialization error.
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    private void ReadXmlElement([NotNull] XmlReader reader)
    {
        // Get the values from the subelements
        _key = reader.DeserializeNotNull<TKey>("Key");
        // The element order below is fixed: Key, Value, then optional AbsoluteExpiration,
        // AbsoluteExpirationRelativeToNow, Priority, Size, SlidingExpiration. An element out of
        // order is not matched by its IsStartElement check.
        Value = reader.DeserializeIfPresent<TItem>("Value");
        // Absent optional elements leave the property at its previous value, null for a fresh
        // entry.
        if (reader.IsStartElement("AbsoluteExpiration"))
            AbsoluteExpiration = reader.ReadElementContentAsDateTimeOffset("AbsoluteExpiration", "");
        if (reader.IsStartElement("AbsoluteExpirationRelativeToNow"))
            AbsoluteExpirationRelativeToNow = reader.ReadElementContentAsTimeSpan("AbsoluteExpirationRelativeToNow", "");
        // Priority defaults to Normal when its element is absent.
        Priority = reader.ReadElementContentAsEnumWithDefault<CacheItemPriority>("Priority", "", CacheItemPriority.Normal);
        if (reader.IsStartElement("Size"))
            Size = reader.ReadElementContentAsLong("Size", "");
        if (reader.IsStartElement("SlidingExpiration"))
            SlidingExpiration = reader.ReadElementContentAsTimeSpan("SlidingExpiration", "");
    }

    [CanBeNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TKey /*!*/ _key;
}

}
