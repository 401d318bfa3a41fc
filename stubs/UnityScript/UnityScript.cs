// Stand-in for the UnityScript runtime library: the Array that DialogueData builds its tables
// with, and parseInt.
namespace UnityScript.Lang
{
	public class Array
	{
		readonly object[] items;

		public Array( object[] items )
		{
			this.items = items;
		}

		// The items as a typed array, such as string[] for typeof(string).
		public System.Array ToBuiltin( System.Type type )
		{
			System.Array builtin = System.Array.CreateInstance( type, items.Length );
			items.CopyTo( builtin, 0 );
			return builtin;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt( string s )
		{
			return int.Parse( s );
		}
	}
}
