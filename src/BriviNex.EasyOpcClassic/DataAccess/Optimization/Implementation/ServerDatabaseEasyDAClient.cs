/*
 * Supplies server descriptors with data from the shared server database. A CLSID is filled in when
 * the descriptor has none but has a ProgId, and the database's server categories replace the
 * descriptor's when these are exactly All. TransformServerDescriptor builds the adjusted
 * descriptor, and WillTransformServerDescriptor answers ahead of time, from the same lookups,
 * whether that would change anything.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

/// <summary>
/// Implements automatic filling of the CLSID from the serverdatabase.
/// </summary>
internal class ServerDatabaseEasyDAClient([NotNull] IEasyDAClient innerClient) : DelegatingEasyDAClient(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
{
    /// <summary>
    /// The actual object containing the server database.
    /// </summary>
    [NotNull]
    private readonly EasyOpc.Internal.ServerDatabase _serverDatabase = EasyOpc.Internal.ServerDatabase.Instance;

    /// <inheritdoc />
    protected override bool DoesTransformServerDescriptor
    {
        // Returns true unconditionally; the per-descriptor answer comes from
        // WillTransformServerDescriptor.
        get { return true; }
    }

    /// <inheritdoc />
    protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor)
    {
        var newServerDescriptor = serverDescriptor;
        if (!serverDescriptor.HasClsid)
        {
            var progId = serverDescriptor.ProgId;
            if (!string.IsNullOrEmpty(progId))
            {
                // An empty Guid from FindClsid means the ProgId is not in the database, and the
                // descriptor is then left as it is.
                Guid clsid = _serverDatabase.FindClsid(progId);
                if (!clsid.IsEmpty())
                {
                    // Clsid is set on the result of MemberwiseClone, not on the caller's
                    // serverDescriptor.
                    newServerDescriptor = newServerDescriptor.MemberwiseClone();
                    newServerDescriptor.Clsid = clsid;
                }
            }
        }

        // The category lookup uses the original serverDescriptor, not the one that may have just
        // received a CLSID.
        var serverCategoriesFromDatabase = _serverDatabase.FindServerCategories(serverDescriptor);
        if (serverCategoriesFromDatabase != null)
        {
            var serverCategories = ComputeNewServerCategories(serverDescriptor.ServerCategories, serverCategoriesFromDatabase);
            // A new clone is made whenever the database has categories, even when
            // ComputeNewServerCategories keeps the old ones.
            newServerDescriptor = newServerDescriptor.MemberwiseClone();
            newServerDescriptor.ServerCategories = serverCategories;
        }

        return ValueResult.Success(newServerDescriptor);
    }

    /// <inheritdoc />
    protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
    {
        // Mirrors the two branches of TransformServerDescriptor and is true if at least one of
        // them would alter the descriptor.
        return WillFillInClsid(serverDescriptor) || WillModifyServerCategories(serverDescriptor);
    }

    /// <summary>
    /// Computes the new server categories.
    /// </summary>
    [NotNull]
    private static ServerCategories ComputeNewServerCategories(
        [NotNull] ServerCategories oldServerCategories, [NotNull] ServerCategories serverCategoriesFromDatabase)
    {
        // If we need to replace with new categories...
        if (oldServerCategories == ServerCategories.All)
        {
            // Only the exact All value is replaced; any other set the caller gave is kept as is.
            return serverCategoriesFromDatabase;
        }

        return oldServerCategories;
    }

    /// <summary>
    /// Returns true if the receiver should fill in the CLSID.
    /// </summary>
    private bool WillFillInClsid([NotNull] ServerDescriptor serverDescriptor)
    {
        // Repeats the FindClsid lookup that TransformServerDescriptor performs, so both methods
        // agree on when a CLSID gets filled in.
        return serverDescriptor != null
            && !serverDescriptor.HasClsid
            && serverDescriptor.HasProgId
            && !(_serverDatabase.FindClsid(serverDescriptor.ProgId).IsEmpty());
    }

    /// <summary>
    /// Returns true if the receiver should modify server categories in the server descriptor.
    /// </summary>
    private bool WillModifyServerCategories([NotNull] ServerDescriptor serverDescriptor)
    {
        var serverCategoriesFromDatabase = _serverDatabase.FindServerCategories(serverDescriptor);
        if (serverCategoriesFromDatabase == null)
        {
            return false;
        }

        var oldServerCategories = serverDescriptor.ServerCategories;
        var newServerCategories = ComputeNewServerCategories(oldServerCategories, serverCategoriesFromDatabase);

        // For example, old categories of All with a database result other than All give true; old
        // categories other than All always give false.
        return (newServerCategories != oldServerCategories);
    }
}
