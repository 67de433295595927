/*
 * Ray-traces a voxel grid into an off-screen bitmap and shows it in a Windows Forms control.
 * BeginFrame allocates a back buffer when one is due and calls RenderFrame. RenderFrame copies
 * options, document and editor state into fields and queues RenderWorker, which derives the camera
 * basis and clip range, runs one RenderColumns job per processor and waits for all of them. Each
 * pixel comes from TraceRay, which handles translucency, grid, cursor, selection and bounds, or
 * from the faster TraceRayQuick; hits are shaded by ShadeVoxel. When the jobs finish, the repaint
 * callback runs on the main form, and SwapBuffers, called separately, exchanges front and back
 * buffers before Present draws the front one. The per-frame fields are written before the jobs are
 * queued, and the normal caches and layer stacks are kept one per job.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Paint3D.Utilities;
using Color = Paint3D.Utilities.Color;

/// <summary>
/// The control owns two 32-bit ARGB bitmaps. Render jobs write into the back buffer through a raw
/// pointer while the UI thread may still draw the front one, and the two are exchanged only in
/// SwapBuffers.
/// </summary>
internal sealed class Viewport: UserControl {
	// Light struct
	private struct Light {
		/// <summary>
		/// Direction points from the light into the scene, and ApplyLighting negates it to get the
		/// vector toward the light. The colours are per-channel multipliers, so (0.5, 0.5, 0.5) is
		/// half strength.
		/// </summary>
		public Vector3 Direction, DiffuseColor, SpecularColor;
	}
	
	/// <summary>
	/// One entry in a pixel's compositing stack. When it is popped, the result becomes
	/// Tint*(1-Weight) + behind*Weight, so Weight is the share of whatever lies behind that still
	/// shows through: 0 gives an opaque tint and 0.5 an even mix.
	/// </summary>
	private struct ColorLayer {
		public Color Tint;
		public float Weight;
		
		public ColorLayer (Color tint, float weight) {
			Tint = tint;
			Weight = weight;
		}
	}
	
	// General
	private bool initialized = false;
	private Rectangle displayRect;
	/// <summary>
	/// displayRect covers the whole client area in screen pixels, and renderRect is that area
	/// divided by pixelScale, which is the size frames are traced at. An 800x600 control with a
	/// scale of 2 gives 400x300.
	/// </summary>
	private Rectangle renderRect;
	/// <summary>
	/// This is the size the current back buffer was created at. RenderWorker locks and traces
	/// exactly this rectangle, so a resize during a frame does not change the frame already in
	/// flight.
	/// </summary>
	private Rectangle backRect;
	private Bitmap frontBuffer;
	private Bitmap backBuffer;
	private Graphics graphics;
	/// <summary>
	/// This is the subsampling factor read from the options; each traced pixel covers pixelScale by
	/// pixelScale screen pixels.
	/// </summary>
	private int pixelScale;

	// Show
	private bool needsRepaint = true;
	/// <summary>
	/// discardFrame drops the next swapped frame instead of showing it, and with
	/// discardContinuously set it stays on for every frame (see SetContinuousRender).
	/// </summary>
	private bool discardFrame;
	private bool discardContinuously;
	/// <summary>
	/// This is true while the front buffer's size no longer matches the surface, so Present must
	/// scale it to displayRect instead of copying it.
	/// </summary>
	private bool stretchOnDraw;
	/// <summary>
	/// backBufferCreated marks a frame traced into a freshly allocated back buffer, which tells
	/// SwapBuffers to reallocate the front buffer at the new size as well. backBufferStale asks the
	/// next BeginFrame to allocate that back buffer.
	/// </summary>
	private bool backBufferCreated;
	private bool backBufferStale;
	/// <summary>
	/// These are the constants ApplyLighting uses for Blinn-Phong shading: the specular scale, the
	/// exponent and the ambient term.
	/// </summary>
	private Vector3 specularStrength = new Vector3(0.25f, 0.25f, 0.25f);
	private float shininess = 5.0f;
	private Vector3 ambientColor = new Vector3(0.75f, 0.75f, 0.75f);
	private Light[] lights;

	// Ray trace
	private bool quickRender = false;
	/// <summary>
	/// The fields from here down to the selection are a per-frame snapshot that RenderFrame takes
	/// on the calling thread, so the tracing methods read only these fields.
	/// </summary>
	private Color backgroundColor;
	private ProjectionKind projectionMode;
	private float fieldOfView;
	private LightingMode lightingMode;
	private int normalSmoothing;
	private float voxelSize;
	private bool shrinkVoxels = false;
	private SliceVisibility sliceVisibility;
	private bool showBounds;
	private bool showSlice = false;
	private VoxelGrid document;
	private int width;
	private int height;
	private int depth;
	private Vector3 voxelScale;
	/// <summary>
	/// Colours are indexed [x, y, z]. This is the active tool's preview when the tool has one, and
	/// the document's voxels otherwise.
	/// </summary>
	private Color[,,] voxels;
	private float zoom;
	private Vector3 cameraPosition;
	private Vector3 cameraTarget;
	private Vector3 cameraUp;
	private Axis sliceAxis;
	private bool cutAbove;
	private int sliceIndex;
	private VoxelCoord cursor;
	private bool hasSelection = false;
	private VoxelCoord selectionStart;
	private VoxelCoord selectionEnd;
	/// <summary>
	/// This is the number of column jobs per frame, one per processor. doneEvents, normalCaches and
	/// layerStacks each hold one slot per job, indexed by the job number.
	/// </summary>
	private int threadCount;
	private ManualResetEvent[] doneEvents;
	/// <summary>
	/// This is the start of the locked back-buffer pixels; every column job writes to it, each at
	/// its own addresses.
	/// </summary>
	private IntPtr scan0;
	private Action<bool> repaintCallback;
	private bool perspective;
	private bool drawFullBounds;
	private bool drawSliceGrid;
	private bool drawSliceOverlay;
	/// <summary>
	/// This tells whether the camera lies outside the traced range; perspective rays then need a
	/// slab test to find where they enter it.
	/// </summary>
	private bool cameraOutside;
	private bool uniformScale;
	private int imageWidth;
	private int imageHeight;
	/// <summary>
	/// This is the size of the image plane: at unit distance from the camera for perspective, and
	/// in grid units for orthographic.
	/// </summary>
	private float viewWidth;
	private float viewHeight;
	/// <summary>
	/// This is the camera basis. For a non-uniformly scaled grid, RenderWorker divides it by
	/// voxelScale so that steps along a ray are measured in cells.
	/// </summary>
	private Vector3 right;
	private Vector3 up;
	private Vector3 forward;
	/// <summary>
	/// This is the camera position in voxel-index space. It is the start of every perspective ray
	/// and the eye point for specular lighting.
	/// </summary>
	private Vector3 rayOrigin;
	/// <summary>
	/// This is the half-open cell range [min, max) traced on each axis after slicing. beforeMin and
	/// last are derived from it and serve as the stop indices for the traversal.
	/// </summary>
	private int minX;
	private int minY;
	private int minZ;
	private int maxX;
	private int maxY;
	private int maxZ;
	private int beforeMinX;
	private int beforeMinY;
	private int beforeMinZ;
	private int lastX;
	private int lastY;
	private int lastZ;
	/// <summary>
	/// This is the box that rays are intersected with before traversal; it is padded slightly, as
	/// explained in RenderWorker.
	/// </summary>
	private Vector3 boundsMin;
	private Vector3 boundsMax;
	/// <summary>
	/// The array is indexed by the signed face plus 3. A ray that stepped +X (face 1) gets index 4,
	/// which is (-1, 0, 0), the normal pointing back against the step. Index 3, the zero vector,
	/// serves face 0.
	/// </summary>
	private Vector3[] faceNormals = new Vector3[]{
		new Vector3(0f, 0f, 1f),
		new Vector3(0f, 1f, 0f),
		new Vector3(1f, 0f, 0f),
		Vector3.Zero,
		new Vector3(-1f, 0f, 0f),
		new Vector3(0f, -1f, 0f),
		new Vector3(0f, 0f, -1f)
	};
	/// <summary>
	/// These are kept per job so that each column job can cache smoothed normals and reuse its
	/// compositing stack without locking. Each cache is cleared at the start of its job.
	/// </summary>
	private Dictionary<VoxelCoord, Vector3>[] normalCaches;
	private Stack<ColorLayer>[] layerStacks;
	/// <summary>
	/// This is half of one pixel's height, measured at unit distance for perspective and in grid
	/// units otherwise. The cursor, selection and grid widths are multiples of it.
	/// </summary>
	private float lineThickness;
	/// <summary>
	/// This is the inner face rectangle of the hovered voxel; hits on that voxel but outside the
	/// rectangle are drawn as the cursor frame.
	/// </summary>
	private Vector3 cursorInnerMax;
	private Vector3 cursorInnerMin;
	/// <summary>
	/// These hold the selection box in voxel coordinates (the max is exclusive, hence the +1) and
	/// its inset inner box; hits between the two are drawn as the selection frame.
	/// </summary>
	private Vector3 selectionMin;
	private Vector3 selectionMax;
	private Vector3 selectionInnerMax;
	private Vector3 selectionInnerMin;
	/// <summary>
	/// This is the face area kept when voxels are drawn shrunk. Hits outside [faceInsetMin,
	/// faceInsetMax] in cell-local coordinates pass through.
	/// </summary>
	private float faceInsetMax;
	private float faceInsetMin;
	private Color gridColor = new Color(0xff00b200);
	private Color cursorColor = new Color(0xff0000b2);
	private Color selectionColor = new Color(0xffffffff);
	private Color xAxisColor = new Color(0xffff0000);
	private Color yAxisColor = new Color(0xff00ff00);
	private Color zAxisColor = new Color(0xff0000ff);
	/// <summary>
	/// These are built in InitRenderer; every layer except the slice layer has weight 0 and is
	/// therefore opaque.
	/// </summary>
	private ColorLayer gridLayer;
	private ColorLayer sliceLayer;
	private ColorLayer cursorLayer;
	private ColorLayer selectionLayer;
	private ColorLayer xAxisLayer;
	private ColorLayer yAxisLayer;
	private ColorLayer zAxisLayer;

	// Native
	[ DllImport("GDI32.dll") ]
	private static extern bool StretchBlt(IntPtr hdcDest, int xDest, int yDest, int widthDest, int heightDest, IntPtr hdcSrc, int xSrc, int ySrc, int widthSrc, int heightSrc, int rop);

	/// <summary>
	/// CreateCompatibleDC, SelectObject and the two delete calls manage the GDI handles that
	/// Present needs around StretchBlt.
	/// </summary>
	[ DllImport("GDI32.dll") ]
	private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

	[ DllImport("GDI32.dll") ]
	private static extern int SelectObject(IntPtr hdc, IntPtr handle);

	[ DllImport("GDI32.dll") ]
	private static extern bool DeleteDC(IntPtr hdc);

	[ DllImport("GDI32.dll") ]
	private static extern bool DeleteObject(IntPtr handle);


	/// <summary>
	/// The constructor sets up a full-strength key light travelling along (1,-1,-1) and a
	/// half-strength fill light along (-1,1,-1), then routes finished frames to
	/// AppContext.RunFrame.
	/// </summary>
	public Viewport () {
		Light key, fill;
		Light[] defaultLights;
		
		defaultLights = new Light[2];
		key = new Light();
		key.Direction = new Vector3(1f, -1f, -1f).Normalize();
		key.DiffuseColor = Vector3.One;
		key.SpecularColor = Vector3.One;
		defaultLights[0] = key;
		fill = new Light();
		fill.Direction = new Vector3(-1f, 1f, -1f).Normalize();
		fill.DiffuseColor = new Vector3(0.5f);
		fill.SpecularColor = new Vector3(0.5f);
		defaultLights[1] = fill;
		
		lights = defaultLights;
		// RenderWorker invokes this on the main form with true once the back buffer holds a
		// finished frame.
		repaintCallback = new Action<bool>(AppContext.RunFrame);
		
		InitializeComponent();
	}
	
	/// <summary>
	/// This marks the next swap to be dropped. With continuous set, every later swap is dropped as
	/// well, until this is called again with false, which drops just one more.
	/// </summary>
	public void SetContinuousRender (bool continuous) {
		discardFrame = true;
		discardContinuously = continuous;
	}
	
	/// <summary>
	/// The finalizer releases the two bitmaps and the window Graphics when the control is
	/// finalized.
	/// </summary>
	~Viewport () {
		if (frontBuffer != null) {
			frontBuffer.Dispose();
		}
		
		if (backBuffer != null) {
			backBuffer.Dispose();
		}

		if (graphics != null) {
			graphics.Dispose();
		}
	}
	
	
	// Overriden
	protected override void OnResize (EventArgs e) {
		// A resize before Start is ignored because there is no surface yet. A minimized window is
		// skipped so that no bitmaps are built from its collapsed client size; the resize that
		// follows a restore rebuilds the surface.
		if (initialized && AppContext.GetMainForm().WindowState != FormWindowState.Minimized) {
			UpdateSurface();
		}
		
		base.OnResize(e);
	}
	
	/// <summary>
	/// A pending repaint, which is set initially and whenever BeginFrame skipped a minimized
	/// window, starts a fresh frame. Otherwise the existing front buffer is redrawn without
	/// tracing.
	/// </summary>
	protected override void OnPaint (PaintEventArgs e) {
		if (!DesignMode) {
			if (needsRepaint) {
				needsRepaint = false;
				AppContext.RunFrame(false);
			}
			else {
				Present();
			}
		}
		else {
			e.Graphics.Clear(System.Drawing.Color.FromArgb(192, 192, 192));
		}
	}
	
	/// <summary>
	/// This is left empty so the background is never erased before Present covers the whole
	/// control.
	/// </summary>
	protected override void OnPaintBackground (PaintEventArgs e) {}
	
	/// <summary>
	/// Every typed character is a viewport key (see MainForm's KeyPress), so none of them is taken
	/// as a menu mnemonic, which Mono would otherwise do without Alt.
	/// </summary>
	protected override bool IsInputChar (char charCode) {
		return true;
	}
	
	
	/// <summary>
	/// This converts a screen point plus a depth in [0, 1] to a world position, using the caller's
	/// camera matrices.
	/// </summary>
	public Vector3 ScreenToWorld (int x, int y, float depth, Matrix4x4 projection, Matrix4x4 view) {
		Point client = PointToClient(new Point(x, y));
		return Unproject(new Vector3(client.X, client.Y, depth), projection, view);
	}
	
	/// <summary>
	/// The client pixel is mapped to normalized device coordinates: x and y fall in [-1, 1], with y
	/// flipped because client y grows downward. The inverse of view*projection is then applied, so
	/// the centre (400, 300) of an 800x600 control maps to (0, 0).
	/// </summary>
	private Vector3 Unproject (Vector3 a, Matrix4x4 projection, Matrix4x4 view) {
		float minDepth = 0f;
		float maxDepth = 1f;
		
		Matrix4x4 inverse = (view * projection).Invert();
		a.X = (a.X - 0f) / Width * 2f - 1f;
		a.Y = -((a.Y - 0f) / Height * 2f - 1f);
		a.Z = (a.Z - minDepth) / (maxDepth - minDepth);
		Vector3 result = Vector3.Transform(a, inverse);
		// This is the homogeneous w of the transformed point. Dividing by it completes the
		// perspective divide, and the divide is skipped when w is already 1 within float epsilon.
		float w = a.X * inverse.M14 + a.Y * inverse.M24 + a.Z * inverse.M34 + inverse.M44;
		if (w - 1f < -float.Epsilon || w - 1f > float.Epsilon) {
			result /= w;
		}
		return result;
	}
	
	
	/// <summary>
	/// Start must run before BeginFrame: it builds the surface and the per-job render state, and
	/// only after that does OnResize rebuild the surface.
	/// </summary>
	public void Start () {
		pixelScale = AppContext.GetOptions().GetSubsampling();
		
		UpdateSurface();
		InitRenderer();
		
		initialized = true;
	}
	
	/// <summary>
	/// This recomputes both rectangles for the current client size and pixelScale, and recreates
	/// the window Graphics set up for plain copying without blending or filtering.
	/// </summary>
	private void UpdateSurface () {
		displayRect = new Rectangle(0, 0, Width, Height);
		renderRect = new Rectangle(0, 0, Width / pixelScale, Height / pixelScale);
		
		// After a resize the front buffer keeps its old size and is stretched to fit. This lasts
		// until a frame at the new size is swapped in. BeginFrame makes the new back buffer, and
		// also the first one.
		if (frontBuffer != null) {
			backBufferStale = true;
			stretchOnDraw = true;
		}
		else {
			// On the first call the front buffer is created at render size, so Present has
			// something to draw before the first frame is swapped.
			frontBuffer = new Bitmap(renderRect.Width, renderRect.Height, PixelFormat.Format32bppArgb);
			backBufferStale = true;
		}
		
		if (graphics != null) {
			graphics.Dispose();
		}
		graphics = CreateGraphics();
		
		graphics.CompositingMode = CompositingMode.SourceCopy;
		graphics.CompositingQuality = CompositingQuality.HighSpeed;
		graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
		graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
		graphics.SmoothingMode = SmoothingMode.HighSpeed;
	}
	
	
	/// <summary>
	/// This is the frame entry point. It picks up a changed subsampling option, allocates a back
	/// buffer at renderRect size when one is due, and starts tracing. RenderFrame only queues work,
	/// so this returns before the frame is done.
	/// </summary>
	public void BeginFrame () {
		if (AppContext.GetMainForm().WindowState != FormWindowState.Minimized) {
			// A change of subsampling between frames resizes the render surface in the same way as
			// a window resize.
			if (pixelScale != AppContext.GetOptions().GetSubsampling()) {
				pixelScale = AppContext.GetOptions().GetSubsampling();
				UpdateSurface();
			}
			
			if (backBufferStale) {
				backRect = renderRect;
				if (backBuffer != null) {
					backBuffer.Dispose();
				}
				backBuffer = new Bitmap(backRect.Width, backRect.Height, PixelFormat.Format32bppArgb);
				backBufferStale = false;
				backBufferCreated = true;
			}
			
			RenderFrame();
		}
		else {
			// Nothing is traced while the window is minimized; the next OnPaint starts the frame
			// instead.
			needsRepaint = true;
		}
	}
	
	/// <summary>
	/// This shows the finished back buffer, or throws it away when a discard is pending, and then
	/// presents.
	/// </summary>
	public void SwapBuffers () {
		if (discardFrame) {
			// A dropped frame cannot carry the resize forward, so the back buffer is flagged
			// stale. The next BeginFrame then allocates again and sets backBufferCreated, and the
			// front-buffer resize below happens on the next frame that is shown.
			if (backBufferCreated) {
				backBufferStale = true;
				backBufferCreated = false;
			}
			
			if (!discardContinuously) {
				discardFrame = false;
			}
		}
		else {
			if (backBufferCreated) {
				// The back buffer was reallocated at a new size, so the old front buffer is
				// replaced with a bitmap of the same size, which becomes the next back buffer
				// after the exchange.
				frontBuffer.Dispose();
				frontBuffer = new Bitmap(renderRect.Width, renderRect.Height, PixelFormat.Format32bppArgb);
				backBufferCreated = false;
				
				// Stretching stays on if another resize arrived after this back buffer was made,
				// because the frame about to be shown is already the wrong size.
				if (!backBufferStale) {
					stretchOnDraw = false;
				}
			}
			
			Bitmap previous = frontBuffer;
			frontBuffer = backBuffer;
			backBuffer = previous;
		}
		
		Present();
	}
	
	/// <summary>
	/// This draws the front buffer scaled to the client area when its size is out of date, unscaled
	/// at full resolution, and through GDI StretchBlt when rendering is subsampled.
	/// </summary>
	private void Present () {
		if (frontBuffer != null) {
			if (stretchOnDraw) {
				graphics.DrawImage(frontBuffer, displayRect);
			}
			else if (pixelScale == 1) {
				graphics.DrawImageUnscaled(frontBuffer, 0, 0);
			}
			else {
				// The memory DC is deleted first, then the window DC goes back to Graphics, and
				// the HBITMAP from GetHbitmap is deleted last; each of these is a GDI object
				// created on every draw.
				IntPtr targetDc = graphics.GetHdc();
				IntPtr memoryDc = CreateCompatibleDC(targetDc);
				IntPtr bitmapHandle = frontBuffer.GetHbitmap();
				SelectObject(memoryDc, bitmapHandle);
				// 0xcc0020 is the GDI SRCCOPY raster operation, a plain copy of the source pixels.
				StretchBlt(targetDc, 0, 0, displayRect.Width, displayRect.Height, memoryDc, 0, 0, renderRect.Width, renderRect.Height, 0xcc0020);
				DeleteDC(memoryDc);
				graphics.ReleaseHdc(targetDc);
				DeleteObject(bitmapHandle);
			}
			// Mono's GDI+ queues drawing on a window until it is flushed.
			graphics.Flush();
		}
	}
	
	
	/// <summary>
	/// This creates the fixed colour layers, plus one done event, normal cache and layer stack per
	/// processor, so a frame can run one column job per core.
	/// </summary>
	private void InitRenderer () {
		gridLayer = new ColorLayer(gridColor, 0f);
		sliceLayer = new ColorLayer(gridColor, 0.5f);
		cursorLayer = new ColorLayer(cursorColor, 0f);
		selectionLayer = new ColorLayer(selectionColor, 0f);
		xAxisLayer = new ColorLayer(xAxisColor, 0f);
		yAxisLayer = new ColorLayer(yAxisColor, 0f);
		zAxisLayer = new ColorLayer(zAxisColor, 0f);
		
		threadCount = Environment.ProcessorCount;
		doneEvents = new ManualResetEvent[threadCount];
		
		normalCaches = new Dictionary<VoxelCoord, Vector3>[threadCount];
		layerStacks = new Stack<ColorLayer>[threadCount];
		for (int i = 0; i < threadCount; i++) {
			doneEvents[i] = new ManualResetEvent(false);
			normalCaches[i] = new Dictionary<VoxelCoord, Vector3>();
			layerStacks[i] = new Stack<ColorLayer>();
		}
	}
	
	/// <summary>
	/// Every value the tracer needs is copied into fields on the calling thread, and then
	/// RenderWorker is queued. Quick render forces perspective projection, and a tool preview, when
	/// present, replaces the document's voxels for this frame.
	/// </summary>
	private void RenderFrame () {
		quickRender = AppContext.GetOptions().ShouldOptimize();
		backgroundColor = AppContext.GetOptions().GetBackgroundColor();
		projectionMode = quickRender ? ProjectionKind.Perspective : AppContext.GetOptions().GetProjection();
		fieldOfView = AppContext.GetOptions().GetFov();
		lightingMode = AppContext.GetOptions().GetLighting();
		normalSmoothing = AppContext.GetOptions().GetLightingSmoothness();
		voxelSize = AppContext.GetOptions().GetVoxelSize();
		shrinkVoxels = AppContext.GetOptions().IsVoxelSizeEnabled();
		sliceVisibility = AppContext.GetOptions().GetSliceVisibility();
		showBounds = AppContext.GetOptions().IsImageBorderShown();
		showSlice = AppContext.GetOptions().IsGridShown();
		
		document = AppContext.GetDocument();
		width = AppContext.GetDocument().GetWidth();
		height = AppContext.GetDocument().GetHeight();
		depth = AppContext.GetDocument().GetDepth();
		voxelScale = AppContext.GetDocument().GetScale();
		if (AppContext.GetActiveTool().GetPreview() != null) {
			voxels = AppContext.GetActiveTool().GetPreview();
		}
		else {
			voxels = AppContext.GetDocument().GetVoxels();
		}
		
		zoom = AppContext.GetEditorState().GetView().Radius;
		cameraPosition = AppContext.GetEditorState().GetView().Position;
		cameraTarget = AppContext.GetEditorState().GetView().Target;
		cameraUp = AppContext.GetEditorState().GetView().Up;
		sliceAxis = AppContext.GetEditorState().GetAxis();
		cutAbove = AppContext.GetEditorState().IsCutAbove();
		sliceIndex = AppContext.GetEditorState().GetLayer();
		
		cursor = AppContext.GetEditorState().GetHoverVoxel();
		
		hasSelection = AppContext.GetActiveTool().HasSelection();
		if (hasSelection) {
			selectionStart = AppContext.GetActiveTool().GetSelectionStart();
			selectionEnd = AppContext.GetActiveTool().GetSelectionEnd();
		}
		
		ThreadPool.QueueUserWorkItem(new WaitCallback(RenderWorker));
	}
	
	/// <summary>
	/// This runs on a pool thread. It locks the back buffer, turns the snapshot into camera
	/// vectors, a clip range and overlay parameters, and starts one RenderColumns job per slot. It
	/// then waits for every done event, unlocks the buffer and asks the main form to continue the
	/// frame.
	/// </summary>
	private void RenderWorker (object state) {
		BitmapData data = backBuffer.LockBits(backRect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		scan0 = data.Scan0;
		
		perspective = projectionMode == ProjectionKind.Perspective;
		drawFullBounds = sliceVisibility != SliceVisibility.Nothing;
		uniformScale = voxelScale == Vector3.One;
		
		imageWidth = backRect.Width;
		imageHeight = backRect.Height;
		float aspect = imageWidth / (float) imageHeight;
		// The image plane's height is 2*tan(fov/2) at unit distance for perspective, scaled by the
		// orbit radius for orthographic. With a 90 degree field of view tan(45) is 1, so the plane
		// is 2 units high; an orthographic radius of 10 makes it 20.
		viewHeight = 2f * (float) Math.Tan(MathHelper.DegreesToRadians(fieldOfView) / 2f) * (perspective ? 1f : zoom);
		viewWidth = viewHeight * aspect;
		
		// forward points from the target back to the camera, so rays travel along -forward. right
		// and up are rebuilt from it, so the basis is orthonormal even when cameraUp is not
		// perpendicular to forward.
		forward = (cameraPosition - cameraTarget).Normalize();
		right = Vector3.Cross(cameraUp, forward).Normalize();
		up = Vector3.Cross(forward, right).Normalize();
		
		if (!uniformScale) {
			// For a non-uniform voxel scale, the camera is moved into voxel-index space by
			// inverting the model's translation and scale, and the basis is divided by the scale
			// so that steps along a ray are counted in cells.
			Matrix4x4 transform = Matrix4x4.CreateTranslation((Vector3.One / voxelScale - Vector3.One) / 2f * document.GetModelSize().ToVector3()) * Matrix4x4.CreateScale(voxelScale);
			rayOrigin = Vector3.Transform(cameraPosition, transform.Invert());
			right /= voxelScale;
			up /= voxelScale;
			forward /= voxelScale;
		}
		else {
			rayOrigin = cameraPosition;
		}
		
		minX = 0;
		minY = 0;
		minZ = 0;
		maxX = width;
		maxY = height;
		maxZ = depth;
		
		// Slicing narrows the traced range. Shallowest1 keeps only the slice layer; Shallowest2
		// keeps everything up to and including the slice when cutAbove is set, and everything from
		// the slice onward otherwise. For sliceIndex 3 in a depth of 10 along Z the ranges are [3,
		// 4), [0, 4) and [3, 10).
		if (sliceVisibility == SliceVisibility.Shallowest1) {
			if (sliceAxis == Axis.X) {
				minX = sliceIndex;
				maxX = sliceIndex + 1;
			}
			else if (sliceAxis == Axis.Y) {
				minY = sliceIndex;
				maxY = sliceIndex + 1;
			}
			else {
				minZ = sliceIndex;
				maxZ = sliceIndex + 1;
			}
		}
		else if (sliceVisibility == SliceVisibility.Shallowest2) {
			if (sliceAxis == Axis.X) {
				if (cutAbove) {
					maxX = sliceIndex + 1;
				}
				else {
					minX = sliceIndex;
				}
			}
			else if (sliceAxis == Axis.Y) {
				if (cutAbove) {
					maxY = sliceIndex + 1;
				}
				else {
					minY = sliceIndex;
				}
			}
			else {
				if (cutAbove) {
					maxZ = sliceIndex + 1;
				}
				else {
					minZ = sliceIndex;
				}
			}
		}
		
		// TraceRay stops when it steps onto beforeMin or max, the first cell outside the range,
		// whereas TraceRayQuick tests min or last, the last cell inside, before it steps.
		beforeMinX = minX - 1;
		beforeMinY = minY - 1;
		beforeMinZ = minZ - 1;
		lastX = maxX - 1;
		lastY = maxY - 1;
		lastZ = maxZ - 1;
		
		
		// Quick render indexes the entry cell straight away, so its box is pulled just inside the
		// upper faces to make truncation land on a valid index. The full tracer skips cells until
		// it is inside the range, so its box is widened slightly to let grazing rays still enter.
		boundsMin = quickRender ? new Vector3(minX, minY, minZ) : new Vector3(minX, minY, minZ) - new Vector3(0.001f);
		boundsMax = quickRender ? new Vector3(maxX, maxY, maxZ) - new Vector3(0.001f) : new Vector3(maxX, maxY, maxZ) + new Vector3(0.001f);
		
		cameraOutside = cameraPosition.X < minX || cameraPosition.X >= maxX || cameraPosition.Y < minY || cameraPosition.Y >= maxY || cameraPosition.Z < minZ || cameraPosition.Z >= maxZ;
		
		
		if (!quickRender) {
			// This is half of one pixel's height on the image plane; a plane 2 units high over 400
			// rows gives 0.0025.
			lineThickness = 0.5f * viewHeight / imageHeight;
			
			if (showSlice) {
				// The cursor frame is about two pixels wide at the cursor's distance (4
				// half-pixels), capped at 0.3 of a cell and divided by the scale so that it looks
				// even on every axis.
				Vector3 margin = new Vector3(Math.Min(0.3f, (perspective ? (cameraPosition - cursor.ToVector3()).Length() : 1f) * 4f * lineThickness)) / voxelScale;
				cursorInnerMin = cursor.ToVector3() + margin;
				cursorInnerMax = cursor.ToVector3() + Vector3.One - margin;
			}
			
			if (hasSelection) {
				selectionMin = VoxelCoord.Min(selectionStart, selectionEnd).ToVector3();
				selectionMax = VoxelCoord.Max(selectionStart, selectionEnd).ToVector3() + Vector3.One;
				Vector3 center = (selectionMin + selectionMax) / 2f;
				// The selection frame is about one pixel wide at the box centre's distance, but
				// never thinner than 0.15 of a cell.
				Vector3 inset = new Vector3(Math.Max(0.15f, (perspective ? (cameraPosition - center).Length() : 1f) * 2f * lineThickness)) / voxelScale;
				selectionInnerMin = selectionMin + inset;
				selectionInnerMax = selectionMax - inset;
			}
			
			if (shrinkVoxels) {
				// voxelSize is the visible fraction of a cell, so 0.8 gives an inset range of
				// [0.1, 0.9] on each face.
				faceInsetMin = 0.5f - voxelSize / 2f;
				faceInsetMax = 1f - faceInsetMin;
			}
		}
		
		// This is the reference point for grid density: the model centre moved onto the slice
		// plane.
		Vector3 sliceCenter = document.GetModelSize().ToVector3() / 2f;
		if (sliceAxis == Axis.X) {
			sliceCenter.X = sliceIndex;
		}
		else if (sliceAxis == Axis.Y) {
			sliceCenter.Y = sliceIndex;
		}
		else {
			sliceCenter.Z = sliceIndex;
		}
		float minVoxelSize = uniformScale ? 1f : Math.Min(voxelScale.X, Math.Min(voxelScale.Y, voxelScale.Z));
		// The per-cell grid is drawn only when a cell at the slice's distance spans more than 2.5
		// pixels. One unit at distance d covers 1/(2*d*lineThickness) pixels, so the test d <
		// 0.2*s/lineThickness is the same as s/(2*d*lineThickness) > 2.5. Otherwise the slice is
		// shown as a flat translucent overlay.
		drawSliceGrid = showSlice && !quickRender && (perspective ? (cameraPosition - sliceCenter).Length() : 1f) < 0.2f * minVoxelSize / lineThickness;
		drawSliceOverlay = showSlice && !drawSliceGrid;
		
		
		// Each event is reset before its job is queued, so WaitAll cannot return on a signal left
		// over from the previous frame.
		for (int i = 0; i < threadCount; i++) {
			doneEvents[i].Reset();
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(RenderColumns), i);
		}
		
		WaitHandle.WaitAll(doneEvents);
		
		backBuffer.UnlockBits(data);
		
		// This marshals back to the UI thread; any exception from Invoke is swallowed, so the pool
		// thread ends quietly.
		try {
			AppContext.GetMainForm().Invoke(repaintCallback, new object[]{true});
		}
		catch {}
	}
	
	/// <summary>
	/// This traces the columns owned by one job. With one or two jobs, each takes a contiguous
	/// block, so 400 columns over 2 jobs gives [0, 200) and [200, 400). With more jobs the columns
	/// are interleaved, so with 4 jobs, job 1 draws columns 1, 5, 9 and so on.
	/// </summary>
	private void RenderColumns (object state) {
		int thread = (int) state;
		int first, last, stride;
		if (threadCount <= 2) {
			first = (int) (imageWidth * ((float) thread / threadCount));
			last = (int) (imageWidth * ((float) (thread + 1) / threadCount));
			stride = 1;
		}
		else {
			first = thread;
			last = imageWidth;
			stride = threadCount;
		}
		
		// Normals cached in the previous frame may be out of date, because the voxels or the scale
		// can change between frames.
		normalCaches[thread].Clear();
		
		
		// This is the bottom-left corner of the image plane. In perspective it is a direction
		// relative to the camera, one unit along -forward; in orthographic it is a point on a
		// plane through rayOrigin, and all rays share one direction.
		Vector3 start = -0.5f * viewWidth * right - 0.5f * viewHeight * up + (perspective ? -forward : rayOrigin);
		Vector3 columnStep = viewWidth / imageWidth * right;
		Vector3 rowStep = viewHeight / imageHeight * up;
		
		float startX = start.X;
		float startY = start.Y;
		float startZ = start.Z;
		float columnStepX = columnStep.X;
		float columnStepY = columnStep.Y;
		float columnStepZ = columnStep.Z;
		float rowStepX = rowStep.X;
		float rowStepY = rowStep.Y;
		float rowStepZ = rowStep.Z;
		
		if (quickRender) {
			long address;
			for (int column = first; column < last; column += stride) {
				// The address starts one full row past the last and moves up a row before each
				// write, so the bottom of the image plane lands in the bitmap's bottom row, since
				// bitmap rows run top to bottom while up points up. Each row is taken to be
				// exactly imageWidth*4 bytes.
				address = scan0.ToInt64() + 4 * (column + imageWidth * imageHeight);
				
				float columnIndex = column;
				float x = startX + columnIndex * columnStepX;
				float y = startY + columnIndex * columnStepY;
				float z = startZ + columnIndex * columnStepZ;
				
				for (int row = 0; row < imageHeight; row++) {
					address -= imageWidth * 4;
					
					// The row step is added before the trace, so the first sample sits one row
					// step above the corner and each later one a step above the previous.
					Marshal.WriteInt32((IntPtr) address, (int) TraceRayQuick(rayOrigin, new Vector3(x += rowStepX, y += rowStepY, z += rowStepZ), thread).PackedValue);
				}
			}
		}
		else if (perspective) {
			long address;
			for (int column = first; column < last; column += stride) {
				address = scan0.ToInt64() + 4 * (column + imageWidth * imageHeight);
				
				float columnIndex = column;
				float x = startX + columnIndex * columnStepX;
				float y = startY + columnIndex * columnStepY;
				float z = startZ + columnIndex * columnStepZ;
				
				for (int row = 0; row < imageHeight; row++) {
					address -= imageWidth * 4;
					
					Marshal.WriteInt32((IntPtr) address, (int) TraceRay(rayOrigin, new Vector3(x += rowStepX, y += rowStepY, z += rowStepZ), thread).PackedValue);
				}
			}
		}
		else {
			// Near-zero components are replaced with 1e-5 so that the traversal's 1/b terms stay
			// finite; this tilts the direction very slightly.
			Vector3 direction = -forward;
			float minComponent = 1e-05f;
			if (direction.X > -minComponent && direction.X < minComponent) {
				direction.X = minComponent;
			}
			if (direction.Y > -minComponent && direction.Y < minComponent) {
				direction.Y = minComponent;
			}
			if (direction.Z > -minComponent && direction.Z < minComponent) {
				direction.Z = minComponent;
			}
			
			long address;
			for (int column = first; column < last; column += stride) {
				address = scan0.ToInt64() + 4 * (column + imageWidth * imageHeight);
				
				float columnIndex = column;
				float x = startX + columnIndex * columnStepX;
				float y = startY + columnIndex * columnStepY;
				float z = startZ + columnIndex * columnStepZ;
				
				for (int row = 0; row < imageHeight; row++) {
					address -= imageWidth * 4;
					
					Marshal.WriteInt32((IntPtr) address, (int) TraceRay(new Vector3(x += rowStepX, y += rowStepY, z += rowStepZ), direction, thread).PackedValue);
				}
			}
		}
		
		// This tells RenderWorker that all of this job's columns are written.
		doneEvents[thread].Set();
	}
	
	
	/// <summary>
	/// This is the full tracer for one ray that starts at a with direction b. It pushes layers
	/// front to back as it walks the cells (translucent runs, slice overlay, grid, cursor, opaque
	/// surface, bounds), then adds the selection frame and composites the stack over the
	/// background. While nothing needs stacking it returns the first opaque colour directly.
	/// </summary>
	private Color TraceRay (Vector3 a, Vector3 b, int thread) {
		// The direct return is off whenever a selection exists, because the selection pass needs
		// the layer stack and the hit distance.
		bool singleHit = !hasSelection;
		float distance = 0f;
		float entryDistance = 0f;
		float sliceDistance = -1f;
		Stack<ColorLayer> layers = layerStacks[thread];
		bool traverse = true;
		
		// A ray whose start may lie outside the range is first clipped against the clip box with
		// the slab method, which narrows [tNear, tFar] one axis at a time.
		if (perspective && cameraOutside || a.X < minX || a.X >= maxX || a.Y < minY || a.Y >= maxY || a.Z < minZ || a.Z >= maxZ) {
			float tNear = 0f;
			float tFar = float.MaxValue;
			bool missed = false;
			
			// A ray parallel to this axis either lies between the two planes along its whole
			// length or misses the box.
			if (Math.Abs(b.X) < 1e-06f) {
				if (a.X < boundsMin.X || a.X > boundsMax.X) {
					missed = true;
				}
			}
			else {
				float inverse = 1f / b.X;
				float t1 = (boundsMin.X - a.X) * inverse;
				float t2 = (boundsMax.X - a.X) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					missed = true;
				}
			}
			
			if (!missed) {
				if (Math.Abs(b.Y) < 1e-06f) {
					if (a.Y < boundsMin.Y || a.Y > boundsMax.Y) {
						missed = true;
					}
				}
				else {
					float inverse = 1f / b.Y;
					float t1 = (boundsMin.Y - a.Y) * inverse;
					float t2 = (boundsMax.Y - a.Y) * inverse;
					
					if (t1 > t2) {
						if (t2 > tNear) {
							tNear = t2;
						}
						
						if (t1 < tFar) {
							tFar = t1;
						}
					}
					else {
						if (t1 > tNear) {
							tNear = t1;
						}
						
						if (t2 < tFar) {
							tFar = t2;
						}
					}
					
					if (tNear > tFar) {
						missed = true;
					}
				}
			}
			
			if (!missed) {
				if (Math.Abs(b.Z) < 1e-06f) {
					if (a.Z < boundsMin.Z || a.Z > boundsMax.Z) {
						missed = true;
					}
				}
				else {
					float inverse = 1f / b.Z;
					float t1 = (boundsMin.Z - a.Z) * inverse;
					float t2 = (boundsMax.Z - a.Z) * inverse;
					
					if (t1 > t2) {
						if (t2 > tNear) {
							tNear = t2;
						}
						
						if (t1 < tFar) {
							tFar = t1;
						}
					}
					else {
						if (t1 > tNear) {
							tNear = t1;
						}
						
						if (t2 < tFar) {
							tFar = t2;
						}
					}
					
					if (tNear > tFar) {
						missed = true;
					}
				}
			}
			
			// A miss leaves distance at float.MaxValue or at the bounds wall's distance, so the
			// selection pass below is not cut short by a surface.
			if (missed) {
				if (singleHit) {
					return drawFullBounds && showBounds ? TraceBounds(a, b, ref distance) : backgroundColor;
				}
				
				if (drawFullBounds && showBounds) {
					layers.Push(new ColorLayer(TraceBounds(a, b, ref distance), 0f));
				}
				else {
					distance = float.MaxValue;
				}
				
				traverse = false;
			}
			else {
				// The start is moved just past the entry face so that truncation to int picks the
				// first cell inside. entryDistance keeps the skipped length for perspective line
				// widths and for the selection pass.
				entryDistance = tNear + 1e-06f;
				a += b * entryDistance;
			}
		}
		
		
		if (traverse) {
			int x = (int) a.X;
			int y = (int) a.Y;
			int z = (int) a.Z;
			int face = 0;
			
			bool inBlend = false;
			float blendStart = 0f;
			uint blendColor = backgroundColor.PackedValue;
			bool inside = false;
			
			int stepX;
			int stepY;
			int stepZ;
			float tMaxX;
			float tMaxY;
			float tMaxZ;
			float tDeltaX;
			float tDeltaY;
			float tDeltaZ;
			int endX;
			int endY;
			int endZ;
			// This is the usual grid traversal setup: tDelta is the ray length per cell on an
			// axis, and tMax is the length to the first boundary crossing. For a.X = 2.3 and b.X =
			// 0.5, tDeltaX is 2 and tMaxX is (3 - 2.3) * 2 = 1.4. end is the first index outside
			// the range in the step direction.
			if (b.X < 0f) {
				stepX = -1;
				tDeltaX = -1f / b.X;
				tMaxX = ((int) a.X - a.X) * -tDeltaX;
				endX = beforeMinX;
			}
			else {
				stepX = 1;
				tDeltaX = 1f / b.X;
				tMaxX = ((int) a.X + 1 - a.X) * tDeltaX;
				endX = maxX;
			}
			if (b.Y < 0f) {
				stepY = -1;
				tDeltaY = -1f / b.Y;
				tMaxY = ((int) a.Y - a.Y) * -tDeltaY;
				endY = beforeMinY;
			}
			else {
				stepY = 1;
				tDeltaY = 1f / b.Y;
				tMaxY = ((int) a.Y + 1 - a.Y) * tDeltaY;
				endY = maxY;
			}
			if (b.Z < 0f) {
				stepZ = -1;
				tDeltaZ = -1f / b.Z;
				tMaxZ = ((int) a.Z - a.Z) * -tDeltaZ;
				endZ = beforeMinZ;
			}
			else {
				stepZ = 1;
				tDeltaZ = 1f / b.Z;
				tMaxZ = ((int) a.Z + 1 - a.Z) * tDeltaZ;
				endZ = maxZ;
			}
			
			// This steps back one cell along the axis whose last crossing before the start was the
			// latest. The loop's first step then re-enters the start cell through that face, which
			// sets face and the entry distance for it.
			if (tMaxX - tDeltaX > tMaxY - tDeltaY) {
				if (tMaxX - tDeltaX > tMaxZ - tDeltaZ) {
					x -= stepX;
					tMaxX -= tDeltaX;
				}
				else {
					z -= stepZ;
					tMaxZ -= tDeltaZ;
				}
			}
			else {
				if (tMaxY - tDeltaY > tMaxZ - tDeltaZ) {
					y -= stepY;
					tMaxY -= tDeltaY;
				}
				else {
					z -= stepZ;
					tMaxZ -= tDeltaZ;
				}
			}
			
			// Each pass steps to the next cell along the axis with the nearest crossing and
			// records that axis in face (1 = X, 2 = Y, 3 = Z). After the step, tMax - tDelta on
			// that axis is the distance at which the ray entered the cell.
			while (true) {
				if (tMaxX < tMaxY) {
					if (tMaxX < tMaxZ) {
						x += stepX;
						face = 1;
						
						// On leaving the range, the exit is drawn when bounds are shown: either as
						// the far wall of the whole grid through TraceBounds or, when
						// sliceVisibility is Nothing, in the colour of the crossed axis. The three
						// other exits below follow the same pattern.
						if (x == endX) {
							if (singleHit) {
								return showBounds ? (drawFullBounds ? TraceBounds(a, b, ref distance) : xAxisColor) : backgroundColor;
							}
							
							if (showBounds) {
								if (drawFullBounds) {
									layers.Push(new ColorLayer(TraceBounds(a, b, ref distance), 0f));
								}
								else {
									// tMaxX has not been advanced yet, so it is the distance of
									// the wall just crossed.
									distance = tMaxX;
									layers.Push(xAxisLayer);
								}
							}
							else {
								distance = float.MaxValue;
							}
							
							break;
						}
						
						tMaxX += tDeltaX;
					}
					else {
						z += stepZ;
						face = 3;
						
						if (z == endZ) {
							if (singleHit) {
								return showBounds ? (drawFullBounds ? TraceBounds(a, b, ref distance) : zAxisColor) : backgroundColor;
							}
							
							if (showBounds) {
								if (drawFullBounds) {
									layers.Push(new ColorLayer(TraceBounds(a, b, ref distance), 0f));
								}
								else {
									distance = tMaxZ;
									layers.Push(zAxisLayer);
								}
							}
							else {
								distance = float.MaxValue;
							}
							
							break;
						}
						
						tMaxZ += tDeltaZ;
					}
				}
				else {
					if (tMaxY < tMaxZ) {
						y += stepY;
						face = 2;
						
						if (y == endY) {
							if (singleHit) {
								return showBounds ? (drawFullBounds ? TraceBounds(a, b, ref distance) : yAxisColor) : backgroundColor;
							}
							
							if (showBounds) {
								if (drawFullBounds) {
									layers.Push(new ColorLayer(TraceBounds(a, b, ref distance), 0f));
								}
								else {
									distance = tMaxY;
									layers.Push(yAxisLayer);
								}
							}
							else {
								distance = float.MaxValue;
							}
							
							break;
						}
						
						tMaxY += tDeltaY;
					}
					else {
						z += stepZ;
						face = 3;
						
						if (z == endZ) {
							if (singleHit) {
								return showBounds ? (drawFullBounds ? TraceBounds(a, b, ref distance) : zAxisColor) : backgroundColor;
							}
							
							if (showBounds) {
								if (drawFullBounds) {
									layers.Push(new ColorLayer(TraceBounds(a, b, ref distance), 0f));
								}
								else {
									distance = tMaxZ;
									layers.Push(zAxisLayer);
								}
							}
							else {
								distance = float.MaxValue;
							}
							
							break;
						}
						
						tMaxZ += tDeltaZ;
					}
				}
				
				// After the entry nudge and the step back, the first cells may still lie outside
				// the range, and they are skipped until the ray first gets inside. Leaving the
				// range again ends the loop, so the test is not needed after that.
				if (!inside) {
					if (x < minX || x >= maxX || y < minY || y >= maxY || z < minZ || z >= maxZ) {
						continue;
					}
					
					inside = true;
				}
				
				// The hovered voxel is drawn only as a frame around each face; a hit inside the
				// inner rectangle falls through to the normal shading.
				if (showSlice && x == cursor.X && y == cursor.Y && z == cursor.Z) {
					bool onFrame;
					if (face == 1) {
						distance = tMaxX - tDeltaX;
						Vector3 hit = a + distance * b;
						onFrame = !(hit.Y >= cursorInnerMin.Y && hit.Y <= cursorInnerMax.Y && hit.Z >= cursorInnerMin.Z && hit.Z <= cursorInnerMax.Z);
					}
					else if (face == 2) {
						distance = tMaxY - tDeltaY;
						Vector3 hit = a + distance * b;
						onFrame = !(hit.X >= cursorInnerMin.X && hit.X <= cursorInnerMax.X && hit.Z >= cursorInnerMin.Z && hit.Z <= cursorInnerMax.Z);
					}
					else {
						distance = tMaxZ - tDeltaZ;
						Vector3 hit = a + distance * b;
						onFrame = !(hit.X >= cursorInnerMin.X && hit.X <= cursorInnerMax.X && hit.Y >= cursorInnerMin.Y && hit.Y <= cursorInnerMax.Y);
					}
					
					if (onFrame) {
						if (singleHit) {
							return cursorColor;
						}
						
						layers.Push(cursorLayer);
						break;
					}
				}
				
				if (drawSliceGrid) {
					bool onGrid = false;
					if (face == 1) {
						// On the slice axis two cells are tested, so that lines appear on both
						// faces of the slice layer: entering the slice cell crosses one face, and
						// entering the next cell, sliceIndex + step, crosses the other.
						if (sliceAxis == Axis.X && (x == sliceIndex || x == sliceIndex + stepX) || sliceAxis == Axis.Y && y == sliceIndex || sliceAxis == Axis.Z && z == sliceIndex) {
							distance = tMaxX - tDeltaX;
							Vector3 hit = a + distance * b - new Vector3(x, y, z);
							// In perspective a line must grow with distance to keep the same width
							// on screen, and entryDistance is added because distance is measured
							// from the moved start.
							float lineWidth = perspective ? (entryDistance + distance) * lineThickness : lineThickness;
							if (uniformScale) {
								float limit = 1f - lineWidth;
								onGrid = !(hit.Y >= lineWidth && hit.Y <= limit && hit.Z >= lineWidth && hit.Z <= limit);
							}
							else {
								onGrid = !(hit.Y >= lineWidth / voxelScale.Y && hit.Y <= 1f - lineWidth / voxelScale.Y && hit.Z >= lineWidth / voxelScale.Z && hit.Z <= 1f - lineWidth / voxelScale.Z);
							}
						}
					}
					else if (face == 2) {
						if (sliceAxis == Axis.X && x == sliceIndex || sliceAxis == Axis.Y && (y == sliceIndex || y == sliceIndex + stepY) || sliceAxis == Axis.Z && z == sliceIndex) {
							distance = tMaxY - tDeltaY;
							Vector3 hit = a + distance * b - new Vector3(x, y, z);
							float lineWidth = perspective ? (entryDistance + distance) * lineThickness : lineThickness;
							if (uniformScale) {
								float limit = 1f - lineWidth;
								onGrid = !(hit.X >= lineWidth && hit.X <= limit && hit.Z >= lineWidth && hit.Z <= limit);
							}
							else {
								onGrid = !(hit.X >= lineWidth / voxelScale.X && hit.X <= 1f - lineWidth / voxelScale.X && hit.Z >= lineWidth / voxelScale.Z && hit.Z <= 1f - lineWidth / voxelScale.Z);
							}
						}
					}
					else {
						if (sliceAxis == Axis.X && x == sliceIndex || sliceAxis == Axis.Y && y == sliceIndex || sliceAxis == Axis.Z && (z == sliceIndex || z == sliceIndex + stepZ)) {
							distance = tMaxZ - tDeltaZ;
							Vector3 hit = a + distance * b - new Vector3(x, y, z);
							float lineWidth = perspective ? (entryDistance + distance) * lineThickness : lineThickness;
							if (uniformScale) {
								float limit = 1f - lineWidth;
								onGrid = !(hit.X >= lineWidth && hit.X <= limit && hit.Y >= lineWidth && hit.Y <= limit);
							}
							else {
								onGrid = !(hit.X >= lineWidth / voxelScale.X && hit.X <= 1f - lineWidth / voxelScale.X && hit.Y >= lineWidth / voxelScale.Y && hit.Y <= 1f - lineWidth / voxelScale.Y);
							}
						}
					}
					
					if (onGrid) {
						if (singleHit) {
							return gridColor;
						}
						
						layers.Push(gridLayer);
						break;
					}
				}
				
				// Outside a translucent run, an opaque cell ends the ray, while a translucent one
				// starts a run that remembers its colour and entry distance.
				if (!inBlend) {
					byte alpha = voxels[x, y, z].A;
					if (alpha == 255) {
						if (face == 1) {
							distance = tMaxX - tDeltaX;
						}
						else if (face == 2) {
							distance = tMaxY - tDeltaY;
						}
						else {
							distance = tMaxZ - tDeltaZ;
						}
						
						if (shrinkVoxels) {
							Vector3 hit = a + distance * b - new Vector3(x, y, z);
							// With shrunk voxels, a hit outside the kept face area misses the
							// cube, so the ray continues to the cells behind it.
							if ((face == 1 && (hit.Y < faceInsetMin || hit.Y > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 2 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 3 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Y < faceInsetMin || hit.Y > faceInsetMax))) {
								continue;
							}
						}
						
						if (singleHit) {
							// The signed face, axis times step, picks the normal from faceNormals:
							// stepping +X gives 1 and a -X normal facing the viewer.
							return ShadeVoxel(new VoxelCoord(x, y, z), face * (face == 1 ? stepX : (face == 2 ? stepY : stepZ)), a + distance * b, thread);
						}
						
						layers.Push(new ColorLayer(ShadeVoxel(new VoxelCoord(x, y, z), face * (face == 1 ? stepX : (face == 2 ? stepY : stepZ)), a + distance * b, thread), 0f));
						break;
					}
					else if (alpha != 0) {
						if (face == 1) {
							distance = tMaxX - tDeltaX;
						}
						else if (face == 2) {
							distance = tMaxY - tDeltaY;
						}
						else {
							distance = tMaxZ - tDeltaZ;
						}
						
						if (shrinkVoxels) {
							Vector3 hit = a + distance * b - new Vector3(x, y, z);
							if ((face == 1 && (hit.Y < faceInsetMin || hit.Y > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 2 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 3 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Y < faceInsetMin || hit.Y > faceInsetMax))) {
								continue;
							}
						}
						
						inBlend = true;
						blendStart = distance;
						blendColor = voxels[x, y, z].PackedValue;
						// A run blends with whatever lies behind it, so the direct return is no
						// longer possible for this ray.
						singleHit = false;
					}
				}
				else if (voxels[x, y, z].PackedValue != blendColor) {
					byte alpha;
					if (face == 1) {
						distance = tMaxX - tDeltaX;
					}
					else if (face == 2) {
						distance = tMaxY - tDeltaY;
					}
					else {
						distance = tMaxZ - tDeltaZ;
					}
					alpha = voxels[x, y, z].A;
					layers.Push(new ColorLayer(new Color(blendColor), (float) Math.Pow((255 - (byte) (blendColor >> 24)) / 255f, distance - blendStart)));
					
					// A hit outside the kept face area of the next cell counts as empty, which
					// ends the run.
					if (shrinkVoxels && alpha != 0) {
						Vector3 hit = a + distance * b - new Vector3(x, y, z);
						if ((face == 1 && (hit.Y < faceInsetMin || hit.Y > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 2 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Z < faceInsetMin || hit.Z > faceInsetMax)) || (face == 3 && (hit.X < faceInsetMin || hit.X > faceInsetMax || hit.Y < faceInsetMin || hit.Y > faceInsetMax))) {
							alpha = 0;
						}
					}
					
					// The next cell decides what follows: an empty cell ends the run, an opaque
					// one ends the ray, and another translucent colour starts a new run at this
					// distance.
					if (alpha == 0) {
						inBlend = false;
					}
					else {
						if (alpha == 255) {
							inBlend = false;
							layers.Push(new ColorLayer(ShadeVoxel(new VoxelCoord(x, y, z), face * (face == 1 ? stepX : (face == 2 ? stepY : stepZ)), a + distance * b, thread), 0f));
							break;
						}
						
						blendStart = distance;
						blendColor = voxels[x, y, z].PackedValue;
					}
				}
				
				// Overlay mode tints the slice with sliceLayer where the ray enters the slice's
				// cells across the slice axis. Any open run is closed here first so that the tint
				// is stacked in depth order, and the run then restarts behind it.
				if (drawSliceOverlay && (sliceAxis == Axis.X && x == sliceIndex && face == 1 || (sliceAxis == Axis.Y && y == sliceIndex && face == 2) || (sliceAxis == Axis.Z && z == sliceIndex && face == 3))) {
					if (inBlend) {
						if (face == 1) {
							distance = tMaxX - tDeltaX;
						}
						else if (face == 2) {
							distance = tMaxY - tDeltaY;
						}
						else {
							distance = tMaxZ - tDeltaZ;
						}
						
						layers.Push(new ColorLayer(new Color(blendColor), (float) Math.Pow((255 - (byte) (blendColor >> 24)) / 255f, distance - blendStart)));
						blendStart = distance;
					}
					
					singleHit = false;
					layers.Push(sliceLayer);
					
					// The slice's depth is kept so that the selection pass can tell whether the
					// frame lies in front of the overlay.
					if (hasSelection) {
						if (face == 1) {
							sliceDistance = tMaxX - tDeltaX;
						}
						else if (face == 2) {
							sliceDistance = tMaxY - tDeltaY;
						}
						else {
							sliceDistance = tMaxZ - tDeltaZ;
						}
					}
				}
			}
			
			// A run still open when the loop ends extends to tMax on the last stepped axis. It
			// goes beneath an opaque top layer, which lies farther away, but on top of a weighted
			// layer, which was pushed earlier and lies nearer; the top of the stack is composited
			// first, as the farthest.
			if (inBlend) {
				if (face == 1) {
					distance = tMaxX;
				}
				else if (face == 2) {
					distance = tMaxY;
				}
				else {
					distance = tMaxZ;
				}
				
				ColorLayer last = new ColorLayer(new Color(blendColor), (float) Math.Pow((255 - (byte) (blendColor >> 24)) / 255f, distance - blendStart));
				if (layers.Count != 0) {
					ColorLayer top = layers.Pop();
					if (top.Weight == 0f) {
						layers.Push(last);
						layers.Push(top);
					}
					else {
						layers.Push(top);
						layers.Push(last);
					}
				}
				else {
					layers.Push(last);
				}
			}
		}
		
		
		// The selection box is intersected separately. The first cast starts far in front of a
		// along the ray; if that misses the frame or lands behind the viewer, a second cast from
		// far behind finds the back face. The 10000 offset starts each cast well outside the box.
		if (hasSelection) {
			Vector3 origin = a - 10000f * b;
			Vector3 direction = b;
			bool fromFront = true;
			
			while (true) {
				// side records which axis set tNear, and so which face of the box was hit.
				int side = 0;
				float tNear = 0f;
				float tFar = float.MaxValue;
				
				if (Math.Abs(direction.X) < 1e-06f) {
					if (origin.X < selectionMin.X || origin.X > selectionMax.X) {
						break;
					}
				}
				else {
					float inverse = 1f / direction.X;
					float t1 = (selectionMin.X - origin.X) * inverse;
					float t2 = (selectionMax.X - origin.X) * inverse;
					
					if (t1 > t2) {
						if (t2 > tNear) {
							side = 1;
							tNear = t2;
						}
						
						if (t1 < tFar) {
							tFar = t1;
						}
					}
					else {
						if (t1 > tNear) {
							side = 1;
							tNear = t1;
						}
						
						if (t2 < tFar) {
							tFar = t2;
						}
					}
					
					if (tNear > tFar) {
						break;
					}
				}
				
				if (Math.Abs(direction.Y) < 1e-06f) {
					if (origin.Y < selectionMin.Y || origin.Y > selectionMax.Y) {
						break;
					}
				}
				else {
					float inverse = 1f / direction.Y;
					float t1 = (selectionMin.Y - origin.Y) * inverse;
					float t2 = (selectionMax.Y - origin.Y) * inverse;
					
					if (t1 > t2) {
						if (t2 > tNear) {
							side = 2;
							tNear = t2;
						}
						
						if (t1 < tFar) {
							tFar = t1;
						}
					}
					else {
						if (t1 > tNear) {
							side = 2;
							tNear = t1;
						}
						
						if (t2 < tFar) {
							tFar = t2;
						}
					}
					
					if (tNear > tFar) {
						break;
					}
				}
				
				if (Math.Abs(direction.Z) < 1e-06f) {
					if (origin.Z < selectionMin.Z || origin.Z > selectionMax.Z) {
						break;
					}
				}
				else {
					float inverse = 1f / direction.Z;
					float t1 = (selectionMin.Z - origin.Z) * inverse;
					float t2 = (selectionMax.Z - origin.Z) * inverse;
					
					if (t1 > t2) {
						if (t2 > tNear) {
							side = 3;
							tNear = t2;
						}
						
						if (t1 < tFar) {
							tFar = t1;
						}
					}
					else {
						if (t1 > tNear) {
							side = 3;
							tNear = t1;
						}
						
						if (t2 < tFar) {
							tFar = t2;
						}
					}
					
					if (tNear > tFar) {
						break;
					}
				}
				
				Vector3 hit = origin + direction * tNear;
				// Only hits in the border band between the box and its inset box count as frame.
				if ((side == 1 && (hit.Y < selectionInnerMin.Y || hit.Y > selectionInnerMax.Y || hit.Z < selectionInnerMin.Z || hit.Z > selectionInnerMax.Z)) || (side == 2 && (hit.X < selectionInnerMin.X || hit.X > selectionInnerMax.X || hit.Z < selectionInnerMin.Z || hit.Z > selectionInnerMax.Z)) || (side == 3 && (hit.X < selectionInnerMin.X || hit.X > selectionInnerMax.X || hit.Y < selectionInnerMin.Y || hit.Y > selectionInnerMax.Y))) {
					// This converts the cast parameter into a distance from a: tNear - 10000 from
					// the front, and 10000 - tNear from behind.
					tNear = fromFront ? tNear - 10000f : 10000f - tNear;
					
					// A front hit before the skipped entry length lies behind the camera, so it is
					// ignored and the back face is tried.
					if (tNear < -entryDistance) {
						if (!fromFront) {
							break;
						}
						
						origin = a + b * 10000f;
						direction = -b;
						fromFront = false;
						continue;
					}
					
					// The frame is hidden when it lies more than 0.01 behind the surface where the
					// ray stopped.
					if (tNear > distance + 0.01f) {
						break;
					}
					
					// The selection replaces an opaque top layer and sits behind a weighted one.
					// If exactly one layer is left under the top and the frame is not behind the
					// slice, that layer is dropped as well.
					if (layers.Count != 0) {
						ColorLayer top = layers.Pop();
						if (layers.Count == 1 && sliceDistance != -1f && tNear <= sliceDistance + 0.01f) {
							layers.Pop();
						}
						
						if (top.Weight != 0f) {
							layers.Push(top);
						}
					}
					
					layers.Push(selectionLayer);
					break;
				}
				
				// A miss or an inner hit on the front face leads to one try against the back face;
				// the back face gets no further try.
				if (!fromFront) {
					break;
				}
				
				origin = a + b * 10000f;
				direction = -b;
				fromFront = false;
			}
		}
		
		
		// The stack holds the nearest layer at the bottom, so popping mixes from the farthest
		// layer toward the viewer, each tint over the result so far.
		Color result = backgroundColor;
		while (layers.Count != 0) {
			ColorLayer layer = layers.Pop();
			Color tint = layer.Tint;
			float weight = layer.Weight;
			float remaining = 1f - weight;
			result = new Color((byte) (tint.R * remaining + result.R * weight), (byte) (tint.G * remaining + result.G * weight), (byte) (tint.B * remaining + result.B * weight));
		}
		return result;
	}
	
	/// <summary>
	/// This is the fast path for quick render, with no translucency, cursor, selection or bounds.
	/// It returns the first opaque cell, shaded, or the grid colour at the first slice face
	/// entered, and the background otherwise. Each cell is examined before stepping, so no step
	/// back is needed.
	/// </summary>
	private Color TraceRayQuick (Vector3 a, Vector3 b, int thread) {
		int face = 0;
		
		// The slab test runs only when the camera is outside. face keeps the axis whose slab set
		// tNear, so the entry cell is shaded on the right face; with the camera inside, face stays
		// 0 for the first cell.
		if (cameraOutside) {
			float tNear = 0f;
			float tFar = float.MaxValue;
			
			if (Math.Abs(b.X) < 1e-06f) {
				if (a.X < boundsMin.X || a.X > boundsMax.X) {
					return backgroundColor;
				}
			}
			else {
				float inverse = 1f / b.X;
				float t1 = (boundsMin.X - a.X) * inverse;
				float t2 = (boundsMax.X - a.X) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						face = 1;
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						face = 1;
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					return backgroundColor;
				}
			}
			
			if (Math.Abs(b.Y) < 1e-06f) {
				if (a.Y < boundsMin.Y || a.Y > boundsMax.Y) {
					return backgroundColor;
				}
			}
			else {
				float inverse = 1f / b.Y;
				float t1 = (boundsMin.Y - a.Y) * inverse;
				float t2 = (boundsMax.Y - a.Y) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						face = 2;
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						face = 2;
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					return backgroundColor;
				}
			}
			
			if (Math.Abs(b.Z) < 1e-06f) {
				if (a.Z < boundsMin.Z || a.Z > boundsMax.Z) {
					return backgroundColor;
				}
			}
			else {
				float inverse = 1f / b.Z;
				float t1 = (boundsMin.Z - a.Z) * inverse;
				float t2 = (boundsMax.Z - a.Z) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						face = 3;
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						face = 3;
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					return backgroundColor;
				}
			}
			
			a += b * tNear;
		}
		
		
		int x = (int) a.X;
		int y = (int) a.Y;
		int z = (int) a.Z;
		
		int stepX, stepY, stepZ;
		float tMaxX, tMaxY, tMaxZ, tDeltaX, tDeltaY, tDeltaZ;
		int endX, endY, endZ;
		// The end indices here are the last cell inside in each direction, because the bound is
		// tested before stepping.
		if (b.X < 0f) {
			stepX = -1;
			tDeltaX = -1f / b.X;
			tMaxX = ((int) a.X - a.X) * -tDeltaX;
			endX = minX;
		}
		else {
			stepX = 1;
			tDeltaX = 1f / b.X;
			tMaxX = ((int) a.X + 1 - a.X) * tDeltaX;
			endX = lastX;
		}
		if (b.Y < 0f) {
			stepY = -1;
			tDeltaY = -1f / b.Y;
			tMaxY = ((int) a.Y - a.Y) * -tDeltaY;
			endY = minY;
		}
		else {
			stepY = 1;
			tDeltaY = 1f / b.Y;
			tMaxY = ((int) a.Y + 1 - a.Y) * tDeltaY;
			endY = lastY;
		}
		if (b.Z < 0f) {
			stepZ = -1;
			tDeltaZ = -1f / b.Z;
			tMaxZ = ((int) a.Z - a.Z) * -tDeltaZ;
			endZ = minZ;
		}
		else {
			stepZ = 1;
			tDeltaZ = 1f / b.Z;
			tMaxZ = ((int) a.Z + 1 - a.Z) * tDeltaZ;
			endZ = lastZ;
		}
		
		while (true) {
			// tMax - tDelta on the last stepped axis is the distance at which the ray entered this
			// cell; for the entry cell it is at or just before the start.
			if (voxels[x, y, z].A == 255) {
				if (face == 1) {
					return ShadeVoxel(new VoxelCoord(x, y, z), face * stepX, a + (tMaxX - tDeltaX) * b, thread);
				}
				else if (face == 2) {
					return ShadeVoxel(new VoxelCoord(x, y, z), face * stepY, a + (tMaxY - tDeltaY) * b, thread);
				}
				else {
					return ShadeVoxel(new VoxelCoord(x, y, z), face * stepZ, a + (tMaxZ - tDeltaZ) * b, thread);
				}
			}
			
			if (showSlice) {
				if (sliceAxis == Axis.X && x == sliceIndex && face == 1 || (sliceAxis == Axis.Y && y == sliceIndex && face == 2 || sliceAxis == Axis.Z && z == sliceIndex && face == 3)) {
					return gridColor;
				}
			}
			
			if (tMaxX < tMaxY) {
				if (tMaxX < tMaxZ) {
					if (x == endX) {
						return backgroundColor;
					}
					
					x += stepX;
					face = 1;
					tMaxX += tDeltaX;
				}
				else {
					if (z == endZ) {
						return backgroundColor;
					}
					
					z += stepZ;
					face = 3;
					tMaxZ += tDeltaZ;
				}
			}
			else {
				if (tMaxY < tMaxZ) {
					if (y == endY) {
						return backgroundColor;
					}
					
					y += stepY;
					face = 2;
					tMaxY += tDeltaY;
				}
				else {
					if (z == endZ) {
						return backgroundColor;
					}
					
					z += stepZ;
					face = 3;
					tMaxZ += tDeltaZ;
				}
			}
		}
	}
	
	/// <summary>
	/// The hit voxel is shaded according to lightingMode. None returns its colour and Simple scales
	/// it by the axis of the face. The other modes compute a normal, either the face normal or a
	/// smoothed one from the neighbourhood.
	/// </summary>
	private Color ShadeVoxel (VoxelCoord voxel, int face, Vector3 position, int thread) {
		if (lightingMode == LightingMode.None) {
			return voxels[voxel.X, voxel.Y, voxel.Z];
		}
		
		if (lightingMode == LightingMode.Simple) {
			if (face < 0) {
				face *= -1;
			}
			// Y faces keep their colour, X faces are darkened to 0.75, and Z faces, along with
			// face 0, are brightened to 1.25.
			Vector3 shaded = voxels[voxel.X, voxel.Y, voxel.Z].ToVector() * (face == 2 ? 1f : (face == 1 ? 0.75f : 1.25f));
			return shaded.ToColor();
		}
		
		Vector3 normal = Vector3.Zero;
		// The smoothed normal points toward open space: it sums the offsets of every non-opaque or
		// outside cell within normalSmoothing cells on each axis. For radius 1 and a voxel on top
		// of a solid block, the nine cells at dy = +1 give (0, 9, 0) and so the normal (0, 1, 0).
		if (normalSmoothing > 0) {
			if (normalCaches[thread].ContainsKey(voxel)) {
				normal = normalCaches[thread][voxel];
			}
			else {
				int sumX = 0;
				int sumY = 0;
				int sumZ = 0;
				for (int dx = -normalSmoothing; dx <= normalSmoothing; dx++) {
					for (int dy = -normalSmoothing; dy <= normalSmoothing; dy++) {
						for (int dz = -normalSmoothing; dz <= normalSmoothing; dz++) {
							int nx = voxel.X + dx;
							int ny = voxel.Y + dy;
							int nz = voxel.Z + dz;
							
							if (nx >= 0 && nx < width && ny >= 0 && ny < height && nz >= 0 && nz < depth && voxels[nx, ny, nz].A != 255 || (nx < 0 || nx >= width || ny < 0 || ny >= height || nz < 0 || nz >= depth)) {
								sumX += dx;
								sumY += dy;
								sumZ += dz;
							}
						}
					}
				}
				
				// When the offsets cancel, as in a fully enclosed cell or a one-cell sheet, the
				// normal is zero and the lighting terms that depend on it drop out.
				normal = sumX == 0 && sumY == 0 && sumZ == 0 ? Vector3.Zero : new Vector3(sumX, sumY, sumZ).Normalize();
				
				if (!uniformScale) {
					normal = normal / voxelScale;
					normal = normal.Normalize();
				}
				
				// The normal is cached per job for the rest of the frame, so the neighbourhood
				// scan runs at most once per voxel per job.
				normalCaches[thread].Add(voxel, normal);
			}
		}
		else {
			normal = faceNormals[face + 3];
		}
		
		if (lightingMode == LightingMode.Advanced) {
			// forward points toward the camera, so faces turned to the viewer are brightest, and
			// faces at right angles to the view go black.
			return (voxels[voxel.X, voxel.Y, voxel.Z].ToVector() * Math.Max(Vector3.Dot(forward.Normalize(), normal), 0f)).ToColor();
		}
		
		return ApplyLighting(position, normal, voxels[voxel.X, voxel.Y, voxel.Z]);
	}
	
	/// <summary>
	/// This is Blinn-Phong shading with both lights: diffuse comes from the angle to each light,
	/// and specular from the half vector between light and view, counted only for lights in front
	/// of the face. A +Y normal under the key light gets a diffuse factor of 1/sqrt(3), about
	/// 0.577, which is added to the 0.75 ambient.
	/// </summary>
	private Color ApplyLighting (Vector3 position, Vector3 normal, Color color) {
		Vector3 toCamera = rayOrigin - position;
		Vector3 view = toCamera.Normalize();
		Vector3 diffuse = Vector3.Zero;
		Vector3 specular = Vector3.Zero;
		
		// The loop runs over exactly two lights, the number set up in the constructor.
		for (int i = 0; i < 2; i++) {
			Light light = lights[i];
			Vector3 toLight = -light.Direction;
			Vector3 halfway = toLight + view;
			Vector3 halfwayNormal = halfway.Normalize();
			float intensity = Vector3.Dot(toLight, normal);
			if (intensity > 0f) {
				diffuse = diffuse + intensity * light.DiffuseColor;
				specular = specular + (float) Math.Pow(Math.Max(Vector3.Dot(normal, halfwayNormal), 0f), shininess) * light.SpecularColor;
			}
		}
		
		return (color.ToVector() * (ambientColor + diffuse) + specularStrength * specular).ToColor();
	}
	
	/// <summary>
	/// This finds the far wall of the whole grid, ignoring slicing. The ray is cast back from 10000
	/// steps of b ahead, so the first face it meets is the one farthest from the start. It returns
	/// that wall's axis colour and distance from a, or the background and float.MaxValue when the
	/// wall is missed or lies behind the start.
	/// </summary>
	private Color TraceBounds (Vector3 a, Vector3 b, ref float distance) {
		a += 10000f * b;
		b = -b;
		
		int face = 0;
		float tNear = 0f;
		float tFar = float.MaxValue;
		bool missed = false;
		
		if (Math.Abs(b.X) < 1e-06f) {
			if (a.X < 0f || a.X > width) {
				missed = true;
			}
		}
		else {
			float inverse = 1f / b.X;
			float t1 = -a.X * inverse;
			float t2 = (width - a.X) * inverse;
			
			if (t1 > t2) {
				if (t2 > tNear) {
					face = 1;
					tNear = t2;
				}
				
				if (t1 < tFar) {
					tFar = t1;
				}
			}
			else {
				if (t1 > tNear) {
					face = 1;
					tNear = t1;
				}
				
				if (t2 < tFar) {
					tFar = t2;
				}
			}
			
			if (tNear > tFar) {
				missed = true;
			}
		}
		
		if (!missed) {
			if (Math.Abs(b.Y) < 1e-06f) {
				if (a.Y < 0f || a.Y > height) {
					missed = true;
				}
			}
			else {
				float inverse = 1f / b.Y;
				float t1 = -a.Y * inverse;
				float t2 = (height - a.Y) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						face = 2;
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						face = 2;
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					missed = true;
				}
			}
		}
		
		if (!missed) {
			if (Math.Abs(b.Z) < 1e-06f) {
				if (a.Z < 0f || a.Z > depth) {
					missed = true;
				}
			}
			else {
				float inverse = 1f / b.Z;
				float t1 = -a.Z * inverse;
				float t2 = (depth - a.Z) * inverse;
				
				if (t1 > t2) {
					if (t2 > tNear) {
						face = 3;
						tNear = t2;
					}
					
					if (t1 < tFar) {
						tFar = t1;
					}
				}
				else {
					if (t1 > tNear) {
						face = 3;
						tNear = t1;
					}
					
					if (t2 < tFar) {
						tFar = t2;
					}
				}
				
				if (tNear > tFar) {
					missed = true;
				}
			}
		}
		
		if (!missed) {
			distance = 10000f - tNear;
			if (distance >= 0f) {
				return face == 1 ? xAxisColor : (face == 2 ? yAxisColor : zAxisColor);
			}
		}
		
		distance = float.MaxValue;
		return backgroundColor;
	}
	
	
	/// <summary>
	/// This frees the designer components only; the bitmaps and Graphics are released in the
	/// finalizer.
	/// </summary>
	protected override void Dispose (bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	private IContainer components;
	
	/// <summary>
	/// This is designer-style setup: font-based autoscaling and the control name.
	/// </summary>
	private void InitializeComponent () {
		SuspendLayout();
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Name = "ThreeDVisualize";
		ResumeLayout(false);
	}
}
