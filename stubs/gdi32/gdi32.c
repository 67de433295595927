/* A stand-in for Windows' GDI32 under Mono: the five calls Viewport.Present makes at render
 * scale > 1 (CreateCompatibleDC, SelectObject, StretchBlt, DeleteDC, DeleteObject), done with
 * libgdiplus, which Mono's System.Drawing runs on. Under Mono, Graphics.GetHdc() returns the
 * GpGraphics itself and Bitmap.GetHbitmap() returns a new GpBitmap (a copy of the bitmap), so an
 * HDC from GetHdc is a GpGraphics, an HBITMAP is a GpBitmap, and a memory DC made here holds the
 * bitmap selected into it. Mapped to "GDI32.dll" by the dllmap in App.config. */
#include <stdlib.h>

typedef void GpGraphics;
typedef void GpImage;
typedef struct { GpImage *bitmap; } MemoryDC;

int GdipCreateFromHDC (void *hdc, GpGraphics **graphics);
int GdipDeleteGraphics (GpGraphics *graphics);
int GdipSetCompositingMode (GpGraphics *graphics, int mode);
int GdipSetInterpolationMode (GpGraphics *graphics, int mode);
int GdipDrawImageRectI (GpGraphics *graphics, GpImage *image, int x, int y, int width, int height);
int GdipCloneBitmapAreaI (int x, int y, int width, int height, int format, GpImage *bitmap, GpImage **clone);
int GdipDisposeImage (GpImage *image);

void *CreateCompatibleDC (void *hdc)
{
	return calloc (1, sizeof (MemoryDC));
}

void *SelectObject (void *hdc, void *handle)
{
	MemoryDC *dc = hdc;
	void *previous = dc->bitmap;
	dc->bitmap = handle;
	return previous;
}

/* Copies (SRCCOPY; the rop is not read) the source rectangle of the bitmap selected into hdcSrc
 * onto the destination rectangle of hdcDest, scaled with nearest-neighbour like GDI's stretch.
 * libgdiplus blurs a scaled draw from a source rectangle whatever the interpolation mode, but
 * draws a whole image crisply, so the source rectangle is cut out first. */
int StretchBlt (void *hdcDest, int xDest, int yDest, int widthDest, int heightDest, void *hdcSrc,
	int xSrc, int ySrc, int widthSrc, int heightSrc, int rop)
{
	GpGraphics *graphics;
	GpImage *part;
	int status;

	if (GdipCloneBitmapAreaI (xSrc, ySrc, widthSrc, heightSrc, 0x26200a /* 32bppARGB */,
			((MemoryDC *) hdcSrc)->bitmap, &part) != 0)
		return 0;
	/* GetHdc leaves its Graphics busy, so the drawing goes through a new Graphics on its surface. */
	if (GdipCreateFromHDC (hdcDest, &graphics) != 0) {
		GdipDisposeImage (part);
		return 0;
	}
	GdipSetCompositingMode (graphics, 1);	/* SourceCopy */
	GdipSetInterpolationMode (graphics, 5);	/* NearestNeighbor */
	status = GdipDrawImageRectI (graphics, part, xDest, yDest, widthDest, heightDest);
	GdipDeleteGraphics (graphics);
	GdipDisposeImage (part);
	return status == 0;
}

int DeleteDC (void *hdc)
{
	free (hdc);
	return 1;
}

int DeleteObject (void *handle)
{
	return GdipDisposeImage (handle) == 0;
}
