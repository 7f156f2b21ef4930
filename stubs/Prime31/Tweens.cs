// Stand-in for the Prime31 ZestKit tweens (the library is not rebuilt), written from the calls in src/: tweens of a
// float, Color32, Vector3 or Quaternion target with ease, delay, loops and a completion handler; TweenChain runs
// its tweens one after another, TweenParty runs its tweens together over its own duration.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Prime31.ZestKit
{
	/// <summary>
	/// Only these three eases exist here, while ZestKit's EaseType has many more; Linear leaves the
	/// progress unchanged in apply.
	/// </summary>
	public enum EaseType { Linear, QuadOut, CubicOut }

	/// <summary>
	/// ZestKit also has PingPong, which is not here; RestartFromBeginning starts each extra run
	/// again from the from value.
	/// </summary>
	public enum LoopType { None, RestartFromBeginning }

	public interface ITweenable
	{
		void start();
		void stop(bool bringToCompletion = false);
		bool isRunning();
		void recycleSelf();
	}

	public interface ITween<T> : ITweenable
	{
		ITween<T> setEaseType(EaseType easeType);
		ITween<T> setDelay(float delay);
		ITween<T> setFrom(T from);
		ITween<T> setLoops(LoopType loopType, int loops = 1);
		ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler);
		new ITween<T> start();
	}

	public interface ITweenTarget<T>
	{
		void setTweenedValue(T value);
		T getTweenedValue();
	}

	interface ITargetHolder
	{
		object target { get; }
	}

	public abstract class AbstractTweenTarget<TTarget, T> : ITweenTarget<T>, ITargetHolder
	{
		protected TTarget _target;

		public abstract void setTweenedValue(T value);
		public abstract T getTweenedValue();
		object ITargetHolder.target => _target;
	}

	// Tweens the public property of that name on the object, by reflection.
	public class PropertyTarget<T> : AbstractTweenTarget<object, T>
	{
		readonly PropertyInfo _property;

		public PropertyTarget(object target, string propertyName)
		{
			_target = target;
			// Only public properties are found here, and a missing one throws at construction
			// rather than when the tween runs.
			_property = target.GetType().GetProperty(propertyName) ?? throw new ArgumentException("no property " + propertyName);
		}

		public override void setTweenedValue(T value)
		{
			// With the babysitter on, a destroyed target only makes each set a no-op; the tween
			// keeps running until its time is up.
			if (ZestKit.enableBabysitter && _target is UnityEngine.Object o && !o)
				return;
			_property.SetValue(_target, value);
		}

		public override T getTweenedValue()
		{
			return (T)_property.GetValue(_target);
		}
	}

	interface IValueTween
	{
		void apply(float progress);
		bool actsOn(object obj);
	}

	public class Tween<T> : ITween<T>, ITickable, IValueTween
	{
		protected ITweenTarget<T> _target;
		readonly Func<T, T, float, T> _lerp;
		T _from, _to;
		bool _hasFrom, _running;
		float _duration, _delay, _elapsed;
		EaseType _easeType;
		int _loops, _loopsLeft;
		Action<ITween<T>> _completionHandler;

		internal Tween(ITweenTarget<T> target, T to, float duration, Func<T, T, float, T> lerp)
		{
			_target = target;
			_to = to;
			_duration = duration;
			_lerp = lerp;
		}

		public ITween<T> setEaseType(EaseType easeType) { _easeType = easeType; return this; }
		public ITween<T> setDelay(float delay) { _delay = delay; return this; }
		public ITween<T> setFrom(T from) { _from = from; _hasFrom = true; return this; }
		public ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler) { _completionHandler = completionHandler; return this; }

		// loops more runs after the first; int.MaxValue runs until stopped.
		public ITween<T> setLoops(LoopType loopType, int loops = 1) { _loops = loopType == LoopType.None ? 0 : loops; return this; }

		public ITween<T> start()
		{
			((ITickable)this).begin();
			ZestKit.add(this);
			return this;
		}

		void ITweenable.start() => start();

		public bool isRunning() => _running;

		public void stop(bool bringToCompletion = false)
		{
			if (!_running)
				return;
			if (bringToCompletion)
				((IValueTween)this).apply(1f);
			end(bringToCompletion);
		}

		/// <summary>
		/// Here recycling only marks the tween stopped and drops its completion handler; the tween
		/// is not put back into a cache for reuse, as ZestKit does with recycled tweens.
		/// </summary>
		public void recycleSelf()
		{
			_running = false;
			_completionHandler = null;
		}

		protected virtual void begin()
		{
			if (!_hasFrom)
				_from = _target.getTweenedValue();
			_elapsed = -_delay;
			_loopsLeft = _loops;
			_running = true;
		}

		protected virtual void end(bool completed)
		{
			_running = false;
			if (completed)
				_completionHandler?.Invoke(this);
		}

		void ITickable.begin() => begin();

		// A zero duration completes on the first tick; the delay only holds back the first run.
		void ITickable.tick(float deltaTime)
		{
			if (!_running || (_elapsed += deltaTime) < 0f)
				return;
			float t = _duration > 0f ? Math.Min(_elapsed / _duration, 1f) : 1f;
			((IValueTween)this).apply(t);
			if (t < 1f)
				return;
			if (_loopsLeft-- > 0)
				_elapsed = 0f;
			else
				end(true);
		}

		void IValueTween.apply(float t)
		{
			switch (_easeType)
			{
			case EaseType.QuadOut: t = t * (2f - t); break;
			case EaseType.CubicOut: t = 1f + (t - 1f) * (t - 1f) * (t - 1f); break;
			}
			_target.setTweenedValue(_lerp(_from, _to, t));
		}

		bool IValueTween.actsOn(object obj)
		{
			object o = _target is ITargetHolder h ? h.target : _target;
			return Equals(o, obj) || (obj is GameObject g && o is Component c && c.gameObject == g);
		}
	}

	public class FloatTween : Tween<float>
	{
		public FloatTween(ITweenTarget<float> target, float from, float to, float duration)
			: base(target, to, duration, (a, b, t) => a + (b - a) * t)
		{
			setFrom(from);
		}
	}

	public class Color32Tween : Tween<Color32>
	{
		public Color32Tween(ITweenTarget<Color32> target, Color32 from, Color32 to, float duration)
			: base(target, to, duration, Color32.Lerp)
		{
			setFrom(from);
		}
	}

	// A float tween from 0 to 1 whose eased value drives each of its tweens (with their own ease) at once.
	public class TweenParty : FloatTween, ITweenTarget<float>
	{
		readonly List<ITweenable> _tweens = new List<ITweenable>();
		float _value;

		public TweenParty(float duration) : base(null, 0f, 1f, duration)
		{
			_target = this;
		}

		public TweenParty addTween(ITweenable tween) { _tweens.Add(tween); return this; }

		void ITweenTarget<float>.setTweenedValue(float value)
		{
			_value = value;
			foreach (IValueTween t in _tweens)
				t.apply(value);
		}

		float ITweenTarget<float>.getTweenedValue() => _value;

		protected override void begin()
		{
			base.begin();
			foreach (ITickable t in _tweens)
				t.begin();
		}

		protected override void end(bool completed)
		{
			foreach (var t in _tweens)
				t.stop(completed);
			base.end(completed);
		}
	}

	public class TweenChain : ITweenable, ITickable
	{
		readonly List<ITweenable> _tweens = new List<ITweenable>();
		Action<TweenChain> _completionHandler;
		int _index;
		bool _running;

		public TweenChain appendTween(ITweenable tween) { _tweens.Add(tween); return this; }
		public TweenChain setCompletionHandler(Action<TweenChain> completionHandler) { _completionHandler = completionHandler; return this; }

		public void start()
		{
			((ITickable)this).begin();
			ZestKit.add(this);
		}

		public bool isRunning() => _running;

		// With bringToCompletion every tween left runs to its end (handlers fire), then the chain's handler fires.
		public void stop(bool bringToCompletion = false)
		{
			if (!_running)
				return;
			_running = false;
			for (int i = _index; i < _tweens.Count; i++)
			{
				if (i > _index && bringToCompletion)
					((ITickable)_tweens[i]).begin();
				_tweens[i].stop(bringToCompletion);
			}
			if (bringToCompletion)
				_completionHandler?.Invoke(this);
		}

		public void recycleSelf()
		{
			_running = false;
			_completionHandler = null;
		}

		void ITickable.begin()
		{
			_index = 0;
			_running = true;
			if (_tweens.Count > 0)
				((ITickable)_tweens[0]).begin();
		}

		void ITickable.tick(float deltaTime)
		{
			if (!_running)
				return;
			if (_index < _tweens.Count)
			{
				var current = (ITickable)_tweens[_index];
				current.tick(deltaTime);
				if (current.isRunning() || !_running)
					return;
				if (++_index < _tweens.Count)
				{
					((ITickable)_tweens[_index]).begin();
					return;
				}
			}
			_running = false;
			_completionHandler?.Invoke(this);
		}
	}

	public static class TransformTweenExtensions
	{
		class TransformTarget<T> : AbstractTweenTarget<Transform, T>
		{
			readonly Func<Transform, T> _get;
			readonly Action<Transform, T> _set;

			public TransformTarget(Transform transform, Func<Transform, T> get, Action<Transform, T> set)
			{
				_target = transform;
				_get = get;
				_set = set;
			}

			public override void setTweenedValue(T value)
			{
				if (!(ZestKit.enableBabysitter && !_target))
					_set(_target, value);
			}

			public override T getTweenedValue() => _get(_target);
		}

		static ITween<T> tween<T>(Transform self, T to, float duration, Func<Transform, T> get, Action<Transform, T> set, Func<T, T, float, T> lerp)
		{
			return new Tween<T>(new TransformTarget<T>(self, get, set), to, duration, lerp);
		}

		public static ITween<Vector3> ZKlocalPositionTo(this Transform self, Vector3 to, float duration)
		{
			return tween(self, to, duration, t => t.localPosition, (t, v) => t.localPosition = v, Vector3.Lerp);
		}

		public static ITween<Vector3> ZKlocalScaleTo(this Transform self, Vector3 to, float duration)
		{
			return tween(self, to, duration, t => t.localScale, (t, v) => t.localScale = v, Vector3.Lerp);
		}

		public static ITween<Quaternion> ZKlocalRotationTo(this Transform self, Quaternion to, float duration)
		{
			return tween(self, to, duration, t => t.localRotation, (t, v) => t.localRotation = v, Quaternion.Lerp);
		}
	}
}
