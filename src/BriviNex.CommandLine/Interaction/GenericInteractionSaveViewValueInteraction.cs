/*
 * Saves a value to a file instead of displaying it, behind the view-value interaction contract.
 * Only byte arrays are handled: they are written to the fixed path "Value.bin" through
 * FileUtilities.TryWriteAllBytes, with progress and errors reported via the wrapped generic
 * interaction. Any other value, including null, is reported as a fault and yields false. Its
 * format string is always empty and is ignored when parsed. Cloning goes through the copy
 * constructor.
 */
using System;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Interaction
{

    internal class GenericInteractionSaveViewValueInteraction : GenericInteractionInteractionBase<
        SaveViewValueInteractionParameters>, IViewValueInteraction
    {
        #region Creation & Disposal

        /// <summary>
        /// Uses a default parameters instance.
        /// </summary>
        public GenericInteractionSaveViewValueInteraction(IGenericInteraction genericInteraction)
            : this(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
                new SaveViewValueInteractionParameters())
        {
        }

        public GenericInteractionSaveViewValueInteraction(IGenericInteraction genericInteraction,
            SaveViewValueInteractionParameters parameters)
            : base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
                Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
        }

        /// <summary>
        /// Copy constructor used by Clone: the new object shares the source's generic interaction
        /// reference but gets its own parameters instance built from the source's parameters.
        /// </summary>
        public GenericInteractionSaveViewValueInteraction(
            GenericInteractionSaveViewValueInteraction genericInteractionSaveViewValueInteraction)
            : this(Always.PassThroughNonNull(genericInteractionSaveViewValueInteraction,
                    nameof(genericInteractionSaveViewValueInteraction)).GenericInteraction,
                new SaveViewValueInteractionParameters(Always.PassThroughNonNull(genericInteractionSaveViewValueInteraction,
                    nameof(genericInteractionSaveViewValueInteraction)).Parameters))
        {
        }

        #endregion

        #region ICloneable Members

        public virtual object Clone()
        {
            return this.DeepClone();
        }

        #endregion

        #region Overrides of InteractionBase

        /// <summary>
        /// Returns true only when a byte array was written. Title must be non-null but, like
        /// showType and allowCancel, is otherwise unused.
        /// </summary>
        public bool ViewValue(IServiceProvider serviceProvider, object value, Type showType, string title,
            bool allowCancel)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            switch (value)
            {
                case byte[] byteArray:
                    return this.SaveByteArray(serviceProvider, "Value.bin", byteArray);
            }

            // For a null value, type is null and the message ends with an empty type name.
            var type = value?.GetType();
            this.GenericInteraction.Fault(serviceProvider, $"Cannot save value of this type to a file: {type}.");

            return false;
        }

        protected override string FormatFormat(SaveViewValueInteractionParameters parameters)
        {
            // This empty format pairs with ParseFormat, which ignores its input and returns
            // default parameters.
            return "";
        }

        protected override SaveViewValueInteractionParameters ParseFormat(string format)
        {
            return new SaveViewValueInteractionParameters();
        }

        #endregion

        private GenericInteractionSaveViewValueInteraction DeepClone()
        {
            return new GenericInteractionSaveViewValueInteraction(this);
        }

        /// <summary>
        /// A null result from TryWriteAllBytes means success. A non-null exception is reported as a
        /// fault, and the method returns false without throwing.
        /// </summary>
        private bool SaveByteArray(IServiceProvider serviceProvider, string filePath, byte[] byteArray)
        {
            this.GenericInteraction.Information(serviceProvider, "Saving byte array value to ", filePath, " ...");

            var exception = FileUtilities.TryWriteAllBytes(filePath, byteArray);
            if (exception != null)
            {
                this.GenericInteraction.Fault(serviceProvider, "Error writing byte array value to a file.", exception);
                return false;
            }

            return true;
        }
    }
}
