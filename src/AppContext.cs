/*
 * Holds the program-wide editor objects in static fields and starts the program. Main loads
 * options, opens the model named on the command line or else an empty grid, builds the default
 * tool by reflection, then creates and runs the main window. RunFrame is the per-frame step: it
 * swaps buffers, measures the time since the last frame, and passes that time to the status bar,
 * the camera and the active tool in that order, then begins the next frame.
 */
using Paint3D;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class AppContext
{
    private static Paint3DOptions options;
    private static EditorState editorState;
    private static VoxelGrid document;
    private static Tool tool;
    private static MainForm form;
    /// <summary>
    /// Not started until the first RunFrame resets and starts it, so the first frame sees a delta
    /// of zero.
    /// </summary>
    private static Stopwatch timer = new Stopwatch();

    public static Paint3DOptions GetOptions() { return options; }
    public static void SetOptions(Paint3DOptions value) { options = value; }
    public static EditorState GetEditorState() { return editorState; }
    public static void SetEditorState(EditorState value) { editorState = value; }
    public static VoxelGrid GetDocument() { return document; }
    public static void SetDocument(VoxelGrid value) { document = value; }
    public static Tool GetActiveTool() { return tool; }
    /// <summary>
    /// The new tool is prepared before the old one is deactivated, and activated only after it is
    /// stored, so GetActiveTool already returns it inside OnActivate.
    /// </summary>
    public static void SetActiveTool(Tool value) { value.Prepare(); tool.OnDeactivate(); tool = value; tool.OnActivate(); }
    public static MainForm GetMainForm() { return form; }
    public static void SetMainForm(MainForm value) { form = value; }

    [STAThread]
    private static void Main(string[] args)
    {
        // With exactly this one argument the runtime version is shown and the arguments are
        // cleared, so no model file is loaded.
        if (args.Length == 1 && args[0] == "--config-dump")
        {
            MessageBox.Show(System.Environment.Version.ToString());
            args = new string[0];
        }

        try
        {
            options = Paint3DOptions.Load();

            document = args.Length == 1 ? VoxelGrid.LoadVox(args[0]) : new VoxelGrid();
            editorState = new EditorState();

            // The class name is built from the option, so a DefaultTool of "Pencil" needs a class
            // Paint3D.Tools.PencilTool with a parameterless constructor.
            tool = (Tool)Type.GetType("Paint3D.Tools." + options.DefaultTool + "Tool").GetConstructor(new Type[0]).Invoke(new object[0]);

            // A failure in a menu or button handler, such as a file that is not a model, is shown
            // and the window stays open.
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.SetCompatibleTextRenderingDefault(false);
            form = new MainForm();
            // Runs after the form is created, so anything OnActivate reads through GetMainForm is
            // already set.
            tool.OnActivate();
            Application.Run(form);
        }
        catch (OutOfMemoryException)
        {
            MessageBox.Show("Out of memory!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        // A model file that can't be read, or is not a model, is shown before the program ends.
        catch (Exception e) when (e is InvalidDataException || e is IOException || e is UnauthorizedAccessException)
        {
            MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    public static void RunFrame(bool render)
    {
        try
        {
            if (render) GetMainForm().viewport.SwapBuffers();

            // Milliseconds, not seconds: a 16 ms frame passes 16.0 to every Update below.
            float deltaTime = (float)timer.Elapsed.TotalMilliseconds;
            timer.Reset();
            timer.Start();

            GetMainForm().UpdateStatus(deltaTime);
            GetEditorState().GetView().Update(deltaTime);
            GetActiveTool().Update(deltaTime);

            // Multi-core CPU machines don't need this, but single-core ones do
            if (System.Environment.ProcessorCount == 1) Application.DoEvents();

            GetMainForm().viewport.BeginFrame();
        }
        catch (Exception e)
        {
            // Unlike handler failures caught by ThreadException, any failure inside a frame ends
            // the program after the message.
            MessageBox.Show("Error! " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Application.Exit();
        }
    }
}
