// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass). The device and
// the plugins behind it (ranking board, app wall, icon ads, share intent) can't be had here: each
// call is printed with its class, method and arguments, and nothing else happens.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject( string className, params object[] args )
		{
			this.className = className;
		}

		public void Call( string methodName, params object[] args )
		{
			Print( methodName, args );
		}

		public T Call<T>( string methodName, params object[] args )
		{
			Print( methodName, args );
			return Result<T>( methodName );
		}

		public void Dispose()
		{
		}

		protected void Print( string methodName, object[] args )
		{
			Console.WriteLine( "Android: " + className + "." + methodName + "(" + string.Join( ", ", Array.ConvertAll( args, Text ) ) + ")" );
		}

		// What the Java side hands back: an object named after the class and member it came from.
		protected T Result<T>( string member )
		{
			return typeof( T ) == typeof( AndroidJavaObject ) ? (T)(object)new AndroidJavaObject( className + "." + member ) : default( T );
		}

		static string Text( object arg )
		{
			if( arg is AndroidJavaObject ) return ( (AndroidJavaObject)arg ).className;
			if( !( arg is Array ) ) return Convert.ToString( arg );
			List<string> items = new List<string>();
			foreach( object item in (Array)arg ) items.Add( Text( item ) );
			return "[" + string.Join( ", ", items ) + "]";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className )
		{
		}

		public T GetStatic<T>( string fieldName )
		{
			return Result<T>( fieldName );
		}

		public void CallStatic( string methodName, params object[] args )
		{
			Print( methodName, args );
		}

		public T CallStatic<T>( string methodName, params object[] args )
		{
			Print( methodName, args );
			return Result<T>( methodName );
		}
	}
}
