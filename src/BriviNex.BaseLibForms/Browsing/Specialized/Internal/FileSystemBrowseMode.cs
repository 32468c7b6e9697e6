namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// <para lang="en">Determines the file system user browsing mode.</para>
    /// <para lang="cs">Určuje režim procházení uživatelky souborového systému.</para>
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(true)]
    [System.ComponentModel.Description("Determines the file system user browsing mode.")]
    [BriviNex.BaseLib.Annotations.Designable(false)]
    [BriviNex.BaseLib.Testing.Instances(typeof(FileSystemBrowseMode))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class FileSystemBrowseMode : BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseMode
    {
        /// <summary>
        /// <para lang="en">Constructor.</para>
        /// <para lang="cs">Konstruktor.</para>
        /// </summary>
        public FileSystemBrowseMode()
        {
            // The parameterless constructor, and therefore Default, starts from exactly these four
            // values. Editing one changes what every new or default instance shows.
            this.AllowSelectDirectories = false;
            this.DescriptionPaneBelowListView = false;
            this.ShowDescriptionPane = false;
            this.ShowExtensions = true;
        }

        /// <summary>
        /// <para lang="en">Copy constructor.</para>
        /// <para lang="cs">Kopírovací konstruktor.</para>
        /// </summary>
        /// <param name="browseMode">
        /// <para lang="en">Existing browse mode.</para>
        /// <para lang="cs">Existující režim prohlížení.</para>
        /// </param>
        public FileSystemBrowseMode([JetBrains.Annotations.NotNull] FileSystemBrowseMode browseMode)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(browseMode, nameof(browseMode)))
        {
            // The argument check sits in the base-call expression because that runs before the
            // base constructor and before this body reads browseMode. All four members are bools,
            // so assigning them gives a complete, independent copy. A new member must be added
            // here, in the deserialization constructor, in GetObjectData and in the comparisons.
            this.AllowSelectDirectories = browseMode.AllowSelectDirectories;
            this.DescriptionPaneBelowListView = browseMode.DescriptionPaneBelowListView;
            this.ShowDescriptionPane = browseMode.ShowDescriptionPane;
            this.ShowExtensions = browseMode.ShowExtensions;
        }

        /// <summary>
        /// <para lang="en">Deserialization constructor.</para>
        /// </summary>
        /// <param name="info">
        /// <para lang="en">The serialization information.</para>
        /// </param>
        /// <param name="context">
        /// <para lang="en">The streaming context.</para>
        /// </param>
        private FileSystemBrowseMode([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each key must match the name written in GetObjectData exactly.
            // SerializationInfo.GetBoolean throws when a key is absent, so renaming a key here or
            // there stops earlier saved streams from loading.
            this.AllowSelectDirectories = info.GetBoolean("AllowSelectDirectories");
            this.DescriptionPaneBelowListView = info.GetBoolean("DescriptionPaneBelowListView");
            this.ShowDescriptionPane = info.GetBoolean("ShowDescriptionPane");
            this.ShowExtensions = info.GetBoolean("ShowExtensions");
        }

        //// ------------------------------------------------------------------
        //// --- FACTORY PROPERTIES / PREDEFINED INSTANCES --------------------
        //// ------------------------------------------------------------------

        //// --- Default ------------------------------------------------------

        /// <summary>
        /// <para lang="en">Default instance.</para>
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        public static FileSystemBrowseMode Default
        {
            // Each read builds a new instance, so a caller that changes the returned object does
            // not affect any other caller's Default.
            get { return new FileSystemBrowseMode(); }
        }

        /// <summary>
        /// <para lang="en">Indicates whether two <see cref="BrowseMode"/> objects are the same.</para>
        /// <para lang="cs">Rozhodnutí, zda jsou dva objekty <see cref="BrowseMode"/> stejné.</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">True if <c>left</c> and <c>right</c> have the same value; otherwise, false.</para>
        /// </returns>
        public static bool operator ==(
            [JetBrains.Annotations.CanBeNull] FileSystemBrowseMode left, [JetBrains.Annotations.CanBeNull] FileSystemBrowseMode right)
        {
            // object.Equals handles the cases where both sides are null or the same reference, and
            // otherwise calls the Equals(object) override. Writing left == right here would call
            // this operator again without end.
            return object.Equals(left, right);
        }

        /// <summary>
        /// <para lang="en">Indicates whether two <see cref="BrowseMode"/> objects are different.</para>
        /// <para lang="cs">Rozhodnutí, zda jsou dva objekty <see cref="BrowseMode"/> různé.</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">True if <c>left</c> and <c>right</c> have different values; otherwise, false.</para>
        /// </returns>
        public static bool operator !=(
            [JetBrains.Annotations.CanBeNull] FileSystemBrowseMode left, [JetBrains.Annotations.CanBeNull] FileSystemBrowseMode right)
        {
            // This is kept as the exact negation of the == operator, so the two can never
            // disagree.
            return !object.Equals(left, right);
        }

        /// <summary>
        /// <para lang="en">Property. Determines whether directories are selectable.</para>
        /// <para lang="cs">Vlastnost. Určuje, zda je možné vybírat adresáře.</para>
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool AllowSelectDirectories { get; set; }

        /// <summary>
        /// <para lang="en">Property. Determines whether the description pane will be displayed below the list.</para>
        /// <para lang="cs">Vlastnost. Určuje, zda se panel popisu zobrazí pod seznamem.</para>
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool DescriptionPaneBelowListView { get; set; }

        /// <summary>
        /// <para lang="en">Property. Determines whether the description pane will be displayed.</para>
        /// <para lang="cs">Vlastnost. Určuje, zda se panel popisu zobrazí.</para>
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool ShowDescriptionPane { get; set; }

        /// <summary>
        /// <para lang="en">Property. Determines whether file extensions should be visible.</para>
        /// <para lang="cs">Vlastnost. Určuje, zda mají být přípony souborů viditelné.</para>
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool ShowExtensions { get; set; }

        //// --- OBJECT METHODS -------------------------------------------------

        /// <summary>
        /// <para lang="en">
        /// Determines whether the specified object is equal to the current object.
        /// </para>
        /// <para lang="cs">
        /// Určuje, zda je zadaný objekt shodný s aktuálním objektem.
        /// </para>
        /// </summary>
        /// <param name="obj">
        /// <para lang="en">The object to compare with the current object.</para>
        /// <para lang="cs">Objekt, který se má porovnat s aktuálním objektem.</para>
        /// </param>
        /// <returns>
        /// <para lang="en">true if the specified object is equal to the current object; otherwise, false.</para>
        /// </returns>
        public override bool Equals(object obj)
        {
            // The null test must come before GetType, which would otherwise throw on null.
            if (obj == null)
            {
                return false;
            }
            if (System.Object.ReferenceEquals(this, obj))
            {
                return true;
            }
            // This is an exact type match, not an "is" test, so an instance never equals an object
            // of another BrowseMode type even if the shared base state matches.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail after the type check above.
            return Equals((FileSystemBrowseMode)obj);
        }

        /// <summary>
        /// <para lang="en">Returns the hashcode for this object.</para>
        /// <para lang="cs">Vrací hashcode pro tento objekt.</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">Hash code for this object.</para>
        /// </returns>
        public override int GetHashCode()
        {
            // The hash may only use values that Equals also compares, or two equal objects could
            // hash differently. Each bool hashes to 1 for true and 0 for false, so for example
            // true ^ true gives 0, the same as false ^ false.
            return base.GetHashCode()
                ^ this.AllowSelectDirectories.GetHashCode()
                ^ this.ShowExtensions.GetHashCode();
        }

        //// --- ICloneable Members -------------------------------------------

        /// <summary>
        /// <para lang="en">Creates a copy of the object (deep cloning).</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">The copy of the object.</para>
        /// </returns>
        public override object Clone()
        {
            // This returns an object for ICloneable. The actual copy is made by the typed
            // DeepClone.
            return DeepClone();
        }

        //// --- ISerializable Members ------------------------------------------

        /// <summary>
        /// <para lang="en">ISerializable implementation.</para>
        /// </summary>
        /// <param name="info">
        /// <para lang="en">The serialization information.</para>
        /// </param>
        /// <param name="context">
        /// <para lang="en">The streaming context.</para>
        /// </param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The check comes before the base call, so the base never receives a null info.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

            // The base entries go first, so one SerializationInfo carries both the base state and
            // these four flags. The private deserialization constructor reads them back in the
            // same split.
            base.GetObjectData(info, context);
            info.AddValue("AllowSelectDirectories", this.AllowSelectDirectories);
            info.AddValue("DescriptionPaneBelowListView", this.DescriptionPaneBelowListView);
            info.AddValue("ShowDescriptionPane", this.ShowDescriptionPane);
            info.AddValue("ShowExtensions", this.ShowExtensions);
        }

        //// --- OPERATIONS -----------------------------------------------------

        //// --- Xml Serialization Operations -----------------------------------

        /// <summary>
        /// <para lang="en">Reads the XML from the supplied XML element to initialize itself.</para>
        /// </summary>
        /// <param name="reader">
        /// <para lang="en">
        /// An <see cref="System.Xml.XmlReader"/> object that contains the values to read.
        /// </para>
        /// </param>
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Only the base part is read here.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// <para lang="en">Writes the XML representation to the supplied XML element.</para>
        /// </summary>
        /// <param name="writer">
        /// <para lang="en">
        /// The <see cref="System.Xml.XmlWriter"/> onto which to write.
        /// </para>
        /// </param>
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Only the base part is written here.
            base.WriteXmlElement(writer);
        }

        /// <summary>
        /// <para lang="en">Creates a copy of the object (deep cloning).</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">The copy of the object.</para>
        /// </returns>
        [JetBrains.Annotations.NotNull]
        private FileSystemBrowseMode DeepClone()
        {
            // The copy constructor does the copying. Because it copies every member, Clone returns
            // an object that compares equal to this one and shares no state with it.
            return new FileSystemBrowseMode(this);
        }

        /// <summary>
        /// <para lang="en">Determines whether this instance and a specified object, which is also a FileSystemBrowseMode object, have the same value.</para>
        /// <para lang="cs">Rozhodne, zda tato instance a zadaný objekt, který je také FileSystemBrowseMode objekt, má stejnou hodnotu.</para>
        /// </summary>
        /// <param name="other">
        /// <para lang="en">The other FileSystemBrowseMode object.</para>
        /// <para lang="cs">Další FileSystemBrowseMode objekt.</para>
        /// </param>
        /// <returns>true if the FileSystemBrowseMode objects are equal; otherwise, false.</returns>
        private bool Equals([JetBrains.Annotations.NotNull] FileSystemBrowseMode other)
        {
            // The base comparison runs first and short-circuits, so the flags are compared only
            // when the base parts already agree.
            return base.Equals(other)
                && this.AllowSelectDirectories == other.AllowSelectDirectories
                && this.ShowDescriptionPane == other.ShowDescriptionPane
                && this.ShowExtensions == other.ShowExtensions;
        }
    }
}
