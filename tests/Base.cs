// What the tests of the game share: a fresh scene from the player with its own PlayerPrefs file,
// the printed lines (sounds, URLs, plugin calls, logs) caught, and the way to the screens that the
// jobs start from. GameFlow keeps static state, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".prefs" );
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected Player p;

	protected GameTest()
	{
		Console.SetOut( output );
		p = new Player( prefs );
	}

	public void Dispose()
	{
		Console.SetOut( console );
		File.Delete( prefs );
	}

	protected GameFlow game { get { return p.game; } }

	protected string Printed { get { return output.ToString(); } }

	// Starts again on a save holding these "key=value" pairs.
	protected void Saved( params string[] values )
	{
		File.WriteAllLines( prefs, values );
		File.AppendAllText( prefs, "Header=1\n" );
		p = new Player( prefs );
	}

	protected void Send( string message, string button = null )
	{
		Assert.True( p.Send( message, button ), message + " " + button );
	}

	protected void Title()
	{
		p.Wait( 7 );
	}

	protected void Menu()
	{
		Title();
		Send( "PushTitleStart" );
		p.Wait( 5 );
	}

	// From the start to a round of that member and mode, just after its fade-in.
	protected void Play( int member, string mode )
	{
		Menu();
		Send( "PushTitleButton", "ButtonStart" );
		Send( "PushCharaSel", "CharaSel_" + member );
		Send( "PushModeButton", mode );
		p.Wait( 5 );
	}

	protected bool Bad { get { return game.nCurrentWotaType == GameDefs.wota_bad; } }

	// Runs frames until the front fan waits for a flick, or the round is over.
	protected void Arrive()
	{
		for( int i = 0; i < 900 && !( ( GameFlow.nGameStat == GameDefs.gamestat_shake || GameFlow.nGameStat == GameDefs.gamestat_ready ) && game.nMissPauseType == 0 ); i++ )
		{
			Engine.Frame();
		}
	}

	// Down to peel a fan off, up to throw an anti out.
	protected void Correct()
	{
		Arrive();
		p.Flick( Bad ? "up" : "down" );
	}

	protected void Wrong()
	{
		Arrive();
		p.Flick( Bad ? "down" : "up" );
	}

	protected void Result()
	{
		for( int i = 0; i < 9000 && GameFlow.nGameStat != GameDefs.gamestat_result; i++ ) Engine.Frame();
		Assert.Equal( GameDefs.gamestat_result, GameFlow.nGameStat );
	}
}
