// Stand-in for the OPC Classic .NET API (not the real library): how a client names an item (path and name, plus the
// client's and the server's handles) and the per-item result of an operation.
using System;

namespace Opc;

[Serializable]
internal class ItemIdentifier : ICloneable
{
    public ItemIdentifier()
    {
    }

    public ItemIdentifier(string itemName)
    {
        ItemName = itemName;
    }

    public ItemIdentifier(string itemPath, string itemName)
    {
        ItemPath = itemPath;
        ItemName = itemName;
    }

    public ItemIdentifier(ItemIdentifier itemID)
    {
        if (itemID == null)
            return;
        ItemPath = itemID.ItemPath;
        ItemName = itemID.ItemName;
        ClientHandle = itemID.ClientHandle;
        ServerHandle = itemID.ServerHandle;
        BrowsePath = itemID.BrowsePath;
    }

    public string ItemName { get; set; }

    public string ItemPath { get; set; }

    public object ClientHandle { get; set; }

    public object ServerHandle { get; set; }

    /// <summary>The product's browse path of the node (a BriviNex BrowsePath); carried along, never interpreted.</summary>
    public object BrowsePath { get; set; }

    public string Key => (ItemPath ?? "") + "\n" + (ItemName ?? "");

    public override string ToString()
    {
        return string.IsNullOrEmpty(ItemPath) ? ItemName ?? "" : ItemPath + "/" + ItemName;
    }

    public virtual object Clone()
    {
        return MemberwiseClone();
    }
}

[Serializable]
internal class IdentifiedResult : ItemIdentifier, IResult
{
    public IdentifiedResult()
    {
    }

    public IdentifiedResult(ItemIdentifier item) : base(item)
    {
    }

    public IdentifiedResult(ItemIdentifier item, ResultID resultID) : base(item)
    {
        ResultID = resultID;
    }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }
}
