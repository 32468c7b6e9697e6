/*
 * Creates the server COM object from a ServerDescriptor and exposes its component's root branch as
 * RootBackEnd. Setting OWServer in the constructor starts a chain: the server hook stores the
 * server's Component in OWComponent, and the component hook wraps that component's Root in a new
 * OWBranchBackEnd. Dispose clears both references, after which the private properties throw
 * ObjectDisposedException, while RootBackEnd keeps its last value.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// An internal class that serves as a back-end to <see cref="DAComponent"/> objects.
/// </summary>
internal sealed class OWComponentBackEnd : IDAComponentBackEnd, IDisposable
{
    [SecurityCritical]
    public OWComponentBackEnd([NotNull] ServerDescriptor serverDescriptor)
    {
        // If the server reports a null Component, the OWComponent setter sees no change from null,
        // the component hook never runs, and RootBackEnd stays null.
        OWServer = CreateOWServer(serverDescriptor);
    }

    public void Dispose()
    {
        _owComponent = null;
        _owServer = null;
    }

    public IDABranchBackEnd RootBackEnd { get; private set; }

    [NotNull]
    private IOWComponent OWComponent
    {
        get
        {
            if (_owComponent == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            return _owComponent;
        }

        set
        {
            IOWComponent oldValue = _owComponent;
            _owComponent = value;
            if (!ReferenceEquals(_owComponent, oldValue))
            {
                OnOWComponentChange(oldValue);
            }
        }
    }

    [NotNull]
    private IOWServer OWServer
    {
        get
        {
            if (_owServer == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            return _owServer;
        }

        set
        {
            IOWServer oldValue = _owServer;
            _owServer = value;
            if (!ReferenceEquals(_owServer, oldValue))
            {
                OnOWServerChange(oldValue);
            }
        }
    }

    [NotNull]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private IOWServer CreateOWServer([NotNull] ServerDescriptor serverDescriptor)
    {
        var result = serverDescriptor.CreateInstance<IOWServer>();
        // The assertion checks for null only in debug builds; release builds return the result
        // unchecked.
        Debug.Assert(result != null);
        return result;
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnOWComponentChange([CanBeNull] IOWComponent oldValue)
    {
        OWBranch owBranch = OWComponent.Root;
        // Each component change replaces RootBackEnd with a new wrapper; the previous wrapper is
        // not disposed here.
        RootBackEnd = new OWBranchBackEnd(owBranch);
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnOWServerChange([CanBeNull] IOWServer oldValue)
    {
        IOWComponent owComponent = OWServer.Component;
        // ReSharper disable once PossibleNullReferenceException
        OWComponent = owComponent;
    }

    [CanBeNull]
    private IOWComponent _owComponent;
    [CanBeNull]
    private IOWServer _owServer;
}

}
