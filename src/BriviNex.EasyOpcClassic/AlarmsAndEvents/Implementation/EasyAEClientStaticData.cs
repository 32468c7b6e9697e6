#if COM_IS_SUPPORTED


namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
/// <content>
/// Automatically generated (<tt>OpcClientTemplate</tt>).
/// </content>
internal sealed class EasyAEClientStaticData : Internal.EasyAEClientStaticDataBase
{
    /// <summary>
    /// Invariant method required by code contracts.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}

#endif
