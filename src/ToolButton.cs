using System;
using System.Windows.Forms;

/// <summary>
/// Class responsible for buttons in menu, for updating tool options and
/// for showing info about tools
/// </summary>
internal sealed class ToolButton : CheckBox {
    /// <summary>
    /// Whether or not all attributes are loaded. Loaded when mouse hovers
    /// for first time
    /// </summary>
    private bool loaded = false;
    /// <summary>
    /// Type of tool button represents
    /// </summary>
    private Type toolType;
    /// <summary>
    /// Brief description about tool for status strip
    /// </summary>
    private string description;

    /// <summary>
    /// Constructor converting CheckBox button to our desired button
    /// </summary>
    public ToolButton() {
        this.Appearance = Appearance.Button;
    }
    /// <summary>
    /// The button of the tool active at start (the default tool) starts pressed
    /// </summary>
    protected override void OnCreateControl() {
        this.Checked = this.Name == AppContext.GetActiveTool().GetType().Name + StringResources.GetString(-1142233854);
        base.OnCreateControl();
    }
    /// <summary>
    /// Occurs when mouse first enters a button. Loads tool attributes
    /// </summary>
    /// <param name="e">Event properties</param>
    protected override void OnMouseEnter(EventArgs e) {
        // Attributes are loaded lazily, so a button whose tool is never hovered or clicked never
        // resolves its type.
        if (!loaded) 
            Load();
        base.OnMouseEnter(e);
    }
    /// <summary>
    /// Occurs on mouse hover over button. Displays tool description in status
    /// strip
    /// </summary>
    /// <param name="e">Event properties</param>
    protected override void OnMouseHover(EventArgs e) {
        // The description stays null until Load has succeeded, so hovering before a successful
        // load shows empty status text.
        AppContext.GetMainForm().sizeLabel.Text = this.description;
        base.OnMouseHover(e);
    }
    /// <summary>
    /// Occurs on mouse leave. Clears the tool description in status strip
    /// </summary>
    /// <param name="e">Event properties</param>
    protected override void OnMouseLeave(EventArgs e) {
        AppContext.GetMainForm().sizeLabel.Text = StringResources.GetString(-1142233121);
        base.OnMouseLeave(e);
    }
    /// <summary>
    /// Occurs on mouse click. Activates a new instance of the tool
    /// </summary>
    /// <param name="e">Event properties</param>
    protected override void OnClick(EventArgs e) {
        //Load attributes if has not been loaded
        if (!loaded) 
            Load();
        // A button whose tool these sources do not hold does nothing
        if (toolType == null)
            return;
        //Only an unchecked button changes its check state; the other tool buttons are released
        if (!this.Checked) {
            base.OnClick(e);
            foreach (Control c in Parent.Controls)
                if (c is ToolButton && c != this)
                    ((ToolButton)c).Checked = false;
        }
        // The click always creates a fresh tool through its parameterless constructor, even when
        // the button was already checked, so re-clicking restarts the active tool.
        AppContext.SetActiveTool((Tool)toolType.GetConstructor(
            new Type[0]).Invoke(new object[0]));
    }
    /// <summary>
    /// Loads all tool attributes. Is called the first time mouse is entered
    /// </summary>
    private void Load() {
        try {
            // The tool type name is built from a prefix plus the control's Name with a marker
            // removed, so renaming the button in the designer changes which tool it loads.
            this.toolType = Type.GetType(StringResources.GetString(-1142233764) +
                this.Name.Replace(StringResources.GetString(-1142233854), string.Empty));
            //Iterate all attributes and search for necessary ones
            Attribute[] attrs = Attribute.GetCustomAttributes(toolType);
            // Only the last LabelAttribute and ToolNameAttribute found take effect if a type
            // carries several.
            foreach (Attribute attr in attrs) {
                //Label is needed for status strip label
                if (attr is LabelAttribute)
                    this.description = ((LabelAttribute)attr).Label;
                //Tool name serves as button tooltip text
                else if (attr is ToolNameAttribute)
                    AppContext.GetMainForm().toolTip.SetToolTip(this,
                        ((ToolNameAttribute)attr).GetToolName());
            }
            // Reached only when resolution and attribute reading did not throw; on failure loaded
            // stays false and Load is retried on the next enter or click.
            this.loaded = true;
        } catch {
        }
    }
    /// <summary>
    /// Calls OnClick. Needed for selecting background tool when opening
    /// files
    /// </summary>
    public void Activate() {
        // Passes null event arguments, so OnClick must not read from e.
        OnClick(null);
    }
}
