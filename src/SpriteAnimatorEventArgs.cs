/*
 * Carries the sprite that an animator event refers to, fixed at construction.
 */
using System;

public class SpriteAnimatorEventArgs : EventArgs
{
  private UISprite _sprite;

  public SpriteAnimatorEventArgs(UISprite sprite)
  {
    _sprite = sprite;
  }

  public UISprite Sprite { get { return _sprite; } }
}
