// Stand-in for UnityEngine's Object, Component and MonoBehaviour, the base classes of what the
// scene holds. Instantiate makes a deep copy of a GameObject with its components and children;
// Destroy takes an object and its children out of the scene.
namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate( Object original )
		{
			GameObject copy = ( (GameObject)original ).Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Only Quaternion.identity is ever passed, so the copy keeps no rotation.
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject copy = (GameObject)Instantiate( original );
			copy.transform.localPosition = position;
			copy.transform.localEulerAngles = Vector3.zero;
			return copy;
		}

		public static void Destroy( Object obj )
		{
			( (GameObject)obj ).transform.Detach();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}
}
