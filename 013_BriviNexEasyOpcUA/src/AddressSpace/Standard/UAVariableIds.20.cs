/*
 * Exposes read-only static UANodeId properties for Variables in the Standard namespace, and each
 * getter returns the Value of the same-named static member prefixed with Lazy. The class is static
 * and partial, so these members are read as UAVariableIds.Name with no instance, and no getter
 * here holds or changes state of its own. Names join path-like segments with underscores, and many
 * bases come with Active, Classification and DiagnosticsLevel variants. The JetBrains NotNull
 * attribute on each property is a hint to static analysis, not a runtime check.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Well known Variables defined in the <c>Standard</c> namespace
    /// </summary>
    public static partial class UAVariableIds
    {
        #region Auto-generated members

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
        {
            // Reads the Value of
            // LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
            // on every access, so this getter does no work beyond that lookup; renaming either
            // member requires renaming the other.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod
        {
            // This is the base of the StateDisabledByMethod set under the
            // DataSetWriterName_Placeholder prefix, and the Active, Classification and
            // DiagnosticsLevel properties that follow extend its name.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active
        {
            // The trailing Active segment separates this property from the base
            // StateDisabledByMethod property above it, so callers must pick by the full name.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification
        {
            // The NotNull promise holds only as far as the Lazy-prefixed member's Value is never
            // null, because the getter passes that Value through without checking it.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
        {
            // It closes the StateDisabledByMethod set under the writer placeholder prefix and
            // forwards straight to its Lazy-prefixed counterpart like the others.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages
        {
            // Opens the FailedDataSetMessages set under the DataSetWriterName_Placeholder prefix,
            // and the three properties after it add Active, Classification and DiagnosticsLevel to
            // this name.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active
        {
            // Reading this property twice calls the Lazy-prefixed member's Value twice, since
            // nothing is cached in the getter itself.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification
        {
            // Differs from the Active sibling above only in its final segment, so a typo in that
            // segment picks a different property, not an error.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel
        {
            // Ends the FailedDataSetMessages set, and it keeps the same getter shape, a single
            // return of the matching Lazy-prefixed member's Value.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel
        {
            // Among the LiveValues names under the writer placeholder, this file shows only
            // DiagnosticsLevel variants, starting with the MessageSequenceNumber one read here.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel
        {
            // Follows the same LiveValues pattern as MessageSequenceNumber, with StatusCode as the
            // segment before DiagnosticsLevel.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel
        {
            // MajorVersion and the MinorVersion property below it differ in one segment only, so
            // each forwards to its own Lazy-prefixed member.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel
        {
            // The last name under the DataSetWriterName_Placeholder prefix in this file; the
            // properties after it drop that segment and sit directly under
            // WriterGroupType_Diagnostics.
            get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_DiagnosticsLevel
        {
            // With no DataSetWriterName_Placeholder segment, this name is one level shorter than
            // the writer placeholder names above, and it is a separate property from them.
            get { return LazyWriterGroupType_Diagnostics_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalInformation
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalInformation
        {
            // Base of the TotalInformation set under WriterGroupType_Diagnostics, which also
            // appears under the ReaderGroupType reader placeholder prefix further down as a
            // separately named property.
            get { return LazyWriterGroupType_Diagnostics_TotalInformation.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalInformation_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalInformation_Active
        {
            // Returns the matching Lazy-prefixed member's Value as is, with the Active segment
            // marking it as a child name of TotalInformation.
            get { return LazyWriterGroupType_Diagnostics_TotalInformation_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalInformation_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalInformation_Classification
        {
            // Classification under TotalInformation follows the same Active, Classification,
            // DiagnosticsLevel order used by every four-name set in this file.
            get { return LazyWriterGroupType_Diagnostics_TotalInformation_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalInformation_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalInformation_DiagnosticsLevel
        {
            // Completes the TotalInformation set, and like its siblings it has only a getter, so
            // callers cannot replace the node id through this property.
            get { return LazyWriterGroupType_Diagnostics_TotalInformation_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalError
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalError
        {
            // Base of the TotalError set under WriterGroupType_Diagnostics, and its three variants
            // follow in the same order as for TotalInformation.
            get { return LazyWriterGroupType_Diagnostics_TotalError.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalError_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalError_Active
        {
            // Forwards to LazyWriterGroupType_Diagnostics_TotalError_Active; the NotNull attribute
            // makes analyzers treat the result as non-null without a runtime guard.
            get { return LazyWriterGroupType_Diagnostics_TotalError_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalError_Classification
        {
            // Only the final segment separates this from the TotalError Active and
            // DiagnosticsLevel properties, and each reads its own Lazy-prefixed member.
            get { return LazyWriterGroupType_Diagnostics_TotalError_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_TotalError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_TotalError_DiagnosticsLevel
        {
            // Closes the TotalError set, returning the Lazy-prefixed member's Value without any
            // conversion, so the result is that member's UANodeId.
            get { return LazyWriterGroupType_Diagnostics_TotalError_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_SubError
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_SubError
        {
            // SubError stands alone here, with no Active, Classification or DiagnosticsLevel
            // variants next to it in this file, unlike TotalInformation and TotalError.
            get { return LazyWriterGroupType_Diagnostics_SubError.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateError
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateError
        {
            // First of the Counters names under WriterGroupType_Diagnostics; each counter base
            // here is followed by its Active, Classification and DiagnosticsLevel variants.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateError.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateError_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateError_Active
        {
            // Reads LazyWriterGroupType_Diagnostics_Counters_StateError_Active.Value; since the
            // getter is static, the result does not depend on any instance.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateError_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateError_Classification
        {
            // Shares its StateError prefix with the base and Active properties above, and differs
            // only in the Classification segment at the end.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateError_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateError_DiagnosticsLevel
        {
            // Ends the StateError counter set, and the same four-name pattern repeats for
            // StateOperationalByMethod next.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByMethod
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByMethod
        {
            // Base of the StateOperationalByMethod counter set, a sibling of
            // StateOperationalByParent and StateOperationalFromError under the same Counters
            // prefix.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByMethod.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Active
        {
            // The getter adds nothing to the Lazy-prefixed member's Value, so any null or
            // exception from that member reaches the caller unchanged.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Classification
        {
            // Classification child of StateOperationalByMethod; callers keying on these names must
            // match the full underscore-joined string.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
        {
            // Closes the StateOperationalByMethod set and forwards to its Lazy-prefixed
            // counterpart exactly as the base property does.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByParent
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByParent
        {
            // Starts the StateOperationalByParent set, whose name differs from
            // StateOperationalByMethod only in its last word before the variants.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByParent.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByParent_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByParent_Active
        {
            // Active variant of StateOperationalByParent; reading it only evaluates the matching
            // Lazy-prefixed member, with no other side effect in this getter.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByParent_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByParent_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByParent_Classification
        {
            // Classification variant of StateOperationalByParent, kept next to its base so the
            // four names of the set stay together.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByParent_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
        {
            // Final StateOperationalByParent name, returned straight from the Lazy-prefixed member
            // with no null check despite the NotNull attribute.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalFromError
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalFromError
        {
            // Base of StateOperationalFromError, the last of the three StateOperational counter
            // sets under WriterGroupType_Diagnostics.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalFromError.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalFromError_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalFromError_Active
        {
            // Returns the Value of the Lazy-prefixed member whose name matches this one exactly,
            // as every getter here does.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalFromError_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalFromError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalFromError_Classification
        {
            // Only the Classification segment sets this apart from the StateOperationalFromError
            // Active and DiagnosticsLevel properties around it.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalFromError_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
        {
            // Ends the StateOperationalFromError set; the StatePausedByParent counter set follows
            // with the same shape.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StatePausedByParent
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StatePausedByParent
        {
            // This StatePausedByParent base sits under WriterGroupType_Diagnostics directly,
            // unlike the DiagnosticsLevel-only name of the same counter under the writer
            // placeholder near the top.
            get { return LazyWriterGroupType_Diagnostics_Counters_StatePausedByParent.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StatePausedByParent_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StatePausedByParent_Active
        {
            // Active child of StatePausedByParent, forwarding to its Lazy-prefixed member without
            // caching the result locally.
            get { return LazyWriterGroupType_Diagnostics_Counters_StatePausedByParent_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StatePausedByParent_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StatePausedByParent_Classification
        {
            // Classification child of StatePausedByParent; as a static get-only property it can be
            // read from any code that sees UAVariableIds.
            get { return LazyWriterGroupType_Diagnostics_Counters_StatePausedByParent_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
        {
            // Last StatePausedByParent variant, which shares its final two segments with the first
            // property in this file but has a shorter prefix.
            get { return LazyWriterGroupType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateDisabledByMethod
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateDisabledByMethod
        {
            // Group-level StateDisabledByMethod base, a separate property from the one with the
            // same suffix under the DataSetWriterName_Placeholder prefix.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateDisabledByMethod.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Active
        {
            // Active child of the group-level StateDisabledByMethod counter, read through the
            // matching Lazy-prefixed member on each access.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Classification
        {
            // Classification child of StateDisabledByMethod at the group level, with the same
            // forwarding shape as its placeholder-prefixed twin above.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
        {
            // Closes the group-level StateDisabledByMethod set; the remaining Counters sets,
            // starting with SentNetworkMessages, keep the four-name pattern.
            get { return LazyWriterGroupType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_SentNetworkMessages
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_SentNetworkMessages
        {
            // Base of SentNetworkMessages, a counter name that appears only under
            // WriterGroupType_Diagnostics in this file.
            get { return LazyWriterGroupType_Diagnostics_Counters_SentNetworkMessages.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_SentNetworkMessages_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_SentNetworkMessages_Active
        {
            // Returns the Value of the Lazy-prefixed SentNetworkMessages Active member; NotNull
            // here is a promise to analyzers only.
            get { return LazyWriterGroupType_Diagnostics_Counters_SentNetworkMessages_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_SentNetworkMessages_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_SentNetworkMessages_Classification
        {
            // Classification variant of SentNetworkMessages, distinct from the Active and
            // DiagnosticsLevel variants by its last segment alone.
            get { return LazyWriterGroupType_Diagnostics_Counters_SentNetworkMessages_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel
        {
            // Ends the SentNetworkMessages set, forwarding to its Lazy-prefixed counterpart with a
            // single return statement.
            get { return LazyWriterGroupType_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_FailedTransmissions
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_FailedTransmissions
        {
            // Base of the FailedTransmissions counter set, which follows SentNetworkMessages and
            // keeps the same base-then-variants order.
            get { return LazyWriterGroupType_Diagnostics_Counters_FailedTransmissions.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_FailedTransmissions_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_FailedTransmissions_Active
        {
            // Active variant of FailedTransmissions; nothing in the getter checks or transforms
            // the node id it returns.
            get { return LazyWriterGroupType_Diagnostics_Counters_FailedTransmissions_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_FailedTransmissions_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_FailedTransmissions_Classification
        {
            // Classification variant of FailedTransmissions, read through its own Lazy-prefixed
            // member rather than derived from the base property.
            get { return LazyWriterGroupType_Diagnostics_Counters_FailedTransmissions_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel
        {
            // Closes FailedTransmissions; the EncryptionErrors set after it is the last Counters
            // set under WriterGroupType_Diagnostics here.
            get { return LazyWriterGroupType_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_EncryptionErrors
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_EncryptionErrors
        {
            // Base of EncryptionErrors, last of the Counters sets under the
            // WriterGroupType_Diagnostics prefix in this file.
            get { return LazyWriterGroupType_Diagnostics_Counters_EncryptionErrors.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_EncryptionErrors_Active
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_EncryptionErrors_Active
        {
            // Active child of EncryptionErrors, returning the matching Lazy-prefixed member's
            // Value on every read.
            get { return LazyWriterGroupType_Diagnostics_Counters_EncryptionErrors_Active.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_EncryptionErrors_Classification
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_EncryptionErrors_Classification
        {
            // Classification child of EncryptionErrors, separated from its siblings only by this
            // final segment.
            get { return LazyWriterGroupType_Diagnostics_Counters_EncryptionErrors_Classification.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel
        {
            // Ends the EncryptionErrors set and with it the Counters names under
            // WriterGroupType_Diagnostics; LiveValues names follow.
            get { return LazyWriterGroupType_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters
        {
            // ConfiguredDataSetWriters has a base and a DiagnosticsLevel variant only, with no
            // Active or Classification names beside it here.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel
        {
            // DiagnosticsLevel partner of ConfiguredDataSetWriters, forwarding to its own
            // Lazy-prefixed member, not to the base property above.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters
        {
            // OperationalDataSetWriters repeats the two-name LiveValues pattern of
            // ConfiguredDataSetWriters: a base plus one DiagnosticsLevel variant.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel
        {
            // DiagnosticsLevel partner of OperationalDataSetWriters; callers must include the
            // LiveValues segment to reach this property.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel
        {
            // Only the DiagnosticsLevel name of SecurityTokenID appears in this file, and the
            // spelling ID in capitals is part of the property name as written.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel
        {
            // Same shape as the SecurityTokenID entry above, with TimeToNextTokenID as the segment
            // before DiagnosticsLevel.
            get { return LazyWriterGroupType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// WriterGroupType_AddDataSetWriter_InputArguments
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_AddDataSetWriter_InputArguments
        {
            // Leaves the Diagnostics branch for AddDataSetWriter, whose InputArguments and
            // OutputArguments are separate properties with separate Lazy-prefixed members.
            get { return LazyWriterGroupType_AddDataSetWriter_InputArguments.Value; }
        }

        /// <summary>
        /// WriterGroupType_AddDataSetWriter_OutputArguments
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_AddDataSetWriter_OutputArguments
        {
            // OutputArguments of AddDataSetWriter; as with InputArguments, the getter only returns
            // the matching Lazy-prefixed member's Value.
            get { return LazyWriterGroupType_AddDataSetWriter_OutputArguments.Value; }
        }

        /// <summary>
        /// WriterGroupType_RemoveDataSetWriter_InputArguments
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupType_RemoveDataSetWriter_InputArguments
        {
            // RemoveDataSetWriter has only an InputArguments name here, and it is the last
            // WriterGroupType property before the ReaderGroupType names begin.
            get { return LazyWriterGroupType_RemoveDataSetWriter_InputArguments.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_PublisherId
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_PublisherId
        {
            // First ReaderGroupType name, under the DataSetReaderName_Placeholder prefix; reading
            // it goes through LazyReaderGroupType_DataSetReaderName_Placeholder_PublisherId.Value.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_PublisherId.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_WriterGroupId
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_WriterGroupId
        {
            // WriterGroupId sits under the reader placeholder prefix despite naming a writer
            // group, so it is reached through ReaderGroupType, not WriterGroupType.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_WriterGroupId.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_DataSetWriterId
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_DataSetWriterId
        {
            // DataSetWriterId under the reader placeholder, likewise a ReaderGroupType property
            // that forwards to its own Lazy-prefixed member.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_DataSetWriterId.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_DataSetMetaData
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_DataSetMetaData
        {
            // DataSetMetaData under the reader placeholder; the getter adds no conversion, so the
            // UANodeId comes directly from the Lazy-prefixed member.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_DataSetMetaData.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_DataSetFieldContentMask
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_DataSetFieldContentMask
        {
            // DataSetFieldContentMask property, one of the single-name entries directly under the
            // reader placeholder, with no variants beside it.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_DataSetFieldContentMask.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_MessageReceiveTimeout
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_MessageReceiveTimeout
        {
            // MessageReceiveTimeout entry; the property returns a node id, not a timeout value, as
            // its UANodeId type shows.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_MessageReceiveTimeout.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_KeyFrameCount
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_KeyFrameCount
        {
            // KeyFrameCount entry under the reader placeholder; like the others it is get-only and
            // has no instance state behind it.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_KeyFrameCount.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_HeaderLayoutUri
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_HeaderLayoutUri
        {
            // HeaderLayoutUri entry; despite the Uri in its name the property type is UANodeId,
            // the same as every other property here.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_HeaderLayoutUri.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_DataSetReaderProperties
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_DataSetReaderProperties
        {
            // DataSetReaderProperties entry, the last of the direct single-name children under the
            // reader placeholder before the Status and Diagnostics names.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_DataSetReaderProperties.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Status_State
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Status_State
        {
            // Status_State adds one level below the reader placeholder, so its name carries both
            // the Status and State segments.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Status_State.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_DiagnosticsLevel
        {
            // Reader-side counterpart of WriterGroupType_Diagnostics_DiagnosticsLevel, kept as its
            // own property with its own Lazy-prefixed member.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation
        {
            // Base of TotalInformation under the reader placeholder prefix, separate from the
            // WriterGroupType property with the same suffix.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Active
        {
            // Active child of the reader TotalInformation set, returning the matching
            // Lazy-prefixed member's Value without caching it here.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Classification
        {
            // Classification child of reader TotalInformation; callers must spell the whole prefix
            // to avoid the WriterGroupType twin.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel
        {
            // Ends reader TotalInformation and forwards to its Lazy-prefixed member like the base
            // property does.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError
        {
            // Base of the reader TotalError set, following the same order as the WriterGroupType
            // TotalError names above.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Active
        {
            // Active child of reader TotalError; the NotNull attribute tells analyzers not to
            // expect null, without adding a check.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Classification
        {
            // Classification child of reader TotalError, differing from its neighbours only in the
            // last segment.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel
        {
            // Closes reader TotalError, with the same single return of the Lazy-prefixed member's
            // Value as every getter here.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_SubError
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_SubError
        {
            // Reader-side SubError, which, like the WriterGroupType one, has no variants next to
            // it in this file.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_SubError.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError
        {
            // Starts the reader Counters names with StateError; the same four-name pattern as on
            // the WriterGroupType side follows.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Active
        {
            // Active child of reader StateError, read through its exact-named Lazy-prefixed member
            // on each access.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Classification
        {
            // Classification child of reader StateError; a static get-only property, so reads need
            // no UAVariableIds instance.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel
        {
            // Closes reader StateError, returning the Lazy-prefixed member's Value as is, so nulls
            // from it are not caught here.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod
        {
            // Base of reader StateOperationalByMethod, first of the three StateOperational sets
            // under the reader placeholder.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active
        {
            // Active child of reader StateOperationalByMethod, forwarding with a single return
            // like every property in the class here.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification
        {
            // Classification child of reader StateOperationalByMethod, set apart from its siblings
            // by the final segment alone.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
        {
            // Ends reader StateOperationalByMethod; StateOperationalByParent follows with the same
            // four names.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent
        {
            // Base of reader StateOperationalByParent, a separate property from the
            // WriterGroupType_Diagnostics one sharing its suffix.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active
        {
            // Active child of reader StateOperationalByParent, returning its Lazy-prefixed
            // member's Value on each read.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification
        {
            // Classification child of reader StateOperationalByParent; renaming it needs the
            // matching Lazy-prefixed member renamed as well.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
        {
            // Closes reader StateOperationalByParent with the usual single forward to its
            // Lazy-prefixed counterpart.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError
        {
            // Base of reader StateOperationalFromError, the last counter set under the reader
            // placeholder prefix in this file.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active
        {
            // Active child of reader StateOperationalFromError, read through its exact-named
            // Lazy-prefixed member.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification
        {
            // Classification child of reader StateOperationalFromError, distinct from the Active
            // and DiagnosticsLevel names only by this segment.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value; }
        }

        /// <summary>
        /// ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
        {
            // Last property in the file and final variant of reader StateOperationalFromError,
            // returning the matching Lazy-prefixed member's Value unchanged.
            get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; }
        }
        #endregion
    }
}
