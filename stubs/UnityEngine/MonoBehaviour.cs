// Stand-in for Unity's scripting base (the Unity player is not rebuilt): MonoBehaviour with coroutines and Invoke,
// the yield instructions, and Time. Player (Player.cs) runs the coroutines and timers each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Runs the routine at once up to its first yield; it is stopped when the object goes inactive or is destroyed.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Player.Start(co);
			return co;
		}

		// Calls the method of that name (any access) after the given seconds.
		public void Invoke(string methodName, float time) => Player.Invoke(this, methodName, Time.time + time);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal int steppedFrame;
		internal bool endOfFrame, stopped;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A yield that waits while keepWaiting is true (WWW is one).
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
