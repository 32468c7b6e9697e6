using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// The reference lookups of <see cref="WpfReferenceService"/>: the named references of the provider, made valid for
    /// the type asked for.
    /// </summary>
    internal partial class WpfReferenceService
    {
        public object GetReference(string name)
        {
            NamedReference namedReference = _namedReferenceProvider.NamedReferences.OfType<NamedReference>()
                .FirstOrDefault(reference => string.Equals(reference.GetReferenceName(), name, StringComparison.Ordinal));
            return (namedReference == null) ? null : GetValidReference(namedReference, null);
        }

        public object[] GetReferences(Type baseType)
        {
            var references = new List<object>();
            foreach (NamedReference namedReference in _namedReferenceProvider.NamedReferences.OfType<NamedReference>())
            {
                object reference = GetValidReference(namedReference, baseType);
                if (reference != null)
                    references.Add(reference);
            }
            return references.ToArray();
        }
    }
}
