using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Sealed file-system browse control. It owns the Inputs, InputsOutputs, Mode and Outputs
    /// objects and listens for their change events so it can refresh itself. It always hands a
    /// FileSystemBrowseSupport to the base class.
    /// </summary>
    [ComVisible(false)]
    [Annotations.Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public sealed class FileSystemBrowseControl : BrowseControl
    {

        // DefaultValueAttribute does not work for this "threesome", because it wouldn't know how to generate their default expressions.
        /// <summary>
        /// The default kind.
        /// </summary>
        public const BrowseControlKinds DefaultKind = BrowseControlKinds.Tree | BrowseControlKinds.List | BrowseControlKinds.Controls;
        // ReSharper disable once NotNullMemberIsNotInitialized

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemBrowseControl"/> class.
        /// </summary>
        public FileSystemBrowseControl()
        {
            Construct();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the inputs.
        /// </summary>
        /// <value>
        /// The inputs.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// value expression Evaluates to <see langword="null"/> (<see langword="Nothing"/> in Visual Basic)
        /// </exception>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description(
            "Contains inputs to the browsing."
            )]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public FileSystemBrowseInputs Inputs
        {
            get
            {
                return _inputs;
            }
            set
            {
                // The null check comes before the old handler is removed, so a rejected value
                // leaves the current object and its subscription intact.
                Diagnostics.Always.RequiresNotNull(value, "value");

                if (_inputs != null)
                {
                    // Detach from the old instance first, or edits to a replaced Inputs object
                    // would keep refreshing this control. Assigning the same instance again still
                    // ends with exactly one handler.
                    _inputs.PropertyChanged -= InputsOnPropertyChanged;
                }
                _inputs = value;
                _inputs.PropertyChanged += InputsOnPropertyChanged;
            }
        }

        /// <summary>
        /// Gets or sets the inputs and outputs.
        /// </summary>
        /// <value>
        /// The inputs and outputs.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// value expression Evaluates to <see langword="null"/> (<see langword="Nothing"/> in Visual Basic)
        /// </exception>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description(
            "Contains inputs/outputs to/from the browsing."
            )]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public FileSystemBrowseInputsOutputs InputsOutputs
        {
            get
            {
                return _inputsOutputs;
            }
            set
            {
                Diagnostics.Always.RequiresNotNull(value, "value");

                if (_inputsOutputs != null)
                {
                    // Same swap rule as Inputs: once replaced, an InputsOutputs object no longer
                    // drives RefreshFinalCurrentPath.
                    _inputsOutputs.CurrentInfoChanged -= InputsOutputsOnCurrentInfoChanged;
                }
                _inputsOutputs = value;
                _inputsOutputs.CurrentInfoChanged += InputsOutputsOnCurrentInfoChanged;
            }
        }

        /// <summary>
        /// Determines whether the browse control contains a tree view, a list view, or both.
        /// </summary>
        /// <value>
        /// Determines whether the browse control contains a tree view, a list view, or both.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Browsing")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultKind)]
        [Description(
            "Determines whether the browse control contains a tree view, a list view, or both."
            )]
        [DisplayName("Kind")]
        [Editor(typeof(Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public new BrowseControlKinds Kind
        {
            get
            {
                return base.Kind;
            }
            set
            {
                base.Kind = value;
            }
        }

        /// <summary>
        /// Determines the browsing mode.
        /// </summary>
        /// <value>
        /// Determines the browsing mode.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// value expression Evaluates to <see langword="null"/> (<see langword="Nothing"/> in Visual Basic)
        /// </exception>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Browsing")]
        [Description(
            "Determines the browsing mode."
            )]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public FileSystemBrowseMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                Diagnostics.Always.RequiresNotNull(value, "value");

                // Calculate whether the value is actually changing
                var oldValue = _mode;

                if (_mode != null)
                {
                    _mode.PropertyChanged -= ModeOnPropertyChanged;
                }
                _mode = value;
                _mode.PropertyChanged += ModeOnPropertyChanged;

                // No refresh on the first assignment (ResetMode during construction, when the
                // field is still null) or when the new value compares equal to the old one.
                if (oldValue != null && _mode != oldValue)
                {
                    OnModeChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the outputs.
        /// </summary>
        /// <value>
        /// The outputs.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description(
            "Contains outputs from the browsing."
            )]
        [NotNull]
        public FileSystemBrowseOutputs Outputs
        {
            [Pure]
            get
            {
                return _outputs;
            }
            private set
            {
                _outputs = Diagnostics.Check.PassThroughNonNull(value, "value");
            }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when converting text to RTF is requested.
        /// </summary>
        public event EventHandler<BaseLib.Internal.FunctionEventArgs<string, string>> TextToRtf;

        #endregion

        #region Protected methods

        /// <summary>
        /// Retrieves the current node.
        /// </summary>
        /// <param name="currentPath">The current path.</param>
        protected override void RetrieveCurrentNode(System.Collections.Generic.IEnumerable<object> currentPath)
        {
            System.IO.FileSystemInfo info;
            BrowseSupport.RetrieveNode(currentPath, out info);
            // Setting CurrentInfo to a different instance raises CurrentInfoChanged, which leads
            // back into RefreshFinalCurrentPath unless Initializing.
            InputsOutputs.CurrentInfo = info;
        }

        /// <summary>
        /// Retrieves the selected nodes.
        /// </summary>
        /// <param name="selectedNodePaths">The selected node paths.</param>
        protected override void RetrieveSelection(
            System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> selectedNodePaths)
        {
            // nothing here
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private new FileSystemBrowseSupport BrowseSupport
        {
            get
            {
                // The cast relies on Construct having installed a FileSystemBrowseSupport. Any
                // other support type throws InvalidCastException here.
                return (FileSystemBrowseSupport) base.BrowseSupport;
            }
            set
            {
                base.BrowseSupport = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Order matters. Kind is set before the designer code runs. _initialSize is read after
        /// InitializeComponent, so it is 450x300. Mode and the arguments are reset before the
        /// support object is built, because its constructor reads Mode, Inputs and InputsOutputs,
        /// which are still null until then.
        /// </summary>
        private void Construct()
        {
            // DefaultValueAttribute does not work for properties of this "threesome" type, because it wouldn't know how to generate their default expressions.
            Kind = DefaultKind;

            InitializeComponent();

            _initialSize = Size;
            ResetMode();
            ResetArguments();

            FileSystemBrowseSupport browseSupport = null;
            try
            {
                browseSupport = new FileSystemBrowseSupport(Mode, Inputs, InputsOutputs, TransformTextToRtf);
            }
            catch (Exception)
            {
                browseSupport?.Dispose();
                throw;
            }
            // Assigned only after construction succeeded, so BrowseSupport is never left holding a
            // half-built object.
            BrowseSupport = browseSupport;
        }

        private void InputsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Property edits made while Initializing are not shown until a later refresh.
            if (!Initializing)
            {
                RefreshBrowseable();
            }
        }

        private void InputsOutputsOnCurrentInfoChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            if (!Initializing)
            {
                RefreshFinalCurrentPath();
            }
        }

        private void ModeChanged()
        {
            // Both a swapped Mode instance and an edit inside the current one end here, and both
            // trigger a full refresh.
            if (!Initializing)
            {
                RefreshAll();
            }
        }

        private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ModeChanged();
        }

        private void OnModeChange([NotNull] FileSystemBrowseMode oldValue)
        {
            ModeChanged();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetArguments()
        {
            Inputs = FileSystemBrowseInputs.Default;
            InputsOutputs = FileSystemBrowseInputsOutputs.Default;
            Outputs = FileSystemBrowseOutputs.Default;
        }

        /// <summary>
        /// Returns whatever Result holds after all handlers have run. With several subscribers, the
        /// last one to set it wins.
        /// </summary>
        [CanBeNull]
        private string TransformTextToRtf([NotNull] string text)
        {
            var eventArgs = new BaseLib.Internal.FunctionEventArgs<string, string>(text);
            TextToRtf?.Invoke(this, eventArgs);
            return eventArgs.Result;
        }

        #endregion

        #region Default argument handling

        private void ResetMode()
        {
            Mode = FileSystemBrowseMode.Default;
        }

        /// <summary>
        /// The designer persists Mode only when it differs from FileSystemBrowseMode.Default, as
        /// judged by that type's != operator.
        /// </summary>
        private bool ShouldSerializeMode()
        {
            return Mode != FileSystemBrowseMode.Default;
        }

        /// <summary>
        /// Windows Forms finds ResetSize and ShouldSerializeSize by their names, so they must not
        /// be renamed. Size is persisted only when it differs from the size captured after
        /// InitializeComponent.
        /// </summary>
        [UsedImplicitly]
        private void ResetSize()
        {
            Size = _initialSize;
        }

        [UsedImplicitly]
        private bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private FileSystemBrowseInputs _inputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private FileSystemBrowseInputsOutputs _inputsOutputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private FileSystemBrowseMode _mode;

        [NotNull]
        private FileSystemBrowseOutputs _outputs;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources should be disposed; otherwise, <see langword="false"/>.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, never from the
            // finalizer path. The base class is always called afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Baseline for the Size designer defaults. It is set once in Construct.
        /// </summary>
        private System.Drawing.Size _initialSize;

        // Required designer variable.
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            // 
            // FileSystemBrowseControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "FileSystemBrowseControl";
            Size = new System.Drawing.Size(450, 300);
            ResumeLayout(false);
        }

        #endregion
    }
}
