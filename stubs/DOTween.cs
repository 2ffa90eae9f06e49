// Stand-in for DOTween (DG.Tweening), which can't be had here: the tweens that the game's scripts
// start, run frame by frame on the engine's game clock, and the DOTweenAnimation component,
// which keeps the state of an animation made in the editor (how far it has played, which way).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static List<Tween> tweens = new List<Tween>();

        // begin reads the start value when the tween starts, after its delay, and hands back
        // what sets the value for a share of the way from 0 to 1.
        internal static Tweener To(Component target, float duration, Func<Action<float>> begin)
        {
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        internal static void Kill(Component target)
        {
            tweens.RemoveAll(tween => tween.target == target);
        }

        internal static void Step()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.target.destroyed)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.delay)
                {
                    continue;
                }
                if (tween.apply == null)
                {
                    tween.apply = tween.begin();
                }
                // Tweens here move linearly; real DOTween eases with OutQuad by default, so the
                // values between the ends differ, though the end values match.
                float share = tween.duration <= 0f ? 1f : Math.Min(1f, (tween.elapsed - tween.delay) / tween.duration);
                tween.apply(share);
                if (share >= 1f)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.color.a;
                return share => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, share));
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color start = target.color;
                return share => target.color = new Color(
                    Lerp(start.r, endValue.r, share),
                    Lerp(start.g, endValue.g, share),
                    Lerp(start.b, endValue.b, share),
                    Lerp(start.a, endValue.a, share));
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.localPosition.y;
                return share => target.localPosition.y = Lerp(start, endValue, share);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.anchoredPosition.y;
                return share => target.anchoredPosition.y = Lerp(start, endValue, share);
            });
        }

        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }

        // Exact at both ends.
        private static float Lerp(float start, float end, float share)
        {
            return start * (1f - share) + end * share;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = string.Empty;
        public float duration = 1f;
        /// <summary>How far the animation has played, from 0 (its start) to 1 (its end).</summary>
        public float position;
        public bool isPlaying;
        public bool isBackwards;
        public bool isKilled;

        public void DOPlay()
        {
            isPlaying = !isKilled;
        }

        public void DOPlayForward()
        {
            isBackwards = false;
            DOPlay();
        }

        public void DOPlayBackwards()
        {
            isBackwards = true;
            DOPlay();
        }

        public void DORestart()
        {
            if (!isKilled)
            {
                position = 0f;
                DOPlayForward();
            }
        }

        // Restarts the animations with that id on this object.
        public void DORestartById(string id)
        {
            foreach (Component component in gameObject.components)
            {
                DOTweenAnimation animation = component as DOTweenAnimation;
                if (animation != null && animation.id == id)
                {
                    animation.DORestart();
                }
            }
        }

        public void DORewind()
        {
            position = 0f;
            isPlaying = false;
        }

        public void DOKill()
        {
            isKilled = true;
            isPlaying = false;
        }

        /// <summary>
        /// Only position and the play flags change here; the real DOTweenAnimation tweens its
        /// target, while this stub moves nothing on screen.
        /// </summary>
        private void Update()
        {
            if (isPlaying)
            {
                position = Math.Clamp(position + (isBackwards ? -1f : 1f) * Time.deltaTime / duration, 0f, 1f);
                isPlaying = position > 0f && position < 1f;
            }
        }
    }
}
