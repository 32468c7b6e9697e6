/*
 * Declares the FocusedItemChanging and FocusedItemChanged events of ListViewNoFlicker and the
 * private methods that raise them. Handlers are stored in the component's Events list under two
 * static key objects rather than in delegate fields. The list view notification handlers call
 * OnFocusedItemChanging before a focus change, where a handler may set Cancel to veto it. They
 * call OnFocusedItemChanged after the change.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A ListView control with double-buffering are other anti-flicker improvements.
    /// </summary>
    public partial class ListViewNoFlicker
    {
        #region Private Field Declarations

        /// <summary>
        /// Identity-only key for FocusedItemChanged handlers in Events; the object carries no data
        /// of its own.
        /// </summary>
        [NotNull]
        private static readonly object FocusedItemChangedKey = new object();

        [NotNull]
        private static readonly object FocusedItemChangingKey = new object();

        #endregion


        #region ObjectInvariant
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(FocusedItemChangedKey != null);
            Contract.Invariant(FocusedItemChangingKey != null);
        }
        #endregion


        #region Public Events

        /// <summary>
        /// Event raised when focused item is changed on ListView.
        /// </summary>
        [Description("Event raised when focused item is changed on ListView.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ListView")]
        public event EventHandler<EventArgs> FocusedItemChanged
        {
            // AddHandler combines the delegate with any already stored under the key, so several
            // handlers can subscribe.
            add {this.Events.AddHandler(FocusedItemChangedKey, value);}
            remove {this.Events.RemoveHandler(FocusedItemChangedKey, value);}
        }

        #endregion


        #region Event Invokers

        #region OnFocusedItemChanged

        private void OnFocusedItemChanged()
        {
            // The indexer yields the combined delegate stored for the key, or null when no handler
            // is subscribed.
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>) this.Events[FocusedItemChangedKey];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion


        /// <summary>
        /// Event raised when the focused item is changing on ListView.
        /// </summary>
        [Description("Event raised when the focused item is changing on ListView.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ListView")]
        public event EventHandler<CancelEventArgs> FocusedItemChanging
        {
            add {this.Events.AddHandler(FocusedItemChangingKey, value);}
            remove {this.Events.RemoveHandler(FocusedItemChangingKey, value);}
        }

        #region OnFocusedItemChanging

        /// <summary>
        /// The caller reads e.Cancel afterwards. Every handler receives the same instance, so the
        /// value left by the last handler to run decides.
        /// </summary>
        private void OnFocusedItemChanging([NotNull] CancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
            EventHandler<CancelEventArgs> handler = (EventHandler<CancelEventArgs>) this.Events[FocusedItemChangingKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion



        #endregion
    }
}
