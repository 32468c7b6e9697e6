using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    #region Class DAPropertyValueDictionary

    /// <summary>
    /// Dictionary of <see cref="DAPropertyId"/> instances to <see cref="BaseLib.OperationModel.ValueResult"/> instances.
    /// This is a convenience class for DA programmers.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [ElementsCanBeNull]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DAPropertyValueDictionary
        : Dictionary<DAPropertyId, ValueResult>, IXmlSerializable
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAPropertyValueDictionary()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dictionary">Dictionary containing the same key and value pairs.</param>        
        public DAPropertyValueDictionary([ElementsCanBeNull] [NotNull] IDictionary<DAPropertyId, ValueResult> dictionary)
            : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="capacity">Initial capacity of the dictionary.</param>        
        public DAPropertyValueDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Protected constructor for serialization support.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected DAPropertyValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1, [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            // Two nulls or the same instance are equal without comparing contents.
            if (ReferenceEquals(propertyValueDictionary1, propertyValueDictionary2))
                return true;
            if (propertyValueDictionary1 is null || propertyValueDictionary2 is null)
                return false;
            // Both are non-null here; content comparison happens in the Equals override.
            return propertyValueDictionary1.Equals(propertyValueDictionary2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1, [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            // Defined through ==, so the two operators cannot disagree.
            return !(propertyValueDictionary1 == propertyValueDictionary2);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Required by <see cref="IXmlSerializable"/> interface; returns <see langword="null"/>.
        /// </summary>
        public XmlSchema? GetSchema()
        {
            // IXmlSerializable implementations conventionally return null here.
            return null;
        }

        /// <summary>
        /// Initializes the instance from an <see cref="XmlReader"/>.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Skips whitespace, comments and declarations so that the reader sits on the wrapper
            // element.
            reader.MoveToContent();
            // Captured before ReadStartElement moves the reader. An empty element has no end tag,
            // so ReadEndElement must be skipped for it.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Stops at the wrapper's end tag. Each child element is one serialized key/value
                // entry.
                while (reader.IsStartElement())
                {
                    DictionaryEntry<DAPropertyId, ValueResult> entry = reader.DeserializeNotNull<DictionaryEntry<DAPropertyId, ValueResult>>();
                    if (entry.Key is null)
                    {
                        // A dictionary key cannot be null. A missing id is reported as a
                        // serialization error rather than failing inside Add.
                        throw new SerializationException("No Property Id was given.");
                    }
                    // Add throws if the same id appears twice in the XML. Null values are
                    // accepted, in line with ElementsCanBeNull.
                    Add(entry.Key, entry.Value);
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Serializes the instance to an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Only the entries are written. The wrapper element comes from the caller, and ReadXml
            // consumes it as the element it enters and leaves.
            foreach (DictionaryEntry<DAPropertyId, ValueResult> k in this)
            {
                writer.Serialize(k);
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>        
        public override bool Equals([CanBeNull] object? obj)
        {
            // Based on https://stackoverflow.com/questions/9506754/c-sharp-overloading-the-operator
            if ((obj == null) || !(GetType() == obj.GetType()))
                return false;
            DAPropertyValueDictionary other = (DAPropertyValueDictionary)obj;
            // Compares keys and their values regardless of insertion order, unlike the reference
            // equality a Dictionary would otherwise have.
            return ((IReadOnlyDictionary<DAPropertyId, ValueResult>)this).ContentEquals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Keys and values are hashed separately and combined by XOR. The result changes
            // whenever the contents change.
            return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
        }

        #endregion
    }

    #endregion
}
