/*
 * Base for a named search filter with an enabled flag and an optional image or image key, whose
 * state round-trips through XML. Reading Settings lets the subclass write into a fresh Persistence
 * via SaveTo and returns that as XML. Assigning Settings parses the XML and hands it to LoadFrom.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal abstract class SearchFilter
    {
        [NotNull]
        public string Name { get; }

        public bool Enabled { get; set; }

        [CanBeNull] 
        public Image Image { get; set; }

        [CanBeNull]
        public string ImageKey { get; set; }

        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public string Settings 
        {
            // A new Persistence is built on every read, so the XML holds only what SaveTo writes
            // at that moment. The base SaveTo writes nothing.
            get
            {
                var settings = new Persistence("SearchFilter");
                this.SaveTo(settings);
                return settings.ToXml();
            }
            set
            {   
                var settings = Persistence.CreateFromXml(value);                
                this.LoadFrom(settings);
            }
        }

        protected SearchFilter([NotNull] string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// The base filter never matches. Subclasses decide how the tested value compares with the
        /// search value.
        /// </summary>
        public virtual bool Evaluate([CanBeNull] object testedValue, [CanBeNull] object searchValue)
        {            
            return false;
        }

        [NotNull]
        public virtual IEnumerable<SearchFilterItem> GetItemsToRender()
        {            
            return Array.Empty<SearchFilterItem>();
        }

        protected virtual void LoadFrom([NotNull] Persistence settings)
        {}

        protected virtual void SaveTo([NotNull] Persistence settings)
        {}

        public virtual void SetValue(Guid valueGuid, [CanBeNull] object value)
        {}
    }
}
