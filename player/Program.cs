// Starts the player: reads commands from standard input, one a line, until "quit", the end of the
// input, or the game quitting itself; each of these sends OnApplicationQuit and ends the run.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Player player = new Player( null );
		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			try
			{
				if( !player.Run( line ) ) return;
			}
			catch( Exception e )
			{
				Console.WriteLine( "Error: " + e );
			}
		}
		Engine.Quit();
	}
}
