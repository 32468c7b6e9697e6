/*
 * Represents one computer in a browse tree by its machine name plus an optional ComputerElement
 * holding gathered details, with two reserved names: "*" for any computer and the empty string for
 * the local one. Nodes are built by name, from a ComputerElement (taking its name), through the
 * Any and Local properties, or from a HostBrowseNode. There are two notions of sameness. Equals
 * and == compare the name ordinally and the element too. Matches and MachineNameMatch compare only
 * the name, ignoring case under the current culture and letting a local node match ".".
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[DisplayName("Computer")]
[Facet("BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.ComputerBrowseNodeContent, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ComputerBrowseNode
{
    /// <summary>
    /// The reserved name that Any builds and IsAny tests for; it is compared exactly, so only the
    /// single character "*" counts.
    /// </summary>
    public const string AnyComputerName = "*";

    /// <summary>
    /// Null when the node was built from a name alone; it takes part in Equals and GetHashCode but
    /// not in Matches.
    /// </summary>
    [Description("Contains information gathered about a computer.")]
    [DefaultValue((string) null)]
    [CanBeNull]
    public ComputerElement ComputerElement { get; private set; }

    /// <summary>
    /// Never null, as the object invariant requires; "" marks the local computer and "*" any
    /// computer.
    /// </summary>
    [Description("The name of the computer.")]
    [DefaultValue("")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string MachineName { get; private set; }

#pragma warning disable 1573 // Parameter ... has no matching param tag in the XML comment for ... (but other parameters do)
    /// <summary>
    /// Initializes a new instance of the <see cref="ComputerBrowseNode"/> class.
    /// </summary>
    /// <param name="machineName">The name of the computer.</param>
    [CA.RequiresNotNull("machineName")]
    public ComputerBrowseNode([NotNull] string machineName) :
#pragma warning restore 1573
        this(machineName, null)
    {
        Contract.Requires<ArgumentNullException>(machineName != null);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComputerBrowseNode"/> class.
    /// </summary>
    /// <param name="computerElement">The computer element.</param>
    /// <exception cref="System.ArgumentException">Thrown when the computer element does not have its MachineName set.</exception>
    [CA.RequiresNotNull("computerElement")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public ComputerBrowseNode([NotNull] ComputerElement computerElement) :
        this(computerElement.MachineName, computerElement)
    {
        Contract.Requires<ArgumentNullException>(computerElement != null);
        // A ComputerElement whose MachineName is null is refused with ArgumentException, the
        // exception the XML comment documents, rather than ArgumentNullException.
        Contract.Requires<ArgumentException>(computerElement.MachineName != null);
    }

    /// <summary>
    /// Both public constructors funnel into this one, the only place the two properties are
    /// assigned.
    /// </summary>
    [CA.RequiresNotNull("machineName")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private ComputerBrowseNode([NotNull] string machineName, [CanBeNull] ComputerElement computerElement)
    {
        Contract.Requires<ArgumentNullException>(machineName != null);

        MachineName = machineName;
        ComputerElement = computerElement;
    }

    [NotNull]
    public static ComputerBrowseNode Any
    {
        get
        {
            Contract.Ensures(Contract.Result<ComputerBrowseNode>() != null);
            // Each read builds a fresh instance, so compare the result with == or IsAny rather
            // than by reference.
            return new ComputerBrowseNode(AnyComputerName);
        }
    }

    [NotNull]
    public static ComputerBrowseNode Local
    {
        get
        {
            Contract.Ensures(Contract.Result<ComputerBrowseNode>() != null);
            // Also a fresh instance per read; its empty name is what IsLocal and MachineNameMatch
            // treat as the local computer.
            return new ComputerBrowseNode(String.Empty);
        }
    }

    #region Equals, GetHashCode and related

    public static bool operator ==(
        [CanBeNull] ComputerBrowseNode left,
        [CanBeNull] ComputerBrowseNode right)
    {
        // object.Equals returns true for two nulls, false when only one is null, and otherwise
        // calls the virtual Equals override below.
        return Equals(left, right);
    }

    public static bool operator !=(
        [CanBeNull] ComputerBrowseNode left,
        [CanBeNull] ComputerBrowseNode right)
    {
        return !Equals(left, right);
    }

    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type, so a derived node never equals a plain
        // ComputerBrowseNode with the same name and element.
        if (obj.GetType() != GetType())
            return false;
        return this.Equals((ComputerBrowseNode) obj);
    }

    public override int GetHashCode()
    {
        // A missing element contributes 0, so for Local the hash is just the hash of the empty
        // string; equal nodes give equal hashes because both parts come from the fields Equals
        // compares.
        return MachineName.GetHashCode() ^ (ComputerElement?.GetHashCode() ?? 0);
    }

    #endregion

    [NotNull]
    public static ComputerBrowseNode FromHostBrowseNode([CanBeNull] HostBrowseNode hostBrowseNode)
    {
        Contract.Ensures(Contract.Result<ComputerBrowseNode>() != null);

        // IsAny is tested before IsLocal; those cases return fresh Any or Local nodes, and any
        // other host name is copied as it is.
        if (hostBrowseNode.IsAny)
            return Any;
        if (hostBrowseNode.IsLocal)
            return Local;
        return new ComputerBrowseNode(hostBrowseNode.HostName);
    }

    [Category("Classification")]
    [DefaultValue(false)]
    [Description("Determines whether the node represents a non-specific computer.")]
    public bool IsAny
    {
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        get { return MachineName == AnyComputerName; }
    }

    [Category("Classification")]
    [DefaultValue(true)]
    [Description("Determines whether the machine name is empty.")]
    public bool IsLocal
    {
        get { return MachineName.IsEmpty(); }
    }

    /// <summary>
    /// Example: "SERVER1" matches "server1", and a local node ("") matches "."; a node named "."
    /// does not match "", because the special case only runs in that direction.
    /// </summary>
    public bool MachineNameMatch([NotNull] string otherMachineName)
    {
        Contract.Requires<ArgumentNullException>(otherMachineName != null);

        return
            MachineName.Equals(otherMachineName, StringComparison.CurrentCultureIgnoreCase) ||
            (MachineName == "" && otherMachineName == ".");
    }

    /// <summary>
    /// Ignores ComputerElement, so two nodes for the same name with different gathered details
    /// still match; being virtual, subclasses can add criteria.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual bool Matches([NotNull] ComputerBrowseNode otherComputerBrowseNode)
    {
        Contract.Requires<ArgumentNullException>(otherComputerBrowseNode != null);

        if (ReferenceEquals(this, otherComputerBrowseNode))
            return true;
        if (!MachineNameMatch(otherComputerBrowseNode.MachineName))
            return false;

        return true;
    }

    public override string ToString()
    {
        return MachineName;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] ComputerBrowseNode other)
    {
        Contract.Requires<ArgumentNullException>(other != null);

        // The name is compared ordinally and case-sensitively here, unlike in MachineNameMatch, so
        // "A" and "a" match yet are not equal; the elements go through object.Equals, which
        // accepts two nulls.
        return
            MachineName.Equals(other.MachineName) &&
            Equals(ComputerElement, other.ComputerElement);
    }

    #region Invariant and Object Invariant

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(MachineName != null);
    }

    #endregion

#pragma warning restore 1591
}
}
