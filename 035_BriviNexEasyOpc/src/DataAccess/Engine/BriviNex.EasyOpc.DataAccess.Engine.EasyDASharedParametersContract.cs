/*
 * Contract class for _EasyDASharedParameters, which groups client, engine, machine and topic
 * parameter objects. As in the instance parameters contract, every getter promises a non-null
 * result and every setter refuses null. Code Contracts applies these rules to implementations.
 * MachineParameters is written with its full namespace because its type lives in
 * BriviNex.EasyOpc.Engine, not in this namespace.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDASharedParameters))]
    internal abstract class EasyDASharedParametersContract : _EasyDASharedParameters
    {
		#region '_EasyDASharedParameters' contract members

		#region Properties

		public abstract string DisplayString
        {
            get;
        }

		public abstract string StandardName
        {
            get;
            set;
        }

		#endregion

		#endregion

        #region Properties

		public EasyDAClientParameters ClientParameters
        {
            get
            {
                // This postcondition has to come before the other statements in the body, as Code
                // Contracts requires.
                ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();

                EasyDAClientParameters result = default(EasyDAClientParameters);
                return result;
            }
            set
            {
                // Assigning null to ClientParameters violates this precondition, and the same
                // holds for the engine, machine and topic setters below.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public EasyDAEngineParameters EngineParameters
        {
            get
            {
                // EngineParameters must never be returned as null.
                ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();

                EasyDAEngineParameters result = default(EasyDAEngineParameters);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public BriviNex.EasyOpc.Engine.EasyMachineParameters MachineParameters
        {
            get
            {
                // Fully qualified generic argument, matching the property's type from the shared
                // engine namespace.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.Engine.EasyMachineParameters>();

                BriviNex.EasyOpc.Engine.EasyMachineParameters result = default(BriviNex.EasyOpc.Engine.EasyMachineParameters);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public EasyDATopicParameters TopicParameters
        {
            get
            {
                // TopicParameters must never be returned as null.
                ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();

                EasyDATopicParameters result = default(EasyDATopicParameters);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Exposes the runtime type through the interface's explicit GetType.
		/// </summary>
		Type _EasyDASharedParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
