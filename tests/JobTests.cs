// One test for each job in shared/JOBS.md, driven from its start the way the player does it:
// frames, taps sent as messages to the GameFlow object, flicks through Input, the back key.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	/// <summary>
	/// Gives the main texture name of one material slot on the first Renderer found under the
	/// model; GetComponentInChildren looks at active objects only, so on a hidden model it gives
	/// null and this line throws.
	/// </summary>
	static string Texture( GameObject model, int material )
	{
		return model.GetComponentInChildren<Renderer>().sharedMaterials[ material ].textures[ "_MainTex" ].name;
	}

	[Fact]
	public void Job01_LaunchShowsTheLogoThenFadesToTheTitle()
	{
		// At 1 second the logo is up, by 3.5 seconds a fade is running, and by 7.1 seconds the
		// game is in title mode with the fade over and the title parts shown.
		p.Wait( 1 );
		Assert.True( game.logo.activeInHierarchy );
		p.Wait( 2.5f );
		Assert.True( FadeInOut.isFade() );
		p.Wait( 3.6f );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
		Assert.False( FadeInOut.isFade() );
		Assert.False( game.logo.activeInHierarchy );
		Assert.True( game.LabelTitle.activeInHierarchy );
		Assert.True( game.StageObject.activeInHierarchy );
		Assert.True( game.SoundButtonObj.gameObject.activeInHierarchy );
		// The outfit button stays hidden when no collection item is saved (compare Job16).
		Assert.False( game.ClothButtonObj.activeSelf );
		foreach( GameObject model in game.MemberModels )
		{
			Assert.True( model.activeInHierarchy );
			Assert.Equal( "title", model.animation.playing );
		}
		// The base sits exactly 83 units above the lower cutter, so it follows the cutter's
		// layout.
		Assert.Equal( game.cutterSprite_D.transform.localPosition.y + 83, game.PelroliaBase.transform.localPosition.y );
		Assert.Contains( "AdBanner: Initialize", Printed );

		// Half a second later the start label's blink has flipped and the first model's yaw has
		// changed, so both are updated as frames run.
		bool blink = game.LabelStart.activeSelf;
		float yaw = game.MemberModels[ 0 ].transform.localEulerAngles.y;
		p.Wait( 0.5f );
		Assert.NotEqual( blink, game.LabelStart.activeSelf );
		Assert.NotEqual( yaw, game.MemberModels[ 0 ].transform.localEulerAngles.y );
	}

	[Fact]
	public void Job02_TitleToMenuShowsGreyedButtonsOnAScrollingWall()
	{
		Title();
		Send( "PushTitleStart" );
		// The fade starts at once on the tap; 5 seconds cover it and the switch to menu mode.
		Assert.True( FadeInOut.isFade() );
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_menu, GameFlow.nGameMode );
		Assert.True( game.TitleButtons.activeInHierarchy );
		Assert.False( game.LabelTitle.activeInHierarchy );
		Assert.False( game.ModelObjects.activeInHierarchy );
		// A red of 0.5 on the game button is how the greyed look is checked.
		Assert.Equal( 0.5f, game.TitleButton_Game.color.r );
		// The wall moves 8 units left in a quarter second, 32 units a second, checked to one
		// decimal place.
		float x = game.BGObj.transform.localPosition.x;
		p.Wait( 0.25f );
		Assert.Equal( x - 8, game.BGObj.transform.localPosition.x, 1 );
	}

	[Fact]
	public void Job03_CharacterSelectShowsTheFiveItemsAndTheTotalShakes()
	{
		Saved( "nTotalShakeNum=1234" );
		Menu();
		Send( "PushTitleButton", "ButtonStart" );
		Assert.False( game.TitleButtons.activeSelf );
		for( int i = 0; i < 5; i++ )
		{
			// Items 0 to 4 are found by path and must use sprites charaselect_02 to
			// charaselect_06, index plus 2.
			UISprite item = GameObject.Find( "/UIRoot/PanelTitle/CharaSelectWin/CharaSel_" + i + "/SpriteBase" ).GetComponent<UISprite>();
			Assert.Equal( "charaselect_0" + ( i + 2 ), item.spriteName );
		}
		// The saved 1234 is laid out from the units digit up: slot 0 shows shiro_4 and slot 3
		// shiro_1, and slot 4 is hidden because the number has only four digits.
		string[] digits = { "shiro_4", "shiro_3", "shiro_2", "shiro_1" };
		for( int i = 0; i < 4; i++ ) Assert.Equal( digits[ i ], game.ShakeNumWin_numObj[ i ].GetComponent<UISprite>().spriteName );
		Assert.False( game.ShakeNumWin_numObj[ 4 ].activeSelf );
	}

	[Fact]
	public void Job04_ModeSelectShowsTheMembersAntisAndScores()
	{
		Saved( "nMyHiScore_2_1=42" );
		Menu();
		Send( "PushTitleButton", "ButtonStart" );
		Send( "PushCharaSel", "CharaSel_2" );
		// Choosing CharaSel_2 sets base modeselect_003, shows the first anti sprite as
		// modeselect_17 and hides the second.
		Assert.Equal( "modeselect_003", game.spriteBase_ModeSel.spriteName );
		Assert.True( game.spriteAnti_1.activeSelf );
		Assert.Equal( "modeselect_17", game.spriteAnti_1.GetComponent<UISprite>().spriteName );
		Assert.False( game.spriteAnti_2.activeSelf );
		Assert.False( game.GameMode_numObj[ 8 ].activeSelf );
		Assert.Equal( "kuro_4", game.GameMode_numObj[ 10 ].GetComponent<UISprite>().spriteName );
		Assert.Equal( "kuro_3", game.GameMode_numObj[ 5 ].GetComponent<UISprite>().spriteName );
	}

	[Fact]
	public void Job05_NormalGamePeelsFansUntilAWrongFlickEndsIt()
	{
		Play( 0, "N_Lv1" );
		Assert.True( game.ReadyObject.activeInHierarchy );
		// At the start the current norm is the one stored for character 0, mode 0.
		Assert.Equal( GameFlow.nNormaScore[ 0 ][ 0 ], game.nCurrentNormaNum );
		Arrive();
		int count = game.nCurrentShakeNum;
		Correct();
		Arrive();
		// After one Correct and the next arrival, the count must be one higher when Bad is false
		// and unchanged when it is true; a dialogue line is expected only in the first case.
		Assert.Equal( count + ( Bad ? 0 : 1 ), game.nCurrentShakeNum );
		if( !Bad ) Assert.NotEmpty( game.ConvWinW_Label.GetComponent<UILabel>().text );
		// One Wrong takes the only life.
		Wrong();
		Assert.Equal( 0, game.nLife );
		Result();
		p.Wait( 3 );
		Assert.True( game.ResultButtons.activeInHierarchy );
		Assert.Equal( "Fault", game.MemberObject.animation.playing );
		Assert.Equal( "result_07", game.ResultSpotSprite.GetComponent<UISprite>().spriteName );
		Assert.Equal( DialogueData.ConvStr_result[ 0 ], game.ResultLabelMes.text );
		Assert.Contains( "Music: faultBGM", Printed );
		// The round's count becomes the high score for character 0, mode 0, and is sent under
		// score_id_str[0] in the printed sendScore call.
		Assert.Equal( game.nCurrentShakeNum, GameFlow.nMyHiScore[ 0 ][ 0 ] );
		Assert.Contains( "sendScore([" + GameFlow.score_id_str[ 0 ] + "], [" + game.nCurrentShakeNum + "])", Printed );
	}

	[Fact]
	public void Job06_TimeAttackRunsOutAfterTwentySeconds()
	{
		Play( 0, "T_Lv1" );
		// T_Lv1 gives a 20-second limit; after 8 seconds the counter lies between 10 and 15, and
		// the units sprite is ao_ plus its integer part mod 10, so 12.4 casts to 12 and gives
		// ao_2.
		Assert.Equal( 20, game.fTimeAttackLimit );
		p.Wait( 8 );
		Assert.InRange( game.fTimeAttackCounter, 10, 15 );
		Assert.Equal( "ao_" + ( (int)game.fTimeAttackCounter % 10 ), game.TimeNumObj_1.GetComponent<UISprite>().spriteName );
		// Running out of time shows the time-up label and sound and leaves the life at 1.
		Result();
		Assert.True( game.LabelTimeUp.activeInHierarchy );
		Assert.Contains( "Sound: timeoverSE", Printed );
		Assert.Equal( 1, game.nLife );
	}

	[Fact]
	public void Job07_SpeedUpAfterThirtyFiveSecondsOfPlay()
	{
		Play( 0, "N_Lv1" );
		// Never-end mode keeps a miss from ending the round (see Job21), so 38 seconds of play can
		// pass; the ready time is then 3.0 times 0.8, which is 2.4, checked to four places.
		Send( "ToggleNeverEndMode" );
		p.Wait( 38 );
		Assert.Equal( 3.0f * 0.8f, game.fV_WotaReadyTime, 4 );
		Assert.True( game.LabelSpeedUp.activeInHierarchy );
		// The speed-up label is somewhere on its way across, between x -670 and 269.
		Assert.InRange( game.LabelSpeedUp.transform.localPosition.x, -670, 269 );
		Assert.Contains( "Sound: speedupSE", Printed );
	}

	[Fact]
	public void Job08_FeverComesInRunsWithAnyFlickAndGoesOut()
	{
		Play( 0, "N_Lv1" );
		Send( "ForceFever" );
		// After ForceFever, at most 20 Correct calls run until fever mode leaves none, and the
		// next state must be the intro with its label and the fever music.
		for( int i = 0; i < 20 && game.nFeverMode == GameDefs.fevermode_none; i++ ) Correct();
		Assert.Equal( GameDefs.fevermode_intro, game.nFeverMode );
		Assert.True( game.LabelFeverIn.activeInHierarchy );
		Assert.Contains( "Music: feverBGM", Printed );
		p.Wait( 1.3f );
		// Partway through the intro the camera height lies between its normal and fever heights,
		// at least 0.1 from each.
		Assert.InRange( game.MainCameraObject.transform.localPosition.y, game.CameraPos_normal.y + 0.1f, game.CameraPos_fever.y - 0.1f );
		p.Wait( 1.3f );
		Assert.Equal( GameDefs.fevermode_active, game.nFeverMode );
		// Time.time at the start of the active phase, so the check below can require it to last
		// over 28.5 seconds.
		float start = Time.time;
		Assert.True( game.FeverObject.activeInHierarchy );
		Assert.StartsWith( "ki_", game.FeverNumObj_1.GetComponent<UISprite>().spriteName );
		Color colour = game.FeverTitleSprite.color;
		int count = game.nCurrentShakeNum;
		// In the active phase an up flick still counts one shake and the title sprite's green has
		// changed.
		p.Flick( "up" );
		Arrive();
		Assert.Equal( count + 1, game.nCurrentShakeNum );
		Assert.NotEqual( colour.g, game.FeverTitleSprite.color.g );
		// Arrives and flicks up until fever leaves the active phase; 500 rounds bound the loop.
		for( int i = 0; i < 500 && game.nFeverMode == GameDefs.fevermode_active; i++ )
		{
			Arrive();
			p.Flick( "up" );
		}
		Assert.Equal( GameDefs.fevermode_outro, game.nFeverMode );
		Assert.True( Time.time - start > 28.5f );
		Assert.True( game.LabelFeverOut.activeInHierarchy );
		// After 1.6 seconds of outro fever is over, nFeverTurn is 1 and the camera is back exactly
		// at the normal height.
		p.Wait( 1.6f );
		Assert.Equal( GameDefs.fevermode_none, game.nFeverMode );
		Assert.Equal( 1, game.nFeverTurn );
		Assert.Equal( game.CameraPos_normal.y, game.MainCameraObject.transform.localPosition.y );
	}

	[Fact]
	public void Job09_PauseFreezesTheRoundThenRestartsOrLeaves()
	{
		Play( 0, "N_Lv1" );
		Arrive();
		Send( "OpenPauseWin" );
		Assert.True( game.PauseWin.activeInHierarchy );
		// A time scale of 0 freezes the round: 5 seconds of frames leave fStatCounter unchanged
		// and the life at 1, and closing the window sets the scale back to 1.
		Assert.Equal( 0, Time.timeScale );
		float counter = game.fStatCounter;
		p.Wait( 5 );
		Assert.Equal( counter, game.fStatCounter );
		Assert.Equal( 1, game.nLife );
		Send( "ClosePauseWin" );
		Assert.False( game.PauseWin.activeSelf );
		Assert.Equal( 1, Time.timeScale );
		Send( "OpenPauseWin" );
		// RestartGame from the pause window gives a fresh round within 5 seconds, in the start
		// state with a count of 0.
		Send( "RestartGame" );
		p.Wait( 5 );
		Assert.False( game.PauseWin.activeSelf );
		Assert.Equal( GameDefs.gamestat_start, GameFlow.nGameStat );
		Assert.Equal( 0, game.nCurrentShakeNum );
		Send( "OpenPauseWin" );
		// Return2Title must also leave bPause false, or the title would stay frozen.
		Send( "Return2Title" );
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
		Assert.False( GameFlow.bPause );
	}

	[Fact]
	public void Job10_ResultButtonsShareRetryAndLeave()
	{
		Play( 0, "N_Lv1" );
		Wrong();
		Result();
		p.Wait( 3 );
		Assert.True( game.ResultButton_appview.activeInHierarchy );
		// Showing the results calls AstHandler.setDisp with True, and RetryGame below calls it
		// with False.
		Assert.Contains( "AstHandler.setDisp(com.unity3d.player.UnityPlayer.currentActivity, True", Printed );
		Send( "CallAppView1" );
		Assert.Contains( "GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)", Printed );
		Send( "SendTwitter" );
		// The tweet text is built from the member's name, the mode name and the count, and is
		// checked through the Android text extra.
		Assert.Contains( "android.intent.extra.TEXT, 【新記録】" + DialogueData.MemberStr_name[ 0 ] + "が" + GameFlow.ModeStr[ 0 ] + "で" + game.nCurrentShakeNum + "人と握手に成功！", Printed );
		Send( "SendLine" );
		Assert.Contains( "OpenURL: line://msg/text/", Printed );
		// Retry hides the result window and goes straight to the start state of a new round.
		Send( "RetryGame" );
		Assert.False( game.ResultWin.activeSelf );
		Assert.Equal( GameDefs.gamestat_start, GameFlow.nGameStat );
		Assert.Contains( "AstHandler.setDisp(com.unity3d.player.UnityPlayer.currentActivity, False", Printed );
		Wrong();
		Result();
		p.Wait( 3 );
		Send( "Return2Title" );
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
	}

	[Fact]
	public void Job11_TutorialTeachesTheFlicksAndEndsOnTheTitle()
	{
		Menu();
		Send( "PushTitleButton", "ButtonHelp" );
		p.Wait( 5 );
		// Plays the tutorial by event number for up to 3000 steps while in game mode: forwards any
		// message, waits while it waits or before the ready state, flicks down on events 1, 2, 7,
		// 10, 12 and 13 and up on 3 and 8, and otherwise waits.
		bool switched = false;
		for( int i = 0; i < 3000 && GameFlow.nGameMode == GameDefs.mode_game; i++ )
		{
			int ev = game.nTutorialEventNo;
			// Records whether member type 1 with the sashi model was ever shown, as the run must
			// switch member once.
			switched |= game.nMemberType == 1 && game.MemberModel_sashi.activeInHierarchy;
			if( game.bDispTutorialMes ) Send( "ForwardTutorial" );
			else if( game.bTutorialWait || GameFlow.nGameStat < GameDefs.gamestat_ready ) p.Wait( 0.1f );
			else if( ev == 1 || ev == 2 || ev == 7 || ev == 10 || ev == 12 || ev == 13 ) p.Flick( "down" );
			else if( ev == 3 || ev == 8 ) p.Flick( "up" );
			else p.Wait( 0.1f );
		}
		Assert.True( switched );
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
		// Finishing leaves the message offset at the script's length and bTutorialDone set.
		Assert.Equal( DialogueData.strTutorial.Length, game.nTutorialMesOffs );
		Assert.True( game.bTutorialDone );
	}

	[Fact]
	public void Job12_CollectionShowsEarnedPhotosAndEnlargesOne()
	{
		// Saved items [1][0] and [2][1] show photos 3 and 7, so a photo's index is member times 3
		// plus item: 2 times 3 plus 1 gives 7, whose enlarged view shows member 2's name and title
		// 1.
		Saved( "nGetCollection_1_0=1", "nGetCollection_2_1=1" );
		Menu();
		Send( "PushTitleButton", "ButtonCollection" );
		Assert.False( game.TitleButtons.activeSelf );
		Assert.True( game.CollectionRootObj.activeInHierarchy );
		Assert.Equal( "collection_09", game.photoObj[ 7 ].GetComponent<UISprite>().spriteName );
		Assert.True( game.photoObj[ 3 ].activeSelf );
		Assert.False( game.photoObj[ 0 ].activeSelf );
		// Sending OpenPhoto for the hidden Photo_0 must return false.
		Assert.False( p.Send( "OpenPhoto", "Photo_0" ) );
		Send( "OpenPhoto", "Photo_7" );
		Assert.True( game.photoObjB.activeInHierarchy );
		Assert.Same( game.photo_material_7, game.photoObjB.GetComponent<UISprite>().atlas.spriteMaterial );
		Assert.Equal( DialogueData.MemberStr_name[ 2 ], game.LabelPhotoB_name.text );
		Assert.Equal( DialogueData.PhotoLabelStr[ 1 ], game.LabelPhotoB_title.text );
		Send( "ClosePhoto" );
		Assert.False( game.photoObjB.activeSelf );
		Send( "PushCollectionRoot", "ButtonBack" );
		Assert.True( game.TitleButtons.activeInHierarchy );
		Assert.False( game.CollectionRootObj.activeSelf );
	}

	[Fact]
	public void Job13_RankingOpensTheBoardOfTheLatestScore()
	{
		Menu();
		Send( "PushTitleButton", "ButtonRanking" );
		// The ranking board opened is the one for score_id_str[0].
		Assert.Contains( "GFRankingController.show(com.unity3d.player.UnityPlayer.currentActivity, " + GameFlow.score_id_str[ 0 ] + ")", Printed );
	}

	[Fact]
	public void Job14_AppMenuOpensTheLinks()
	{
		Menu();
		Send( "PushTitleButton", "ButtonApp" );
		Assert.True( game.AppSelButtons.activeInHierarchy );
		Assert.True( game.MaoBanner_And.activeSelf );
		Send( "PushAppButton", "ButtonHp" );
		Send( "PushAppButton", "ButtonBlog" );
		Send( "PushAppButton", "ButtonTwitter" );
		Send( "PushAppButton", "ButtonReview" );
		Send( "OpenAlien" );
		Send( "OpenMao" );
		Send( "CallAppView2" );
		// Each link only has to appear somewhere in the printed output.
		foreach( string url in new[] { "www.examplestudio.example", "d.hatena.ne.jp/examplestudio/", "twitter.com/examplestudio", "id=com.examplestudio.hand", "id=com.examplestudio.alienabd", "id=com.examplestudio.mao" } )
		{
			Assert.Contains( url, Printed );
		}
		Assert.Contains( "appchandler.Launch(com.unity3d.player.UnityPlayer.currentActivity)", Printed );
		Send( "PushAppButton", "ButtonBack" );
		Assert.True( game.TitleButtons.activeInHierarchy );
	}

	[Fact]
	public void Job15_SoundButtonMutesAndUnmutes()
	{
		Title();
		Send( "ToggleSoundMode" );
		Assert.Equal( 0, AudioListener.volume );
		Assert.Equal( "sound_off", game.SoundButtonObj.spriteName );
		Send( "ToggleSoundMode" );
		Assert.Equal( 1, AudioListener.volume );
		Assert.Equal( "sound_on", game.SoundButtonObj.spriteName );
		Assert.Contains( "Sound: soundBtnSE", Printed );
	}

	[Fact]
	public void Job16_OutfitChangeCyclesTheUnlockedOutfits()
	{
		// With item [1][1] saved the outfit button shows; one change puts memberB_huku_tex on
		// member 1's material 1 while member 0 keeps body01_tex, and a second change returns to
		// type 0.
		Saved( "nGetCollection_1_1=1" );
		Title();
		Assert.True( game.ClothButtonObj.activeInHierarchy );
		Send( "ExecClothChange" );
		Assert.Equal( "memberB_huku_tex", Texture( game.MemberModels[ 1 ], 1 ) );
		Assert.Equal( "body01_tex", Texture( game.MemberModels[ 0 ], 1 ) );
		Send( "ExecClothChange" );
		Assert.Equal( 0, game.nMemberClothType );
		Assert.Equal( "body01_tex", Texture( game.MemberModels[ 1 ], 1 ) );
	}

	[Fact]
	public void Job17_OptionsEraseTheSaveOrSetDebugData()
	{
		Saved( "nMyHiScore_0_0=55" );
		Title();
		Assert.Equal( 55, GameFlow.nMyHiScore[ 0 ][ 0 ] );
		// ButtonInit zeroes the loaded 55 and reports that the save data was initialized;
		// ButtonDebug then sets 9999 and all 12 collection items and reports that debug data was
		// set.
		Send( "ToggleOption" );
		Assert.True( game.OptionButtons.activeInHierarchy );
		Send( "PushOptionButton", "ButtonInit" );
		Assert.Equal( 0, GameFlow.nMyHiScore[ 0 ][ 0 ] );
		Assert.True( game.mesWinObj.activeInHierarchy );
		Assert.Equal( "セーブデータを初期化しました", game.MesWinLabel.text );
		Send( "CloseMesWin" );
		Assert.False( game.mesWinObj.activeSelf );
		Send( "PushOptionButton", "ButtonDebug" );
		Assert.Equal( 9999, GameFlow.nMyHiScore[ 1 ][ 0 ] );
		Assert.Equal( 12, game.nGetCollectionNum );
		Assert.Equal( "デバッグデータをセットしました", game.MesWinLabel.text );
	}

	[Fact]
	public void Job18_ReviewPromptAfterSevenPhotosIsAskedOnce()
	{
		// Seven saved collection items bring up the review window on the title, and while it is
		// open a title tap starts no fade.
		Saved( "nGetCollection_0_0=1", "nGetCollection_0_1=1", "nGetCollection_0_2=1", "nGetCollection_1_0=1", "nGetCollection_1_1=1", "nGetCollection_1_2=1", "nGetCollection_2_0=1" );
		Title();
		Assert.True( game.ReviewWin.activeInHierarchy );
		Send( "PushTitleStart" );
		Assert.False( FadeInOut.isFade() );
		// ExecReview closes it and opens the store page; after quitting and relaunching on the
		// same prefs it stays closed, so the answer is kept in the save.
		Send( "ExecReview" );
		Assert.False( game.ReviewWin.activeSelf );
		Assert.Contains( "OpenURL: https://play.google.com/store/apps/details?id=com.examplestudio.hand", Printed );
		p.Run( "quit" );
		p = new Player( prefs );
		Title();
		Assert.False( game.ReviewWin.activeSelf );
	}

	[Fact]
	public void Job19_SaveAndLoadBringTheDataBack()
	{
		Title();
		Send( "ToggleSoundMode" );
		Play( 0, "N_Lv1" );
		Correct();
		Wrong();
		Result();
		int count = game.nCurrentShakeNum;
		// Quitting must write everything the round changed: the relaunch reads back the high
		// score, the total, sound off with volume 0, and bTutorialDone.
		Assert.False( p.Run( "quit" ) );
		p = new Player( prefs );
		Title();
		Assert.Equal( count, GameFlow.nMyHiScore[ 0 ][ 0 ] );
		Assert.Equal( count, game.nTotalShakeNum );
		Assert.False( game.bSoundON );
		Assert.Equal( 0, AudioListener.volume );
		Assert.True( game.bTutorialDone );
	}

	[Fact]
	public void Job20_BackKeyStepsBackThroughTheMenusAndQuitsOnTheTitle()
	{
		Menu();
		Send( "PushTitleButton", "ButtonStart" );
		Send( "PushCharaSel", "CharaSel_0" );
		// Each back goes one screen up: mode select to character select, then to the title
		// buttons, then to title mode; back on the title quits and ends the ad banner.
		p.Back();
		Assert.True( game.CharaSelButtons.activeInHierarchy );
		p.Back();
		Assert.True( game.TitleButtons.activeInHierarchy );
		p.Back();
		p.Wait( 5 );
		Assert.Equal( GameDefs.mode_title, GameFlow.nGameMode );
		p.Back();
		Assert.True( Engine.hasQuit );
		Assert.Contains( "AdBanner: End()", Printed );
	}

	[Fact]
	public void Job21_DebugToolsChangeParametersAndModes()
	{
		Play( 0, "N_Lv1" );
		Send( "ToggleDebugButtons" );
		Assert.True( game.DebugParamButtons.activeInHierarchy );
		Assert.Equal( "fV_WotaReadyTime", game.LabelDebugParamName.text );
		float ready = game.fV_WotaReadyTime;
		// DebugParamUp adds 0.05 to the chosen parameter and shows its new value; ToggleDebugParam
		// moves on to fV_WotaMoveTime, which DebugParamDown takes to 0.05, checked to four places.
		Send( "DebugParamUp" );
		Assert.Equal( ready + 0.05f, game.fV_WotaReadyTime );
		Assert.Equal( game.fV_WotaReadyTime.ToString(), game.LabelDebugParamValue.text );
		Send( "ToggleDebugParam" );
		Assert.Equal( "fV_WotaMoveTime", game.LabelDebugParamName.text );
		Send( "DebugParamDown" );
		Assert.Equal( 0.05f, game.fV_WotaMoveTime, 4 );
		Send( "ToggleNeverEndMode" );
		Assert.Equal( "NeverEndMode 1", game.LabelDebugNeverEnd.text );
		// With never-end mode on, Wrong does not reach the result state.
		Wrong();
		Assert.NotEqual( GameDefs.gamestat_result, GameFlow.nGameStat );
		Send( "ToggleFPSMode" );
		Assert.True( game.LabelFPS.gameObject.activeInHierarchy );
		// Two FPS toggles leave the target at 30 frames a second.
		Send( "ToggleFPSMode" );
		Assert.Equal( 30, Application.targetFrameRate );
		Assert.Equal( "Target:30", game.LabelDebugFPSMode.text );
	}

	[Fact]
	public void Job22_BgmHandlerPlaysPausesAndFadesOut()
	{
		Title();
		GameObject bgm = game.BgmHandlerObject;
		AudioSource source = bgm.GetComponent<AudioSource>();
		bgm.SendMessage( "PlayFeverBgm" );
		Assert.Equal( "feverBGM", source.clip.name );
		bgm.SendMessage( "PauseBgm" );
		Assert.False( source.isPlaying );
		bgm.SendMessage( "RestartBgm" );
		Assert.True( source.isPlaying );
		// PlayResultBgm takes 1 for faultBGM and 2 for successBGM.
		bgm.SendMessage( "PlayResultBgm", 1 );
		Assert.Equal( "faultBGM", source.clip.name );
		bgm.SendMessage( "PlayResultBgm", 2 );
		Assert.Equal( "successBGM", source.clip.name );
		// After FadeOutBgm the volume is near 0.5 at half a second and playback has stopped by
		// 1.05 seconds.
		bgm.SendMessage( "FadeOutBgm" );
		p.Wait( 0.5f );
		Assert.Equal( 0.5f, source.volume, 1 );
		p.Wait( 0.55f );
		Assert.False( source.isPlaying );
	}

	[Fact]
	public void Job23_ScreenFadesOutAndInOverTwoSeconds()
	{
		Title();
		// Each fade takes about two seconds: halfway the GUI alpha is 0.5 to one place, and after
		// 2.05 seconds the fade-out is over at alpha 1.
		FadeInOut.fadeOut();
		p.Wait( 1 );
		Assert.True( FadeInOut.isFade() );
		Assert.Equal( 0.5f, GUI.color.a, 1 );
		p.Wait( 1.05f );
		Assert.False( FadeInOut.isFade() );
		Assert.Equal( 1, GUI.color.a );
		FadeInOut.fadeIn();
		p.Wait( 1 );
		Assert.True( FadeInOut.isFade() );
		p.Wait( 1.05f );
		Assert.False( FadeInOut.isFade() );
	}

	[Fact]
	public void Job24_MainCameraEasesInAndOrbits()
	{
		Title();
		GameObject cam = game.MainCameraObject;
		// The intro move is still running at 2.5 seconds and has settled at z -9 with pitch 3 by
		// 5.1 seconds.
		cam.SendMessage( "StartIntroMove" );
		p.Wait( 2.5f );
		Assert.NotEqual( -9, cam.transform.localPosition.z );
		p.Wait( 2.6f );
		Assert.Equal( -9, cam.transform.localPosition.z );
		Assert.Equal( 3, cam.transform.localEulerAngles.x );
		// Auto turn goes to -2 degrees in the first second; on a circle of radius 9 that puts z at
		// -9 times cos 2°, about -8.9945, checked to three places, with 0.017453293 turning
		// degrees into radians.
		cam.SendMessage( "StartAutoTurn", true );
		float radius = 9;
		p.Wait( 1 );
		Assert.Equal( -2, cam.transform.localEulerAngles.y, 2 );
		Assert.Equal( -radius * Mathf.Cos( -2 * 0.017453293f ), cam.transform.localPosition.z, 3 );
		// At speed 10 the yaw falls by more than 0.2 degrees in 0.1 seconds.
		cam.SendMessage( "ChangeAutoTurnSpeed", 10.0f );
		p.Wait( 0.2f );
		float yaw = cam.transform.localEulerAngles.y;
		p.Wait( 0.1f );
		Assert.True( yaw - cam.transform.localEulerAngles.y > 0.2f );
		// Setting GameFlow.bPause directly is enough to stop the turn.
		GameFlow.bPause = true;
		yaw = cam.transform.localEulerAngles.y;
		p.Wait( 1 );
		Assert.Equal( yaw, cam.transform.localEulerAngles.y );
	}

	[Fact]
	public void Job25_QuitSavesAndEndsThePlugins()
	{
		Title();
		Send( "ToggleSoundMode" );
		// Quitting ends the ad banner and beadhandler and writes bSoundON=0 to the prefs file
		// after sound was turned off.
		Assert.False( p.Run( "quit" ) );
		Assert.Contains( "AdBanner: End()", Printed );
		Assert.Contains( "beadhandler.End()", Printed );
		Assert.Contains( "bSoundON=0", File.ReadAllText( prefs ) );
	}
}
