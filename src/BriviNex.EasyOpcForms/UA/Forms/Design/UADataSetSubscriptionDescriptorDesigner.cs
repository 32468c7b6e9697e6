using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Design
{
    /// <summary>
    /// A designer for the <see cref="UADataSetSubscriptionDescriptor"/> class: the troubleshooting verbs of the
    /// subscribe-dataset arguments designer, for arguments made of the descriptor.
    /// </summary>
    [ComVisible(false)]
    public class UADataSetSubscriptionDescriptorDesigner : ValueDesigner<UADataSetSubscriptionDescriptor>
    {
        /// <summary>
        /// Gets the designer verbs: the base ones, then the connection test and the subscription test.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                var verbs = base.Verbs;
                var dataSetSubscriptionDescriptor = Value;
                if (dataSetSubscriptionDescriptor == null)
                    return verbs;
                if (verbs == null)
                    verbs = new DesignerVerbCollection();

                // The arguments share the descriptor, so the verbs test it as it is when clicked.
                var subscribeDataSetArguments = new UASubscribeDataSetArguments(dataSetSubscriptionDescriptor);
                verbs.Add(UASubscribeDataSetArgumentsDesigner.CreateTestPubSubConnectionVerb(Component?.Site, subscribeDataSetArguments));
                verbs.Add(UASubscribeDataSetArgumentsDesigner.CreateTestDataSetSubscriptionVerb(Component?.Site, subscribeDataSetArguments));
                return verbs;
            }
        }
    }
}
