/*
 * Code Contracts class tied to the _AEEventData interface through ContractClassFor, so the Code
 * Contracts tools apply the preconditions and postconditions in its bodies to implementations of
 * that interface. Members left abstract carry no contract. Reference-typed getters such as the
 * names, message, event type, attribute values and quality promise a non-null result. Only the
 * EventType, AttributeValues and Quality setters require a non-null value.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_AEEventData))]
    internal abstract class AEEventDataContract : _AEEventData
    {
        #region _AEEventData Members

        /// <summary>
        /// Clone must return a non-null object and places no condition on what the copy contains.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public string QualifiedSourceName
        {
            get
            {
                // Getter postcondition: the qualified source name is never null. The empty setter
                // body places no precondition on assigned values.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        /// <summary>
        /// Left abstract, so Time and TimeLocal get no contract from this class, and neither do the
        /// other abstract members below.
        /// </summary>
        public abstract DateTime Time
        {
            get;
            set;
        }

        public abstract DateTime TimeLocal
        {
            get;
            set;
        }

        public string Message
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        public AEEventType EventType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AEEventType>();
                return default(AEEventType);
            }
            set
            {
                // Setting EventType requires a non-null value, matching the getter's non-null
                // guarantee.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract int CategoryId
        {
            get;
            set;
        }

        public int Severity
        {
            set
            {
                // The setter's precondition requires the severity to pass IsValidEventSeverity
                // with allowZero true, and failure is reported as ArgumentOutOfRangeException.
                // Zero is accepted here, while the subscription filter's severity setters call the
                // overload without that flag.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, /*allowZero:*/ true));
            }
        }

        public AEAttributeValueDictionary AttributeValues
        {
            get
            {
                // The getter never returns null and the setter rejects null, so callers can
                // enumerate the attribute values without checking for null.
                ContractUtils.EnsuresNotNullResult<AEAttributeValueDictionary>();
                return default(AEAttributeValueDictionary);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public string ConditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        public string SubconditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        public abstract bool Enabled
        {
            get;
            set;
        }

        public abstract bool Active
        {
            get;
            set;
        }

        public abstract bool Acknowledged
        {
            get;
            set;
        }

        /// <summary>
        /// Quality follows the same pattern: non-null when read, and required to be non-null when
        /// written.
        /// </summary>
        public DAQuality Quality
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default(DAQuality);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool AcknowledgeRequired
        {
            get;
            set;
        }

        public abstract DateTime ActiveTime
        {
            get;
            set;
        }

        public abstract DateTime ActiveTimeLocal
        {
            get;
            set;
        }

        public abstract int Cookie
        {
            get;
            set;
        }

        public string ActorId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _AEEventData Members

        /// <summary>
        /// Explicit implementation of the interface's GetType. Here this.GetType() binds to
        /// System.Object.GetType, because an explicitly implemented member is reachable only
        /// through the interface, so the call does not recurse.
        /// </summary>
        System.Type _AEEventData.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
