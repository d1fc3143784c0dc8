/*
 * Builds a Unity sprite from an image file's bytes, or from an existing texture, with the pivot at
 * its centre.
 */
using UnityEngine;

public static class SpriteXT
{
    public static Sprite CreateSprite(string filePath, TextureFormat textureFormat = TextureFormat.ARGB32, bool mips = false, TextureWrapMode textureWrapMode = TextureWrapMode.Clamp)
    {
        byte[] imageBytes = ByteBuffer.GetBytes(filePath, true);
        // Null or empty data returns null before any texture is created.
        if(imageBytes == null || imageBytes.Length < 1) { return null; }

        Texture2D tex = new Texture2D(1, 1, textureFormat, mips) { wrapMode = textureWrapMode };
        tex.LoadImage(imageBytes); // automatically resizes the texture

        return CreateSprite(tex);
    }

    public static Sprite CreateSprite(this Texture2D tex)
    {
        // The rect covers the whole texture, and a pivot of (0.5, 0.5) is its centre.
        return tex == null ? null : Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), Vector2.one * .5f);
    }
}
