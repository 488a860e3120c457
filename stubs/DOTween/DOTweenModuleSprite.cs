// A small working replacement for DOTween, which no registry serves: only the sprite fade that the
// game calls. Each fade is a hidden object whose Update moves the alpha frame by frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        // Moves the renderer's alpha from where it is to endValue over duration seconds.
        public static void DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var fade = new GameObject("DOFade").AddComponent<Fade>();
            (fade.target, fade.from, fade.to, fade.duration) = (target, target.color.a, endValue, duration);
        }

        private class Fade : MonoBehaviour
        {
            public SpriteRenderer target;
            public float from, to, duration, elapsed;

            private void Update()
            {
                if (!target)
                {
                    Destroy(gameObject);
                    return;
                }
                elapsed += Time.deltaTime;
                var t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
                var color = target.color;
                color.a = from + (to - from) * t;
                target.color = color;
                if (t >= 1f) Destroy(gameObject);
            }
        }
    }
}
