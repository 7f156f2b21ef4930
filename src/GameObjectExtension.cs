using UnityEngine;
using TMPro;

using Prime31;
using Prime31.ZestKit;

/// <summary>
/// Extensions to create Zestkit.Tween objects that move or fade a whole GameObject
/// </summary>
public static class GameObjectExtension
{
	public static ITween<Vector3> MoveUp(this GameObject gameObject, float delta, float duration){
		return gameObject.Move(new Vector3(0, delta, 0), duration);
	}

	public static ITween<Vector3> MoveDown(this GameObject gameObject, float delta, float duration){
		return gameObject.Move(new Vector3(0, -delta, 0), duration);
	}

	public static ITween<Vector3> MoveLeft(this GameObject gameObject, float delta, float duration){
		return gameObject.Move(new Vector3(-delta, 0, 0), duration);
	}

	public static ITween<Vector3> MoveRight(this GameObject gameObject, float delta, float duration){
		return gameObject.Move(new Vector3(delta, 0, 0), duration);
	}

	/// <summary>
	/// Moves the local position by delta from where it is at call time.
	/// </summary>
	private static ITween<Vector3> Move(this GameObject gameObject, Vector3 delta, float duration)
	{
		return gameObject.transform.ZKlocalPositionTo(gameObject.transform.localPosition + delta, duration);
	}

	/// <summary>
	/// Fade In (alpha of everything under the object: current to 1)
	/// </summary>
	public static ITween<float> FadeIn(this GameObject gameObject, float duration){
		return gameObject.Fade(1, duration);
	}

	/// <summary>
	/// Fade Out (alpha of everything under the object: current to 0)
	/// </summary>
	public static ITween<float> FadeOut(this GameObject gameObject, float duration){
		return gameObject.Fade(0, duration);
	}

	private static ITween<float> Fade(this GameObject gameObject, float to, float duration)
	{
		AlphaTarget target = new AlphaTarget(gameObject);
		return new FloatTween(target, target.getTweenedValue(), to, duration);
	}

	/// <summary>
	/// The alpha of every sprite, text and material "_Alpha" under the object, inactive ones
	/// included; read from the first sprite, else text, else material.
	/// </summary>
	private class AlphaTarget : AbstractTweenTarget<GameObject, float>
	{
		public AlphaTarget(GameObject gameObject)
		{
			_target = gameObject;
		}

		public override void setTweenedValue(float value)
		{
			if (ZestKit.enableBabysitter && !_target)
				return;

			foreach (SpriteRenderer r in _target.GetComponentsInChildren<SpriteRenderer>(true))
			{
				Color color = r.color;
				color.a = value;
				r.color = color;
			}
			foreach (TextMeshPro t in _target.GetComponentsInChildren<TextMeshPro>(true))
			{
				t.alpha = value;
			}
			foreach (MeshRenderer m in _target.GetComponentsInChildren<MeshRenderer>(true))
			{
				if (m.sharedMaterial != null)
				{
					m.sharedMaterial.SetFloat("_Alpha", value);
				}
			}
		}

		public override float getTweenedValue()
		{
			SpriteRenderer r = _target.GetComponentInChildren<SpriteRenderer>(true);
			if (r != null)
				return r.color.a;
			TextMeshPro t = _target.GetComponentInChildren<TextMeshPro>(true);
			if (t != null)
				return t.alpha;
			MeshRenderer m = _target.GetComponentInChildren<MeshRenderer>(true);
			return (m != null && m.sharedMaterial != null) ? m.sharedMaterial.GetFloat("_Alpha") : 0;
		}
	}
}
