// Stand-in for the Unity engine, which is not in this repository and not rebuilt here:
// values, input and the parts that are drawn, with only the members that the scripts and the host call.
// Nothing is rendered: a material is a blank placeholder that carries a name.
namespace UnityEngine
{
	// Nothing reads a position back: nothing is drawn.
	public struct Vector3
	{
		/// <summary>
		/// The arguments are dropped in this stub, unlike Unity, which keeps x, y and z.
		/// </summary>
		public Vector3 (float x, float y, float z)
		{
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion (); }
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input
	{
		// Not Unity's API: the host says which buttons of the mouse are down and which object is under it.
		public static bool[] mouseButtons = new bool[3];
		public static GameObject mouseOver;

		public static bool GetMouseButton (int button)
		{
			return mouseButtons [button];
		}
	}

	public class Material : Object
	{
		public Material (string name)
		{
			this.name = name;
		}
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
		public float characterSize;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
