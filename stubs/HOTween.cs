// Working replacement for the HOTween tween plug-in: only what the game's scripts call. A tween moves
// the named Vector3 or Quaternion (by its Euler angles) fields of its target over engine time, driven
// each frame by the stand-in engine's loop.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { EaseOutQuart, EaseInOutBounce }

	public class TweenParms
	{
		internal readonly List<Tuple<string, Vector3, bool>> props = new List<Tuple<string, Vector3, bool>>();
		internal EaseType ease;
		internal Core.TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string property, object value, bool isRelative)
		{
			props.Add(Tuple.Create(property, (Vector3)value, isRelative));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms OnComplete(Core.TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}
	}

	public static class HOTween
	{
		internal class Tween
		{
			public object target;
			public FieldInfo[] fields;
			public Vector3[] from;
			public Vector3[] to;
			public float duration;
			public float elapsed;
			public TweenParms parms;
			public float amplitude;
			public float period;
		}

		internal static readonly List<Tween> tweens = new List<Tween>();

		/// <summary>
		/// Moves each property from its value to the end value (start plus value where relative),
		/// eased, then calls OnComplete.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms) { Add(target, duration, parms, 0f, 0f); }

		/// <summary>
		/// Shakes each property about its start toward the value, dying away over the duration, and
		/// leaves it at its start.
		/// </summary>
		public static void Shake(object target, float duration, TweenParms parms, float amplitude, float period)
		{
			Add(target, duration, parms, amplitude, period);
		}

		static void Add(object target, float duration, TweenParms parms, float amplitude, float period)
		{
			Tween tween = new Tween { target = target, duration = duration, parms = parms, amplitude = amplitude, period = period };
			int count = parms.props.Count;
			tween.fields = new FieldInfo[count];
			tween.from = new Vector3[count];
			tween.to = new Vector3[count];
			for (int i = 0; i < count; i++)
			{
				tween.fields[i] = target.GetType().GetField(parms.props[i].Item1);
				tween.from[i] = Get(target, tween.fields[i]);
				tween.to[i] = parms.props[i].Item3 ? tween.from[i] + parms.props[i].Item2 : parms.props[i].Item2;
			}
			tweens.Add(tween);
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.target is UnityEngine.Object && (UnityEngine.Object)tween.target == null)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += deltaTime;
				float t = Math.Min(1f, tween.elapsed / tween.duration);
				float step = tween.period > 0f
					? tween.amplitude * (float)Math.Sin(2 * Math.PI * tween.elapsed / tween.period) * (1f - t)
					: t < 1f ? Eased(tween.parms.ease, t) : 1f;
				for (int i = 0; i < tween.fields.Length; i++)
				{
					Set(tween.target, tween.fields[i], tween.from[i] + (tween.to[i] - tween.from[i]) * step);
				}
				if (t >= 1f)
				{
					tweens.Remove(tween);
					if (tween.parms.onComplete != null)
					{
						tween.parms.onComplete();
					}
				}
			}
		}

		static float Eased(EaseType ease, float t)
		{
			if (ease == EaseType.EaseOutQuart)
			{
				return 1f - (float)Math.Pow(1f - t, 4);
			}
			return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
		}

		/// <summary>
		/// Bounce out: four parabolic arcs, each lower than the one before, ending at 1.
		/// </summary>
		static float Bounce(float t)
		{
			float[] ends = { 1f / 2.75f, 2f / 2.75f, 2.5f / 2.75f, 1f };
			float[] middles = { 0f, 1.5f / 2.75f, 2.25f / 2.75f, 2.625f / 2.75f };
			float[] lows = { 0f, 0.75f, 0.9375f, 0.984375f };
			int arc = 0;
			while (t > ends[arc] && arc < 3)
			{
				arc++;
			}
			float x = t - middles[arc];
			return 7.5625f * x * x + lows[arc];
		}

		static Vector3 Get(object target, FieldInfo field)
		{
			object value = field.GetValue(target);
			return value is Quaternion ? ((Quaternion)value).eulerAngles : (Vector3)value;
		}

		static void Set(object target, FieldInfo field, Vector3 value)
		{
			field.SetValue(target, field.FieldType == typeof(Quaternion) ? new Quaternion { eulerAngles = value } : (object)value);
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
