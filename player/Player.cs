// The player: does the engine's part for the game in src/. It builds the scene (Scene), runs the
// frames at 1/60 s on a 720x1280 screen, and turns typed commands into what a finger does: taps on
// NGUI buttons as messages to the GameFlow object, flicks as mouse presses, the back key.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Player
{
	public readonly GameFlow game;

	// prefsPath: the PlayerPrefs file, or null for the default one.
	public Player( string prefsPath )
	{
		Engine.Reset();
		Screen.width = 720;
		Screen.height = 1280;
		if( prefsPath != null ) PlayerPrefs.path = prefsPath;
		game = Scene.Build();
	}

	public void Wait( float seconds )
	{
		for( int n = (int)Math.Round( seconds / Engine.step ); n > 0; n-- ) Engine.Frame();
	}

	// A tap on an NGUI button: the message to the GameFlow object, with the active object named
	// button as its argument when one is named; then one frame.
	public bool Send( string message, string button )
	{
		GameObject arg = button == null ? null : GameObject.Find( button );
		if( !Array.Exists( typeof( GameFlow ).GetMethods(), m => m.Name == message ) )
		{
			Console.WriteLine( "unknown message: " + message );
			return false;
		}
		if( button != null && arg == null )
		{
			Console.WriteLine( "unknown button: " + button );
			return false;
		}
		if( arg == null ) game.gameObject.SendMessage( message );
		else game.gameObject.SendMessage( message, arg );
		Engine.Frame();
		return true;
	}

	// A touch pressed in one frame and let go in the next, 100 pixels lower (down), higher (up) or
	// where it was (tap).
	public void Flick( string direction )
	{
		float dy = direction == "down" ? -100 : direction == "up" ? 100 : 0;
		Input.mousePosition = new Vector3( Screen.width / 2, Screen.height / 2, 0 );
		Input.mouseDown = true;
		Engine.Frame();
		Input.mousePosition = new Vector3( Screen.width / 2, Screen.height / 2 + dy, 0 );
		Input.mouseUp = true;
		Engine.Frame();
	}

	public void Back()
	{
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
	}

	// What the screen holds: each active object, indented under its parent, with its label's text,
	// its sprite's name, the clip its animation plays and the textures on its materials.
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach( GameObject obj in Engine.roots ) Show( obj, "", text );
		return text.ToString();
	}

	void Show( GameObject obj, string indent, StringBuilder text )
	{
		if( !obj.activeSelf ) return;
		text.Append( indent ).Append( obj.name );
		UILabel label = obj.GetComponent<UILabel>();
		UISprite sprite = obj.GetComponent<UISprite>();
		Animation animation = obj.GetComponent<Animation>();
		Renderer renderer = obj.GetComponent<Renderer>();
		if( label != null && label.text != null ) text.Append( "  text \"" ).Append( label.text.Replace( "\n", "\\n" ) ).Append( '"' );
		if( sprite != null && sprite.spriteName != null ) text.Append( "  sprite " ).Append( sprite.spriteName );
		if( animation != null && animation.playing != null ) text.Append( "  plays " ).Append( animation.playing );
		if( renderer != null )
		{
			foreach( Material m in renderer.sharedMaterials )
			{
				foreach( Texture t in m.textures.Values ) text.Append( "  " ).Append( m.name ).Append( ": " ).Append( t == null ? "none" : t.name );
			}
		}
		text.AppendLine();
		foreach( Transform child in obj.transform ) Show( child.gameObject, indent + "  ", text );
	}

	// Runs one typed command; false once the run has ended (quit, or the game quit itself).
	public bool Run( string line )
	{
		string[] words = line.Trim().Split( new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
		if( words.Length == 0 || words[ 0 ].StartsWith( "#" ) ) return true;
		switch( words[ 0 ] )
		{
		case "wait":
			Wait( float.Parse( words[ 1 ], CultureInfo.InvariantCulture ) );
			break;
		case "send":
			Send( words[ 1 ], words.Length > 2 ? words[ 2 ] : null );
			break;
		case "flick":
			Flick( words[ 1 ] );
			break;
		case "back":
			Back();
			break;
		case "show":
			Console.Write( Show() );
			break;
		case "quit":
			Engine.Quit();
			break;
		default:
			Console.WriteLine( "unknown command: " + line.Trim() );
			break;
		}
		return !Engine.hasQuit;
	}
}
