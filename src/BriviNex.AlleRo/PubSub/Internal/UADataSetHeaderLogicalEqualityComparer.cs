using JetBrains.Annotations;
namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
    /// <summary>
    /// Defines a logical equality comparer for <see cref="UADataSetHeader"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataSetHeaderLogicalEqualityComparer : System.Collections.Generic.IEqualityComparer<UADataSetHeader>
    {
        /// <summary>
        /// A singleton instance.
        /// </summary>
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly UADataSetHeaderLogicalEqualityComparer Default = new UADataSetHeaderLogicalEqualityComparer();
    
        /// <summary>
        /// Determines whether the specified instances are equal from the point of view of this comparer.
        /// </summary>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        /// <returns>True if instances are equal; otherwise false.</returns>
        public bool Equals([CanBeNull] UADataSetHeader x, [CanBeNull] UADataSetHeader y)
        {
            // Both null compare equal, and null never equals a non-null header. The member
            // comparisons below would throw on a null argument.
            if ((object)x == null || (object)y == null)
                return ((object)x == (object)y);
    
            // Every listed member must match for two headers to be equal. A member that is not
            // listed here does not affect the result.
            return (
                x.ConfigurationVersion.Equals(y.ConfigurationVersion) &&
                x.DataSetClassId.Equals(y.DataSetClassId) &&
                (x.DataSetWriterName == y.DataSetWriterName) &&
                (x.DataSetWriterId == y.DataSetWriterId) &&
                x.PublisherId.Equals(y.PublisherId) &&
                (x.WriterGroupId == y.WriterGroupId) &&
                (x.WriterGroupName == y.WriterGroupName)
            );
        }
    
        /// <summary>
        /// Returns a hash code for the specified object, for use in hashing algorithms and data structures.
        /// </summary>
        /// <param name="obj">The object for which to calculate the hash code.</param>
        /// <returns>The hash code for the object.</returns>
        public int GetHashCode(UADataSetHeader obj)
        {
            // Only DataSetWriterId, PublisherId, WriterGroupId and DataSetClassId feed the hash.
            // Headers that are equal under Equals match on all of these, so their hashes agree.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(obj, nameof(obj));
    
            // GetHashCode() here is the hash of the comparer instance, not of obj. It is the same
            // for every header hashed by one comparer, so it only serves as a seed.
            return (((GetHashCode() * 397 ^ obj.DataSetWriterId) * 397 ^ obj.PublisherId.GetHashCode()) * 397 ^ obj.WriterGroupId) * 397 ^ obj.DataSetClassId.GetHashCode();
        }
    }
}
