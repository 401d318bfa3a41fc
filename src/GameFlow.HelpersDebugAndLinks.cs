/*
 * Gathers shared helpers and menu callbacks of GameFlow: easing math used by the camera, a
 * recursive activate, a newline counter, the option and debug panels, and share and link buttons.
 * SmoothFloat and SmoothVector3 report through the static bSmoothFloatEnd flag, so a caller must
 * read it right after the call, before another smoothing call overwrites it. The debug panel shows
 * one tunable at a time, chosen by nCurrentDebugParamID, and its show, next, up and down buttons
 * all go through SetDebugParam. Most link and share buttons do nothing while nGameModeChangeStatus
 * is nonzero.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour
{
	//---------------------------

	public static float SmoothFloat( float src , float target , float rate , float limit )
	{
		float	tmp ;
		float	ret ;

		// Each call keeps the fraction rate of the remaining gap and snaps to target once the gap
		// is under limit. For example, src 10, target 0, rate 0.9 and limit 0.01 give 9, then 8.1
		// on the next call, and so on. A rate nearer 1 approaches more slowly.
		tmp = src - target ;

		if( Mathf.Abs( tmp ) < limit )
		{
			ret = target ;
			bSmoothFloatEnd = true ;
		}
		else
		{
			ret = target + tmp * rate ;
			bSmoothFloatEnd = false ;
		}

		return ret ;
	}

	//---------------------------

	public static Vector3 SmoothVector3( Vector3 src , Vector3 target , float rate , float limit )
	{
		Vector3	tmp ;
		//---

		tmp = Vector3.zero ;

		// All three axes are always computed, and the vector counts as finished only when every
		// axis has snapped to its target.
		tmp.x = SmoothFloat( src.x , target.x , rate , limit ) ;
		bool	f1 = bSmoothFloatEnd ;

		tmp.y = SmoothFloat( src.y , target.y , rate , limit ) ;
		bool	f2 = bSmoothFloatEnd ;

		bool	flg = f1 && f2 ;

		tmp.z = SmoothFloat( src.z , target.z , rate , limit ) ;
		bool	f3 = bSmoothFloatEnd ;

		bSmoothFloatEnd = flg && f3 ;

		return tmp ;
	}

	//---------------------------

	public static float SmoothApproach( float t , float t0 , float t1 , float t2 , float speed )
	{
		float distance ;

		// Returns the distance covered by time t. Speed rises linearly from 0 to speed over
		// [0,t0], holds until t1, falls linearly back to 0 at t2, and the distance stays at the
		// full total after t2. The divisions need 0 < t0 <= t1 < t2. With t0 0.5, t1 4.5, t2 5 and
		// speed 3.5, the total is 3.5 × (0.25 + 4 + 0.25) = 15.75.
		if( t < 0 )
		{
			distance = 0 ;
		}
		else if( t < t0 )
		{
			distance = t / t0 * speed * t * 0.5f ;
		}
		else if( t < t1 )
		{
			distance = speed * t0 * 0.5f + ( t - t0 ) * speed ;
		}
		else if( t < t2 )
		{
			distance = speed * t0 * 0.5f + ( t1 - t0 ) * speed + speed * ( t2 - t1 ) * 0.5f - ( t2 - t ) / ( t2 - t1 ) * speed * ( t2 - t ) * 0.5f ;
		}
		else
		{
			distance = speed * t0 * 0.5f + ( t1 - t0 ) * speed + speed * ( t2 - t1 ) * 0.5f ;
		}

		return distance ;
	}

	//---------------------------

	public void _SetActiveRecursively( GameObject g , bool a )
	{
		// Sets the flag on the object and then on every descendant, depth first, so each one's own
		// activeSelf ends up equal to a.
		g.SetActive( a ) ;

		foreach( Transform t in g.transform )
		{
			_SetActiveRecursively( t.gameObject , a ) ;
		}
	}

	//---------------------------

	public int CountCRNum( string str )
	{
		int	num ;
		int	findNum ;
		//---

		num = 0 ;

		// Counts newline characters, not lines: a\nb\n gives 2, and a string with no newline gives
		// 0.
		findNum = str.IndexOf( "\n" , 0 ) ;

		while( findNum != -1 )
		{
			num++ ;
			findNum = str.IndexOf( "\n" , findNum + 1 ) ;
		}

		return num ;
	}

	//---------------------------

	public void ToggleOption()
	{
		// This uses activeInHierarchy, so if a hidden parent makes the panel look inactive, a
		// press sets it active instead of hiding it.
		if( OptionButtons.activeInHierarchy )	OptionButtons.SetActive( false ) ;
		else	OptionButtons.SetActive( true ) ;
	}

	//---------------------------

	public void PushOptionButton( GameObject obj )
	{
		// Only a button named ButtonInit erases save data; any other button routed here sets debug
		// data, and each path then shows a message window.
		if( obj.name == "ButtonInit" )
		{
			EraseSaveData( ) ;
			OpenMesWin( "セーブデータを初期化しました" ) ;
		}
		else
		{
			SetDebugData( ) ;
			OpenMesWin( "デバッグデータをセットしました" ) ;
		}
	}

	//---------------------------

	public void InitDebugParams( )
	{
		DebugParamButtons.SetActive( false ) ;
		// Decrementing before the toggle, which increments, leaves a mode of 0 or 1 unchanged and
		// only refreshes its label.
		nDebugNeverEndMode -- ;
		ToggleNeverEndMode( ) ;
	}

	//---------------------------

	public void ToggleDebugButtons()
	{
		bool b = DebugParamButtons.activeInHierarchy ;
		DebugParamButtons.SetActive( !b ) ;
		// Mode 0 only redraws the selected tunable's name and value.
		SetDebugParam( 0 ) ;
	}

	//---------------------------

	public void SetDebugParam( int nMode )
	{
		string _name = null ;
		string _value = null ;

		// nMode 0 only shows, 1 raises and 2 lowers the tunable selected by nCurrentDebugParamID,
		// each by its own step. Values are not bounded here. An ID outside 0 to 7 leaves both
		// labels set to null.
		switch( nCurrentDebugParamID )
		{
		case 0:
			_name = "fV_WotaReadyTime" ;
			if( nMode == 1 )	fV_WotaReadyTime += 0.05f ;
			else if( nMode == 2 )	fV_WotaReadyTime -= 0.05f ;
			_value = string.Empty + fV_WotaReadyTime ;
			break ;

		case 1:
			_name = "fV_WotaMoveTime" ;
			if( nMode == 1 )	fV_WotaMoveTime += 0.05f ;
			else if( nMode == 2 )	fV_WotaMoveTime -= 0.05f ;
			_value = string.Empty + fV_WotaMoveTime ;
			break ;

		case 2:
			_name = "fV_MissPauseTime" ;
			if( nMode == 1 )	fV_MissPauseTime += 0.1f ;
			else if( nMode == 2 )	fV_MissPauseTime -= 0.1f ;
			_value = string.Empty + fV_MissPauseTime ;
			break ;

		case 3:
			_name = "fWotaPosRateX" ;
			if( nMode == 1 )	fWotaPosRateX += 0.01f ;
			else if( nMode == 2 )	fWotaPosRateX -= 0.01f ;
			_value = string.Empty + fWotaPosRateX ;
			break ;

		case 4:
			_name = "fWotaPosRateY" ;
			if( nMode == 1 )	fWotaPosRateY += 0.01f ;
			else if( nMode == 2 )	fWotaPosRateY -= 0.01f ;
			_value = string.Empty + fWotaPosRateY ;
			break ;

		case 5:
			_name = "fWotaPosRateZ" ;
			if( nMode == 1 )	fWotaPosRateZ += 0.01f ;
			else if( nMode == 2 )	fWotaPosRateZ -= 0.01f ;
			_value = string.Empty + fWotaPosRateZ ;
			break ;

		case 6:
			_name = "fV_WotaPersistTime" ;
			if( nMode == 1 )	fV_WotaPersistTime += 0.5f ;
			else if( nMode == 2 )	fV_WotaPersistTime -= 0.5f ;
			_value = string.Empty + fV_WotaPersistTime ;
			break ;

		case 7:
			_name = "fCrossFadeTime" ;
			if( nMode == 1 )	fCrossFadeTime += 0.01f ;
			else if( nMode == 2 )	fCrossFadeTime -= 0.01f ;
			_value = string.Empty + fCrossFadeTime ;
			break ;
		}

		LabelDebugParamName.text = _name ;
		LabelDebugParamValue.text = _value ;
	}

	//---------------------------

	public void ToggleDebugParam()
	{
		// Cycles through the eight tunables, wrapping from 7 back to 0.
		nCurrentDebugParamID = ( nCurrentDebugParamID + 1 ) % 8 ;
		SetDebugParam( 0 ) ;
	}

	//---------------------------

	public void DebugParamUp()
	{
		SetDebugParam( 1 ) ;
	}

	//---------------------------

	public void DebugParamDown()
	{
		SetDebugParam( 2 ) ;
	}

	//---------------------------

	public void ToggleNeverEndMode()
	{
		nDebugNeverEndMode ++ ;
		// Cycles 0, 1, 0, and any value above 1 also returns to 0.
		if( nDebugNeverEndMode > 1 )	nDebugNeverEndMode = 0 ;

		LabelDebugNeverEnd.text = "NeverEndMode " + nDebugNeverEndMode ;
	}

	//---------------------------

	public void ToggleFPSMode( )
	{
		int		targetA = 60 ;
		int		targetB = 30 ;
		int		targetC = 20 ;

		// The first press only reveals the FPS label. Later presses cycle the target rate through
		// 60, 30, 20 and back, so from mode 0 the first cycling press sets 30.
		if( !( LabelFPS.gameObject.activeInHierarchy ) )
		{
			LabelFPS.gameObject.SetActive( true ) ;
		}
		else
		{
			nDebugFPSMode = ( nDebugFPSMode + 1 ) % 3 ;

			if( nDebugFPSMode == 0 )
			{
				LabelDebugFPSMode.text = "Target:60" ;
				Application.targetFrameRate = targetA ;
			}
			else if( nDebugFPSMode == 1 )
			{
				LabelDebugFPSMode.text = "Target:30" ;
				Application.targetFrameRate = targetB ;
			}
			else
			{
				LabelDebugFPSMode.text = "Target:20" ;
				Application.targetFrameRate = targetC ;
			}
		}
	}


	//---------------------------

	public static void SendTwitterCore( string strMes )
	{
		string tmpUrl = "https://twitter.com/intent/tweet?text=" + WWW.EscapeURL( strMes ) ;

		// On Android the text goes through a plain-text send intent so the user picks the app, and
		// the Java handles are disposed after the activity starts. On other platforms the
		// URL-escaped text opens the web post page.
		if( Application.platform == RuntimePlatform.Android )
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ;
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
			AndroidJavaObject intent = new AndroidJavaObject ( "android.content.Intent" );
			intent.Call<AndroidJavaObject>( "setAction" , "android.intent.action.SEND" );
			intent.Call<AndroidJavaObject>( "setType" , "text/plain" );
			intent.Call<AndroidJavaObject>( "putExtra" , "android.intent.extra.TITLE" , "Title" );
			intent.Call<AndroidJavaObject>( "putExtra" , "android.intent.extra.SUBJECT" , "Subject" );
			intent.Call<AndroidJavaObject>( "putExtra" , "android.intent.extra.TEXT" , strMes );
			currentActivity.Call( "startActivity" , intent );
			intent.Dispose( ) ;
			currentActivity.Dispose( ) ;
			unityPlayer.Dispose( ) ;
		}
		else
		{
			Application.OpenURL( tmpUrl ) ;
		}
	}

	//---------------------------

	public void SendTwitter( )
	{
		string		strMes ;
		int		n ;
		//---

		if( nGameModeChangeStatus != 0 )	return ;

		// Normal play uses ModeStr[0], and timed play uses level + 1, so gamelevel_lv2 (1) picks
		// ModeStr[2].
		if( nGameType == GameDefs.gametype_normal )	n = 0 ;
		else	n = nGameLevel + 1 ;

		strMes  = "【新記録】" + DialogueData.MemberStr_name[ nMemberType ] + "が" + ModeStr[ n ] + "で" + nCurrentShakeNum + "人と握手に成功！(" ;
		strMes += "Android" ;
		strMes += "アプリ) " ;
		strMes += "http://bit.ly/example" ;
		strMes += " @examplestudio #光速握手会"  ;

		SendTwitterCore( strMes ) ;
	}

	//---------------------------

	public static void SendLineCore( string strMes )
	{
		// Escapes the text into the LINE message URL scheme and hands that URL to the OS.
		string tmpUrl = "line://msg/text/" + WWW.EscapeURL( strMes ) ;

		Application.OpenURL( tmpUrl ) ;
	}

	//----

	public void SendLine( )
	{
		string		strMes ;
		int		n ;
		//---

		if( nGameModeChangeStatus != 0 )	return ;

		// Uses the same ModeStr index rule as SendTwitter.
		if( nGameType == GameDefs.gametype_normal )	n = 0 ;
		else	n = nGameLevel + 1 ;

		strMes  = "【新記録】" + DialogueData.MemberStr_name[ nMemberType ] + "が" + ModeStr[ n ] + "で" + nCurrentShakeNum + "人と握手に成功！ " ;
		strMes += "https://play.google.com/store/apps/details?id=com.examplestudio.hand" ;

		SendLineCore( strMes ) ;
	}

	//---------------------------

	public void OpenHP( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		string	tmpUrl = "http://www.examplestudio.example" ;
		Application.OpenURL( tmpUrl ) ;
	}

	//---------------------------

	public void OpenBlog( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		string	tmpUrl = "http://d.hatena.ne.jp/examplestudio/" ;
		Application.OpenURL( tmpUrl ) ;
	}

	//---------------------------

	public void OpenTwitter( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		string	tmpUrl = "https://twitter.com/examplestudio" ;
		Application.OpenURL( tmpUrl ) ;
	}

	//---------------------------

	public void OpenReviewCore( )
	{
		// This method has no nGameModeChangeStatus check; OpenReview adds that check before
		// calling it.
		string	tmpUrl = "https://play.google.com/store/apps/details?id=com.examplestudio.hand" ;
		Application.OpenURL( tmpUrl ) ;
	}

	//---------------------------

	public void OpenReview( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		OpenReviewCore( ) ;
	}

	//---------------------------

	public void OpenAlien( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		string	tmpUrl = "https://play.google.com/store/apps/details?id=com.examplestudio.alienabd" ;
		// Unlike the other link buttons, this one and OpenMao play the click sound before leaving
		// the app.
		audio.PlayOneShot( clickSE ) ;
		Application.OpenURL( tmpUrl ) ;
	}

	//---------------------------

	public void OpenMao( )
	{
		if( nGameModeChangeStatus != 0 )	return ;

		string	tmpUrl = "https://play.google.com/store/apps/details?id=com.examplestudio.mao" ;
		audio.PlayOneShot( clickSE ) ;
		Application.OpenURL( tmpUrl ) ;
	}

}
