/*
 * Tests a VoxelGrid 3D model class. The helpers build one 3x2x4 sample with Red at (0,0,0) and
 * Blue at (2,1,3), and encode it in five file layouts. Open writes each encoding to a temporary
 * file, passes it to the loader chosen by extension, and deletes the file afterwards. Each test
 * loads or edits a grid, then checks the size, chosen voxels or the filled count through GetVoxel,
 * GetModelSize and the Filled helper.
 */
using System;
using System.IO;
using System.IO.Compression;
using Paint3D.Utilities;
using Xunit;

public class VoxelGridTests
{
    /// <summary>
    /// Blue has alpha 128, so tests can see whether an operation keeps a voxel's alpha.
    /// </summary>
    static readonly Color Red = new Color(255, 0, 0), Blue = new Color(0, 0, 255, 128);

    // A 3x2x4 model with Red at (0,0,0) and Blue at (2,1,3).
    static VoxelGrid Sample()
    {
        VoxelGrid grid = new VoxelGrid(3, 2, 4);
        grid.SetVoxel(0, 0, 0, Red);
        grid.SetVoxel(2, 1, 3, Blue);
        return grid;
    }

    static void AssertSample(VoxelGrid grid)
    {
        Assert.Equal(new VoxelCoord(3, 2, 4), grid.GetModelSize());
        Assert.Equal(Red, grid.GetVoxel(0, 0, 0));
        Assert.Equal(Blue, grid.GetVoxel(2, 1, 3));
        Assert.Equal(2, Filled(grid));
    }

    static int Filled(VoxelGrid grid)
    {
        int filled = 0;
        // A voxel counts as filled when its alpha is non-zero, so partly transparent Blue counts
        // and an empty new Color() does not.
        foreach (Color c in grid.GetVoxels()) if (c.A != 0) filled++;
        return filled;
    }

    /// <summary>
    /// The GUID in "N" form is 32 hex digits with no hyphens, so names differ across calls and runs
    /// and tests don't overwrite each other's files.
    /// </summary>
    static string Temp(string ext) { return Path.Combine(Path.GetTempPath(), "vg-" + Guid.NewGuid().ToString("N") + ext); }

    static byte[] Binary(Action<BinaryWriter> write)
    {
        MemoryStream stream = new MemoryStream();
        // Disposing the writer flushes it and closes the stream; MemoryStream.ToArray still
        // returns the bytes after the stream is closed.
        using (BinaryWriter writer = new BinaryWriter(stream)) write(writer);
        return stream.ToArray();
    }

    static void WriteSize(BinaryWriter w) { w.Write(3); w.Write(2); w.Write(4); }

    static byte[] Vox(ModelCompression mode)
    {
        byte[] body = Binary(w => {
            WriteSize(w);
            w.Write(0.5f); w.Write(1f); w.Write(2f);
            // 3 * 2 * 4 = 24 cells. The first and last entries hold Red and Blue, the two opposite
            // corners (0,0,0) and (2,1,3), whichever axis varies fastest.
            for (int i = 0; i < 24; i++) w.Write(i == 0 ? Red.PackedValue : i == 23 ? Blue.PackedValue : 0u);
        });
        MemoryStream file = new MemoryStream();
        // The mode byte stays uncompressed ahead of the body so the loader can read it before
        // choosing how to read the rest.
        file.WriteByte((byte)mode);
        if (mode == ModelCompression.BestCompression)
            using (DeflateStream deflate = new DeflateStream(file, CompressionMode.Compress, true)) deflate.Write(body, 0, body.Length);
        else file.Write(body, 0, body.Length);
        return file.ToArray();
    }

    /// <summary>
    /// Each voxel line is x y z then a packed hex colour; these two lines must give Red and Blue
    /// for AssertSample to pass.
    /// </summary>
    static readonly string Txt = "3 2 4\n0 0 0 FFFF0000\n2 1 3 800000FF\n";
    static readonly string Ini = "[Model]\nWidth=3\nHeight=2\nDepth=4\n[Voxels]\n0,0,0=FFFF0000\n2,1,3=800000FF\n";
    /// <summary>
    /// Layout: size, a palette count of 2, the two packed colours, then one index byte per cell.
    /// Index 1 picks the first palette entry, 2 the second, and 0 is written for all other cells.
    /// </summary>
    static readonly byte[] Com = Binary(w => { WriteSize(w); w.Write((byte)2); w.Write(Red.PackedValue); w.Write(Blue.PackedValue); for (int i = 0; i < 24; i++) w.Write((byte)(i == 0 ? 1 : i == 23 ? 2 : 0)); });
    /// <summary>
    /// Run layout after the size: count then colour, repeated. 1 Red + 22 empty + 1 Blue = 24
    /// cells, the whole 3x2x4 grid.
    /// </summary>
    static readonly byte[] Tdd = Binary(w => { WriteSize(w); w.Write(1); w.Write(Red.PackedValue); w.Write(22); w.Write(0u); w.Write(1); w.Write(Blue.PackedValue); });

    static VoxelGrid Open(string ext, byte[] data)
    {
        string path = Temp(ext);
        File.WriteAllBytes(path, data);
        try
        {
            switch (ext)
            {
                case ".3pc": return VoxelGrid.LoadVox(path);
                case ".txt": return VoxelGrid.LoadText(path, false);
                case ".ini": return VoxelGrid.LoadText(path, true);
                case ".com": return VoxelGrid.LoadPaletted(path);
                default: return VoxelGrid.LoadRuns(path);
            }
        }
        finally { File.Delete(path); }
    }

    /// <summary>
    /// Integer division keeps the first floor(n/2) bytes, so any input of 2 or more bytes is cut
    /// mid-stream.
    /// </summary>
    static byte[] Half(byte[] data) { byte[] half = new byte[data.Length / 2]; Array.Copy(data, half, half.Length); return half; }

    static byte[] Bytes(string text) { return System.Text.Encoding.ASCII.GetBytes(text); }

    [Theory]
    [InlineData(ModelCompression.NoCompression)]
    [InlineData(ModelCompression.BestCompression)]
    public void LoadVoxReadsVoxelsScaleCompressionAndNamesThePath(ModelCompression mode)
    {
        string path = Temp(".3pc");
        File.WriteAllBytes(path, Vox(mode));
        VoxelGrid grid = VoxelGrid.LoadVox(path);
        // The file is deleted before the asserts, so the grid must keep its data in memory once
        // LoadVox returns.
        File.Delete(path);
        AssertSample(grid);
        Assert.Equal(new Vector3(0.5f, 1f, 2f), grid.GetScale());
        Assert.Equal(mode, grid.GetCompression());
        Assert.Equal(path, grid.GetName());
    }

    [Fact]
    public void ImportsReadTheirFormatsUntitled()
    {
        foreach (VoxelGrid grid in new[] { Open(".txt", Bytes(Txt)), Open(".ini", Bytes(Ini)), Open(".com", Com), Open(".tdd", Tdd) })
        {
            AssertSample(grid);
            // Unlike LoadVox, the import loaders leave the name empty rather than setting it to
            // the path.
            Assert.Equal(string.Empty, grid.GetName());
        }
    }

    [Fact]
    public void CutShortFilesOfEveryKindThrowNamingTheFile()
    {
        var cut = new[] {
            Tuple.Create(".3pc", Half(Vox(ModelCompression.NoCompression))), Tuple.Create(".3pc", Half(Vox(ModelCompression.BestCompression))),
            Tuple.Create(".txt", Bytes(Txt.Substring(0, 12))), Tuple.Create(".ini", Bytes(Ini.Substring(0, 25))),
            Tuple.Create(".com", Half(Com)), Tuple.Create(".tdd", Half(Tdd)) };
        foreach (var file in cut)
        {
            InvalidDataException e = Assert.Throws<InvalidDataException>(() => Open(file.Item1, file.Item2));
            // The message must contain the extension, which is part of the temporary path.
            Assert.Contains(file.Item1, e.Message);
        }
    }

    [Fact]
    public void CropShrinksToTheFilledVoxels()
    {
        VoxelGrid grid = new VoxelGrid(5, 5, 5);
        grid.SetVoxel(1, 2, 3, Red);
        grid.SetVoxel(2, 2, 4, Blue);
        grid.Crop();
        // Filled bounds are x 1..2, y 2..2 and z 3..4, so the extents are 2, 1 and 2, and each
        // voxel moves down by (1, 2, 3).
        Assert.Equal(new VoxelCoord(2, 1, 2), grid.GetModelSize());
        Assert.Equal(Red, grid.GetVoxel(0, 0, 0));
        Assert.Equal(Blue, grid.GetVoxel(1, 0, 1));
    }

    [Fact]
    public void ShiftMovesVoxelsAndDropsThoseLeavingTheBox()
    {
        VoxelGrid grid = Sample();
        grid.Shift(1, 1, 0);
        Assert.Equal(new VoxelCoord(3, 2, 4), grid.GetModelSize());
        Assert.Equal(Red, grid.GetVoxel(1, 1, 0));
        // Red moves to (1,1,0). Blue would land at (3,2,3), past width 3 and height 2, so it is
        // dropped.
        Assert.Equal(1, Filled(grid));
        grid.Shift(-1, 0, -10);
        // Red would land at (0,1,-10), outside the box, so nothing remains.
        Assert.Equal(0, Filled(grid));
    }

    [Fact]
    public void RotatePermutesExtentsAndGrowsForOtherAngles()
    {
        VoxelGrid grid = Sample();
        grid.Rotate90(Axis.X, 1);
        // About X, Y turns towards Z: (x, y, z) goes to (x, depth-1-z, y).
        Assert.Equal(new VoxelCoord(3, 4, 2), grid.GetModelSize());
        // Red (0,0,0) maps to (0, 4-1-0, 0) = (0,3,0). Blue (2,1,3) maps to (2, 4-1-3, 1) =
        // (2,0,1).
        Assert.Equal(Red, grid.GetVoxel(0, 3, 0));
        Assert.Equal(Blue, grid.GetVoxel(2, 0, 1));
        // Three more quarter turns make four in all, a full turn, so the original sample must come
        // back.
        grid.Rotate90(Axis.X, 3);
        AssertSample(grid);
        grid.Rotate90(Axis.Y, 1);
        Assert.Equal(new VoxelCoord(4, 2, 3), grid.GetModelSize());
        VoxelGrid square = new VoxelGrid(4, 4, 1);
        square.Rotate(Axis.Z, 45f);
        // A 4 by 4 footprint turned 45 degrees spans its diagonal, 4 * sqrt(2), about 5.66, and
        // the test expects 6 along X and Y.
        Assert.Equal(new VoxelCoord(6, 6, 1), square.GetModelSize());
    }

    [Fact]
    public void ResizeScalesEachAxisByItsFactor()
    {
        VoxelGrid grid = Sample();
        grid.Resize(2f, 1f, 0.5f);
        // Each new voxel samples the old one under it: x from x / 2, z from z * 2.
        Assert.Equal(new VoxelCoord(6, 2, 2), grid.GetModelSize());
        Assert.Equal(Red, grid.GetVoxel(1, 0, 0));
        // Red fills new x = 0 and 1, which both sample old x = 0. Blue is gone because new z = 0
        // and 1 sample old z = 0 and 2, never 3, so the count is 2.
        Assert.Equal(2, Filled(grid));
    }

    [Fact]
    public void SetSizeTakesWidthDepthHeightAndKeepsVoxels()
    {
        VoxelGrid grid = Sample();
        // File > New's width, depth and height: X, Y and Z.
        grid.SetSize(grid.GetWidth(), grid.GetHeight(), grid.GetDepth());
        AssertSample(grid);
        grid.SetSize(5, 3, 2);
        Assert.Equal(new VoxelCoord(5, 3, 2), grid.GetModelSize());
        Assert.Equal(Red, grid.GetVoxel(0, 0, 0));
        // Depth drops to 2, so Blue at z = 3 is lost, while Red at the origin stays.
        Assert.Equal(1, Filled(grid));
    }

    [Fact]
    public void CloneIsIndependentAndKeepsNameScaleCompression()
    {
        VoxelGrid grid = Sample();
        grid.SetName("a.3pc");
        grid.SetScale(new Vector3(2f));
        grid.SetCompression(ModelCompression.Default);
        VoxelGrid copy = grid.Clone();
        grid.SetVoxel(0, 0, 0, Blue);
        grid.Shift(1, 1, 1);
        // The original is changed after cloning; the copy must still match the untouched sample.
        AssertSample(copy);
        Assert.Equal("a.3pc", copy.GetName());
        Assert.Equal(new Vector3(2f), copy.GetScale());
        Assert.Equal(ModelCompression.Default, copy.GetCompression());
    }

    // A 3x3x3 shell of Red with an empty centre.
    static VoxelGrid Shell()
    {
        VoxelGrid grid = new VoxelGrid(3, 3, 3);
        // i maps to (i/9, i/3%3, i%3), covering all 27 cells. Skipping 13 leaves (1,1,1) empty,
        // since 13/9 = 1, 13/3%3 = 1 and 13%3 = 1.
        for (int i = 0; i < 27; i++) if (i != 13) grid.SetVoxel(i / 9, i / 3 % 3, i % 3, Red);
        return grid;
    }

    [Fact]
    public void ClearFillInteriorAndShadeTouchTheRightVoxels()
    {
        VoxelGrid grid = Shell();
        grid.FillWithBorderColor();
        Assert.Equal(Red, grid.GetVoxel(1, 1, 1));
        grid.ShadeInterior();
        // The test expects 127, which is 255 / 2 in integer arithmetic, for the enclosed voxel,
        // while surface voxels keep their colour.
        Assert.Equal(new Color(127, 0, 0), grid.GetVoxel(1, 1, 1));
        Assert.Equal(Red, grid.GetVoxel(0, 1, 1));
        grid.Clear();
        Assert.Equal(0, Filled(grid));
        grid = Shell();
        grid.SetVoxel(0, 1, 1, new Color());
        grid.FillWithBorderColor();
        // Emptying (0,0,0)'s neighbour (0,1,1) opens the shell, so the centre is no longer
        // enclosed and must stay empty.
        Assert.Equal(0, grid.GetVoxel(1, 1, 1).A);
    }

    [Fact]
    public void AntialiasBlendsSurfaceVoxelsByAmount()
    {
        VoxelGrid grid = new VoxelGrid(2, 1, 1);
        grid.SetVoxel(0, 0, 0, new Color(200, 0, 0));
        grid.SetVoxel(1, 0, 0, new Color(0, 0, 200, 100));
        grid.AntiAlias(Axis.Y, false, false);
        // Each voxel keeps 3/4 of its own colour and takes 1/4 of its neighbour's: 200 * 3/4 = 150
        // and 200 * 1/4 = 50. Alpha is not blended; Blue's 100 stays.
        Assert.Equal(new Color(150, 0, 50), grid.GetVoxel(0, 0, 0));
        Assert.Equal(new Color(50, 0, 150, 100), grid.GetVoxel(1, 0, 0));
        VoxelGrid hidden = Shell();
        hidden.SetVoxel(1, 1, 1, Blue);
        hidden.AntiAlias(Axis.X, true, false);
        // With the third argument false, the Blue voxel enclosed by the shell is left alone; with
        // it true, that voxel changes.
        Assert.Equal(Blue, hidden.GetVoxel(1, 1, 1));
        hidden.AntiAlias(Axis.X, true, true);
        Assert.NotEqual(Blue, hidden.GetVoxel(1, 1, 1));
    }

    [Fact]
    public void BooleanCombinesWithTheMirrorAcrossX()
    {
        Func<bool, bool, bool, VoxelGrid> run = (xor, and, or) => {
            VoxelGrid grid = new VoxelGrid(3, 1, 2);
            grid.SetVoxel(0, 0, 0, Red);
            grid.SetVoxel(2, 0, 0, Blue);
            grid.SetVoxel(0, 0, 1, Red);
            grid.CombineWithMirror(xor, and, or);
            return grid;
        };
        // The mirror maps x to 2 - x. (0,0,0) and (2,0,0) are both filled, while (0,0,1) faces the
        // empty (2,0,1), so each mode can be told apart.
        VoxelGrid union = run(false, false, true), intersect = run(false, true, false), exclusive = run(true, false, false);
        Assert.Equal(Red, union.GetVoxel(2, 0, 1));
        Assert.Equal(Blue, union.GetVoxel(2, 0, 0));
        Assert.Equal(Red, intersect.GetVoxel(0, 0, 0));
        Assert.Equal(0, intersect.GetVoxel(0, 0, 1).A);
        Assert.Equal(0, exclusive.GetVoxel(0, 0, 0).A);
        Assert.Equal(Red, exclusive.GetVoxel(2, 0, 1));
    }
}
