// Stand-in for iTween, not iTween itself: each call adds a tween to the target object that the frames
// advance by Time.deltaTime, with its easing, and at the end sends oncomplete. A new tween of the same
// kind replaces the one running on that object. Only the members that src/ or host/ call.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack, easeOutBounce }

	string kind;
	float time, elapsed;
	EaseType easeType;
	bool isLocal;
	Vector3 from, to;
	tk2dSprite[] sprites;
	float[] alphaFrom, alphaTo;
	string oncomplete;
	GameObject oncompleteTarget;
	static readonly System.Random shake = new System.Random();
	static GameObject cameraFade;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	/// <summary>
	/// Does nothing in this stub; iTween's own Init runs an empty tween on the target so that it is
	/// ready before its first real tween.
	/// </summary>
	public static void Init(GameObject target) {}

	public static void MoveTo(GameObject target, Hashtable args) => Move(target, args, false);
	public static void MoveFrom(GameObject target, Hashtable args) => Move(target, args, true);
	static void Move(GameObject target, Hashtable args, bool backwards) {
		var tween = Add(target, "move", args);
		tween.isLocal = args["islocal"] is bool local && local;
		var here = tween.isLocal ? target.transform.localPosition : target.transform.position;
		var there = (Vector3)args["position"];
		tween.from = backwards ? there : here;
		tween.to = backwards ? here : there;
		if (args["speed"] is float speed) {
			var d = tween.to - tween.from;
			tween.time = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / speed;
		}
		tween.Apply(0);
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		var tween = Add(target, "scale", Hash("time", time));
		tween.from = target.transform.localScale;
		tween.to = scale;
	}
	public static void ShakeScale(GameObject target, Vector3 amount, float time) => ShakeScale(target, Hash("amount", amount, "time", time));
	public static void ShakeScale(GameObject target, Hashtable args) {
		var tween = Add(target, "shake", args);
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["amount"];
	}
	public static void FadeFrom(GameObject target, float alpha, float time) => Fade(target, alpha, time, true);
	public static void MyFadeTo(GameObject target, float alpha, float time) => Fade(target, alpha, time, false);
	static void Fade(GameObject target, float alpha, float time, bool backwards) {
		var tween = Add(target, "fade", Hash("time", time));
		tween.sprites = target.GetComponentsInChildren<tk2dSprite>();
		var now = tween.sprites.Select(s => s.color.a).ToArray();
		var given = now.Select(a => alpha).ToArray();
		tween.alphaFrom = backwards ? given : now;
		tween.alphaTo = backwards ? now : given;
		tween.Apply(0);
	}

	/// <summary>The camera fade is one full-screen sprite of that colour, clear at first.</summary>
	public static Color CameraTexture(Color color) => color;
	/// <summary>
	/// Here the fade is a tk2dSprite of that colour on a new object, and CameraTexture returns the
	/// colour unchanged; in iTween, CameraTexture builds a Texture2D and CameraFadeAdd draws it as
	/// a full-screen GUI texture.
	/// </summary>
	public static void CameraFadeAdd(Color color) {
		cameraFade = new GameObject("CameraFade");
		color.a = 0;
		cameraFade.AddComponent<tk2dSprite>().color = color;
	}
	public static void CameraFadeTo(float amount, float time) => MyFadeTo(cameraFade, amount, time);

	static iTween Add(GameObject target, string kind, Hashtable args) {
		foreach (var old in target.GetComponents<iTween>()) if (old.kind == kind) Destroy(old);
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = System.Convert.ToSingle(args["time"] ?? 1f);
		// A tween given no easetype runs linear in this stub, whereas iTween's default ease is
		// easeOutExpo.
		tween.easeType = args["easetype"] is EaseType ease ? ease : EaseType.linear;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float progress = time > 0 ? System.Math.Min(1, elapsed / time) : 1;
		Apply(progress);
		if (progress < 1) return;
		Destroy(this);
		if (oncomplete != null) oncompleteTarget.SendMessage(oncomplete);
	}

	void Apply(float progress) {
		float e = Ease(progress);
		switch (kind) {
		case "move":
			var position = from + (to - from) * e;
			if (isLocal) transform.localPosition = position; else transform.position = position;
			break;
		case "scale":
			transform.localScale = from + (to - from) * e;
			break;
		case "shake":
			float left = progress < 1 ? 1 - progress : 0;
			transform.localScale = from + new Vector3(to.x * Jitter(), to.y * Jitter(), to.z * Jitter()) * left;
			break;
		case "fade":
			for (int i = 0; i < sprites.Length; i++) sprites[i].color.a = alphaFrom[i] + (alphaTo[i] - alphaFrom[i]) * e;
			break;
		}
	}
	static float Jitter() => (float)(shake.NextDouble() * 2 - 1);

	float Ease(float p) {
		switch (easeType) {
		case EaseType.easeOutBack:
			const float s = 1.70158f;
			p -= 1;
			return p * p * ((s + 1) * p + s) + 1;
		case EaseType.easeOutBounce:
			if (p < 1 / 2.75f) return 7.5625f * p * p;
			if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
			if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
			p -= 2.625f / 2.75f;
			return 7.5625f * p * p + 0.984375f;
		default:
			return p;
		}
	}
}
