// Stand-in for the OPC Wizard server (not the real program). The real one is a native COM local server (an executable
// registered in the Windows registry) that EasyDAServer activates for its class; it serves the class as an OPC-DA server
// whose items are the leaves of the address space the component builds, and asks the component for each read and write
// through the leaves' Read and Write events. Here, Install writes the settings the OPC Wizard installer would write (into
// Mono's registry) and starts the server in process: the OPC .NET API stand-in's COM activation (OpcCom.Interop) hands it
// the classes whose LocalServer32 names it, and it publishes each one under its ProgID among the in-process DA servers.
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComInterop;
using Microsoft.Win32;
using Opc;
using Opc.Da;
using Opc.StandIn;
using OpcWizardServerLib;

namespace OpcWizardServer;

public static class OpcWizardServerStandIn
{
    /// <summary>The OPC Wizard settings key under HKEY_LOCAL_MACHINE, where the product reads them.</summary>
    public const string SettingsKeyName = @"BriviNex\OPC Wizard 5.3";

    /// <summary>The command the server is registered under (LocalServer32).</summary>
    public const string LocalServer32 = "OpcWizardServer.exe";

    public static readonly Guid AppId = new Guid("C0A1D1E2-5C3B-4E6F-9A7B-8C9D0E1F2A3B");

    /// <summary>Writes the OPC Wizard settings (AppId, LocalServer32, the Classes key) and starts the server.</summary>
    public static void Install()
    {
        using (RegistryKey localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
        using (RegistryKey settings = localMachine.CreateSubKey(SettingsKeyName))
        {
            settings.SetValue("AppId", AppId.ToString("B"));
            settings.SetValue("LocalServer32", LocalServer32);
            settings.CreateSubKey("Classes").Close();
        }
        OpcCom.Interop.RegisterLocalServer(LocalServer32, clsid => new Server(clsid));
    }

    /// <summary>Stops the server and removes its settings.</summary>
    public static void Uninstall()
    {
        OpcCom.Interop.RegisterLocalServer(LocalServer32, null);
        using (RegistryKey localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            localMachine.DeleteSubKeyTree(SettingsKeyName, false);
    }

    /// <summary>The server object of a class: its address space, published under the class's ProgID.</summary>
    private sealed class Server : IOWServer
    {
        public Server(Guid clsid)
        {
            string progId;
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid.ToString("B") + @"\ProgID"))
                progId = key?.GetValue(null) as string ?? clsid.ToString("B");
            var space = new DaAddressSpace();
            StandInServers.ReplaceDa(new URL("opcda://localhost/" + progId), space);
            Component = new Component(new Branch(space, space.Root));
        }

        public OWComponent Component { get; }
    }

    private sealed class Component : OWComponent
    {
        public Component(OWBranch root)
        {
            Root = root;
        }

        public OWBranch Root { get; }
    }

    private sealed class Branch : OWBranch
    {
        private readonly DaAddressSpace _space;
        private readonly DaNode _node;

        public Branch(DaAddressSpace space, DaNode node)
        {
            _space = space;
            _node = node;
        }

        public string Name => _node.Name;

        public OWBranch AddBranch(string name) => new Branch(_space, _space.AddBranch(ItemIdOf(name)));

        public IOWLeaf AddLeaf(string name) => new Leaf(_space.AddItem(ItemIdOf(name), typeof(object), null));

        public void RemoveAllNodes()
        {
            foreach (DaNode child in _space.ChildrenOf(_node))
                _space.Remove(child.ItemId);
        }

        public void RemoveBranch(string name) => _space.Remove(ItemIdOf(name));

        public void RemoveLeaf(string name) => _space.Remove(ItemIdOf(name));

        private string ItemIdOf(string name) => _node.ItemId.Length == 0 ? name : _node.ItemId + _space.Separator + name;
    }

    /// <summary>A leaf: its item's reads raise Read, and its writes raise Write; a non-zero error code fails them.</summary>
    private sealed class Leaf : IOWLeaf, DOWLeafEvents_Event
    {
        private readonly DaNode _node;
        private ushort _canonicalDataType;

        public Leaf(DaNode node)
        {
            _node = node;
            node.Reader = OnRead;
            node.Writer = OnWrite;
        }

        public string Name => _node.Name;

        public ushort CanonicalDataType
        {
            get => _canonicalDataType;
            set
            {
                _canonicalDataType = value;
                _node.DataType = VarTypeUtilities.TypeFromVarType(new VarType(value));
            }
        }

        public uint AccessRights
        {
            get => (uint)_node.AccessRights;
            set => _node.AccessRights = (accessRights)value;
        }

        public event DOWLeafEvents_ReadEventHandler Read;

        public event DOWLeafEvents_WriteEventHandler Write;

        private DaSample OnRead()
        {
            object value = null;
            DateTime timestamp = DateTime.UtcNow;
            ushort quality = (ushort)Quality.Good.GetCode();
            uint error = 0;
            Read?.Invoke(ref value, ref timestamp, ref quality, ref error);
            Check(error);
            return new DaSample { Value = value, Quality = new Quality((short)quality), Timestamp = timestamp };
        }

        private void OnWrite(object value, Quality? quality, DateTime? timestamp)
        {
            uint error = 0;
            Write?.Invoke(value, timestamp.HasValue, timestamp ?? DateTime.MinValue, quality.HasValue,
                (ushort)(quality ?? Quality.Good).GetCode(), ref error);
            Check(error);
        }

        private static void Check(uint error)
        {
            if (error != 0)
                throw new ResultIDException(OpcCom.Interop.GetResultID(unchecked((int)error)));
        }
    }
}
