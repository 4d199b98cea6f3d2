/*
 * Declares a parameterless, void-returning delegate type for simple event notifications.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SpriteParticleEmitter
{
    public delegate void SimpleEvent();
}
