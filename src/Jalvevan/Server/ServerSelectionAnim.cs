using UnityEngine;

namespace Jalvevan.Server
{
	/// <summary>
	/// Moves the server picker down on start (message 1) and back up on end (message 5).
	/// </summary>
	public class ServerSelectionAnim : MonoBehaviour
	{
		public float MovementDelta = 4f;
		public float MovementDurationSeconds = 0.3f;

		// Registered once for the object's life, so a page hidden and shown again does not add the
		// handlers twice, and a destroyed picker is not moved.
		private void Awake()
		{
			Prime31.MessageKit.MessageKit.addObserver(AnimEvent.ANIM_GO_START, goDown);
			Prime31.MessageKit.MessageKit.addObserver(AnimEvent.ANIM_GAUGE_END, goUp);
		}

		private void OnDestroy()
		{
			Prime31.MessageKit.MessageKit.removeObserver(AnimEvent.ANIM_GO_START, goDown);
			Prime31.MessageKit.MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_END, goUp);
		}

		private void goDown()
		{
			base.gameObject.MoveDown(MovementDelta, MovementDurationSeconds).start();
		}

		private void goUp()
		{
			// The move up waits one move duration, so it starts once the gauge has faded out.
			base.gameObject.MoveUp(MovementDelta, MovementDurationSeconds).setDelay(MovementDurationSeconds).start();
		}
	}
}
