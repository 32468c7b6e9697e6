namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>A static object providing easy access to most operations of the OPC Alarms &amp; Events client,
    /// also making available methods that take additional parameters.</summary>
    /// <seealso cref="EasyAEClient" />
    internal class EasyAEClientStaticData
        : EasyAEClientStaticDataBase
    {
        /// <summary>
        /// Adds no invariant of its own; the invariants of the base class still apply.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        protected override void ObjectInvariant()
        {
            base.ObjectInvariant();
        }
    }
}
