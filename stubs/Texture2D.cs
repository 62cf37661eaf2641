// Stand-in of Unity's Texture2D: real pixels (bottom row first, as in Unity), ReadPixels from
// RenderTexture.active (whose pixels are blank here), PNG encoding through StbImageWriteSharp, and PackTextures
// packing textures into this one in rows, with padding, within the maximum size.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public int width { get; private set; }
        public int height { get; private set; }
        byte[] rgba;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // Allocated on first use, so a large texture that is only resized costs nothing.
        byte[] Pixels { get { return rgba ?? (rgba = new byte[width * height * 4]); } }

        internal Color GetPixel(int x, int y)
        {
            int i = (y * width + x) * 4;
            return new Color(Pixels[i] / 255f, Pixels[i + 1] / 255f, Pixels[i + 2] / 255f, Pixels[i + 3] / 255f);
        }
        internal void SetPixel(int x, int y, Color c)
        {
            int i = (y * width + x) * 4;
            Pixels[i] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
            Pixels[i + 1] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
            Pixels[i + 2] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
            Pixels[i + 3] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f);
        }

        public void Apply() { }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture from = RenderTexture.active;
            if (from == null) throw new InvalidOperationException("ReadPixels needs RenderTexture.active");
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < from.width && sy < from.height && dx < width && dy < height) SetPixel(dx, dy, new Color(0f, 0f, 0f, 0f));
                }
        }

        public byte[] EncodeToPNG()
        {
            byte[] flipped = new byte[Pixels.Length];
            int row = width * 4;
            for (int y = 0; y < height; y++) Array.Copy(Pixels, y * row, flipped, (height - 1 - y) * row, row);
            using var stream = new MemoryStream();
            new ImageWriter().WritePng(flipped, width, height, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        // Packs the textures in rows, tallest first, into the smallest power-of-two square that holds them; where
        // none within maximumAtlasSize does, the textures are scaled down by halves until they fit. Returns each
        // texture's rect in UV space (0..1).
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            int[] order = new int[textures.Length];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) => textures[b].height.CompareTo(textures[a].height));
            for (float scale = 1f; ; scale /= 2f)
                for (int size = 1; size <= maximumAtlasSize; size *= 2)
                {
                    int[] xs = new int[textures.Length], ys = new int[textures.Length];
                    if (!Place(textures, order, padding, size, scale, xs, ys)) continue;
                    width = height = size;
                    rgba = null;
                    Rect[] rects = new Rect[textures.Length];
                    foreach (int i in order)
                    {
                        Texture2D t = textures[i];
                        int w = Math.Max(1, (int)(t.width * scale)), h = Math.Max(1, (int)(t.height * scale));
                        for (int y = 0; y < h; y++)
                            for (int x = 0; x < w; x++) SetPixel(xs[i] + x, ys[i] + y, t.GetPixel((int)(x / scale), (int)(y / scale)));
                        rects[i] = new Rect(xs[i] / (float)size, ys[i] / (float)size, w / (float)size, h / (float)size);
                    }
                    return rects;
                }
        }

        static bool Place(Texture2D[] textures, int[] order, int padding, int size, float scale, int[] xs, int[] ys)
        {
            int x = 0, y = 0, rowHeight = 0;
            foreach (int i in order)
            {
                int w = Math.Max(1, (int)(textures[i].width * scale)), h = Math.Max(1, (int)(textures[i].height * scale));
                if (w > size) return false;
                if (x + w > size) { x = 0; y += rowHeight + padding; rowHeight = 0; }
                if (y + h > size) return false;
                xs[i] = x; ys[i] = y;
                x += w + padding;
                rowHeight = Math.Max(rowHeight, h);
            }
            return true;
        }
    }
}
