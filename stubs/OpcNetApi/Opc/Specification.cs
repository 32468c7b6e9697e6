// Stand-in for the OPC Classic .NET API (not the real library): the OPC specifications, identified by their
// component category IDs.
using System;

namespace Opc;

[Serializable]
internal struct Specification
{
    public Specification(string id, string description)
    {
        ID = id;
        Description = description;
    }

    public string ID { get; }

    public string Description { get; }

    public override bool Equals(object obj)
    {
        return obj is Specification other && string.Equals(ID, other.ID, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        return ID == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(ID);
    }

    public static bool operator ==(Specification a, Specification b) => a.Equals(b);

    public static bool operator !=(Specification a, Specification b) => !a.Equals(b);

    public override string ToString() => Description;

    public static readonly Specification COM_AE_10 = new Specification("58E13251-AC87-11d1-84D5-00608CB8A7E9", "Alarms and Event 1.XX");
    public static readonly Specification COM_BATCH_10 = new Specification("A8080DA0-E23E-11D2-AFA7-00C04F539421", "Batch 1.00");
    public static readonly Specification COM_BATCH_20 = new Specification("843DE67B-B0C9-11d4-A0B7-000102A980B1", "Batch 2.00");
    public static readonly Specification COM_DA_10 = new Specification("63D5F430-CFE4-11d1-B2C8-0060083BA1FB", "Data Access 1.0a");
    public static readonly Specification COM_DA_20 = new Specification("63D5F432-CFE4-11d1-B2C8-0060083BA1FB", "Data Access 2.XX");
    public static readonly Specification COM_DA_30 = new Specification("CC603642-66D7-48f1-B69A-B625E73652D7", "Data Access 3.00");
    public static readonly Specification COM_DX_10 = new Specification("A0C85BB8-4161-4fd6-8655-BB584601C9E0", "Data eXchange 1.00");
    public static readonly Specification COM_HDA_10 = new Specification("7DE5B060-E089-11d2-A5E6-000086339399", "Historical Data Access 1.XX");
    public static readonly Specification XML_DA_10 = new Specification("3098EDA4-A006-48b2-A27F-247453959408", "XML Data Access 1.00");
}
