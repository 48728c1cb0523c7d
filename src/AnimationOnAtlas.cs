/*
 * Serializable record tying an animation and base name to an atlas and frame rate.
 */
using System;

[Serializable]
public class AnimationOnAtlas
{
    public string baseName;
    public string animationName;
    public string atlasName;
    public int fps;
    public string extra;
}
