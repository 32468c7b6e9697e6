using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

// ReSharper disable NotResolvedInText

/// <summary>
/// Represents the PubSub configuration.
/// </summary>
[PublicAPI]
// ReSharper disable once RedundantExtendsListEntry
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAPubSubConfigurationData))]
[ComVisible(true)]
[Description("Represents the PubSub configuration.")]
[DisplayName("OPC UA PubSub Configuration Data")]
[Guid("2A9B9D29-D0AC-4142-9AEA-1052212CE29C")]
[Serializable]
public class UAPubSubConfigurationData : UAPubSubConfigurationElement, ComTypes._UAPubSubConfigurationData
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAPubSubConfigurationData()
    {
    }

    /// Copy constructor.
    /// <param name="pubSubConfigurationData">The source <see cref="UAPubSubConfigurationData" /> object.</param>
    public UAPubSubConfigurationData([NotNull] UAPubSubConfigurationData pubSubConfigurationData)
        : base(pubSubConfigurationData.PassThroughNonNull())
    {
        // Each connection is copied through its copy constructor, so the new configuration shares
        // no connection objects with the source.
        pubSubConfigurationData.Connections.ForAll(data => Connections.Add(new UAPubSubConnectionData(data)));
        // The folder tree is copied as well, replacing the empty folder set up by the property
        // initializer.
        PublishedDataSets = new UADataSetFolderData(pubSubConfigurationData.PublishedDataSets);
    }
    #endregion // Constructors

    #region Operators

    /// <summary>
    /// "Equal" operator.
    /// </summary>
    /// <param name="left">The left-hand object of the operator.</param>
    /// <param name="right">The right-hand object of the operator.</param>
    /// <returns>If the parameters are equal, returns <c>true</c>; otherwise, returns <c>false</c>.</returns>
    // ReSharper disable once SuggestBaseTypeForParameterInConstructor
    [Pure]
    public static bool operator ==([CanBeNull] UAPubSubConfigurationData left, [CanBeNull] UAPubSubConfigurationData right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// "Not equal" operator.
    /// </summary>
    /// <param name="left">The left-hand object of the operator.</param>
    /// <param name="right">The right-hand object of the operator.</param>
    /// <returns>If the parameters are not equal, returns <c>true</c>; otherwise, returns <c>false</c>.</returns>
    [Pure]
    // ReSharper disable once SuggestBaseTypeForParameterInConstructor
    public static bool operator !=([CanBeNull] UAPubSubConfigurationData left, [CanBeNull] UAPubSubConfigurationData right)
    {
        return !Equals(left, right);
    }

    #endregion // Operators

    #region Public Features

    /// <summary>
    /// Contains the configured PubSub connections.
    /// </summary>
    [Description("Contains the configured PubSub connections.")]
    [DisplayName("Connections")]
    public UAPubSubConnectionDataCollection Connections { get; } = [];

    // ReSharper disable once RedundantNameQualifier

    /// <summary>
    /// Contains the configured published datasets.
    /// </summary>
    [Description("Contains the configured published datasets.")]
    [DisplayName("Published DataSets")]
    public UADataSetFolderData PublishedDataSets { get; private set; } = new();

    /// <summary>
    /// Finds an existing dataset folder data, or creates it if it doesn't already exist.
    /// </summary>
    /// <returns>The dataset folder at the given path under the parent folder.</returns>
    [NotNull]
    public static UADataSetFolderData FindOrCreateDataSetFolder([NotNull] UADataSetFolderData parentDataSetFolderData, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPathList)
    {
        parentDataSetFolderData.RequiresNotNull();
        dataSetFolderPathList.RequiresAllNotNull();

        // Walks down one path segment per pass. For the path ["A","B"] under the root, it finds or
        // adds "A", then finds or adds "B" inside it, and returns "B".
        while (true)
        {
            // An empty path returns the parent itself, which is also how every walk ends once all
            // segments are used.
            if (!dataSetFolderPathList.Any())
            {
                return parentDataSetFolderData;
            }

            string firstDataSetFolderName = dataSetFolderPathList[0];
            // Matching uses exact ordinal string equality on the name, and the first match wins if
            // duplicate names already exist.
            var subfolder = parentDataSetFolderData.Subfolders.FirstOrDefault(data => data.Name == firstDataSetFolderName);
            if (subfolder is null)
            {
                subfolder = new UADataSetFolderData(firstDataSetFolderName);
                // A missing segment is created and attached before descending, so the parent's
                // tree is changed even though the method is static.
                parentDataSetFolderData.Subfolders.AddNew(subfolder);
            }

            parentDataSetFolderData = subfolder;
            // Each pass copies the remaining segments into a new list, so the caller's list is
            // never modified. The cost is quadratic in path length.
            dataSetFolderPathList = dataSetFolderPathList.Skip(1).ToList();
        }
    }

    #endregion // Public Features

    #region Object Methods

    /// <summary>
    /// Determines whether the specified <see cref="object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="object" /> is equal to this instance; otherwise, false.</returns>
    [Pure]
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((UAPubSubConfigurationData)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    [Pure]
    public override int GetHashCode()
    {
        unchecked
        {
            int hashCode = base.GetHashCode();
            // Connections and PublishedDataSets contribute their own GetHashCode, which has to
            // agree with the Equals calls those collections use below.
            hashCode = (hashCode * 397) ^ (Connections.GetHashCode());
            hashCode = (hashCode * 397) ^ (PublishedDataSets.GetHashCode());
            return hashCode;
        }
    }

    #endregion // Object Methods

    #region IClonable Members

    /// Creates a new object that is a copy of the current instance.
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion // IClonable Members

    #region _UAPubSubConfigurationData COM Interface Tunnel

    /// <summary>
    /// This property is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPubSubConfigurationData.DisplayString => ToString();

    /// This is an explicit COM Interface tunnel. It is not intended to be used directly by user code.
    Type ComTypes._UAPubSubConfigurationData.GetType()
    {
        return GetType();
    }

    #endregion // _UAPubSubConfigurationData COM Interface Tunnel

    #region Protected Methods

    [Pure]
    protected bool Equals([NotNull] UAPubSubConfigurationData other)
    {
        other.RequiresNotNull();
        // Base fields are compared first, and the cheaper checks short-circuit the deep
        // comparisons of the connections and the folder tree.
        return base.Equals(other) && Connections.Equals(other.Connections) && PublishedDataSets.Equals(other.PublishedDataSets);
    }

    #endregion

    #region Private Methods
    [Pure]
    [NotNull]
    private UAPubSubConfigurationData DeepClone()
    {
        return new UAPubSubConfigurationData(this);
    }

    #endregion // Private Methods

    #region Reset Methods for Properties

    private void ResetConnections()
    {
        Connections.Clear();
    }

    #endregion // Reset Methods for Properties

    #region Reset/ShouldSerialize Methods for Object-type Properties

    private void ResetPublishedDataSets()
    {
        // The folder is replaced with a new one rather than cleared, so references held to the old
        // folder keep their contents.
        PublishedDataSets = new UADataSetFolderData();
    }

    #endregion // Reset/ShouldSerialize Methods for Object-type Properties

    #region Private Methods for ShouldSerialize* Methods

    [Pure]
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeConnections()
    {
        return Connections.Count != 0;
    }

    [Pure]
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializePublishedDataSets()
    {
        // The folder is serialized whenever it holds datasets or subfolders or has a non-empty
        // name, so an unnamed empty root is left out.
        return
            PublishedDataSets.PublishedDataSets.Count != 0 ||
            !string.IsNullOrEmpty(PublishedDataSets.Name) ||
            PublishedDataSets.Subfolders.Count != 0;
    }

    #endregion // Private Methods for ShouldSerialize* Methods
}
