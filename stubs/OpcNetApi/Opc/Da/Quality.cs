// Stand-in for the OPC Classic .NET API (not the real library): the OPC DA quality word (quality, limit and vendor
// bits, as in the DA specification).
using System;

namespace Opc.Da;

internal enum qualityBits
{
    good = 0xC0,
    goodLocalOverride = 0xD8,
    bad = 0x00,
    badConfigurationError = 0x04,
    badNotConnected = 0x08,
    badDeviceFailure = 0x0C,
    badSensorFailure = 0x10,
    badLastKnownValue = 0x14,
    badCommFailure = 0x18,
    badOutOfService = 0x1C,
    badWaitingForInitialData = 0x20,
    uncertain = 0x40,
    uncertainLastUsableValue = 0x44,
    uncertainSensorNotAccurate = 0x50,
    uncertainEUExceeded = 0x54,
    uncertainSubNormal = 0x58,
}

[Serializable]
internal struct Quality
{
    private qualityBits _qualityBits;
    private limitBits _limitBits;
    private byte _vendorBits;

    public Quality(qualityBits quality)
    {
        _qualityBits = quality;
        _limitBits = limitBits.none;
        _vendorBits = 0;
    }

    public Quality(short code)
    {
        _qualityBits = (qualityBits)(code & (int)qualityMasks.qualityMask);
        _limitBits = (limitBits)(code & (int)qualityMasks.limitMask);
        _vendorBits = (byte)((code & (int)qualityMasks.vendorMask) >> 8);
    }

    public qualityBits QualityBits
    {
        get => _qualityBits;
        set => _qualityBits = value;
    }

    public limitBits LimitBits
    {
        get => _limitBits;
        set => _limitBits = value;
    }

    public byte VendorBits
    {
        get => _vendorBits;
        set => _vendorBits = value;
    }

    public short GetCode()
    {
        return (short)(((int)_qualityBits & (int)qualityMasks.qualityMask) | ((int)_limitBits & (int)qualityMasks.limitMask) |
                       (_vendorBits << 8));
    }

    public void SetCode(short code)
    {
        this = new Quality(code);
    }

    public static readonly Quality Good = new Quality(qualityBits.good);

    public static readonly Quality Bad = new Quality(qualityBits.bad);

    public static bool operator ==(Quality a, Quality b) => a.GetCode() == b.GetCode();

    public static bool operator !=(Quality a, Quality b) => a.GetCode() != b.GetCode();

    public override bool Equals(object obj) => obj is Quality other && this == other;

    public override int GetHashCode() => GetCode();

    public override string ToString()
    {
        return _limitBits == limitBits.none ? _qualityBits.ToString() : _qualityBits + "[" + _limitBits + "]";
    }
}
