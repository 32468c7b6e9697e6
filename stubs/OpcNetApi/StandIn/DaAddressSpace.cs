// Stand-in for the OPC Classic .NET API (not the real library): the address space of the in-process DA server -
// branches and items (leaves) with values, quality, timestamps, access rights and engineering-unit properties.
using System;
using System.Collections.Generic;
using System.Linq;
using Opc.Da;

namespace Opc.StandIn;

internal class DaNode
{
    private readonly SortedDictionary<string, DaNode> _children = new SortedDictionary<string, DaNode>(StringComparer.OrdinalIgnoreCase);

    internal DaNode(DaNode parent, string name, string itemId)
    {
        Parent = parent;
        Name = name;
        ItemId = itemId;
    }

    public DaNode Parent { get; }

    /// <summary>The name of the node within its parent.</summary>
    public string Name { get; }

    /// <summary>The fully qualified item ID ("" for the root).</summary>
    public string ItemId { get; }

    public bool IsItem { get; internal set; }

    public bool HasChildren => _children.Count > 0;

    internal IEnumerable<DaNode> Children => _children.Values;

    internal DaNode FindChild(string name) => _children.TryGetValue(name, out DaNode child) ? child : null;

    internal void AddChild(DaNode child) => _children[child.Name] = child;

    internal void RemoveChild(DaNode child) => _children.Remove(child.Name);

    // Item data (meaningful when IsItem)

    public Type DataType { get; internal set; }

    public accessRights AccessRights { get; set; } = accessRights.readWritable;

    public string Description { get; set; } = "";

    public euType EUType { get; set; } = euType.noEnum;

    public double LowEU { get; set; }

    public double HighEU { get; set; }

    public string EngineeringUnits { get; set; }

    /// <summary>Texts of the values of an enumerated item (EU info).</summary>
    public string[] EUInfo { get; set; }

    public float ScanRate { get; set; } = 100;

    /// <summary>For a simulated item: computes the value from the time (UTC). Writes are still possible if writable.</summary>
    public Func<DateTime, object> Simulation { get; set; }

    /// <summary>For an item served by its owner (as the OPC Wizard stand-in's leaves): gives the value of each read.</summary>
    public Func<DaSample> Reader { get; set; }

    /// <summary>For an item served by its owner: takes each written value (with its quality and timestamp if given).</summary>
    public Action<object, Quality?, DateTime?> Writer { get; set; }

    internal object Value;
    internal Quality Quality = Quality.Good;
    internal DateTime Timestamp;

    public override string ToString() => ItemId;
}

/// <summary>A value sample of an item.</summary>
internal struct DaSample
{
    public object Value;
    public Quality Quality;
    public DateTime Timestamp;
}

internal class DaAddressSpace
{
    private readonly object _lock = new object();
    private readonly Dictionary<string, DaNode> _items = new Dictionary<string, DaNode>(StringComparer.OrdinalIgnoreCase);

    public DaAddressSpace(char separator = '.')
    {
        Separator = separator;
        Root = new DaNode(null, "", "");
    }

    public char Separator { get; }

    public DaNode Root { get; }

    internal object SyncRoot => _lock;

    /// <summary>Adds (or returns) the branch with the given item ID, creating the branches above it.</summary>
    public DaNode AddBranch(string itemId)
    {
        lock (_lock)
            return EnsureBranch(itemId);
    }

    /// <summary>Adds an item; its branches are created as needed.</summary>
    public DaNode AddItem(string itemId, Type dataType, object initialValue, accessRights rights = accessRights.readWritable)
    {
        if (string.IsNullOrEmpty(itemId))
            throw new ArgumentException("An item needs an ID.", nameof(itemId));
        lock (_lock)
        {
            int split = itemId.LastIndexOf(Separator);
            DaNode parent = split < 0 ? Root : EnsureBranch(itemId.Substring(0, split));
            string name = split < 0 ? itemId : itemId.Substring(split + 1);
            DaNode node = parent.FindChild(name);
            if (node == null)
            {
                node = new DaNode(parent, name, itemId);
                parent.AddChild(node);
            }
            node.IsItem = true;
            node.DataType = dataType ?? typeof(object);
            node.AccessRights = rights;
            node.Value = ValueConverter.Convert(initialValue, node.DataType);
            node.Quality = Quality.Good;
            node.Timestamp = DateTime.UtcNow;
            _items[itemId] = node;
            return node;
        }
    }

    /// <summary>Removes an item or a branch with everything below it.</summary>
    public bool Remove(string itemId)
    {
        lock (_lock)
        {
            DaNode node = FindNode(itemId);
            if (node == null || node == Root)
                return false;
            foreach (DaNode removed in Flatten(node))
                _items.Remove(removed.ItemId);
            node.Parent.RemoveChild(node);
            return true;
        }
    }

    /// <summary>The item with the given ID, or null.</summary>
    public DaNode FindItem(string itemId)
    {
        if (itemId == null)
            return null;
        lock (_lock)
            return _items.TryGetValue(itemId, out DaNode node) ? node : null;
    }

    /// <summary>The branch or item with the given ID (null or "" for the root), or null.</summary>
    public DaNode FindNode(string itemId)
    {
        if (string.IsNullOrEmpty(itemId))
            return Root;
        lock (_lock)
        {
            DaNode node = Root;
            foreach (string name in itemId.Split(Separator))
            {
                node = node.FindChild(name);
                if (node == null)
                    return null;
            }
            return node;
        }
    }

    /// <summary>Reads the item's current value (simulated items are sampled now).</summary>
    public DaSample Sample(DaNode node)
    {
        if (node.Reader != null)
            return node.Reader();
        lock (_lock)
        {
            if (node.Simulation != null)
            {
                DateTime now = DateTime.UtcNow;
                object value = ValueConverter.Convert(node.Simulation(now), node.DataType);
                if (!ValueConverter.ValuesEqual(value, node.Value))
                {
                    node.Value = value;
                    node.Timestamp = now;
                }
            }
            return new DaSample { Value = CopyOf(node.Value), Quality = node.Quality, Timestamp = node.Timestamp };
        }
    }

    /// <summary>Sets the item's value, and its quality and timestamp (good and now when not given).</summary>
    public void Write(DaNode node, object value, Quality? quality = null, DateTime? timestamp = null)
    {
        object converted = ValueConverter.Convert(value, node.DataType);
        if (node.Writer != null)
        {
            node.Writer(converted, quality, timestamp?.ToUniversalTime());
            return;
        }
        lock (_lock)
        {
            node.Value = CopyOf(converted);
            node.Quality = quality ?? Quality.Good;
            node.Timestamp = timestamp?.ToUniversalTime() ?? DateTime.UtcNow;
            if (node.Simulation != null)
                node.Simulation = null; // a written value stays until the next write
        }
    }

    /// <summary>Sets only the quality (and timestamp) of an item, e.g. to simulate a communication failure.</summary>
    public void SetQuality(DaNode node, Quality quality)
    {
        lock (_lock)
        {
            node.Quality = quality;
            node.Timestamp = DateTime.UtcNow;
        }
    }

    internal DaNode[] ChildrenOf(DaNode node)
    {
        lock (_lock)
            return node.Children.ToArray();
    }

    private DaNode EnsureBranch(string itemId)
    {
        DaNode node = Root;
        string path = "";
        foreach (string name in itemId.Split(Separator))
        {
            path = path.Length == 0 ? name : path + Separator + name;
            DaNode child = node.FindChild(name);
            if (child == null)
            {
                child = new DaNode(node, name, path);
                node.AddChild(child);
            }
            node = child;
        }
        return node;
    }

    private static IEnumerable<DaNode> Flatten(DaNode node)
    {
        yield return node;
        foreach (DaNode child in node.Children)
            foreach (DaNode descendant in Flatten(child))
                yield return descendant;
    }

    private static object CopyOf(object value) => value is Array array ? array.Clone() : value;

    /// <summary>
    /// The address space a new stand-in DA server starts with: read/write items of the common types, arrays,
    /// read-only and write-only items, an analog item with EU limits, an enumerated item, and simulated items whose
    /// values change with time (for subscriptions).
    /// </summary>
    public static DaAddressSpace CreateDefault()
    {
        var space = new DaAddressSpace();
        space.AddItem("Demo.Boolean", typeof(bool), false);
        space.AddItem("Demo.Byte", typeof(byte), 0);
        space.AddItem("Demo.Int16", typeof(short), 0);
        space.AddItem("Demo.Int32", typeof(int), 0);
        space.AddItem("Demo.UInt32", typeof(uint), 0);
        space.AddItem("Demo.Single", typeof(float), 0);
        space.AddItem("Demo.Double", typeof(double), 0);
        space.AddItem("Demo.Decimal", typeof(decimal), 0);
        space.AddItem("Demo.DateTime", typeof(DateTime), new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        space.AddItem("Demo.String", typeof(string), "");
        space.AddItem("Demo.ReadOnly", typeof(int), 0, accessRights.readable).Description = "An item that can only be read.";
        space.AddItem("Demo.WriteOnly", typeof(int), 0, accessRights.writable).Description = "An item that can only be written.";
        space.AddItem("Demo.Arrays.Int32", typeof(int[]), new int[4]);
        space.AddItem("Demo.Arrays.Double", typeof(double[]), new double[4]);
        space.AddItem("Demo.Arrays.String", typeof(string[]), new[] { "", "", "", "" });

        DaNode analog = space.AddItem("Demo.Analog", typeof(double), 0);
        analog.EUType = euType.analog;
        analog.LowEU = 0;
        analog.HighEU = 100;
        analog.EngineeringUnits = "%";
        analog.Description = "An analog item with EU limits 0 to 100 %.";

        DaNode enumerated = space.AddItem("Demo.Enumerated", typeof(int), 0);
        enumerated.EUType = euType.enumerated;
        enumerated.EUInfo = new[] { "Off", "On", "Fault" };

        var random = new Random(1);
        space.AddItem("Simulation.Counter", typeof(int), 0, accessRights.readable).Simulation =
            now => (int)((now.Ticks / TimeSpan.TicksPerSecond) % int.MaxValue);
        space.AddItem("Simulation.Ramp", typeof(double), 0, accessRights.readable).Simulation =
            now => (now.Ticks / TimeSpan.TicksPerMillisecond % 10000) / 100.0;
        space.AddItem("Simulation.Sine", typeof(double), 0, accessRights.readable).Simulation =
            now => Math.Round(Math.Sin(2 * Math.PI * (now.Ticks / TimeSpan.TicksPerMillisecond % 10000) / 10000.0), 6);
        space.AddItem("Simulation.Random", typeof(int), 0, accessRights.readable).Simulation =
            now =>
            {
                lock (random)
                    return random.Next(0, 1000);
            };
        space.AddItem("Simulation.Time", typeof(DateTime), DateTime.UtcNow, accessRights.readable).Simulation = now => now;
        return space;
    }
}
