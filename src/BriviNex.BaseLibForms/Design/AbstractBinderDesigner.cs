/*
 * Supports designers for binding extenders. A static helper adds a binding to a component's
 * binding bag by building a replacement bag, then notifies the design environment. A virtual
 * method supplies designer verbs for an extended component and returns none unless a subclass
 * overrides it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Forms.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <remarks/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AbstractBinderDesigner : FormsComponentDesigner
    {
        /// <remarks/>
        [Throws(typeof(System.ArgumentNullException))]
        protected static void AddBinding([NotNull] BindingExtenderCore bindingExtender, [NotNull] IComponent extendee, [NotNull] AbstractBinding binding)
        {
            Always.RequiresNotNull(bindingExtender, nameof(bindingExtender));
            Always.RequiresNotNull(extendee, nameof(extendee));
            Always.RequiresNotNull(binding, nameof(binding));

            BindingBag bindingBag = bindingExtender.GetBindingBag(extendee);
            // The current bindings are copied into a list so the new one can be appended. The old
            // bag is left as it was, and a new bag with the same provider replaces it.
            List<IAbstractBinding> bindings = bindingBag.Bindings.ToList();
            bindings.Add(binding);

            BindingBag newBindingBag = new BindingBag(bindingBag.BindingProvider, bindings.ToArray());
            bindingExtender.SetBindingBag(extendee, newBindingBag);
            // Both the extender and the extendee are flagged as changed, so the designer picks up
            // the new bag on either component.
            bindingExtender.NotifyDesignerOfChange(); // for the Component Designer Framework
            extendee.NotifyDesignerOfChange(); // for the Component Designer Framework
        }

        /// <remarks/>
        [ItemNotNull]
        [NotNull]
        public virtual DesignerVerbCollection GetExtendeeVerbs([NotNull] BindingExtender bindingExtender, [NotNull] IComponent extendee)
        {
            Always.RequiresNotNull(bindingExtender, nameof(bindingExtender));
            Always.RequiresNotNull(extendee, nameof(extendee));

            // The base version offers no verbs. Derived designers override this method to add
            // their own.
            return new DesignerVerbCollection();
        }
    }
}
