// Stand-in for what the Unity engine runs itself: the scene's top-level objects, the frame loop
// (Start, Update, OnGUI), the quit message, the Resources folder, and the Time, Input, Screen and
// Application statics that the host sets or reads. Engine is not part of Unity's API: it is how the
// player and the tests drive the frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static float step = 1.0f / 60;
		public static bool quitRequested;
		public static bool hasQuit;

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// One frame: Start for behaviours not started yet, then Update, then OnGUI, each on the
		// behaviours of active objects. Application.Quit ends the run at the end of the frame.
		public static void Frame()
		{
			if( hasQuit ) return;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach( MonoBehaviour b in behaviours )
			{
				if( b.started ) continue;
				b.started = true;
				Call( b, "Start" );
			}
			foreach( MonoBehaviour b in behaviours )
			{
				if( b.gameObject.activeInHierarchy ) Call( b, "Update" );
			}
			foreach( MonoBehaviour b in Behaviours() ) Call( b, "OnGUI" );
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
			if( quitRequested ) Quit();
		}

		// Sends OnApplicationQuit to every behaviour and saves PlayerPrefs, as Unity does on quit.
		public static void Quit()
		{
			if( hasQuit ) return;
			hasQuit = true;
			foreach( MonoBehaviour b in Behaviours() ) Call( b, "OnApplicationQuit" );
			PlayerPrefs.Save();
		}

		// A fresh scene: no objects, no assets, and the engine's statics back at their start values.
		public static void Reset()
		{
			roots.Clear();
			Resources.assets.Clear();
			Time.deltaTime = Time.time = 0;
			Time.timeScale = 1;
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
			AudioListener.volume = 1;
			Application.targetFrameRate = -1;
			GUI.color = new Color( 1, 1, 1, 1 );
			GUI.depth = 0;
			PlayerPrefs.values = null;
			quitRequested = hasQuit = false;
		}

		// Every object of the scene, parents before children; with activeOnly, inactive objects
		// and everything under them are left out.
		public static List<GameObject> Objects( bool activeOnly )
		{
			List<GameObject> list = new List<GameObject>();
			Stack<GameObject> todo = new Stack<GameObject>();
			for( int i = roots.Count - 1; i >= 0; i-- ) todo.Push( roots[ i ] );
			while( todo.Count > 0 )
			{
				GameObject obj = todo.Pop();
				if( activeOnly && !obj.activeSelf ) continue;
				list.Add( obj );
				for( int i = obj.transform.children.Count - 1; i >= 0; i-- ) todo.Push( obj.transform.children[ i ].gameObject );
			}
			return list;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject obj in Objects( true ) )
			{
				foreach( Component c in obj.components )
				{
					if( c is MonoBehaviour ) list.Add( (MonoBehaviour)c );
				}
			}
			return list;
		}

		// The public or private method of that name taking at most maxArgs arguments (-1: one).
		internal static MethodInfo Method( Type type, string name, int maxArgs )
		{
			(Type, string, int) key = ( type, name, maxArgs );
			MethodInfo found;
			if( methods.TryGetValue( key, out found ) ) return found;
			foreach( MethodInfo m in type.GetMethods( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance ) )
			{
				int n = m.GetParameters().Length;
				if( m.Name == name && ( n == 0 || ( maxArgs < 0 && n == 1 ) ) ) found = m;
			}
			methods[ key ] = found;
			return found;
		}

		static void Call( MonoBehaviour b, string name )
		{
			MethodInfo m = Method( b.GetType(), name, 0 );
			if( m != null ) Call( b, m, null );
		}

		internal static void Call( object target, MethodInfo m, object[] args )
		{
			try
			{
				m.Invoke( target, args );
			}
			catch( TargetInvocationException e )
			{
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	// Set by the host for one frame: the mouse button pressed or let go, and a key pressed.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static bool mouseUp;
		public static KeyCode keyDown;

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp( int button )
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return key == keyDown;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	// The game is built for Android, so that is the platform; Quit ends the run at the end of the
	// frame with OnApplicationQuit.
	public static class Application
	{
		public static int targetFrameRate = -1;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL( string url )
		{
			Console.WriteLine( "OpenURL: " + url );
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	// The Resources folder: the host adds its placeholder assets, which stay out of the scene.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add( string path, Object asset )
		{
			assets[ path ] = asset;
			if( asset is GameObject ) ( (GameObject)asset ).transform.Detach();
		}

		public static Object Load( string path )
		{
			Object asset;
			assets.TryGetValue( path, out asset );
			return asset;
		}
	}
}
