/*
 * Resamples a texture's red channel onto a 72x72 grid with a 4x4 cubic B-spline filter and keeps
 * the 65x65 interior as heights. Positive heights get noiseData added, scaled by the height itself
 * and damped where the Cities texture's red channel is high.
 */
using UnityEngine;

public class ResizeBicubic
{
    public static float[,] Resize(Texture2D sourceData, float[] noiseData, Texture2D Cities, float pxstartx, float pxstarty)
    {
        float[,] ResizedHeightMap = new float[65, 65];
        Color[] pixels = sourceData.GetPixels();
        int newWidth = 72;
        int newHeight = 72;

        int w = sourceData.width;
        int h = sourceData.height;
        // Example: a source 144 pixels wide gives wRatio 2, so column j=10 samples around px 19.5
        // (nx 19, dx 0.5).
        double wRatio = (double)w / newWidth;
        double hRatio = (double)h / newHeight;

        double px, py, dx, dy;
        Color col;

        int nx, ny;
        int ywidth = h - 1;
        int xwidth = w - 1;
        for (int i = 0; i < newHeight; ++i)
        {
            py = i * hRatio - 0.5;
            ny = (int)py;
            dy = py - ny;

            for (int j = 0; j < newWidth; ++j)
            {
                px = j * wRatio - 0.5;
                nx = (int)px;
                dx = px - nx;

                double result = 0.0;

                // kx walks rows around ny and ky walks columns around nx; both indices are clamped
                // to the image edges.
                for (int kx = -1; kx < 3; ++kx)
                {
                    var partX = BiCubicKernel(dy - kx);
                    int normKx = ny + kx;
                    if (normKx < 0)
                    {
                        normKx = 0;
                    }

                    if (normKx > ywidth)
                    {
                        normKx = ywidth;
                    }

                    for (int ky = -1; ky < 3; ++ky)
                    {
                        double po = partX * BiCubicKernel(ky - dx);
                        int normKy = nx + ky;
                        if (normKy < 0)
                        {
                            normKy = 0;
                        }

                        if (normKy > xwidth)
                        {
                            normKy = xwidth;
                        }

                        col = pixels[normKy + normKx * w];
                        result += po * col.r;
                    }
                }
                // Only i and j from 4 to 68 are stored, 65 per axis, shifted so they start at
                // index 0; noiseData must hold at least 65*65 values.
                if (j > 3 && j < 69 && i > 3 && i < 69)
                {
                    if (result > 0.0)
                    {

                        // The Cities UV is the source pixel position plus pxstartx or pxstarty,
                        // divided by 512; a red value of 1 cancels the noise.
                        var Reductor = Cities.GetPixelBilinear((pxstartx + j * (float)wRatio) / 512.0f, (pxstarty + i * (float)hRatio) / 512.0f).r;
                        result += noiseData[(j - 4) + (i - 4) * 65] * result * (1 - Reductor);
                    }
                    ResizedHeightMap[i - 4, j - 4] = (float)result;
                }
            }
        }
        return ResizedHeightMap;
    }
    public static double BiCubicKernel(double x)
    {
        if (x > 2.0)
        {
            return 0.0;
        }

        double dX = x - 1.0;
        double dY = x + 1.0;
        double dZ = x + 2.0;

        // Example: x=0 gives (8-4)/6 = 2/3 and x=1 gives (27-32+6)/6 = 1/6; at or beyond ±2, every
        // term is zero.
        double aa = (dZ <= 0.0) ? 0.0 : dZ * dZ * dZ;
        double bb = (dY <= 0.0) ? 0.0 : dY * dY * dY;
        double cc = (x <= 0.0) ? 0.0 : x * x * x;
        double dd = (dX <= 0.0) ? 0.0 : dX * dX * dX;

        return (1.0 / 6.0) * (aa - (4.0 * bb) + (6.0 * cc) - (4.0 * dd));
    }
}
