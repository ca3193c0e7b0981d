// Stand-in for the TextureScale utility script: a real bilinear resize of a Texture2D's pixels.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		int w = tex.width;
		int h = tex.height;
		Color[] src = tex.GetPixels();
		Color[] dst = new Color[newWidth * newHeight];
		float ratioX = newWidth > 1 ? (w - 1) / (float)(newWidth - 1) : 0f;
		float ratioY = newHeight > 1 ? (h - 1) / (float)(newHeight - 1) : 0f;
		for (int y = 0; y < newHeight; y++)
		{
			float fy = y * ratioY;
			int y0 = Mathf.Min((int)fy, h - 1);
			int y1 = Mathf.Min(y0 + 1, h - 1);
			float ty = fy - y0;
			for (int x = 0; x < newWidth; x++)
			{
				float fx = x * ratioX;
				int x0 = Mathf.Min((int)fx, w - 1);
				int x1 = Mathf.Min(x0 + 1, w - 1);
				float tx = fx - x0;
				Color top = Mix(src[y0 * w + x0], src[y0 * w + x1], tx);
				Color bottom = Mix(src[y1 * w + x0], src[y1 * w + x1], tx);
				dst[y * newWidth + x] = Mix(top, bottom, ty);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}

	private static Color Mix(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
