/*
 * Holds the links for one subscribed data set. The subscription entry and the resolver are
 * required at construction and never change afterwards. The connection, reader group and data set
 * reader start as null and are assigned later through their setters. The entry also carries an
 * untyped resolution handle and an integer subscription handle.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{

[CLSCompliant(false)]
[ComVisible(false)]
public sealed class EasyUADataSetEntry
{
    /// <summary>
    /// Both arguments are checked with Always.RequiresNotNull before either is stored, so both
    /// getters can be marked NotNull.
    /// </summary>
    public EasyUADataSetEntry(
        [NotNull] EasyUAPubSubResolver easyResolver,
        [NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
    {
        Always.RequiresNotNull(easyResolver, nameof(easyResolver));
        Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));

        this.DataSetSubscriptionEntry = dataSetSubscriptionEntry;
        this.EasyResolver = easyResolver;
    }

    [NotNull]
    public UADataSetSubscriptionEntry DataSetSubscriptionEntry { get; }

    [CanBeNull]
    public EasyUAPubSubConnection EasyConnection { get; set; }

    [CanBeNull]
    public EasyUAPubSubDataSetReader EasyDataSetReader { get; set; }

    [CanBeNull]
    public EasyUAPubSubReaderGroup EasyReaderGroup { get; set; }

    [NotNull]
    public EasyUAPubSubResolver EasyResolver { get; }

    /// <summary>
    /// An untyped slot that stays null until something assigns it.
    /// </summary>
    [CanBeNull]
    public object ResolutionHandle
    {
        get;
        set;
    }

    /// <summary>
    /// Reads 0 until a value is assigned.
    /// </summary>
    public int SubscriptionHandle
    {
        get;
        set;
    }
}

}
