/*
 * Clones an atlas and gives the clone a grey-tinted material using the "Custom/Shadow" shader over
 * the same texture, then returns a disposer that destroys the material and the clone's object.
 */
using System;
using UnityEngine;

public static class ShadowAtlas
{
    public static UIAtlas Create(UIAtlas sourceAtlas, out Action dispose)
    {
        UIAtlas atlas = UnityEngine.Object.Instantiate(sourceAtlas) as UIAtlas;
        Material spriteMaterial = new Material(Shader.Find("Custom/Shadow"));
        spriteMaterial.color = new Color(0.4f, 0.4f, 0.4f);
        spriteMaterial.mainTexture = atlas.texture;
        atlas.spriteMaterial = spriteMaterial;

        var disposed = false;
        dispose = () =>
        {
            // The flag makes repeat calls do nothing, and the atlas check skips a clone that was
            // already destroyed.
            if (disposed) return;
            UnityEngine.Object.Destroy(spriteMaterial);
            if (atlas)
            {
                UnityEngine.Object.Destroy(atlas.gameObject);
            }
            disposed = true;
        };

        return atlas;
    }
}
