/*
 * Declares access, browse, engineering-unit, limit, quality-mask and server-state enumerations.
 */
namespace Opc.Da;

enum accessRights
{
    readable = 1,
    writable = 2,
    readWritable = 3,
}

enum browseFilter
{
    all = 0,
    branch = 1,
    item = 2,
}

enum euType
{
    noEnum = 1,
    analog = 2,
    enumerated = 3,
}

enum limitBits
{
    none = 0,
    low = 1,
    high = 2,
    constant = 3,
}

enum qualityMasks
{
    qualityMask = 252,
    limitMask = 3,
    vendorMask = -253,
}

enum serverState
{
    unknown = 0,
    running = 1,
    failed = 2,
    noConfig = 3,
    suspended = 4,
    test = 5,
    commFault = 6,
}
