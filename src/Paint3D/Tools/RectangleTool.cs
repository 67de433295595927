namespace Paint3D.Tools {
    static class RectangleTool {
        /// <summary>
        /// Moves b onto the plane through a across the current axis, so the two corners span a
        /// flat shape in that plane. For example, with axis Y, a=(1,2,3) and b=(5,7,4) give
        /// (5,2,4).
        /// </summary>
        internal static VoxelCoord ConstrainToAxis(VoxelCoord a, VoxelCoord b) {
            if (AppContext.GetEditorState().GetAxis() == Axis.X) b.X = a.X;
            else if (AppContext.GetEditorState().GetAxis() == Axis.Y) b.Y = a.Y;
            else b.Z = a.Z;
            return b;
        }
    }
}
