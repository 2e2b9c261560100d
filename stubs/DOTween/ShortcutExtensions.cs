// Stand-in for DOTween's shortcut extensions (DG.Tweening), not the real library: the DO... methods the
// project calls on transforms, canvas groups, UI graphics and sprite renderers. Each tween's target is the
// component it was started on, so DOKill on that component stops it.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float LerpF(float a, float b, float t) { return a + (b - a) * t; }
        static float DistF(float a, float b) { return Math.Abs(b - a); }
        static Vector3 LerpV(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        static float DistV(Vector3 a, Vector3 b) { return Vector3.Distance(a, b); }

        static Color LerpC(Color a, Color b, float t)
        {
            return new Color(LerpF(a.r, b.r, t), LerpF(a.g, b.g, t), LerpF(a.b, b.b, t), LerpF(a.a, b.a, t));
        }

        static float DistC(Color a, Color b)
        {
            float r = b.r - a.r, g = b.g - a.g, bl = b.b - a.b, al = b.a - a.a;
            return (float)Math.Sqrt(r * r + g * g + bl * bl + al * al);
        }

        static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            return Tweens.Make(target, get, set, end, duration, LerpF, DistF);
        }

        static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            return Tweens.Make(target, get, set, end, duration, LerpV, DistV);
        }

        static Tweener Colour(object target, DOGetter<Color> get, DOSetter<Color> set, Color end, float duration)
        {
            return Tweens.Make(target, get, set, end, duration, LerpC, DistC);
        }

        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here and in DOMoveX and DOLocalMoveY; in DOTween,
            // passing true snaps every tweened value to whole numbers.
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, x =>
            {
                var p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Moves through the waypoints (world positions), starting from where the transform is when the
        /// tween starts. The second value is the duration, or the speed once SetSpeedBased is set.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // The resolution and gizmoColor arguments are ignored in this stub; DOTween uses
            // resolution to subdivide curved paths and gizmoColor to draw the path in the editor.
            var t = new TweenerCore<Vector3, Path, PathOptions>
            {
                target = target,
                getter = () => target.position,
                setter = v => target.position = v,
                endValue = new Path(pathType, (Vector3[])path.Clone()),
                plugOptions = new PathOptions { mode = pathMode },
                duration = duration,
                onStartup = tw =>
                {
                    tw.startValue = tw.endValue;
                    tw.endValue.Build(tw.getter());
                },
                evaluate = (tw, e) => tw.endValue.Evaluate(e),
                distance = tw => tw.endValue.length,
            };
            DOTween.tweens.Add(t);
            return t;
        }

        // ---- Fades and colours ----

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0f, 1f);
            return Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        // ---- Kill ----

        /// <summary>Kills every tween started on this component; complete = jump to their ends first.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
