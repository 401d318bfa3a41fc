// Stand-ins for the UnityEngine components and assets the game touches. Nothing is drawn or heard:
// sounds print their clip's name, an Animation records the clip it plays, a ParticleSystem plays
// for its duration, and materials keep the textures set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine( "Music: " + clip.name );
		}

		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine( "Music paused: " + clip.name );
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine( "Music stopped" );
		}

		public void PlayOneShot( AudioClip clip )
		{
			Console.WriteLine( "Sound: " + clip.name );
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// Not Unity's: the clip that Play started last, for the host to show.
		public string playing;

		public bool Play( string animation )
		{
			playing = animation;
			return true;
		}

		public AnimationState this[ string name ]
		{
			get
			{
				AnimationState state;
				if( !states.TryGetValue( name, out state ) ) states[ name ] = state = new AnimationState();
				return state;
			}
		}

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			foreach( KeyValuePair<string, AnimationState> s in states ) copy[ s.Key ].speed = s.Value.speed;
			return copy;
		}
	}

	// Plays from the moment it is made until its duration has run out in game time.
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime = Time.time;

		public bool isPlaying { get { return Time.time - startTime < duration; } }

		internal override Component Copy()
		{
			ParticleSystem copy = (ParticleSystem)base.Copy();
			copy.startTime = Time.time;
			return copy;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture( string propertyName, Texture texture )
		{
			textures[ propertyName ] = texture;
		}
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[ 0 ];
	}

	public class Camera : Component
	{
		public float orthographicSize;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
	}

	public static class GUI
	{
		public static Color color = new Color( 1, 1, 1, 1 );
		public static int depth;

		public static void DrawTexture( Rect position, Texture image )
		{
		}
	}

	public class WWW
	{
		public static string EscapeURL( string s )
		{
			return System.Net.WebUtility.UrlEncode( s );
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum RuntimePlatform { Android = 11 }

	public enum CameraClearFlags { SolidColor = 2 }
}
