// Stand-in for the DOTween plug-in (DG.Tweening): the Transform tweens the views start. A tween does not
// animate: at the next frame it ends in its end state (From: back where it started; SetRelative: added to
// the start) and runs OnComplete. A tween that loops for ever never ends; DOKill drops a transform's tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum LoopType { Yoyo }
	public enum Ease { Linear }

	public class Tweener
	{
		private static readonly List<Tweener> running = new List<Tweener>();
		internal readonly object target;
		private readonly Action<Vector3> setter;
		private readonly Vector3 start;
		private Vector3 end;
		private bool relative, loopsForEver;
		private TweenCallback onComplete;

		internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end)
		{
			this.target = target;
			this.setter = setter;
			this.end = end;
			start = getter();
			running.Add(this);
		}

		public Tweener SetRelative() { relative = true; return this; }
		public Tweener SetDelay(float delay) { return this; }
		public Tweener SetEase(Ease ease) { return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { loopsForEver = loops < 0; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		// Jumps to the given value now and ends where the target was.
		public Tweener From()
		{
			Vector3 from = relative ? start + end : end;
			end = start;
			relative = false;
			setter(from);
			return this;
		}

		internal static void EndAll()
		{
			foreach (Tweener t in running.Where(t => !t.loopsForEver).ToList())
			{
				running.Remove(t);
				t.setter(t.relative ? t.start + t.end : t.end);
				t.onComplete?.Invoke();
			}
		}

		internal static void Kill(object target) { running.RemoveAll(t => t.target == target); }
	}

	public static class DOVirtual
	{
		public static Tweener DelayedCall(float delay, TweenCallback callback)
		{
			return new Tweener(callback, () => Vector3.zero, v => { }, Vector3.zero).OnComplete(callback);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue);
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
		{
			return new Tweener(t, () => new Vector3(0, t.localPosition.y), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue));
		}

		// A punch shakes the target and leaves it where it was.
		public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping)
		{
			return new Tweener(t, () => t.localPosition, v => t.localPosition = v, t.localPosition);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener(t, () => t.localScale, v => t.localScale = v, endValue);
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener(t, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue);
		}

		public static void DOKill(this Transform t) { Tweener.Kill(t); }
	}
}
