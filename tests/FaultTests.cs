// The rules, branches and error paths that the jobs rest on: losing in normal mode, antis and
// persistent fans, the result levels, time attack, the back key, the tutorial script, saving and
// the screen layout.
using System.IO;
using UnityEngine;
using Xunit;

public class FaultTests : GameTest
{
	[Fact]
	public void NormalModeEndsWhenTheFrontFanWaitsTooLong()
	{
		Play( 0, "N_Lv1" );
		Arrive();
		// Waiting 3.1 seconds after the arrival, with no flick at all, must by itself take the
		// single life to 0 and move play to the result state with the miss sound.
		p.Wait( 3.1f );
		Assert.Equal( 0, game.nLife );
		Assert.Equal( GameDefs.gamestat_result, GameFlow.nGameStat );
		Assert.Contains( "Sound: missFlickSE", Printed );
	}

	[Fact]
	public void PullingInAnAntiCostsTheLife()
	{
		Play( 0, "N_Lv1" );
		// Flicks down each arriving fan for which Bad is false and stops at the first one for
		// which it is true; the 100 rounds only bound the loop in case none comes.
		for( int i = 0; i < 100; i++ )
		{
			Arrive();
			if( Bad ) break;
			p.Flick( "down" );
		}
		// The Bad fan is still waiting in the ready state when the loop leaves, so this next flick
		// down is the one that must end the round.
		Assert.Equal( GameDefs.gamestat_ready, GameFlow.nGameStat );
		p.Flick( "down" );
		Assert.Equal( 0, game.nLife );
		Assert.Equal( GameDefs.gamestat_result, GameFlow.nGameStat );
	}

	[Fact]
	public void PersistentFanHoldsOnTheFirstFlickAndGoesUpWithoutAMiss()
	{
		// Raised to 99 before Play; the next assertions expect the first arrival to then be a
		// persistent fan.
		game.nAppearRatePersistent = 99;
		Play( 2, "N_Lv1" );
		Arrive();
		Assert.Equal( GameDefs.wota_persistent, game.nCurrentWotaType );
		int top = game.nCurrentTopWotaID;
		// The first flick down must not take the fan away: half a second later the same ID is on
		// top, the flick turn is 1, arrow 1 is shown and the bubble shows one of the persistent
		// lines.
		p.Flick( "down" );
		p.Wait( 0.5f );
		Assert.Equal( top, game.nCurrentTopWotaID );
		Assert.Equal( 1, game.nFlickTurn );
		Assert.Equal( 1, game.nDispArrowID );
		Assert.Contains( game.ConvWinW_Label.GetComponent<UILabel>().text, DialogueData.ConvStr_persistent );
		// Flicking up then sends it off without a miss: the life stays 1, a different fan is on
		// top and the shake count reads 2.
		p.Flick( "up" );
		Arrive();
		Assert.Equal( 1, game.nLife );
		Assert.NotEqual( top, game.nCurrentTopWotaID );
		Assert.Equal( 2, game.nCurrentShakeNum );
	}

	[Fact]
	public void ResultLevelsAndTheCollectionUnlock()
	{
		Play( 0, "T_Lv1" );
		Result();
		// After the first T_Lv1 round ends through Result, the level must be 0.
		Assert.Equal( 0, game.nResultLevel );
		p.Wait( 3 );
		// Correct flicks run until the timed round reaches the result state; that must give level
		// 2, show the collection label, set nGetCollection[0][1] to 1 and offer the twitter
		// button.
		Send( "RetryGame" );
		while( GameFlow.nGameStat != GameDefs.gamestat_result ) Correct();
		Assert.Equal( 2, game.nResultLevel );
		p.Wait( 3 );
		Assert.True( game.ResultLabelCol.activeInHierarchy );
		Assert.Equal( 1, GameFlow.nGetCollection[ 0 ][ 1 ] );
		Assert.Contains( "Sound: resultSE_best", Printed );
		Assert.True( game.ResultButton_twitter.activeInHierarchy );
		// Stopping at 31 correct shakes and then ending the round must give level 1, between the
		// two, with the collection label left off.
		Send( "RetryGame" );
		while( game.nCurrentShakeNum < 31 ) Correct();
		Result();
		Assert.Equal( 1, game.nResultLevel );
		p.Wait( 3 );
		Assert.False( game.ResultLabelCol.activeSelf );
	}

	[Fact]
	public void TimeAttackLosesNoLifeOnAMiss()
	{
		Play( 0, "T_Lv2" );
		Assert.Equal( 60, game.fTimeAttackLimit );
		Arrive();
		// Bad is read before Wrong because the miss sound is expected exactly when the fan was
		// Bad; in either case the life stays 1.
		bool anti = Bad;
		Wrong();
		Assert.Equal( 1, game.nLife );
		Assert.Equal( anti, Printed.Contains( "Sound: missFlickSE" ) );
		// After 2.5 seconds no miss pause is pending and the round has not gone to the result
		// state, so a miss does not end time attack.
		p.Wait( 2.5f );
		Assert.Equal( 0, game.nMissPauseType );
		Assert.NotEqual( GameDefs.gamestat_result, GameFlow.nGameStat );
	}

	[Fact]
	public void BackKeyInGamePausedCollectionAndAppMenu()
	{
		Play( 0, "N_Lv1" );
		Send( "OpenPauseWin" );
		// The first back only closes the open pause window and unpauses; the second, with no
		// window open, pauses and leads to the title within 5 seconds, where bPause is false
		// again.
		p.Back();
		Assert.False( game.PauseWin.activeSelf );
		Assert.False( GameFlow.bPause );
		p.Back();
		Assert.True( GameFlow.bPause );
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
		Assert.False( GameFlow.bPause );
		Send( "PushTitleStart" );
		p.Wait( 5 );
		Send( "PushTitleButton", "ButtonCollection" );
		// On the menu, back closes the collection and then the app menu, each time bringing the
		// title buttons back.
		p.Back();
		Assert.False( game.CollectionRootObj.activeSelf );
		Assert.True( game.TitleButtons.activeSelf );
		Send( "PushTitleButton", "ButtonApp" );
		p.Back();
		Assert.False( game.AppSelButtons.activeSelf );
		Assert.True( game.TitleButtons.activeSelf );
	}

	[Fact]
	public void TutorialWaitsRunsEventsAndWarnsOnAWrongFlick()
	{
		Menu();
		Send( "PushTitleButton", "ButtonHelp" );
		// The window is still hidden at 5.4 seconds and shows the second script line by 5.6.
		p.Wait( 5.4f );
		Assert.False( game.TutorialWin.activeSelf );
		p.Wait( 0.2f );
		// Forwards messages until event 1 is reached, then waits half a second before flicking.
		Assert.Equal( DialogueData.strTutorial[ 1 ], game.TutorialLabel.text );
		while( game.nTutorialEventNo != 1 ) Send( "ForwardTutorial" );
		p.Wait( 0.5f );
		int offs = game.nTutorialMesOffs;
		// A flick up at event 1 must show the hint to move the finger down; forwarding it closes
		// the window without moving nTutorialMesOffs, so the warning does not advance the script.
		p.Flick( "up" );
		Assert.Equal( "指を下方向に移動してから放してください。", game.TutorialLabel.text );
		Send( "ForwardTutorial" );
		Assert.False( game.TutorialWin.activeSelf );
		Assert.Equal( offs, game.nTutorialMesOffs );
		p.Flick( "down" );
		Assert.True( game.bTutorialWait );
		// Runs up to 200 steps until event 3: forwards any shown message, flicks down in event 2
		// when the game is in the shake state and not waiting, and otherwise lets 0.1 seconds
		// pass.
		for( int i = 0; i < 200 && game.nTutorialEventNo != 3; i++ )
		{
			if( game.bDispTutorialMes ) Send( "ForwardTutorial" );
			else if( game.nTutorialEventNo == 2 && !game.bTutorialWait && GameFlow.nGameStat == GameDefs.gamestat_shake ) p.Flick( "down" );
			else p.Wait( 0.1f );
		}
		// At event 3 a tap is wrong too and gives the hint to move the finger up.
		p.Flick( "tap" );
		Assert.Equal( "指を上方向に移動してから放してください。", game.TutorialLabel.text );
	}

	[Fact]
	public void QuittingBeforeTheDataIsLoadedSavesNothing()
	{
		// A saved high score of 5 is zeroed in memory and the player quits at once; the prefs file
		// must still hold 5, so the zero is never written over it.
		Saved( "nMyHiScore_0_0=5" );
		GameFlow.nMyHiScore[ 0 ][ 0 ] = 0;
		p.Run( "quit" );
		Assert.Contains( "nMyHiScore_0_0=5", File.ReadAllText( prefs ) );
	}

	[Fact]
	public void AdCutterFitsTallAndWideScreens()
	{
		Title();
		// On the default screen the upper cutter shows with a y scale of 27 and the lower one sits
		// at -359.
		Assert.True( game.cutterSprite_U.activeSelf );
		Assert.Equal( 27, game.cutterSprite_U.transform.localScale.y );
		Assert.Equal( -359, game.cutterSprite_D.transform.localPosition.y );
		// A fresh Player on the same prefs file is made before the screen is set to 768 by 1024,
		// and the title is reached again so the layout is worked out for that size: the upper
		// cutter hides and the lower one moves to -310 with scale 91.
		p = new Player( prefs );
		Screen.width = 768;
		Screen.height = 1024;
		Title();
		Assert.False( game.cutterSprite_U.activeSelf );
		Assert.Equal( -310, game.cutterSprite_D.transform.localPosition.y );
		Assert.Equal( 91, game.cutterSprite_D.transform.localScale.y );
	}
}
