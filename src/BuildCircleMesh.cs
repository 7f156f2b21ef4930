using UnityEngine;

/// <summary>
/// The gauge arc: endAngle (degrees) is how far the circle is drawn. Drawing the mesh is the
/// renderer's part.
/// </summary>
public class BuildCircleMesh : MonoBehaviour
{
	public float endAngle;
}
