// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade, DOPath ...) on the Unity
// types the game tweens. Not the real library: each makes a stand-in value tween whose getter and
// setter read and write the component's own property.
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
        // ---- Transform: position ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenValues.Vector(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
        }

        /// <summary>
        /// DOLocalMoveX and DOLocalMoveY take no snapping argument in this stub, so the moved axis
        /// is never rounded to whole numbers; DOTween's versions take an optional snapping flag
        /// that does that rounding.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return OneAxis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return OneAxis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);
        }

        /// <summary>
        /// Moves by an offset, adding only each frame's change to localPosition, so other tweens
        /// of the same transform still move it too.
        /// </summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return TweenValues.Vector(target, () => Vector3.zero, v =>
            {
                Vector3 step = Snap(v, snapping) - applied;
                applied += step;
                target.localPosition = target.localPosition + step;
            }, byValue, duration);
        }

        // ---- Transform: scale ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenValues.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return OneAxis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return OneAxis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
        }

        // ---- Transform: rotation ----

        /// <summary>
        /// Turns to the given euler angles: Fast takes the short way round each axis,
        /// FastBeyond360 turns by the full difference (0 to 360 is one whole turn).
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The getter runs once, at start: the turn is made in euler angles from there.
            Vector3 startEuler = Vector3.zero;
            var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, () =>
            {
                startEuler = target.eulerAngles;
                return target.rotation;
            }, q => target.rotation = q, endValue, duration);
            t.evaluate = (s, e, p) =>
            {
                Vector3 end = mode == RotateMode.Fast ? ShortWay(startEuler, e) : e;
                return Quaternion.Euler(Vector3.LerpUnclamped(startEuler, end, p));
            };
            return TweenManager.Register(t);
        }

        // ---- Transform: punches (out and back to where they started) ----

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return TweenValues.Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return TweenValues.Punch(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), punch, duration, vibrato, elasticity);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return TweenValues.Punch(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), punch, duration, vibrato, elasticity);
        }

        // ---- Transform: paths ----

        /// <summary>
        /// Moves through the waypoints in world space, starting from where the transform is when
        /// the tween starts. Linear goes straight between points, CatmullRom curves through them.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Path p = new Path(pathType, path, resolution);
            var t = new TweenerCore<Vector3, Path, PathOptions>(target, () => target.position, v => target.position = v, p, duration);
            t.distance = (s, e) => e.Prepared(s).Length;
            t.evaluate = (s, e, progress) => e.Prepared(s).PointAt(progress);
            return TweenManager.Register(t);
        }

        // ---- Fades ----

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return TweenValues.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
        {
            return TweenValues.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this RawImage target, float endValue, float duration)
        {
            return TweenValues.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return TweenValues.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
        {
            return TweenValues.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenValues.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        // ---- Colours and fills ----

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration)
        {
            return TweenValues.Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
        {
            return TweenValues.Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Max(0f, Math.Min(1f, endValue));
            return TweenValues.Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        // ---- helpers ----

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        static Vector3 ShortWay(Vector3 from, Vector3 to)
        {
            return new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
        }

        /// <summary>
        /// Tweens one axis (0 x, 1 y) of a vector property; the other axes stay whatever they are
        /// on each frame.
        /// </summary>
        static TweenerCore<Vector3, Vector3, VectorOptions> OneAxis(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float endValue, float duration)
        {
            Vector3 end = Vector3.zero;
            end[axis] = endValue;
            return TweenValues.Vector(target, getter, v =>
            {
                Vector3 now = getter();
                now[axis] = v[axis];
                setter(now);
            }, end, duration);
        }
    }

    /// <summary>Builds the stand-in value tweens of the common types.</summary>
    internal static class TweenValues
    {
        internal static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new TweenerCore<float, float, FloatOptions>(target, getter, setter, endValue, duration);
            t.evaluate = Mathf.LerpUnclamped;
            return TweenManager.Register(t);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration);
            t.evaluate = Vector3.LerpUnclamped;
            return TweenManager.Register(t);
        }

        internal static TweenerCore<Color, Color, ColorOptions> Colour(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            var t = new TweenerCore<Color, Color, ColorOptions>(target, getter, setter, endValue, duration);
            t.evaluate = Color.LerpUnclamped;
            return TweenManager.Register(t);
        }

        /// <summary>Only the alpha changes; the colour is read fresh each frame.</summary>
        internal static TweenerCore<Color, Color, ColorOptions> Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endAlpha, float duration)
        {
            var t = new TweenerCore<Color, Color, ColorOptions>(target, getter, c =>
            {
                Color now = getter();
                now.a = c.a;
                setter(now);
            }, new Color(0f, 0f, 0f, endAlpha), duration);
            t.evaluate = (s, e, p) => new Color(s.r, s.g, s.b, s.a + (e.a - s.a) * p);
            return TweenManager.Register(t);
        }

        /// <summary>
        /// Swings out by <paramref name="punch"/> and back, <paramref name="vibrato"/> half swings
        /// that die away, ending exactly at the start value. Elasticity 0 keeps every swing on the
        /// punch's side; 1 swings as far back as forward.
        /// </summary>
        internal static Tweener Punch(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, punch, duration);
            int swings = Math.Max(1, vibrato);
            float back = Math.Max(0f, Math.Min(1f, elasticity));
            t.evaluate = (s, e, p) =>
            {
                double wave = Math.Sin(Math.PI * swings * p);
                if (wave < 0)
                {
                    wave *= back;
                }
                float k = (float)(wave * (1.0 - p));
                return new Vector3(s.x + e.x * k, s.y + e.y * k, s.z + e.z * k);
            };
            t.eased = false;
            return TweenManager.Register(t);
        }
    }
}
