using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Design
{
    #region Class UAPubSubConnectionDescriptorDesigner

    /// <summary>
    /// A designer for the <see cref="UAPubSubConnectionDescriptor"/> class, for PubSub connections.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once UnusedMember.Global
    public class UAPubSubConnectionDescriptorDesigner : ValueDesigner<UAPubSubConnectionDescriptor>
    {
        //                 P U B L I C   P R O P E R T I E S

        #region Designer's Basic Inherited Properties/Methods

        /// <summary>
        /// Gets a collection of designer verbs, verb = text to be displayed in the PropertyGrid commands area,
        /// plus callback to be executed if the user chooses the verb.
        /// </summary>
        /// <value>
        /// The designer verb collection.
        /// </value>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Get the default verbs and exit immediately if the property is null
                var verbs = base.Verbs;
                var connectionDescriptor = Value;
                // A null value gets only the base verbs, since the verb below wraps this
                // descriptor.
                if (connectionDescriptor == null)
                    return verbs;
                // base.Verbs may return null, so a collection is created before adding.
                if (verbs == null)
                    verbs = new DesignerVerbCollection();

                // The connection test is shared with the dataset-arguments designer. The
                // descriptor is wrapped in arguments so that designer's verb can be reused.
                verbs.Add(UASubscribeDataSetArgumentsDesigner.CreateTestPubSubConnectionVerb(Component?.Site, new UASubscribeDataSetArguments(connectionDescriptor)));

                // Done
                return verbs;
            }
        }

        #endregion
    }

    #endregion
}
