/*
 * Reloads the static data whenever StaticStorage raises Changed, so static AdaptableParameters and
 * SharedParameters read from the new storage.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Execution;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    partial class EasyAEClientCore
    {
        [ThrowsNothing]
        private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            _staticData = StaticStorage.Value<EasyAEClientStaticData>();
        }
        
    }

}
