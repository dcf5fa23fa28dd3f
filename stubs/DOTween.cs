// Stand-in for the DOTween plug-in (DG.Tweening): a small working tween of a transform's z, added
// to its object as a component, so it runs each frame and ends with its object.
using UnityEngine;

namespace DG.Tweening {
	public enum LoopType { Yoyo }
	public enum Ease { InOutSine }

	public class TweenParams {
		internal int loops = 1;
		internal LoopType loopType;
		public TweenParams SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		/// <summary>InOutSine, the only ease here, is what the tween applies.</summary>
		public TweenParams SetEase(Ease ease) { return this; }
	}

	public class Tweener : MonoBehaviour {
		internal float from, to, duration;
		float elapsed;
		TweenParams settings = new TweenParams();

		public Tweener SetAs(TweenParams tweenParams) { settings = tweenParams; return this; }

		/// <summary>Moves z from its start to the end over duration, eased; Yoyo legs run back; -1 loops forever.</summary>
		void Update() {
			elapsed += Time.deltaTime;
			int leg = (int)(elapsed / duration);
			float t = elapsed / duration - leg;
			if (settings.loops >= 0 && leg >= settings.loops) {
				leg = settings.loops - 1;
				t = 1;
				enabled = false;
			}
			if (settings.loopType == LoopType.Yoyo && leg % 2 == 1) t = 1 - t;
			float eased = (float)(1 - System.Math.Cos(System.Math.PI * t)) / 2;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x, p.y, from + (to - from) * eased);
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping) {
			Tweener tween = target.gameObject.AddComponent<Tweener>();
			tween.from = target.position.z;
			tween.to = endValue;
			tween.duration = duration;
			return tween;
		}
	}
}
