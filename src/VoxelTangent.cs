/*
 * Maps a cardinal direction to a unit tangent with w fixed at -1, using a shared static scale that
 * SetScale sets.
 */
using UnityEngine;

public static class VoxelTangent
{
	/// <summary>
	/// Until SetScale runs this is zero, and normalizing zero gives zero, so every lookup returns
	/// (0,0,0,-1).
	/// </summary>
	private static Vector3 sizeScale;

	public static void SetScale(Vector3 size)
	{
		sizeScale=size;
	}
	public static Vector4 GetCardinalTangentDirection(CardinalTangent cardinalTangent)
	{
		switch (cardinalTangent)
		{			
			case CardinalTangent.Forward:
			{
				// Only one axis survives the scaling, so the result is that axis or its flip: size
				// (2,3,-4) gives (0,0,-1,-1).
				Vector3 v = Vector3.Scale(sizeScale,Vector3.forward).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
			case CardinalTangent.Back:
			{
				Vector3 v = Vector3.Scale(sizeScale,Vector3.back).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
			case CardinalTangent.Up:
			{
				Vector3 v = Vector3.Scale(sizeScale,Vector3.up).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
			case CardinalTangent.Down:
			{
				Vector3 v = Vector3.Scale(sizeScale,Vector3.down).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
			case CardinalTangent.Left:
			{
				Vector3 v = Vector3.Scale(sizeScale,Vector3.left).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
			case CardinalTangent.Right:
			{
				Vector3 v = Vector3.Scale(sizeScale,Vector3.right).normalized;
				return new Vector4(v.x, v.y, v.z, -1f);
			}
		}
		{
			// Values outside the six named members fall back to the Up result.
			Vector3 v = Vector3.Scale(sizeScale,Vector3.up).normalized;
			return new Vector4(v.x, v.y, v.z, -1f);
		}
	}	
}
