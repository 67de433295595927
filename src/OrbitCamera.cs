/*
 * Keeps an orbiting camera as a target point plus yaw, pitch and radius, with the eye at the
 * target plus a spherical offset. Input methods change the angles, radius or target, and Update,
 * called once per frame, rebuilds the eye, up vector and matrices from them. A second pair of raw
 * angles collects mouse motion, so snapping can hold an angle without losing that motion. Model
 * size, scale, options and the viewport are read through AppContext on each call.
 */
using System;
using Paint3D.Utilities;

sealed class OrbitCamera
{
	float horAngle;
	float verAngle;
	float radius;
	float rawYaw;
	float rawPitch;
	Vector3 location;
	Vector3 viewLocation;
	Vector3 viewUp;
	Matrix4x4 viewMatrix;
	Matrix4x4 projMatrix;
	/// <summary>
	/// While true, Update keeps the target at the model centre; methods that move the target clear
	/// it, and Reset, SetAngles and SnapAnglesToDiagonal set it.
	/// </summary>
	bool snapped;
	bool originalAngles = true;
	Vector3 walkVector = Vector3.Zero;

	public OrbitCamera()
	{
		Reset();
	}

	public float Yaw
	{
		get
		{
			return horAngle;
		}
		// Wraps by one turn only: −0.5 becomes about 5.783 and 7.0 becomes about 0.717; the Pitch,
		// RawYaw and RawPitch setters follow the same rule.
		private set
		{
			if (value >= 6.283185f)
			{
				value -= 6.283185f;
			}
			else if (value < 0f)
			{
				value += 6.283185f;
			}
			horAngle = value;
		}
	}

	public float Pitch
	{
		get
		{
			return verAngle;
		}
		private set
		{
			if (value >= 6.283185f)
			{
				value -= 6.283185f;
			}
			else if (value < 0f)
			{
				value += 6.283185f;
			}
			verAngle = value;
		}
	}

	public float Radius
	{
		get
		{
			return radius;
		}
		private set
		{
			if (value < 2f)
			{
				value = 2f;
			}
			else if (value > 5000f)
			{
				value = 5000f;
			}
			radius = value;
		}
	}

	float RawYaw
	{
		get
		{
			return rawYaw;
		}
		set
		{
			if (value >= 6.283185f)
			{
				value -= 6.283185f;
			}
			else if (value < 0f)
			{
				value += 6.283185f;
			}
			rawYaw = value;
		}
	}

	float RawPitch
	{
		get
		{
			return rawPitch;
		}
		set
		{
			if (value >= 6.283185f)
			{
				value -= 6.283185f;
			}
			else if (value < 0f)
			{
				value += 6.283185f;
			}
			rawPitch = value;
		}
	}

	public Vector3 Position
	{
		get
		{
			return location;
		}
	}

	public Vector3 Target
	{
		get
		{
			return viewLocation;
		}
	}

	public Vector3 Up
	{
		get
		{
			return viewUp;
		}
	}

	public Matrix4x4 ViewMatrix
	{
		get
		{
			return viewMatrix;
		}
	}

	public Matrix4x4 ProjectionMatrix
	{
		get
		{
			return projMatrix;
		}
	}

	public Vector3 MoveDirection
	{
		set
		{
			walkVector = value;
		}
		get
		{
			return walkVector;
		}
	}

	/// <summary>
	/// The radius is 1.5 times the scaled model diagonal, clamped to [2, 5000]: a 10×10×10 model at
	/// scale 1 gives about 25.98.
	/// </summary>
	public void Reset()
	{
		Yaw = 4.712389f;
		Pitch = 1.570796f;
		Radius = 1.5f * (AppContext.GetDocument().GetModelSize().ToVector3() * AppContext.GetDocument().GetScale()).Length();
		RawYaw = Yaw;
		RawPitch = Pitch;
		snapped = false;
		originalAngles = true;
	}

	public void Zoom(float mouseWheelClicks)
	{
		Radius *= (float)Math.Pow(AppContext.GetOptions().CameraZoomFactor, mouseWheelClicks);
	}

	public void LookAtBlock(VoxelCoord current)
	{
		viewLocation = current.ToVector3() + new Vector3(0.5f);
		CalculateAnglesFromView();
		originalAngles = false;
	}

	public void OrbitBlock(VoxelCoord current)
	{
		location = current.ToVector3() + new Vector3(0.5f);
		CalculateAnglesFromView();
		originalAngles = false;
	}

	/// <summary>
	/// Raw angles fall by delta / CameraMouseSensitivity, so a larger sensitivity turns more
	/// slowly. With snapping, each multiple of the interval up to just past 2π captures an angle
	/// within the threshold: at 45° and 5°, yaw 0.80 rad (about 45.8°) becomes π/4.
	/// </summary>
	public void RotateByMouse(int x, int y, bool snap)
	{
		if (AppContext.GetOptions().CameraInvertMouseY)
		{
			y *= -1;
		}
		// Ending a snap restarts the raw angles from the snapped ones, so the view does not jump
		// back.
		if ((snapped) && !snap)
		{
			RawYaw = Yaw;
			RawPitch = Pitch;
			snapped = false;
		}
		RawYaw -= x / AppContext.GetOptions().CameraMouseSensitivity;
		RawPitch -= y / AppContext.GetOptions().CameraMouseSensitivity;
		Yaw = RawYaw;
		Pitch = RawPitch;
		if (snap)
		{
			float interval = MathHelper.DegreesToRadians(AppContext.GetOptions().CameraSnapInterval);
			float threshold = MathHelper.DegreesToRadians(AppContext.GetOptions().CameraSnapThreshold);
			for (int i = 0; i <= (int)(6.283185f / interval) + 1; i++)
			{
				float angle = i * interval;
				float minAngle = Math.Max(angle - threshold, 0f);
				float maxAngle = Math.Min(angle + threshold, 6.283185f);
				if ((maxAngle > 0f) && (minAngle < 6.283185f))
				{
					if ((Yaw >= minAngle) && (Yaw <= maxAngle))
					{
						Yaw = angle;
					}
					if ((Pitch >= minAngle) && (Pitch <= maxAngle))
					{
						Pitch = angle;
					}
				}
			}
			snapped = true;
		}
	}

	public void PanByMouse(int ox, int oy, int cx, int cy)
	{
		Viewport viewport = AppContext.GetMainForm().viewport;
		if (AppContext.GetOptions().GetProjection() == ProjectionKind.Perspective)
		{
			// Points a fraction Radius / 10000 along each near-to-far ray lie roughly at the
			// target's depth, given the 1 to 10000 clip range, so the target follows the cursor.
			Vector3 startNear = viewport.ScreenToWorld(ox, oy, 0f, ProjectionMatrix, ViewMatrix);
			Vector3 startFar = viewport.ScreenToWorld(ox, oy, 1f, ProjectionMatrix, ViewMatrix);
			Vector3 endNear = viewport.ScreenToWorld(cx, cy, 0f, ProjectionMatrix, ViewMatrix);
			Vector3 endFar = viewport.ScreenToWorld(cx, cy, 1f, ProjectionMatrix, ViewMatrix);
			Vector3 startDir = startFar - startNear;
			Vector3 endDir = endFar - endNear;
			Vector3 startPoint = startNear + Radius / 10000f * startDir;
			Vector3 endPoint = endNear + Radius / 10000f * endDir;
			viewLocation += (endPoint - startPoint) * AppContext.GetDocument().GetScale();
		}
		else
		{
			Vector3 startFar = viewport.ScreenToWorld(ox, oy, 1f, ProjectionMatrix, ViewMatrix);
			Vector3 endFar = viewport.ScreenToWorld(cx, cy, 1f, ProjectionMatrix, ViewMatrix);
			viewLocation += (endFar - startFar) * AppContext.GetDocument().GetScale();
		}
		originalAngles = false;
	}

	/// <summary>
	/// The eye is fixed before rotating and the target is recomputed after, so the camera turns in
	/// place.
	/// </summary>
	public void UpdateOrbitFromMouse(int x, int y, bool snap)
	{
		CalculateLocation(false);
		RotateByMouse(x, y, snap);
		CalculateLocation(true);
		originalAngles = false;
	}

	void Strafe(float timeElapsed)
	{
		float speed = timeElapsed / 1000f * AppContext.GetOptions().CameraWalkSpeed;
		Vector3 direction = MoveDirection.Normalize();
		if (AppContext.GetOptions().WalkModeSetting == MovementMode.FirstPerson)
		{
			Vector3 frontView;
			frontView = viewLocation - location;
			frontView.Z = 0f;
			// When looking straight down the flattened forward vector is near zero, and Normalize
			// would divide by zero, so it is replaced by zero.
			frontView = (frontView.Length() < 1E-05f) ? Vector3.Zero : frontView.Normalize();
			Vector3 sideView = -Vector3.Cross(viewUp, frontView);
			sideView.Z = 0f;
			sideView = (sideView.Length() < 1E-05f) ? Vector3.Zero : sideView.Normalize();
			direction = sideView * direction.X + frontView * direction.Y + Vector3.UnitZ * direction.Z;
		}
		else if (AppContext.GetOptions().WalkModeSetting == MovementMode.Noclip)
		{
			Vector3 backView = (location - viewLocation).Normalize();
			Vector3 sideView = Vector3.Cross(viewUp, backView).Normalize();
			Vector3 upView = Vector3.Cross(backView, sideView).Normalize();
			direction = sideView * direction.X + -backView * direction.Y + upView * direction.Z;
		}
		// Checks reach one unit past the step. On a hit, X is dropped if X alone hits, Y if X and
		// Y together hit, then Z if the rest still hits, so movement slides along walls.
		if (AppContext.GetOptions().CameraCheckCollisions && HitsSolidBlock(Position, Position + (speed + 1f) * direction))
		{
			if (HitsSolidBlock(Position, Position + (speed + 1f) * new Vector3(direction.X, 0f, 0f)))
			{
				direction.X = 0f;
			}
			if (HitsSolidBlock(Position, Position + (speed + 1f) * new Vector3(direction.X, direction.Y, 0f)))
			{
				direction.Y = 0f;
			}
			if (HitsSolidBlock(Position, Position + (speed + 1f) * direction))
			{
				direction.Z = 0f;
			}
		}
		// Only the target moves; Update then recomputes the eye from it.
		viewLocation += speed * direction;
		originalAngles = false;
	}

	static bool HitsSolidBlock(Vector3 start, Vector3 end)
	{
		// Samples every 1/40 unit; a zero length makes Normalize produce NaN and the loop
		// condition then fails at once.
		Vector3 step = (end - start).Normalize() / 40f;
		Vector3 current = start;
		while ((step.X >= 0f ? current.X <= end.X : current.X >= end.X)
			&& (step.Y >= 0f ? current.Y <= end.Y : current.Y >= end.Y)
			&& (step.Z >= 0f ? current.Z <= end.Z : current.Z >= end.Z))
		{
			VoxelCoord block = current.Floor();
			if (AppContext.GetDocument().IsInBounds(block) && AppContext.GetDocument().GetVoxel(block).A == 255)
			{
				return true;
			}
			current += step;
		}
		return false;
	}

	/// <summary>
	/// Yaw is atan2(y, x) and pitch is acos(z) of the eye − target offset, with pitch measured from
	/// +Z: offset (0, −5, 0) gives yaw 3π/2 after wrapping, pitch π/2 and radius 5.
	/// </summary>
	void CalculateAnglesFromView()
	{
		Vector3 dir = location - viewLocation;
		Radius = dir.Length();
		dir /= dir.Length();
		float newHorAngle = (float)Math.Atan2(dir.Y, dir.X);
		float newVerAngle = (float)Math.Acos(dir.Z);
		// An upside-down camera stores −pitch and yaw + π; CalculateLocation undoes this for pitch
		// in [π, 2π], giving the same offset with up flipped.
		if (viewUp.Z < 0f)
		{
			newVerAngle = -newVerAngle;
			newHorAngle += 3.141593f;
		}
		Yaw = newHorAngle;
		Pitch = newVerAngle;
		RawYaw = newHorAngle;
		RawPitch = newVerAngle;
		snapped = false;
	}

	public void SetAngles(float yaw, float pitch)
	{
		Yaw = yaw;
		Pitch = pitch;
		RawYaw = Yaw;
		RawPitch = Pitch;
		originalAngles = true;
	} 

	/// <summary>
	/// Yaw moves to the middle of its quarter turn (π/4, 3π/4, 5π/4 or 7π/4); pitch moves to one
	/// value per quarter, each the same distance from the nearest multiple of π.
	/// </summary>
	public void SnapAnglesToDiagonal()
	{
		if ((Pitch >= 0f) && (Pitch < 1.570796f))
		{
			Pitch = 0.95531636f;
		}
		else if ((Pitch >= 1.570796f) && (Pitch < 3.141593f))
		{
			Pitch = 2.1862757f;
		}
		else if ((Pitch >= 3.141593f) && (Pitch < 4.712389f))
		{
			Pitch = 4.0969095f;
		}
		else if ((Pitch >= 4.712389f) && (Pitch < 6.283185f))
		{
			Pitch = 5.3278685f;
		}
		if ((Yaw >= 0f) && (Yaw < 1.570796f))
		{
			Yaw = 0.7853982f;
		} 
		else if ((Yaw >= 1.570796f) && (Yaw < 3.141593f))
		{
			Yaw = 2.3561943f;
		} 
		else if ((Yaw >= 3.141593f) && (Yaw < 4.712389f))
		{
			Yaw = 3.9269912f;
		}
		else if ((Yaw >= 4.712389f) && (Yaw < 6.283185f))
		{
			Yaw = 5.497787f;
		}
		RawYaw = Yaw;
		RawPitch = Pitch;
		snapped = false;
		originalAngles = true;
	}

	/// <summary>
	/// Order matters: Strafe moves the target and clears originalAngles before the re-centre check,
	/// and the eye and matrices are built from the final target.
	/// </summary>
	public void Update(float timeElapsed)
	{
		if (MoveDirection != Vector3.Zero)
		{
			Strafe(timeElapsed);
		}
		if (originalAngles)
		{
			viewLocation = AppContext.GetDocument().GetModelSize().ToVector3() / 2f;
		}
		CalculateLocation(false);
		CalculateMatrices();
		// Picks the axis with the strictly largest offset component; ties, and a zero offset, fall
		// to Z.
		if (AppContext.GetOptions().IsAutoSwitchAxis())
		{
			Vector3 diff = (location - viewLocation).Abs();
			if (diff.X > Math.Max(diff.Y, diff.Z))
			{
				if (AppContext.GetEditorState().GetAxis() != Axis.X)
				{
					AppContext.GetEditorState().SetAxis(Axis.X);
				}
			} 
			else if (diff.Y > Math.Max(diff.X, diff.Z))
			{
				if (AppContext.GetEditorState().GetAxis() != Axis.Y)
				{
					AppContext.GetEditorState().SetAxis(Axis.Y);
				}
			} 
			else if (AppContext.GetEditorState().GetAxis() != Axis.Z)
			{
				AppContext.GetEditorState().SetAxis(Axis.Z);
			}
		}
		if (AppContext.GetOptions().IsAutoSwitchSide())
		{
			Axis axis = AppContext.GetEditorState().GetAxis();
			float cameraCoordinate = (axis == Axis.X) ? location.X : (axis == Axis.Y ? location.Y : location.Z);
			AppContext.GetEditorState().SetCutAbove(cameraCoordinate > AppContext.GetEditorState().GetLayer());
		}
	}

	/// <summary>
	/// Offset = Radius × (sin p cos y, sin p sin y, cos p); the Reset angles y = 3π/2, p = π/2 give
	/// (0, −R, 0), which puts the eye on the −Y side. moveTarget chooses whether the eye or the
	/// target is recomputed.
	/// </summary>
	void CalculateLocation(bool moveTarget)
	{
		float verticalAngle = Pitch;
		float horizontalAngle = Yaw;
		Vector3 upLocation = Vector3.UnitZ;
		// Near pitch 0, or just past π, the view runs along Z, parallel to the default up, so a
		// horizontal up opposite the yaw is used instead.
		if ((verticalAngle < 0.01f) || ((verticalAngle > 3.141593f) && (verticalAngle < 3.151593f)))
		{
			upLocation = new Vector3((float)Math.Cos(horizontalAngle + 3.141593f), (float)Math.Sin(horizontalAngle + 3.141593f), 0f);
		}
		// Negating pitch and turning yaw by π leaves the offset unchanged, since sin(−p)·cos(y −
		// π) = sin p·cos y; only the up vector flips.
		if ((verticalAngle >= 3.141593f) && (verticalAngle <= 6.283185f))
		{
			verticalAngle = -verticalAngle;
			horizontalAngle -= 3.141593f;
			upLocation *= -1f;
		}
		Vector3 relative = Radius * new Vector3((float)(Math.Sin(verticalAngle) * Math.Cos(horizontalAngle)), (float)(Math.Sin(verticalAngle) * Math.Sin(horizontalAngle)), (float)Math.Cos(verticalAngle));
		if (moveTarget)
		{
			viewLocation = location - relative;
		} 
		else
		{
			location = viewLocation + relative;
		}
		viewUp = upLocation;
	}

	/// <summary>
	/// If the translation applies before the scale, point p maps to s·p + (1 − s)·size/2, so the
	/// model centre size/2 stays fixed as the scale changes.
	/// </summary>
	void CalculateMatrices()
	{
		viewMatrix = Matrix4x4.CreateTranslation((Vector3.One / AppContext.GetDocument().GetScale() - Vector3.One) / 2f * AppContext.GetDocument().GetModelSize().ToVector3())
			* Matrix4x4.CreateScale(AppContext.GetDocument().GetScale())
			* Matrix4x4.LookAt(location, viewLocation, viewUp);
		float ratio = (float)AppContext.GetMainForm().viewport.Width / AppContext.GetMainForm().viewport.Height;
		if (AppContext.GetOptions().GetProjection() == ProjectionKind.Perspective)
		{
			projMatrix = Matrix4x4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(AppContext.GetOptions().GetFov()), ratio, 1f, 10000f);
			return;
		}
		// Orthographic height equals 2·tan(fov/2)·radius, the perspective frustum height at that
		// distance: 90° and radius 20 give 40 units.
		float sized = 2f * (float)Math.Tan(MathHelper.DegreesToRadians(AppContext.GetOptions().GetFov()) / 2f) * AppContext.GetEditorState().GetView().Radius;
		projMatrix = Matrix4x4.CreateOrthographic(sized * ratio, sized, 1f, 10000f);
	}
}
