/*
 * Declares render and sprite mode enums plus a parameterless void delegate.
 */
using UnityEngine;

namespace SpriteToParticlesAsset
{
    public enum RenderSystemUsing{SpriteRenderer, ImageRenderer};
    public enum SpriteMode { Dynamic, Static };
    public delegate void SimpleEvent();
}
