using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.KeyManagement.ComTypes
{
    /// <summary>
    /// Offers services for the <see cref="SecurityKeysInfo"/> class.
    /// </summary>
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.Excluded)]
    [Description("Contains information about the security keys retrieved.")]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    [Guid("EAED7EE6-7CB6-43D5-BF8B-D5EB2DF50CA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _SecurityKeysInfo
    {
        /// <summary>
        /// Returns a <see cref="System.String">String</see> that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String">String</see> that represents the current object.
/// </returns>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();
        /// <overloads>
        /// Determines whether the specified object is equal to the current object.
        /// </overloads>
        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to the current <see cref="System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with the current <see cref="System.Object" />.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object" /> is equal to the current <see cref="System.Object" />; otherwise, <b>false</b>.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object" />.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();
        /// <summary>
        /// Gets the <see cref="System.Type" /> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
/// </returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();
        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <value>
        /// The display string for the current object.
/// </value>
        [DispId(0)]
        [CanBeNull]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            // This property serves COM clients as DispId 0, the default member, and returns the
            // same text as ToString.
            [Description("The display string for the current object.")]
            get;
        }
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();
        /// <summary>
        /// The security token Id of the first key in the array of keys.
        /// </summary>
        /// <value>
        /// The security token Id of the first key in the array of keys.
        /// </value>
        long FirstTokenId
        {
            // FirstTokenIdDecimal and FirstTokenIdDouble are other views of this same value, so
            // setting either one changes what this getter returns.
            [Description("The security token Id of the first key in the array of keys.")]
            get;
            // Changing the first token Id moves every key in Keys to a different token Id, because
            // each key's token Id is counted from this value.
            set;
        }
        /// <summary>
        /// The security token Id of the first key in the array of keys, expressed in <b>Decimal</b> type.
        /// </summary>
        /// <value>
        /// The security token Id of the first key in the array of keys, expressed in <b>Decimal</b> type.
        /// </value>
        [ValueLimits(Int64.MinValue, Int64.MaxValue)]
        [VBScriptCompatible(isCompatible: false)]
        decimal FirstTokenIdDecimal
        {
            // Reading this value never goes out of range, because a decimal holds every Int64
            // value exactly. Only the setter checks the range.
            [Description("The security token Id of the first key in the array of keys, expressed in Decimal type.")]
            get;
            // Only whole values from Int64.MinValue to Int64.MaxValue can be stored in
            // FirstTokenId, so a value outside that range is rejected with
            // ArgumentOutOfRangeException rather than wrapped or clamped.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// The security token Id of the first key in the array of keys, expressed in <b>Double</b> type.
        /// </summary>
        /// <value>
        /// The security token Id of the first key in the array of keys, expressed in <b>Double</b> type.
        /// </value>
        [ValueLimits((double)Int64.MinValue, (double)Int64.MaxValue)]
        double FirstTokenIdDouble
        {
            [Description("The security token Id of the first key in the array of keys, expressed in Double type.")]
            get;
            // The double form exists for callers that cannot pass a 64-bit integer or a decimal.
            // Above 2^53 a double cannot hold every whole number, so a token Id such as 2^53 + 1
            // does not survive the round trip exactly.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// The lifetime of a key. In milliseconds.
        /// </summary>
        /// <value>
        /// The lifetime of a key. In milliseconds.
        /// </value>
        [ValueLimits(0, double.MaxValue)]
        double KeyLifetime
        {
            [Description("The lifetime of a key. In milliseconds.")]
            get;
            // A negative lifetime has no meaning and is rejected. Zero is within the stated
            // limits, so readers of this value must expect it.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// An array of keys, ordered by the sequence if which they are used.
        /// </summary>
        /// <value>
        /// An array of keys, ordered by the sequence if which they are used.
        /// </value>
        [NotNull, ItemNotNull]
        object[] Keys
        {
            // The key at index i belongs to token Id FirstTokenId + i. For example, with
            // FirstTokenId = 100, Keys[2] belongs to token 102, so reordering the array changes
            // which key each token Id gets.
            [Description("An array of keys, ordered by the sequence if which they are used.")]
            get;
            // VB6 cannot assign an array to this property, so VB6 clients set the keys through
            // SetKeys instead.
            [VB6Compatible(isCompatible: false)]
            set;
        }
        /// <summary>
        /// The URI string for the set of algorithms and key lengths used to secure the messages.
        /// </summary>
        /// <value>
        /// The URI string for the set of algorithms and key lengths used to secure the messages.
        /// </value>
        [CanBeNull]
        string SecurityPolicyUriString
        {
            // A null value leaves no security policy from which the algorithms and key lengths of
            // the keys can be found.
            [Description("The URI string for the set of algorithms and key lengths used to secure the messages.")]
            get;
            set;
        }
        /// <summary>
        /// The time before the current key is expected to expire. In milliseconds.
        /// </summary>
        /// <value>
        /// The time before the current key is expected to expire. In milliseconds.
        /// </value>
        [ValueLimits(0, double.MaxValue)]
        double TimeToNextKey
        {
            [Description("The time before the current key is expected to expire. In milliseconds.")]
            get;
            // As with KeyLifetime, negative values are rejected. Zero is allowed and stands for a
            // key that is due to be replaced now.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// Sets array of keys, ordered by the sequence if which they are used.
        /// </summary>
        /// <param name="keys">Array of keys.</param>
        [Description("Sets array of keys, ordered by the sequence if which they are used.")]
        [VBScriptCompatible(isCompatible: false)]
        void SetKeys([NotNull, ItemNotNull] ref object[] keys);
    }
}
