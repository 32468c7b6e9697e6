using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasySparkplug
{

#region Data classes

////////////////////////////////////////////////////////////////
// class StringSparkplugMetadataDictionary
////////////////////////////////////////////////////////////////

/// <summary>A dictionary of Sparkplug template definitions, indexed by string keys (metric names).</summary>
[global::System.Serializable]
[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
[global::BriviNex.BaseLib.Annotations.DesignableAttribute(designable: true)]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.473.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::System.ComponentModel.DisplayName("String Sparkplug Metadata Dictionary")]
[global::System.ComponentModel.Description("A dictionary of Sparkplug template definitions, indexed by string keys (metric names).")]
[global::BriviNex.BaseLib.Annotations.ElementsNotNullAttribute]
[global::BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(artificial: true)]
public sealed class StringSparkplugMetadataDictionary :
    global::System.Collections.Generic.Dictionary<string, SparkplugMetadata>,
    IStringSparkplugMetadataReadOnlyDictionary
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StringSparkplugMetadataDictionary" /> class.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public StringSparkplugMetadataDictionary()
        : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringSparkplugMetadataDictionary" /> class
    /// by copying elements of another read-only dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// A dictionary from which elements are copied.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    ///   While validating parameters,
    ///   <paramref name="dictionary" /> was found to be <see langword="null" />;
    ///   or an element of the <paramref name="dictionary" /> was found to be <see langword="null" />.
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.ArgumentNullException))]
    public StringSparkplugMetadataDictionary([global::JetBrains.Annotations.ItemNotNullAttribute, global::JetBrains.Annotations.NotNullAttribute] IStringSparkplugMetadataReadOnlyDictionary dictionary)
    {
        // The whole source, values included, is checked before any Add, so a null value throws
        // ArgumentNullException and never reaches the SparkplugMetadata constructor below.
        global::BriviNex.BaseLib.Diagnostics.Always.RequiresAllNotNull(dictionary, "dictionary");

        dictionary.ForAll(
            pair =>
            {
                // A new SparkplugMetadata is built from each value instead of storing the source's
                // instance, so this dictionary and the source never hold the same value object.
                // Keys go through the parameterless base constructor, so lookups here use the
                // default ordinal string comparer whatever comparer the source had.
                this.Add(pair.Key, new SparkplugMetadata(pair.Value));
            });
    }

///<summary>
/// Initializes a new instance of the <see cref="StringSparkplugMetadataDictionary" /> class
/// by retrieving data from a serialization object.
/// </summary>
/// <param name="info">
/// A <see cref="System.Runtime.Serialization.SerializationInfo" /> object that will be used to retrieve data.
/// </param>
/// <param name="context">
/// A <see cref="System.Runtime.Serialization.StreamingContext" /> object, specifying the serialization context.
/// </param>
/// <exception cref="System.ArgumentNullException"><paramref name="info" /> is <see langword="null" />.</exception>
/// <exception cref="System.Runtime.Serialization.SerializationException">
///   Some error has occurred while deserializing data.
/// </exception>
/// <remarks>
///   <para>
///     This constructor is needed in order to support binary serialization
///     (<see cref="System.Runtime.Serialization.ISerializable" />).
///     If you do not intend to serialize instances of this type, or only do XML serialization
///     (<see cref="System.Xml.Serialization.XmlSerializer" />), you might omit it.
///   </para>
/// </remarks>
[global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.ArgumentNullException))]
[global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.Runtime.Serialization.SerializationException))]
    private StringSparkplugMetadataDictionary([global::JetBrains.Annotations.NotNullAttribute] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        : base(info: global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, "info"), context: context)
    {
    }

    /// <summary>
    /// Determines whether one dictionary is equal to another.
    /// </summary>
    /// <param name="left">First object to compare.</param>
    /// <param name="right">Second object to compare.</param>
    /// <returns><see langword="true" /> if the values are equal; otherwise, <see langword="false" />.</returns>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static bool operator ==([global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetadataDictionary left, [global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetadataDictionary right)
    {
        // ReferenceEquals is used instead of == so this operator does not call itself. It also
        // covers both operands being null.
        if (ReferenceEquals(left, right))
            return true;
        // Exactly one side is null here, because the case of both being null returned above.
        if ((left is null) || (right is null))
            return false;
        // The operator delegates to Equals so that == and Equals always agree.
        return left.Equals(right);
    }

    /// <summary>
    /// Determines whether one dictionary is not equal to another.
    /// </summary>
    /// <param name="left">First object to compare.</param>
    /// <param name="right">Second object to compare.</param>
    /// <returns><see langword="true" /> if the values are not equal; otherwise, <see langword="false" />.</returns>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static bool operator !=([global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetadataDictionary left, [global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetadataDictionary right)
    {
        // Defined as the negation of == so the two operators can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// Obtains a new instance of the dictionary describing its default value.
    /// </summary>
    /// <value>A new instance of the dictionary.</value>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::BriviNex.BaseLib.Annotations.ElementsNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static StringSparkplugMetadataDictionary Empty
    {
        // Each read returns a fresh instance, so a caller that adds to it cannot affect anyone
        // else. Empty == Empty is true by content, but ReferenceEquals(Empty, Empty) is false.
        get { return new StringSparkplugMetadataDictionary(); }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>
    /// <see langword="true" /> if the specified object is equal to the current object; otherwise, <see langword="false" />.
    /// </returns>
    /// <threadsafety static="false" instance="false" />
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override bool Equals([global::JetBrains.Annotations.CanBeNullAttribute] object obj)
    {
        // A null argument is never equal to an instance.
        if (obj is null)
            return false;
        // ReSharper disable once ExpressionIsAlwaysNull
        if (this.GetType() != obj.GetType())
            return false;

        // The cast cannot fail, because the type check above has already matched the exact runtime
        // type.
        var dictionary = (StringSparkplugMetadataDictionary)obj;
        // Equality is by content, so two distinct instances with the same entries are equal.
        return this.ContentEquals(dictionary);
    }

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    /// <returns>The hash code.</returns>
    /// <threadsafety static="true" instance="true" />
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override int GetHashCode()
    {
        // The hash comes from the current contents, so adding, removing or replacing an entry
        // changes it. An instance must not be changed while it is a key in a hash-based
        // collection. The two halves are combined with XOR, for example 12 ^ 10 = 6.
        return
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(Keys, false) ^ // Keys is a property from the base class
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(Values, false);
                                                                    // Values is a property from the base class
    }

    /// <summary>
    /// Returns a string representation of the current object, suitable for debugging purposes.
    /// </summary>
    /// <returns>A corresponding string representation.</returns>
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override string ToString()
    {
        // This uses the current culture, so the text can differ between machines. It is meant for
        // debugging and should not be parsed.
        return
            "Sparkplug metadata: " +
            this.ToStringWithCount(global::System.Globalization.CultureInfo.CurrentCulture, global::BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement);
    }


/// <summary>
/// A method called when serializing this instance.
/// </summary>
/// <param name="info">
/// A <see cref="System.Runtime.Serialization.SerializationInfo" /> object that will be used to populate data.
/// </param>
/// <param name="context">
/// A <see cref="System.Runtime.Serialization.StreamingContext" /> object, specifying the serialization context.
/// </param>
/// <remarks>
///   <para>
///     Used to support binary serialization (<see cref="System.Runtime.Serialization.ISerializable" />).
///   </para>
/// </remarks>
    public override void GetObjectData(
        global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      // A null info is rejected here, before the base class writes anything.
      global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, "info");
      // The base writes the comparer and all key/value pairs. This class adds no fields of its
      // own, so nothing else is needed; any field added later must be written here and read back
      // in the serialization constructor.
      base.GetObjectData(info: info, context: context);
    }
}

////////////////////////////////////////////////////////////////
// class StringSparkplugMetricDataDictionary
////////////////////////////////////////////////////////////////

/// <summary>A dictionary of Sparkplug metric data, indexed by string keys (metric names).</summary>
[global::System.Serializable]
[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
[global::BriviNex.BaseLib.Annotations.DesignableAttribute(designable: true)]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.473.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::System.ComponentModel.DisplayName("String Sparkplug Metric Data Dictionary")]
[global::System.ComponentModel.Description("A dictionary of Sparkplug metric data, indexed by string keys (metric names).")]
[global::BriviNex.BaseLib.Annotations.ElementsNotNullAttribute]
[global::BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(artificial: true)]
public sealed class StringSparkplugMetricDataDictionary :
    global::System.Collections.Generic.Dictionary<string, SparkplugMetricData>,
    IStringSparkplugMetricDataReadOnlyDictionary
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StringSparkplugMetricDataDictionary" /> class.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public StringSparkplugMetricDataDictionary()
        : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringSparkplugMetricDataDictionary" /> class
    /// by copying elements of another read-only dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// A dictionary from which elements are copied.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    ///   While validating parameters,
    ///   <paramref name="dictionary" /> was found to be <see langword="null" />;
    ///   or an element of the <paramref name="dictionary" /> was found to be <see langword="null" />.
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.ArgumentNullException))]
    public StringSparkplugMetricDataDictionary([global::JetBrains.Annotations.ItemNotNullAttribute, global::JetBrains.Annotations.NotNullAttribute] IStringSparkplugMetricDataReadOnlyDictionary dictionary)
    {
        // The whole source, values included, is checked before any Add, so a null value throws
        // ArgumentNullException and never reaches the SparkplugMetricData constructor below.
        global::BriviNex.BaseLib.Diagnostics.Always.RequiresAllNotNull(dictionary, "dictionary");

        dictionary.ForAll(
            pair =>
            {
                // A new SparkplugMetricData is built from each value instead of storing the
                // source's instance, so the copy and the source never hold the same value object.
                // Keys use the default ordinal string comparer, not the source's.
                this.Add(pair.Key, new SparkplugMetricData(pair.Value));
            });
    }

///<summary>
/// Initializes a new instance of the <see cref="StringSparkplugMetricDataDictionary" /> class
/// by retrieving data from a serialization object.
/// </summary>
/// <param name="info">
/// A <see cref="System.Runtime.Serialization.SerializationInfo" /> object that will be used to retrieve data.
/// </param>
/// <param name="context">
/// A <see cref="System.Runtime.Serialization.StreamingContext" /> object, specifying the serialization context.
/// </param>
/// <exception cref="System.ArgumentNullException"><paramref name="info" /> is <see langword="null" />.</exception>
/// <exception cref="System.Runtime.Serialization.SerializationException">
///   Some error has occurred while deserializing data.
/// </exception>
/// <remarks>
///   <para>
///     This constructor is needed in order to support binary serialization
///     (<see cref="System.Runtime.Serialization.ISerializable" />).
///     If you do not intend to serialize instances of this type, or only do XML serialization
///     (<see cref="System.Xml.Serialization.XmlSerializer" />), you might omit it.
///   </para>
/// </remarks>
[global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.ArgumentNullException))]
[global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(global::System.Runtime.Serialization.SerializationException))]
    private StringSparkplugMetricDataDictionary([global::JetBrains.Annotations.NotNullAttribute] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        : base(info: global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, "info"), context: context)
    {
    }

    /// <summary>
    /// Determines whether one dictionary is equal to another.
    /// </summary>
    /// <param name="left">First object to compare.</param>
    /// <param name="right">Second object to compare.</param>
    /// <returns><see langword="true" /> if the values are equal; otherwise, <see langword="false" />.</returns>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static bool operator ==([global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetricDataDictionary left, [global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetricDataDictionary right)
    {
        // ReferenceEquals avoids calling this operator again and covers both operands being null.
        if (ReferenceEquals(left, right))
            return true;
        if ((left is null) || (right is null))
            return false;
        // The operator delegates to Equals so that == and Equals always agree.
        return left.Equals(right);
    }

    /// <summary>
    /// Determines whether one dictionary is not equal to another.
    /// </summary>
    /// <param name="left">First object to compare.</param>
    /// <param name="right">Second object to compare.</param>
    /// <returns><see langword="true" /> if the values are not equal; otherwise, <see langword="false" />.</returns>
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static bool operator !=([global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetricDataDictionary left, [global::JetBrains.Annotations.CanBeNullAttribute] StringSparkplugMetricDataDictionary right)
    {
        // Defined as the negation of == so the two operators can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// Obtains a new instance of the dictionary describing its default value.
    /// </summary>
    /// <value>A new instance of the dictionary.</value>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::BriviNex.BaseLib.Annotations.ElementsNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
    public static StringSparkplugMetricDataDictionary Empty
    {
        // Each read returns a fresh instance, so changes made to it stay with that caller. Two
        // reads compare equal by content but are different objects.
        get { return new StringSparkplugMetricDataDictionary(); }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>
    /// <see langword="true" /> if the specified object is equal to the current object; otherwise, <see langword="false" />.
    /// </returns>
    /// <threadsafety static="false" instance="false" />
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override bool Equals([global::JetBrains.Annotations.CanBeNullAttribute] object obj)
    {
        if (obj is null)
            return false;
        // ReSharper disable once ExpressionIsAlwaysNull
        if (this.GetType() != obj.GetType())
            return false;

        // The cast cannot fail, because the exact runtime type was matched above.
        var dictionary = (StringSparkplugMetricDataDictionary)obj;
        // Equality is by content, so two distinct instances with the same entries are equal.
        return this.ContentEquals(dictionary);
    }

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    /// <returns>The hash code.</returns>
    /// <threadsafety static="true" instance="true" />
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override int GetHashCode()
    {
        // The hash comes from the current contents, so any change to the entries changes it. Do
        // not change an instance while it is used as a key in a hash-based collection.
        return
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(Keys, false) ^ // Keys is a property from the base class
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(Values, false);
                                                                    // Values is a property from the base class
    }

    /// <summary>
    /// Returns a string representation of the current object, suitable for debugging purposes.
    /// </summary>
    /// <returns>A corresponding string representation.</returns>
    [global::JetBrains.Annotations.MustUseReturnValueAttribute]
    public override string ToString()
    {
        // This uses the current culture, so the text can differ between machines. It is meant for
        // debugging and should not be parsed.
        return
            "Sparkplug metric data: " +
            this.ToStringWithCount(global::System.Globalization.CultureInfo.CurrentCulture, global::BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement);
    }


/// <summary>
/// A method called when serializing this instance.
/// </summary>
/// <param name="info">
/// A <see cref="System.Runtime.Serialization.SerializationInfo" /> object that will be used to populate data.
/// </param>
/// <param name="context">
/// A <see cref="System.Runtime.Serialization.StreamingContext" /> object, specifying the serialization context.
/// </param>
/// <remarks>
///   <para>
///     Used to support binary serialization (<see cref="System.Runtime.Serialization.ISerializable" />).
///   </para>
/// </remarks>
    public override void GetObjectData(
        global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      // A null info is rejected here, before the base class writes anything.
      global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, "info");
      // The base writes the comparer and all key/value pairs. Any field added to this class must
      // also be written here and read back in the serialization constructor.
      base.GetObjectData(info: info, context: context);
    }
}
#endregion
}
