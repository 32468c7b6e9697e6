using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>Represents a data-structure that encapsulates information about a smart OPC UA PubSub reader group.
    /// </summary>
    /// <remarks>
    /// This structure may be useful if you need to maintain state information with reader groups. It is quite common that
    /// you encounter some reader groups for the first time—this structure helps you realize this condition.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAPubSubSmartReaderGroupKey : UAPubSubSmartGroupKey
    {
        /// <summary>
        /// Initializes a new instance of this class based on its fields.
        /// </summary>
        /// <param name="maximumNetworkMessageSize">
        /// Zero or the highest possible size of a NetworkMessage. This parameter overrules the DataSetMessageSize.MaxMessageSize
        /// setting in the DataSetReaderDataType structure.
        /// </param>
        /// <param name="groupPropertyValueDictionary">
        /// A dictionary that maps specific reader group properties to corresponding expected values.
        /// </param>
        public UAPubSubSmartReaderGroupKey(long maximumNetworkMessageSize,
            [NotNull] UAKeyValueDictionary groupPropertyValueDictionary)
            : base(maximumNetworkMessageSize, Always.PassThroughNonNull(groupPropertyValueDictionary))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, as a deep copy of the specified object.
        /// </summary>
        /// <param name="smartReaderGroupKey">The object to copy.</param>
        public UAPubSubSmartReaderGroupKey([NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
            : base(Always.PassThroughNonNull(smartReaderGroupKey))
        {
        }

        /// <summary>
        /// Equals here resolves to the static object.Equals, which returns true for two nulls and
        /// false for one null, then calls the virtual Equals override below.
        /// </summary>
        [Pure]
        public static bool operator ==([CanBeNull] UAPubSubSmartReaderGroupKey left,
            [CanBeNull] UAPubSubSmartReaderGroupKey right) => Equals(left, right);

        /// <summary>
        /// Defined as the exact negation of the equality operator so that the two can never
        /// disagree.
        /// </summary>
        [Pure]
        public static bool operator !=([CanBeNull] UAPubSubSmartReaderGroupKey left,
            [CanBeNull] UAPubSubSmartReaderGroupKey right) => !Equals(left, right);

        /// <summary>
        /// Any object of this sealed type is accepted; all field comparison is left to the base
        /// class through the private overload.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            // A null argument is never equal, which keeps static object.Equals consistent when
            // only one side is null.
            if (obj is null)
                return false;
            // The same instance is equal to itself without comparing any fields.
            if (ReferenceEquals(this, obj))
                return true;
            return obj is UAPubSubSmartReaderGroupKey other && Equals(other);
        }

        /// <summary>
        /// Delegates to the base class, matching Equals, so equal keys hash alike when used as
        /// dictionary keys.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode() => base.GetHashCode();

        #region ICloneable members

        /// <summary>
        /// Clone always returns a new instance built by the copy constructor, never this instance
        /// itself.
        /// </summary>
        public override object Clone() => DeepClone();

        #endregion

        #region Private methods

        /// <summary>
        /// Kept private so that Clone is the only public way to copy, and it returns the derived
        /// type.
        /// </summary>
        [NotNull]
        private UAPubSubSmartReaderGroupKey DeepClone() => new UAPubSubSmartReaderGroupKey(this);

        /// <summary>
        /// Adds no fields of its own; equality is entirely the base class comparison.
        /// </summary>
        private bool Equals([NotNull] UAPubSubSmartReaderGroupKey other) => base.Equals(other);

        #endregion
    }
}
