using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Mqtt
{
/// <exclude/>
/// <summary>
/// File emulation of MQTT client.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class FileMqttMessageChannel: MqttMessageChannel<FileMqttExecutionState>, IConfigurablePart
{
    /// <summary>
    /// The default and initial value of <see cref="PhysicalFileProviderRoot"/>.
    /// </summary>
    public const string DefaultPhysicalFileProviderRoot = "/MqttRoot";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _messagesInDirectoryLimit = long.MaxValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _physicalFileProviderRoot = DefaultPhysicalFileProviderRoot;

    /// <exclude/>
    public FileMqttMessageChannel([NotNull] MqttMessageChannelDescriptor channelDescriptor,
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IServiceProvider serviceProvider)
    : base(Always.PassThroughNonNull(channelDescriptor), Always.PassThroughNonNull(timing),
        Always.PassThroughNonNull(systemClock), Always.PassThroughNonNull(serviceProvider))
    {
    }

    /// <summary>
    /// Determines whether the root directory will be cleared (recursively) when the message channel starts.
    /// </summary>
    /// <remarks>
    /// Default is <c>false</c>.
    /// </remarks>
    [Description("Determines whether the root directory will be cleared (recursively) when the message channel starts. Default is 'false'.")]
    public bool ClearRootDirectory
    {
        get;
        set;
    }

    /// <summary>
    /// Determines whether the physical root directory will be created automatically
    /// (if it does not exist) when the message channel starts.
    /// </summary>
    /// <remarks>
    /// Default is <c>true</c>.
    /// </remarks>
    [DefaultValue(true)]
    [Description("Determines whether the physical root directory will be created automatically"
        + " (if it does not exist) when the message channel starts. Default is 'true'.")]
    public bool CreatePhysicalRootDirectory
    {
        get;
        set;
    } = true;

    /// <summary>
    /// Gets or sets the maximum number of messages that are loaded from each directory (topic).
    /// </summary>
    /// <value>
    /// The maximum message count to load from each directory (topic). Must be non-negative.
    /// Use <see cref="long.MaxValue"/> to specify no limit.
    /// </value>
    /// <remarks>
    /// <para>
    /// Message cound can be categorized as follows:
    /// </para>
    /// <list type="bullet">
    /// <item><term>equal to 0</term><description>no messages will be loaded</description></item>
    /// <item><term>lesser than the actual number of messages in the directory</term><description>a subsequent "tail"
    ///     of messages will be loaded</description></item>
    /// <item><term>greater than or equal to the actual number of messages in the directory</term><description>all
    ///     messages will be loaded</description></item>
    /// <item><term><see cref="long.MaxValue"/></term><description>no limit; all messages will be loaded</description></item>
    /// </list>
    /// </remarks>
    [DefaultValue(long.MaxValue)]
    [Description("Maximum number of messages that are loaded from each directory (topic).")]
    public long MessagesInDirectoryLimit
    {
        get => this._messagesInDirectoryLimit;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);
            this._messagesInDirectoryLimit = value;
        }
    }

    /// <summary>
    /// Gets the directory path in the physical file system where the root topic will reside.
    /// </summary>
    /// <value>
    /// The directory path in the physical file system where the root topic will reside.
    /// May be a relative or absolute path, depending on the needs of the particular application.
    /// </value>
    /// <remarks>
    /// <para>
    /// The property is ignored if the instance <see cref="FileMqttMessageChannel.UseInputUrlString">is configured</see>
    /// to take the root directory path from the URL string provided by the application.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [DefaultValue(DefaultPhysicalFileProviderRoot)]
    [Description("The directory path in the physical file system where the root topic will reside. Default is \""
        + DefaultPhysicalFileProviderRoot + "\".")]
    public string PhysicalFileProviderRoot
    {
        get => this._physicalFileProviderRoot;
        set => this._physicalFileProviderRoot = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Determines whether to take the root topic path in the physical file system
    /// from the URL string provided by the host, with the "file:" scheme.
    /// </summary>
    /// <remarks>
    /// If this property is <c>true</c>, the root topic path must be provided by the host,
    /// and <see cref="PhysicalFileProviderRoot"/> will not be used.
    /// </remarks>
    [DefaultValue(false)]
    [Description("Take the root topic path in the physical file system from the URL string provided"
        + " by the host, with the \"file:\" scheme.")]
    public bool UseInputUrlString
    {
        get;
        set;
    }

    /// <seealso cref="M:System.Object.ToString()"/>
    public override string ToString() =>
        "MQTT file emulation, "
        + (this.UseInputUrlString ? "root from URI" : $"root \"{this.PhysicalFileProviderRoot}\"");

    /// <exclude/>
    public object ConfigurableObject => this;

    /// <exclude/>
    public Type PartType => this.GetStaticType();

    /// <exclude/>
    protected override FileMqttExecutionState CreateExecutionState()
    {
        return new FileMqttExecutionState(this, this.Timing);
    }

    [NotNull]
    internal ValueResult<IFileProvider> CreateFileProvider()
    {
        var effectiveRootResult = GetEffectiveRoot();
        if (!effectiveRootResult.Succeeded)
            return ValueResult.FromFailed<IFileProvider>(effectiveRootResult);
        var effectiveRoot = effectiveRootResult.Value;

        if (string.IsNullOrEmpty(effectiveRoot))
        {
            return ValueResult.Failure<IFileProvider>(new CustomException(
                $"The physical file provider root must not be empty in file MQTT message channel;"
                + $" using input URL string: {this.UseInputUrlString.ToYesOrNoString()}.")
                .SetErrorId("BriviNex.{4B57C837}"));
        }

        // The root is created for a channel that sends or receives.
        if ((this.ChannelDescriptor.CanSend || this.ChannelDescriptor.CanReceive) && this.CreatePhysicalRootDirectory)
        {
            var ioResult = DirectoryUtilities.TryCreateDirectory(effectiveRoot);
            if (ioResult != null)
                return ValueResult.Failure<IFileProvider>(ioResult);
        }

        IFileProvider fileProvider;
        try
        {
            // Sending gets a writable provider; receiving gets a read-only one; a channel that
            // does neither gets an empty NullFileProvider.
            if (this.ChannelDescriptor.CanSend)
            {
                fileProvider = new BriviNex.BaseLib.Extensions.FileProviders.Internal.PhysicalWritableFileProvider(effectiveRoot);
            }
            else if (this.ChannelDescriptor.CanReceive)
            {
                fileProvider = new PhysicalFileProvider(effectiveRoot);
            }
            else
            {
                fileProvider = new NullFileProvider();
            }
        }
        catch (ArgumentException ex)
        {
            ex.AddDetail($"The physical file provider root specified was: \"{effectiveRoot}\".");
            return ValueResult.Failure<IFileProvider>(ex);
        }
        catch (DirectoryNotFoundException ex)
        {
            ex.AddDetail("The directory of the physical file provider root must exist.");
            return ValueResult.Failure<IFileProvider>(ex);
        }
        catch (Exception ex)
        {
            return ValueResult.Failure<IFileProvider>(ex);
        }

        // Clearing deletes the whole tree, including messages kept for replay, and only happens on
        // a sending channel.
        if (fileProvider is IWritableFileProvider writableFileProvider &&
            this.ChannelDescriptor.CanSend && this.ClearRootDirectory)
        {
            // A null path stands for the root directory itself.
            var writableDirectoryContents = writableFileProvider.GetWritableDirectoryContents(null);
            var ioResult = IOUtilities.TryIOAction(
                () => { writableDirectoryContents.Clear(); });
            if (ioResult != null)
                return ValueResult.Failure<IFileProvider>(ioResult);
        }

        return ValueResult.Success(fileProvider);
    }

    [NotNull]
    private ValueResult<string> GetEffectiveRoot()
    {
        if (!this.UseInputUrlString)
            return ValueResult.Success(this.PhysicalFileProviderRoot);

        // With UseInputUrlString the root comes from the channel URL, which must parse and use the
        // file scheme.
        var ioResult = UriUtilities.TryNew(this.ChannelDescriptor.UrlString, out var uri);
        if (ioResult != null)
            return ValueResult.Failure<string>(ioResult);
        if (!uri.SafeIsFile())
        {
            return ValueResult.Failure<string>(new CustomException(
                $"The input URL provided to file MQTT message channel is not a file URI: {this.ChannelDescriptor.UrlString} .")
                .SetErrorId("BriviNex.{62CA34FF}"));
        }

        return ValueResult.Success(uri.SafeGetLocalExtendedLengthPath());
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // A negative limit would load nothing; the setter rejects it so this holds.
        Invariant.Require(this.MessagesInDirectoryLimit >= 0);
    }
}

}
