/*
 * Stores window placement, bar and status-item visibility, default document size, camera behaviour
 * and two sets of per-mode rendering options, and saves them to and loads them from XML.
 * XmlSerializer writes only public members, so each enum setting lives in an internal field and
 * travels through a public string mirror. Save fills the string mirrors just before serializing,
 * and Load rebuilds the enums from them after deserializing. The getter methods return values from
 * ViewModeOptions when CurrentEditorMode is View and from EditModeOptions otherwise.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Paint3D {
    /// <summary>
    /// The serializer builds instances of this class through the parameterless constructor, then
    /// overwrites the fields for the elements present in the file. Any element that is absent keeps
    /// the initializer value declared here.
    /// </summary>
    [Serializable]
    public class Paint3DOptions {
        public Point WindowLocation = new Point(0, 0);

        public Size WindowSize = new Size(746, 513);

        /// <summary>
        /// No initializer, so a new object starts with the enum's default value,
        /// FormWindowState.Normal.
        /// </summary>
        public FormWindowState WindowState;

        public bool ShowViewBar = true;

        public bool ShowToolBar = true;

        public bool ShowColorBar = true;

        public bool ShowStatusBar = true;

        public bool ShowModeStatus = true;

        public bool ShowSizeStatus = true;

        public bool ShowAxisStatus = true;

        public bool ShowPositionStatus = true;

        /// <summary>
        /// The only Show flag that starts false; every other Show field defaults to true.
        /// </summary>
        public bool ShowFPSStatus;

        public bool ShowToolStatus = true;

        public bool ShowStartupTips = true;

        public string ScriptsFolder = string.Empty;

        /// <summary>
        /// The three default dimensions start at 10 each.
        /// </summary>
        public int DefaultWidth = 10;

        public int DefaultDepth = 10;

        public int DefaultHeight = 10;

        /// <summary>
        /// Holds the value in use at runtime; Save turns it into DefaultCompressionInternal and
        /// Load turns it back.
        /// </summary>
        [NonSerialized]
        internal ModelCompression CompressionSetting = ModelCompression.Default;

        /// <summary>
        /// Serialized under the element name DefaultCompression. Load maps any content other than
        /// the two recognised strings, null included, to ModelCompression.Default.
        /// </summary>
        [XmlElement("DefaultCompression")]
        public string DefaultCompressionInternal;

        public float CameraMouseSensitivity = 80f;

        public float CameraZoomFactor = 1.2f;

        public bool CameraInvertMouseY;

        public float CameraSnapInterval = 90f;

        public float CameraSnapThreshold = 6f;

        /// <summary>
        /// Internal, so the serializer skips it; its value is carried through
        /// CameraWalkModeInternal.
        /// </summary>
        [NonSerialized]
        internal MovementMode WalkModeSetting = MovementMode.Spectator;

        /// <summary>
        /// Only the Noclip and FirstPerson strings are recognised; any other content, or none,
        /// loads as Spectator.
        /// </summary>
        [XmlElement("CameraWalkMode")]
        public string CameraWalkModeInternal;

        public float CameraWalkSpeed = 10f;

        public bool CameraCheckCollisions;

        public int UndoLimit = 10;

        public bool AlternateControls;

        /// <summary>
        /// The initializer runs on every construction, deserialization included, and a stored
        /// DefaultTool element then replaces it.
        /// </summary>
        public string DefaultTool = StringResources.GetString(-1142231982);

        /// <summary>
        /// Selects which GraphicOptions instance every getter below reads.
        /// </summary>
        [NonSerialized]
        internal EditorMode CurrentEditorMode = EditorMode.Edit;

        /// <summary>
        /// Only the View string restores View mode; null or any other content loads as Edit.
        /// </summary>
        [XmlElement("CurrentMode")]
        public string CurrentModeInternal;

        /// <summary>
        /// Overrides the GraphicOptions defaults for View mode: Optimal lighting, smoothness 2, no
        /// image borders and no grid.
        /// </summary>
        public GraphicOptions ViewModeOptions = new GraphicOptions() {
            LightingSetting = LightingMode.Optimal,
            LightingSmoothness = 2,
            ShowImageBorders = false,
            ShowGrid = false
        };

        /// <summary>
        /// Edit mode turns borders and grid on and uses Advanced lighting with smoothness 0. All
        /// other members keep GraphicOptions' own defaults, such as Subsampling 1 and FOV 45.
        /// </summary>
        public GraphicOptions EditModeOptions = new GraphicOptions() {
            LightingSetting = LightingMode.Advanced,
            LightingSmoothness = 0,
            ShowImageBorders = true,
            ShowGrid = true
        };

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor to create the instance it
        /// fills during Load.
        /// </summary>
        public Paint3DOptions() {
        }

        /// <summary>
        /// Each getter below follows the same pattern: View reads ViewModeOptions, and Edit or any
        /// other EditorMode value falls through to EditModeOptions.
        /// </summary>
        internal int GetSubsampling() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.Subsampling;
                default: return EditModeOptions.Subsampling;
            }
        }

        internal bool ShouldOptimize() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.Optimize;
                default: return EditModeOptions.Optimize;
            }
        }

        internal Utilities.Color GetBackgroundColor() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.BackgroundColor;
                default: return EditModeOptions.BackgroundColor;
            }
        }

        internal ProjectionKind GetProjection() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.ProjectionSetting;
                default: return EditModeOptions.ProjectionSetting;
            }
        }

        internal float GetFov() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.FOV;
                default: return EditModeOptions.FOV;
            }
        }

        internal LightingMode GetLighting() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.LightingSetting;
                default: return EditModeOptions.LightingSetting;
            }
        }

        internal int GetLightingSmoothness() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.LightingSmoothness;
                default: return EditModeOptions.LightingSmoothness;
            }
        }

        internal float GetVoxelSize() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.VoxelSize;
                default: return EditModeOptions.VoxelSize;
            }
        }

        internal bool IsVoxelSizeEnabled() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.EnableVoxelSize;
                default: return EditModeOptions.EnableVoxelSize;
            }
        }

        internal SliceVisibility GetSliceVisibility() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.SliceVisibilitySetting;
                default: return EditModeOptions.SliceVisibilitySetting;
            }
        }

        internal bool IsAutoSwitchAxis() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.AutoSwitchAxis;
                default: return EditModeOptions.AutoSwitchAxis;
            }
        }

        internal bool IsAutoSwitchSide() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.AutoSwitchSide;
                default: return EditModeOptions.AutoSwitchSide;
            }
        }

        internal bool IsImageBorderShown() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.ShowImageBorders;
                default: return EditModeOptions.ShowImageBorders;
            }
        }

        internal bool IsGridShown() {
            switch (CurrentEditorMode) {
                case EditorMode.View: return ViewModeOptions.ShowGrid;
                default: return EditModeOptions.ShowGrid;
            }
        }

        /// <summary>
        /// Writes the whole object as XML, first to a file next to the executable. If opening that
        /// file throws UnauthorizedAccessException, it writes under the user's ApplicationData
        /// folder instead. Any other exception, whether from opening either file or from
        /// serializing, propagates to the caller.
        /// </summary>
        internal void Save() {
            StreamWriter s;
            try {
                s = new StreamWriter(Path.Combine(Application.StartupPath, StringResources.GetString(-1142249298)));
            }
            catch (UnauthorizedAccessException) {
                // The subfolder is created first because StreamWriter does not create missing
                // directories.
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData), StringResources.GetString(-1142228950))))
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData), StringResources.GetString(-1142228950)));
                s = new StreamWriter(Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData), StringResources.GetString(-1142249288)));
            }

            // Disposing the writer at the end of the block flushes and closes the file.
            using (s) {
                // The mirrors are refreshed immediately before Serialize. Without this step the
                // file would keep whatever strings were left from the last Load or Save, not the
                // current enum values.
                ViewModeOptions.ProjectionInternal = ViewModeOptions.ProjectionSetting == ProjectionKind.Perspective ?
                    StringResources.GetString(-1142229342) : StringResources.GetString(-1142229315);
                EditModeOptions.ProjectionInternal = EditModeOptions.ProjectionSetting == ProjectionKind.Perspective ?
                    StringResources.GetString(-1142229342) : StringResources.GetString(-1142229315);
                // The nested conditionals give None, Simple and Advanced their own strings. Every
                // other LightingMode value, Optimal included, takes the last string, and Load maps
                // anything unmatched back to Optimal.
                ViewModeOptions.LightingInternal = ViewModeOptions.LightingSetting == LightingMode.None ? StringResources.GetString(-1142231985) :
                    ViewModeOptions.LightingSetting == LightingMode.Simple ? StringResources.GetString(-1142249326) : ViewModeOptions.LightingSetting ==
                    LightingMode.Advanced ? StringResources.GetString(-1142229840) : StringResources.GetString(-1142229882);
                EditModeOptions.LightingInternal = EditModeOptions.LightingSetting == LightingMode.None ? StringResources.GetString(-1142231985) :
                    EditModeOptions.LightingSetting == LightingMode.Simple ? StringResources.GetString(-1142249326) : EditModeOptions.LightingSetting ==
                    LightingMode.Advanced ? StringResources.GetString(-1142229840) : StringResources.GetString(-1142229882);
                // Nothing and Shallowest1 get their own strings. Any other value is written with
                // the third string, which Load reads back as Shallowest2.
                ViewModeOptions.HideSlicesInternal = ViewModeOptions.SliceVisibilitySetting == SliceVisibility.Nothing ?
                    StringResources.GetString(-1142231985) : ViewModeOptions.SliceVisibilitySetting == SliceVisibility.Shallowest1 ?
                    StringResources.GetString(-1142229919) : StringResources.GetString(-1142229899);
                EditModeOptions.HideSlicesInternal = EditModeOptions.SliceVisibilitySetting == SliceVisibility.Nothing ?
                    StringResources.GetString(-1142231985) : EditModeOptions.SliceVisibilitySetting == SliceVisibility.Shallowest1 ?
                    StringResources.GetString(-1142229919) : StringResources.GetString(-1142229899);
                // NoCompression and BestCompression are named explicitly; every other setting is
                // written with the third string and reloads as Default.
                DefaultCompressionInternal = CompressionSetting == ModelCompression.NoCompression ?
                    StringResources.GetString(-1142231985) : CompressionSetting == ModelCompression.BestCompression ?
                    StringResources.GetString(-1142241535) : StringResources.GetString(-1142241525);
                CameraWalkModeInternal = WalkModeSetting == MovementMode.Noclip ? StringResources.GetString(-1142231075) :
                    WalkModeSetting == MovementMode.FirstPerson ? StringResources.GetString(-1142231124) : StringResources.GetString(-1142231119);
                CurrentModeInternal = CurrentEditorMode == EditorMode.View ? StringResources.GetString(-1142239651) : StringResources.GetString(-1142239670);

                // The nested GraphicOptions objects are written as child elements through their
                // public fields, including the mirrors filled above.
                XmlSerializer X = new XmlSerializer(typeof(Paint3DOptions));
                X.Serialize(s, this);
            }
        }

        /// <summary>
        /// Looks for a file in the executable's folder, then in ApplicationData, the same two paths
        /// Save uses. If neither file exists, or if any exception occurs, it returns a new object
        /// with default values, so callers always get an instance.
        /// </summary>
        internal static Paint3DOptions Load() {
            try {
                string file1 = Path.Combine(Application.StartupPath, StringResources.GetString(-1142249298));
                string file2 = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData), StringResources.GetString(-1142249288));
                if (!File.Exists(file1) && !File.Exists(file2))
                    return new Paint3DOptions();

                // The executable-folder file is used when both exist. FileShare.Read lets other
                // readers open the file at the same time.
                using (FileStream fs = File.Open(File.Exists(file1) ? file1 : file2, FileMode.Open,
                    FileAccess.Read, FileShare.Read)) {
                    XmlSerializer X = new XmlSerializer(typeof(Paint3DOptions));
                    // These reader settings skip any DTD and set no resolver, so no declarations
                    // or external references are loaded while parsing.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.XmlResolver = null;
                    Paint3DOptions opt;
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                        opt = (Paint3DOptions)X.Deserialize(reader);

                    // The enums are rebuilt by exact string comparison. A null mirror, as happens
                    // when an element is missing, matches nothing and falls to the last branch;
                    // for projection that branch is Orthogonal.
                    opt.ViewModeOptions.ProjectionSetting = opt.ViewModeOptions.ProjectionInternal == StringResources.GetString(-1142229342) ?
                        ProjectionKind.Perspective : ProjectionKind.Orthogonal;
                    opt.EditModeOptions.ProjectionSetting = opt.EditModeOptions.ProjectionInternal == StringResources.GetString(-1142229342) ?
                        ProjectionKind.Perspective : ProjectionKind.Orthogonal;
                    // Example: a Lighting value that matches none of the three resource strings
                    // loads as LightingMode.Optimal.
                    opt.ViewModeOptions.LightingSetting = opt.ViewModeOptions.LightingInternal == StringResources.GetString(-1142231985) ?
                        LightingMode.None : opt.ViewModeOptions.LightingInternal == StringResources.GetString(-1142249326) ?
                        LightingMode.Simple : opt.ViewModeOptions.LightingInternal == StringResources.GetString(-1142229840) ?
                        LightingMode.Advanced : LightingMode.Optimal;
                    opt.EditModeOptions.LightingSetting = opt.EditModeOptions.LightingInternal == StringResources.GetString(-1142231985) ?
                        LightingMode.None : opt.EditModeOptions.LightingInternal == StringResources.GetString(-1142249326) ?
                        LightingMode.Simple : opt.EditModeOptions.LightingInternal == StringResources.GetString(-1142229840) ?
                        LightingMode.Advanced : LightingMode.Optimal;
                    opt.ViewModeOptions.SliceVisibilitySetting = opt.ViewModeOptions.HideSlicesInternal == StringResources.GetString(-1142231985) ?
                        SliceVisibility.Nothing : opt.ViewModeOptions.HideSlicesInternal == StringResources.GetString(-1142229919) ?
                        SliceVisibility.Shallowest1 : SliceVisibility.Shallowest2;
                    opt.EditModeOptions.SliceVisibilitySetting = opt.EditModeOptions.HideSlicesInternal == StringResources.GetString(-1142231985) ?
                        SliceVisibility.Nothing : opt.EditModeOptions.HideSlicesInternal == StringResources.GetString(-1142229919) ?
                        SliceVisibility.Shallowest1 : SliceVisibility.Shallowest2;
                    opt.CompressionSetting = opt.DefaultCompressionInternal == StringResources.GetString(-1142231985) ?
                        ModelCompression.NoCompression : opt.DefaultCompressionInternal == StringResources.GetString(-1142241535) ?
                        ModelCompression.BestCompression : ModelCompression.Default;
                    opt.WalkModeSetting = opt.CameraWalkModeInternal == StringResources.GetString(-1142231075) ?
                        MovementMode.Noclip : opt.CameraWalkModeInternal == StringResources.GetString(-1142231124) ?
                        MovementMode.FirstPerson : MovementMode.Spectator;
                    opt.CurrentEditorMode = opt.CurrentModeInternal == StringResources.GetString(-1142239651) ?
                        EditorMode.View : EditorMode.Edit;

                    return opt;
                }
            } catch {
                // The bare catch handles every exception from the try block, including one raised
                // partway through the conversions, and discards opt entirely.
                return new Paint3DOptions();
            }
        }

        /// <summary>
        /// Rendering settings for one editor mode. The outer class keeps one instance for View and
        /// one for Edit. Its enum fields are internal and travel through the string mirrors that
        /// the outer Save and Load convert.
        /// </summary>
        [Serializable]
        public class GraphicOptions {
            [NonSerialized]
            internal ProjectionKind ProjectionSetting = ProjectionKind.Orthogonal;

            [XmlElement("Projection")]
            public string ProjectionInternal;

            [NonSerialized]
            internal LightingMode LightingSetting = LightingMode.Advanced;

            [XmlElement("Lighting")]
            public string LightingInternal;

            public int LightingSmoothness;

            public int Subsampling = 1;

            public bool EnableVoxelSize;

            public float FOV = 45f;

            /// <summary>
            /// No initializer, so it starts at the enum's default value until Load assigns it from
            /// HideSlicesInternal.
            /// </summary>
            [NonSerialized]
            internal SliceVisibility SliceVisibilitySetting;

            [XmlElement("HideSlices")]
            public string HideSlicesInternal;

            public float VoxelSize = 0.7f;

            public bool Optimize;

            public bool AutoSwitchAxis;

            public bool ShowImageBorders;

            public bool AutoSwitchSide;

            public bool ShowGrid;

            public Utilities.Color BackgroundColor = new Utilities.Color(192, 192, 192);
        }
    }
}
