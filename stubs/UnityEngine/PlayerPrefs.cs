// Stand-in for UnityEngine.PlayerPrefs: int values by key, kept in a text file (path) so that a
// second run reads what the first saved. Tests point path at their own file.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if( values != null ) return values;
				values = new Dictionary<string, int>();
				if( File.Exists( path ) )
				{
					foreach( string line in File.ReadAllLines( path ) )
					{
						int i = line.LastIndexOf( '=' );
						values[ line.Substring( 0, i ) ] = int.Parse( line.Substring( i + 1 ) );
					}
				}
				return values;
			}
		}

		public static int GetInt( string key )
		{
			int value;
			Values.TryGetValue( key, out value );
			return value;
		}

		public static void SetInt( string key, int value )
		{
			Values[ key ] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach( KeyValuePair<string, int> kv in Values ) lines.Add( kv.Key + "=" + kv.Value );
			File.WriteAllLines( path, lines );
		}
	}
}
