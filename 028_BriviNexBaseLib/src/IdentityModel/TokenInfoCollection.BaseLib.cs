namespace BriviNex.BaseLib.IdentityModel
{
    /// <summary />
    [System.ComponentModel.Description("A collection of token infos (TokenInfo), keyed by their token profiles.")]
    [System.Runtime.InteropServices.Guid("476FCFE9-25B5-4BB9-A4D7-FDF25DC2C710")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_TokenInfo")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.IdentityModel.TokenInfoCollectionInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Serializable]
    public sealed class TokenInfoCollection : System.Collections.ObjectModel.KeyedCollection<string, BriviNex.BaseLib.IdentityModel.User.TokenInfo>
    {
        #region Equality and Comparison

        /// <summary>
        /// Tests if two <see cref="TokenInfoCollection"/> objects are equal.
        /// </summary>
        /// <param name="left">The object on the left side of the operator.</param>
        /// <param name="right">The object on the right side of the operator.</param>
        /// <returns><c>true</c> if objects are equal, <c>false</c> otherwise.</returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] TokenInfoCollection left, [JetBrains.Annotations.CanBeNull] TokenInfoCollection right)
        {
            // Goes through Object.Equals, so two null references compare equal, a single null
            // compares unequal, and any other pair reaches the Equals override below.
            return System.Object.Equals(left, right);
        }

        /// <summary>
        /// Tests if two <see cref="TokenInfoCollection"/> objects are not equal.
        /// </summary>
        /// <param name="left">The object on the left side of the operator.</param>
        /// <param name="right">The object on the right side of the operator.</param>
        /// <returns><c>true</c> if objects are not equal, <c>false</c> otherwise.</returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] TokenInfoCollection left, [JetBrains.Annotations.CanBeNull] TokenInfoCollection right)
        {
            // Exactly the negation of the == operator, so the two operators can never disagree for
            // the same pair of operands.
            return (!System.Object.Equals(left, right));
        }

        #endregion

        /// <summary>
        /// A collection of token profiles that are keys to the token infos in the dictionary.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Description("A collection of token profiles that are keys to the token infos in the dictionary.")]
        [System.ComponentModel.DefaultValue(null)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        public System.Collections.Generic.ICollection<string> Keys
        {
            get
            {
                // KeyedCollection builds its lookup dictionary lazily, so Dictionary is null while
                // the collection is empty or below the creation threshold, and this property then
                // returns null rather than an empty collection.
                if (this.Dictionary != null)
                    return this.Dictionary.Keys;
                return null;
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to this collection.
        /// </summary>
        /// <param name="obj">The object to compare with this collection.</param>
        /// <returns><c>true</c> if the specified object is equal to this collection; otherwise, <c>false</c>.</returns>
        public override bool Equals([JetBrains.Annotations.CanBeNull] object obj)
        {
            // If the reference is null, return false.
            if (obj == null)
                return false;
            // Check that the runtime types are the same
            if (this.GetType() != obj.GetType())
                return false;
            // Typecast and do internal test.
            var other = (TokenInfoCollection)obj;
            // Equality is element by element and in order, so two collections holding the same
            // token infos in a different order are unequal. A derived runtime type never equals
            // this type, because of the type check above.
            return System.Linq.Enumerable.SequenceEqual(this, other);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash is computed from the elements, which matches the element-wise Equals.
            // Changing the contents changes the hash, so an instance must not be mutated while it
            // is used as a key in a hashed container.
            return BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension.HashCodeOfElements(this);
        }

        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        /// <param name="tokenInfo">The token info from which to extract the key.</param>
        /// <returns>The key for the specified token info.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [JetBrains.Annotations.NotNull]
        protected override string GetKeyForItem([JetBrains.Annotations.NotNull] BriviNex.BaseLib.IdentityModel.User.TokenInfo tokenInfo)
        {
            // Declares a non-null postcondition for the key, but the body returns default, which
            // is null for a string. KeyedCollection then adds no dictionary entry for an item
            // whose key is null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            string result = default;
            return result;
        }
    }
}
