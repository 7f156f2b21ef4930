/*
 * ZestKit tween targets that read and write one float on a Unity object: a canvas alpha, a
 * material's "_Alpha" property, a TextMeshPro alpha, a circle mesh's end angle, and a sprite color
 * alpha. Each setter skips the write when the babysitter is on and the target has been destroyed,
 * which Unity's overloaded bool test reports as false. With the babysitter off, the write is made
 * without that check.
 */
using UnityEngine;
using Prime31.ZestKit;
using UnityEngine.UI;
using TMPro;

public class CanvasAlphaTweenTarget: AbstractTweenTarget<CanvasRenderer, float>
{
	public CanvasAlphaTweenTarget ( CanvasRenderer renderer )
	{
		_target = renderer;
	}
	
	
	public override void setTweenedValue ( float value )
	{
		if( ZestKit.enableBabysitter && !_target )
			return;
		
		_target.SetAlpha( value );
	}
	
	
	public override float getTweenedValue ()
	{
		return _target.GetAlpha();
	}
}


public class MaterialAlphaTweenTarget: AbstractTweenTarget<Material, float>
{
	public MaterialAlphaTweenTarget( Material mat )
	{
		_target = mat;
	}
	
	
	public override void setTweenedValue ( float value )
	{
		if( ZestKit.enableBabysitter && !_target )
			return;
		
		// Works only with shaders that expose a float property named "_Alpha".
		_target.SetFloat("_Alpha", value );
	}
	
	
	public override float getTweenedValue ()
	{
		return _target.GetFloat("_Alpha");
	}
}
	
	
public class TextAlphaTweenTarget : AbstractTweenTarget<TextMeshPro, float>
{
	public TextAlphaTweenTarget(TextMeshPro mesh)
	{
		_target = mesh;
	}
	
	
	public override void setTweenedValue(float value)
	{
		if (ZestKit.enableBabysitter && !_target)
			return;
		
		_target.alpha = value;
	}
	
	
	public override float getTweenedValue()
	{
		return _target.alpha;
	}
}
	

public class CircleAngleTweenTarget : AbstractTweenTarget<BuildCircleMesh, float>
{
	public CircleAngleTweenTarget(BuildCircleMesh circle)
	{
		_target = circle;
	}
	
	
	public override void setTweenedValue(float value)
	{
		if (ZestKit.enableBabysitter && !_target)
			return;
		
		// Sets the endAngle member of BuildCircleMesh, so tweening it changes how far the circle
		// extends.
		_target.endAngle = value;
	}
	
	
	public override float getTweenedValue()
	{
		return _target.endAngle;
	}
}


public class SpriteRendererAlphaTarget : AbstractTweenTarget<SpriteRenderer, float>
{
	public SpriteRendererAlphaTarget(SpriteRenderer renderer)
	{
		_target = renderer;
	}
	
	
	public override void setTweenedValue(float value)
	{
		if (ZestKit.enableBabysitter && !_target)
			return;
		
		// Color is a struct, so the value is copied, changed and assigned back; setting
		// _target.color.a directly would not compile.
		Color color = _target.color;
		color.a = value;
		_target.color = color;
	}
	
	
	public override float getTweenedValue()
	{
		return _target.color.a;
	}
}
