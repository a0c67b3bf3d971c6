// Stand-in for the Unity engine (the host; not rebuilt here): textures, materials, renderers,
// meshes, colliders, sound and the raycast, with only the members the scripts call. Nothing is
// drawn and nothing is heard.
namespace UnityEngine
{
	public class Texture2D : Object
	{
	}

	public class Material : Object
	{
		public Texture2D mainTexture;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The renderer's own copy of its shared material, from its first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		public Vector4[] tangents;

		public void Optimize()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Collider : Component
	{
	}

	/// <summary>Collides with its object's MeshFilter mesh.</summary>
	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
	}

	public class AudioSource : Component
	{
		public void Play()
		{
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest hit on the triangles of the scene's active MeshColliders; false when nothing is hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.scene)
			{
				if (!go.activeInHierarchy || !go.GetComponent<MeshCollider>())
				{
					continue;
				}
				Mesh mesh = go.GetComponent<MeshFilter>().mesh;
				Vector3 offset = go.transform.position;
				for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
				{
					Vector3 a = mesh.vertices[mesh.triangles[i]] + offset;
					Vector3 edge1 = mesh.vertices[mesh.triangles[i + 1]] + offset - a;
					Vector3 edge2 = mesh.vertices[mesh.triangles[i + 2]] + offset - a;
					Vector3 p = Vector3.Cross(direction, edge2);
					float det = Vector3.Dot(edge1, p);
					if (Mathf.Abs(det) < 1e-9f)
					{
						continue;
					}
					Vector3 s = origin - a;
					Vector3 q = Vector3.Cross(s, edge1);
					float u = Vector3.Dot(s, p) / det;
					float v = Vector3.Dot(direction, q) / det;
					float t = Vector3.Dot(edge2, q) / det;
					if (u >= 0 && v >= 0 && u + v <= 1 && t >= 0 && t < nearest)
					{
						nearest = t;
						hitInfo.point = origin + direction * t;
					}
				}
			}
			return nearest < float.MaxValue;
		}
	}
}
