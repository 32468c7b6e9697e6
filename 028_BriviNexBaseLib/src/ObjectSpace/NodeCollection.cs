using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

// Do not define CodeContract attributes on members; this breaks Visual Studio designer.

namespace BriviNex.BaseLib.ObjectSpace
{
/// <summary>
/// A collection of nodes (leaves and branches) in the object space.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("A collection of nodes (leaves and branches) in the object space.")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Designable]
[Editor("BriviNex.BaseLib.Design.NodeCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[TypeConverter(typeof(NodeCollectionConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public partial class NodeCollection : ObservableKeyedCollection<KeyValuePair<string, bool>, Node>, ISupportInitialize
{
    //------------------------------------------------------------------------
    #region Creation and destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeCollection"/> class.
    /// </summary>
    /// <exclude/>
    public NodeCollection()
        : this(null)
        // Design (NB! Do not remove, needed for CX1006)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeCollection"/> class.
    /// </summary>
    public NodeCollection([CanBeNull] Node owner)
        : base(DefaultComparer)
        // Design
    {
        // This overload gives base() DefaultComparer with the default dictionary creation threshold.
        this.Owner = owner;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeCollection"/> class (internal member).
    /// </summary>
    public NodeCollection([CanBeNull] Node owner, int dictionaryCreationThreshold)
        : base(DefaultComparer, dictionaryCreationThreshold)
        // Design
    {
        // The threshold goes to the base together with DefaultComparer, so keys made by
        // GetKeyForItem are always compared with that comparer here.
        this.Owner = owner;
    }

    #endregion

    //------------------------------------------------------------------------
    #region Public methods

    /// <summary>
    /// Returns a user-friendly string representation of the object.
    /// </summary>
    public override string ToString()
    {
        // Counts are not pluralised; LeafCount 3 and BranchCount 1 give "(3 leaves, 1 branches)".
        return string.Format(CultureInfo.CurrentCulture, "({0} leaves, {1} branches)", this.LeafCount, this.BranchCount);
    }

    #endregion

    //------------------------------------------------------------------------
    #region Properties

    /// <summary>
    /// A key comparer to be used for testing keys for equality.
    /// </summary>
    [Browsable(false)]
    [NotNull, SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    public IEqualityComparer<KeyValuePair<string, bool>> Comparer
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEqualityComparer<KeyValuePair<string, bool>>>();
            // This reflects whatever comparer the base dictionary was built with, or DefaultComparer
            // while that dictionary has not been created yet.
            return this.Dictionary != null ? this.Dictionary.Comparer : DefaultComparer;
        }
    }

    /// <summary>
    /// Owner node. If left null, this collection is part of the root branch. Must be read/write (design).
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    public Node Owner { get; private set; }

    #endregion

    //------------------------------------------------------------------------
    #region Private properties

    /// <summary>
    /// Default equality comparer.
    /// </summary>
    [NotNull]
    private static IEqualityComparer<KeyValuePair<string, bool>> DefaultComparer
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEqualityComparer<KeyValuePair<string, bool>>>();
            return KeyValuePairComparer<string, bool>.OrdinalIgnoreCaseNormalizedCultureInvariant;
        }
    }

    /// <summary>
    /// Determines whether this instance of <see cref="NodeCollection"/> should be serialized on the designer.
    /// </summary>
    private bool ShouldSerializeComparer()
    {
        // The designer writes Comparer only when it differs from the default, so this depends on
        // Equals of the comparer instances.
        return !this.Comparer.Equals(DefaultComparer);
    }

    #endregion

    //------------------------------------------------------------------------
    #region Base class overrides

    // Called to determine key of the specified item
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    protected override KeyValuePair<string, bool> GetKeyForItem([NotNull] Node item)
    {
        // Because the key pairs the name with "is a Branch", a leaf and a branch may share a name.
        // Two nodes of the same kind whose names match under the comparer count as duplicate keys.
        PublicNoContract.RequiresNotNull(item, "item");
            // Testable
        // For optimization, node's name and whether it's a branch are both contained in the key
        return new KeyValuePair<string, bool>(item.Name, (item is Branch));
    }

    #endregion

    //------------------------------------------------------------------------
    #region ISupportInitialize Members

    public void BeginInit()
    {
        // Without an owner, BeginInit and EndInit do nothing. With one, each BeginInit must be
        // matched by an EndInit, or the owner stays locked.
        if (this.Owner != null)
        {
            this.Owner.Lock();
        }
    }

    public void EndInit()
    {
        if (this.Owner != null)
        {
            this.Owner.Unlock();
        }
    }
    #endregion
}

}
