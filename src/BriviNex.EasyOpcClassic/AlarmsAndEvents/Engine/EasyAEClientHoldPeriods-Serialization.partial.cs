using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    partial class EasyAEClientHoldPeriods
    {
        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>

        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged; // default = null

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information to populate</param>
        /// <param name="context">Streaming context to use</param>

        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Parameter check (do not use ContractUtils in serialization methods)
            // Serialization methods check arguments with NoContract instead of ContractUtils, as
            // the region title requires.
            NoContract.RequiresNotNull(info, nameof(info));
            #endregion

            // The base data is added first. The PropertyChanged field is marked NonSerialized, so
            // subscribers never enter the stream.
            base.GetObjectData(info, context);
            // The "ServerDetach" key is the name any reader must use to get this value back.
            // Renaming it breaks existing serialized data.
            info.AddValue("ServerDetach", ServerDetach);
        }

        #endregion
    }

    #endregion
}
