// Stand-in for the Prime31 ZestKit tween library (the library is not rebuilt): the tween player, its ticking,
// stopAllTweensWithTarget and ActionTask, written from the calls in src/. ZestKit.instance lives on a hidden root
// GameObject made on first use; its Update advances every running tween and task by Time.deltaTime.
// The lists are locked: tweens and tasks may be made and started on the suite's callback threads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.ZestKit
{
	interface ITickable
	{
		void begin();
		void tick(float deltaTime);
		bool isRunning();
	}

	public class ZestKit : MonoBehaviour
	{
		public static bool enableBabysitter;
		static ZestKit _instance;
		static readonly object _lock = new object();
		readonly List<ITickable> _tickables = new List<ITickable>();

		// Once destroyed (the player shutting down) the instance compares equal to null; a tween or task started after
		// that gets a new one.
		public static ZestKit instance
		{
			get
			{
				lock (_lock)
					return _instance is null ? create() : _instance;
			}
		}

		static ZestKit create()
		{
			var go = new GameObject("ZestKit") { hideFlags = HideFlags.HideAndDontSave };
			return _instance = go.AddComponent<ZestKit>();
		}

		internal static void add(ITickable tickable)
		{
			lock (_lock)
			{
				var list = (_instance == null ? create() : _instance)._tickables;
				if (!list.Contains(tickable))
					list.Add(tickable);
			}
		}

		ITickable[] snapshot()
		{
			lock (_lock)
				return _tickables.ToArray();
		}

		void Update()
		{
			foreach (var t in snapshot())
			{
				try
				{
					t.tick(Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.Log(e);
					lock (_lock)
						_tickables.Remove(t);
				}
			}
			lock (_lock)
				_tickables.RemoveAll(t => !t.isRunning());
		}

		// Stops the running tweens whose target acts on obj, or, when obj is a GameObject, on one of its components.
		public void stopAllTweensWithTarget(object obj, bool bringToCompletion = false)
		{
			foreach (var t in snapshot())
				if (t is IValueTween v && v.actsOn(obj))
					((ITweenable)t).stop(bringToCompletion);
		}
	}

	// Runs an action after a delay, or every interval until the action stops it.
	public class ActionTask : ITickable
	{
		readonly float _interval;
		readonly bool _repeats;
		readonly Action<ActionTask> _action;
		float _elapsed;
		bool _running = true;

		ActionTask(float interval, bool repeats, Action<ActionTask> action)
		{
			_interval = interval;
			_repeats = repeats;
			_action = action;
			ZestKit.add(this);
		}

		public static ActionTask every(float interval, object context, Action<ActionTask> action)
		{
			return new ActionTask(interval, true, action);
		}

		public static ActionTask afterDelay(float delay, object context, Action<ActionTask> action)
		{
			return new ActionTask(delay, false, action);
		}

		// A task has no end value to bring it to, so either way it just ends.
		public void stop(bool stopImmediately = false)
		{
			_running = false;
		}

		public bool isRunning()
		{
			return _running;
		}

		void ITickable.begin() { }

		void ITickable.tick(float deltaTime)
		{
			if (!_running || (_elapsed += deltaTime) < _interval)
				return;
			_elapsed -= _interval;
			if (!_repeats)
				_running = false;
			_action(this);
		}
	}
}
