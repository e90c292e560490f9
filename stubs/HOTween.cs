// Stand-in for Holoville.HOTween, a tween library that no registry serves: a small working
// replacement. Each frame a tween moves its target along a path of points, by distance, over time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }

	public class TweenParms {
		internal string property;
		internal PlugVector3Path path;
		internal int loops = 1;
		public TweenParms Prop(string name, PlugVector3Path value)
		{
			property = name;
			path = value;
			return this;
		}
		public TweenParms Loops(int count)
		{
			loops = count;
			return this;
		}
		public TweenParms Ease(EaseType ease) { return this; }
	}

	/// <summary>Runs the tweens of the scene it was initialised in, on scaled time.</summary>
	public class HOTween : MonoBehaviour {
		static HOTween runner;
		List<Tuple<object, float, TweenParms, float>> tweens = new List<Tuple<object, float, TweenParms, float>>();
		float elapsed;

		public static void Init(bool permanentInstance, bool renameInstance, bool allowOverwrite)
		{
			runner = new GameObject("HOTween").AddComponent<HOTween>();
		}
		public static void To(object target, float duration, TweenParms parms)
		{
			runner.tweens.Add(Tuple.Create(target, duration, parms, runner.elapsed));
		}
		void Update()
		{
			elapsed += Time.deltaTime;
			foreach (var t in tweens) {
				float f = (elapsed - t.Item4) / t.Item2;
				f = t.Item3.loops < 0 ? f % 1 : Math.Min(f, 1);
				float yaw;
				Vector3 p = t.Item3.path.At(f, out yaw);
				t.Item1.GetType().GetProperty(t.Item3.property).SetValue(t.Item1, p);
				if (t.Item3.path.orient)
					((Transform)t.Item1).eulerAngles.y = yaw;
			}
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path {
		Vector3[] points;
		internal bool orient;
		public PlugVector3Path(Vector3[] points) { this.points = points; }
		public PlugVector3Path OrientToPath()
		{
			orient = true;
			return this;
		}
		/// <summary>The point at fraction f of the path's length, and the heading of its segment.</summary>
		internal Vector3 At(float f, out float yaw)
		{
			float left = 0;
			for (int i = 1; i < points.Length; i++)
				left += (points[i] - points[i - 1]).magnitude;
			left *= f;
			for (int i = 1; ; i++) {
				Vector3 s = points[i] - points[i - 1];
				yaw = (float)(Math.Atan2(s.x, s.z) * 180 / Math.PI + 360) % 360;
				if (left <= s.magnitude || i == points.Length - 1)
					return points[i - 1] + s * (left / s.magnitude);
				left -= s.magnitude;
			}
		}
	}
}

namespace Holoville.HOTween.Path
{
	/// <summary>The path's points, set on the object as an editor would.</summary>
	public class HOPath : MonoBehaviour {
		public Vector3[] points;
		public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path(points); }
	}
}
