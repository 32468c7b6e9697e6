/*
 * Tests whether one TimestampsToReturn setting covers another, with Both covering Source and
 * Server.
 */
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="TimestampsToReturn"/> type.
/// </summary>
internal static class TimestampsToReturnExtension
{
    #region Public Extension Methods

    public static bool Contains(this TimestampsToReturn timestampsToReturn, TimestampsToReturn element)
    {
        // Only Source and Server can be contained. For example, Contains(Both, Source) is true,
        // while any other element, including Both itself, yields false.
        return element switch
        {
            TimestampsToReturn.Source => timestampsToReturn
                is TimestampsToReturn.Source
                or TimestampsToReturn.Both,
            TimestampsToReturn.Server => timestampsToReturn
                is TimestampsToReturn.Server
                or TimestampsToReturn.Both,
            _ => false
        };
    }

    #endregion
}
