// Stand-in for UnityEngine's GameObject and Transform: the scene's hierarchy of objects, their
// components, active flags, lookups by name and path, and SendMessage by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add( transform );
			Engine.roots.Add( this );
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive( bool value )
		{
			// Only the flag changes here; unlike Unity, no component is told, so OnEnable and
			// OnDisable are never called when an object is activated or deactivated.
			active = value;
		}

		public Component AddComponent( Type type )
		{
			Component component = (Component)Activator.CreateInstance( type );
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component GetComponent( Type type )
		{
			return components.Find( c => type.IsInstanceOfType( c ) );
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent( typeof( T ) );
		}

		// Like Unity's, it looks at active objects only, this one first, then its children depth
		// first.
		public Component GetComponentInChildren( Type type )
		{
			if( !activeInHierarchy ) return null;
			Component found = GetComponent( type );
			foreach( Transform child in transform )
			{
				if( found == null ) found = child.gameObject.GetComponentInChildren( type );
			}
			return found;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren( typeof( T ) );
		}

		public void SendMessage( string methodName )
		{
			Send( methodName, new object[ 0 ] );
		}

		public void SendMessage( string methodName, object value )
		{
			Send( methodName, new object[] { value } );
		}

		void Send( string methodName, object[] args )
		{
			bool received = false;
			foreach( Component c in components.ToArray() )
			{
				MethodInfo m = c is MonoBehaviour ? Engine.Method( c.GetType(), methodName, -1 ) : null;
				if( m == null ) continue;
				received = true;
				Engine.Call( c, m, m.GetParameters().Length == 0 ? null : args );
			}
			if( !received ) Debug.Log( "SendMessage " + methodName + " has no receiver!" );
		}

		// Finds an active object by name, or by a path from the top of the scene such as
		// "/UIRoot/Panel/Child".
		public static GameObject Find( string name )
		{
			// Only a name starting with '/' is walked as a path here, while Unity treats any name
			// containing '/' as a path.
			if( name.StartsWith( "/" ) )
			{
				string[] parts = name.Substring( 1 ).Split( '/' );
				GameObject obj = Engine.roots.Find( g => g.name == parts[ 0 ] );
				for( int i = 1; obj != null && i < parts.Length; i++ )
				{
					obj = obj.transform.children.Find( t => t.name == parts[ i ] )?.gameObject;
				}
				return obj != null && obj.activeInHierarchy ? obj : null;
			}
			foreach( GameObject obj in Engine.Objects( true ) )
			{
				if( obj.name == name ) return obj;
			}
			return null;
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject( name );
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach( Component c in components )
			{
				if( c is Transform ) continue;
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add( k );
			}
			foreach( Transform child in transform )
			{
				child.gameObject.Copy().transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 localEulerAngles { get; set; }

		public Vector3 localScale { get; set; } = new Vector3( 1, 1, 1 );

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Local position, angles and scale are kept as they are, unlike Unity's parent
				// setter, which keeps the world pose and changes the local values instead.
				Detach();
				parentTransform = value;
				if( value != null ) value.children.Add( this );
				else Engine.roots.Add( gameObject );
			}
		}

		// Takes the object, with its children, out of its parent or off the top of the scene.
		internal void Detach()
		{
			if( parentTransform != null ) parentTransform.children.Remove( this );
			else Engine.roots.Remove( gameObject );
			parentTransform = null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
