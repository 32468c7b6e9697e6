/*
 * Client-side security key service that forwards each operation to
 * EasyUAPublishSubscribeClientCore for one fixed server endpoint. Every operation first calls
 * CheckModelPresence, which throws UALogicalException when the server lacks the security key
 * service model. Locating a group either looks it up directly or, when the server does not support
 * that, searches the folder tree for it. Listing group ids can descend recursively through the
 * subfolders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation
{

[SurfacesPubliclyAttribute(typeof(IUAReadOnlyPubSubSecurityKeyService))]

[SurfacesPubliclyAttribute(typeof(_UAReadOnlyPubSubSecurityKeyService))]
[DisplayName("OPC UA PubSub Client Security Key Service")]
internal class UAPubSubClientSecurityKeyService: UAAbstractPubSubSecurityKeyService
{
    #region Private fields

    // ncrunch: no coverage start
    [NotNull]
    private readonly EasyUAPublishSubscribeClientCore _publishSubscribeClient;
    // ncrunch: no coverage end

    #endregion

    #region Constructor

    public UAPubSubClientSecurityKeyService([NotNull] EasyUAPublishSubscribeClientCore publishSubscribeClient, [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        EndpointDescriptor = endpointDescriptor;
        _publishSubscribeClient = publishSubscribeClient;
    }

    #endregion

    #region Public methods and properties

    [Description("An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub security key service model.")]
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor { get; }

    [MustUseReturnValue]
    public override string ToString()
    {
        // Returns "Client: " followed by the endpoint descriptor; the base class exposes this text
        // to COM as DisplayString.
        return $"Client: {EndpointDescriptor}";
    }

    #region Abstract

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override SecurityGroupElement? FindSecurityGroupElement(string securityGroupId, IReadOnlyList<string>? securityGroupFolderPath)
    {
        #region Require

        // A null path is allowed and means the group's folder is unknown; a path that is supplied
        // must not contain null elements.
        Always.RequiresNullOrAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        
        #endregion

        // Runs before any lookup so that a server without the model fails with UALogicalException
        // instead of returning a misleading null.
        CheckModelPresence();

        if (securityGroupFolderPath is null)
        {
            // When the server can look up a security group directly, the node is found by id alone
            // and no folder path is needed.
            if (_publishSubscribeClient.CanGetSecurityGroup(EndpointDescriptor))
            {
                var node = _publishSubscribeClient.FindSecurityGroup(EndpointDescriptor, securityGroupId);
                if (node is null)
                {
                    return null;
                }

                return _publishSubscribeClient.WeakReadSecurityGroupElement(EndpointDescriptor, node);
            }

            // Otherwise the folder tree is searched; the result is the path of the folder that
            // holds the group, or null when no folder holds it.
            securityGroupFolderPath = this.SearchSecurityGroup(securityGroupId);
        }

        // Also reached when the search above found nothing, so an unknown group yields null rather
        // than an exception.
        if (securityGroupFolderPath is null)
        {
            return null;
        }

        return _publishSubscribeClient.WeakReadSecurityGroupElement(EndpointDescriptor, securityGroupFolderPath, securityGroupId);
    }


    public override SecurityKeysInfo GetSecurityKeys(UAGetSecurityKeysArguments getSecurityKeysArguments)
    {
        #region Require

        Always.RequiresNotNull(getSecurityKeysArguments, nameof(getSecurityKeysArguments));

        #endregion

        CheckModelPresence();

        // Forwarded unchanged; the arguments object has already constrained the token id and key
        // count.
        return _publishSubscribeClient.GetSecurityKeys(EndpointDescriptor, getSecurityKeysArguments);
    }

    public override StringCollection ListSecurityGroupFolderNames(IReadOnlyList<string> securityGroupFolderPath)
    {
        #region Require

        Always.RequiresAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));

        #endregion

        CheckModelPresence();

        return _publishSubscribeClient.BrowseSecurityGroupFolders(EndpointDescriptor, securityGroupFolderPath);
    }

    public override StringCollection ListSecurityGroupIds(IReadOnlyList<string> securityGroupFolderPath, bool recursive)
    {
        #region Require

        Always.RequiresAllNotNull(securityGroupFolderPath, nameof(securityGroupFolderPath));

        #endregion

        CheckModelPresence();
        // ToList makes a private list, so the same path can be reused for both browse calls and
        // extended by AppendOne without changing the caller's list.
        var securityGroupFolderList = securityGroupFolderPath.ToList();
        var result = _publishSubscribeClient.BrowseSecurityGroups(EndpointDescriptor, securityGroupFolderList);
        if (!recursive)
        {
            return result;
        }

        // Depth-first: the folder's own ids come first, then each subfolder's ids in listing
        // order. For example, path ["A"] holding g1 and subfolder "B" holding g2 gives g1, then
        // the call for ["A","B"] gives g2, so the result is {g1, g2}. Each recursive call runs
        // CheckModelPresence again.
        return new StringCollection(
            result.Concat(ListSecurityGroupFolderNames (securityGroupFolderList).SelectMany(name =>
                ListSecurityGroupIds(securityGroupFolderList.AppendOne(name).ToList(), true)
            )
        ));
    }

    public override string AddSecurityGroup(string securityGroupName, double keyLifetime, string securityPolicyUriString, long maximumFutureKeyCount, long maximumPastKeyCount)
    {
        #region Require

        Always.RequiresNotNull(securityGroupName, nameof(securityGroupName));
        Always.Requires(keyLifetime >= 0, nameof(keyLifetime));
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));
        Always.Requires<ArgumentOutOfRangeException>((maximumFutureKeyCount >= 0) && (!(maximumFutureKeyCount > uint.MaxValue)), nameof(maximumFutureKeyCount));
        Always.Requires<ArgumentOutOfRangeException>((maximumPastKeyCount >= 0) && (!(maximumPastKeyCount > uint.MaxValue)), nameof(maximumPastKeyCount));


        #endregion

        CheckModelPresence();

        throw new NotImplementedException().SetErrorId("BriviNex.{CE755709}");
    }

    public override void RemoveSecurityGroup(string securityGroupId)
    {
        #region Require

        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

        #endregion

        CheckModelPresence();

        throw new NotImplementedException().SetErrorId("BriviNex.{D4EA8473}");
    }

    #endregion

    #endregion

    #region Protected methods

    /// <summary>
    /// Every public operation calls this first; the check is repeated on each call, and the result
    /// is not cached.
    /// </summary>
    [Description("Checks whether the OPC UA server contains an OPC UA PubSub security key service model.")]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    protected void CheckModelPresence()
    {
        if (!_publishSubscribeClient.HasSecurityKeyServiceModel(EndpointDescriptor))
        {
            // The CustomException carries its own error id and is wrapped in UALogicalException,
            // as the Throws attributes declare.
            throw UALogicalException.Create(new CustomException(
                $"OPC-UA PubSub client security key service: The PubSub SKS model is not present in server \"{EndpointDescriptor}\"..").SetErrorId("BriviNex.{094AAB9F}"));
        }
    }

    #endregion
}
}
