/*
 * Packs atlasTextures into one atlas of up to 8192 pixels with 2-pixel padding; rects gets each
 * texture's UV area, in input order.
 */
using UnityEngine;

public class TextureAtlas : MonoBehaviour {

    public Texture2D[] atlasTextures;
    public Rect[] rects;
    public Texture2D atlas;
    // Use this for initialization
    void Start () {
        atlas = new Texture2D(8192, 8192);
        rects = atlas.PackTextures(atlasTextures, 2, 8192);
    }
}
