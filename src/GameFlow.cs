/*
 * Drives the game's screen flow (logo, title, menu and game) and the title screen's buttons,
 * member models and costume textures, along with the Android-only native plugin calls for app
 * lists, an app icon, rankings and shutdown. Mode changes are a small state machine: a request
 * method starts a fade-out, stores the target in nNextGameMode and sets nGameModeChangeStatus to
 * 1. UpdateGameMode then runs the matching ChangeGameMode_ method once the fade ends, starts the
 * fade-in and returns the status to 0 when that finishes. The other request methods refuse to run
 * while the status is not 0, so only one change can be in progress at a time.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour {

	public virtual void CallAppView1() {
		// The click sound plays on every platform, but the native call below only happens on
		// Android. The current activity is read from Unity's player class and passed to the
		// plugin's static method.
		audio.PlayOneShot(clickSE);
		if( Application.platform == RuntimePlatform.Android ) {
			AndroidJavaClass cls_gf = new AndroidJavaClass( "jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController" );
			AndroidJavaClass cls_player = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject obj_activity = cls_player.GetStatic<AndroidJavaObject>( "currentActivity" );
			
			cls_gf.CallStatic( "show", obj_activity );
		}
	}
	
	public virtual void CallAppView2() {
		audio.PlayOneShot(clickSE);
		if( Application.platform == RuntimePlatform.Android ) {
			AndroidJavaClass cls_appc = new AndroidJavaClass( "com.altairworks.appcplugin.appchandler" );
			AndroidJavaClass cls_player = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject obj_activity = cls_player.GetStatic<AndroidJavaObject>( "currentActivity" );
			
			cls_appc.CallStatic( "Launch", obj_activity );
		}
	}
	
	public virtual void DispAppIcon( bool bDisp ) {
		// すでにONの時にONにしたり、OFFの時にOFFにしてはいけない
		if( bDispAppIcon == bDisp ) {
			Debug.Log( "DispAppIcon:Cancel" );
			return;
		}
		bDispAppIcon = bDisp;

		if( Application.platform == RuntimePlatform.Android ) {
			float x;
			float y;
			float side;
			int x0;
			int y0;
			int side0;

			// Positions scale from a 480x854 layout measured from the screen centre. On a 480x854
			// screen this gives x = 100 + 240 = 340, y = 212 + 427 = 639 and side = 108, which is
			// passed as both width and height.
			x = 100*Screen.width/480f + Screen.width/2f;
			y = -(-212*Screen.height/854f) + Screen.height/2f;
			side = 108*Screen.width/480f;

			x0 = (int)x;
			y0 = (int)y;
			side0 = (int)side;

			AndroidJavaClass clsAST = new AndroidJavaClass( "com.altairworks.astplugin.AstHandler" );
			AndroidJavaClass clsPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject objActivity = clsPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

			clsAST.CallStatic( "setDisp", objActivity, bDisp, "com.altairworks.", x0, y0, side0, side0 );
		}
	}

	public virtual void PrepareExitBead() {
		if( Application.platform == RuntimePlatform.Android ) {
		}
	}

	public virtual void ShowExitBead() {
		if( Application.platform == RuntimePlatform.Android ) {
			Application.Quit();
		}
	}

	public virtual void EndPlugins() {
		Debug.Log( "EndPlugins Start" );
		if( Application.platform == RuntimePlatform.Android ) {
			// The ad banner observer is ended first, then the native plugin's static End is called
			// with no arguments.
			AdBannerObserver.End();

			AndroidJavaClass clsBead = new AndroidJavaClass( "com.altairworks.beadplugin.beadhandler" );
			AndroidJavaClass clsPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject objActivity = clsPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

			clsBead.CallStatic( "End" );
		}
		Debug.Log( "EndPlugins End" );
	}

	public virtual void PostRanking( int score, int mem_type, int game_type ) {
		var scores = new string[1];
		var scores_str = new string[1];
		// Score ids are laid out three per member type, so mem_type 2 with game_type 1 reads index
		// 7. Each array holds one entry because the native sendScore call takes parallel arrays of
		// ids and score strings.
		scores[0] = score_id_str[mem_type*3+game_type];
		scores_str[0] = score.ToString();
		
		Debug.Log( "PostRanking:"+scores_str[0] );
		
		if( Application.platform == RuntimePlatform.Android ) {
			AndroidJavaClass clsGF = new AndroidJavaClass( "jp.basicinc.gamefeat.ranking.android.sdk.controller.GFRankingController" );
			AndroidJavaClass clsPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject objActivity = clsPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
			AndroidJavaObject objGF = clsGF.CallStatic<AndroidJavaObject>( "getIncetance", objActivity );

			objGF.Call( "sendScore", scores, scores_str );
		}
	}

	public virtual bool ShowRanking() {
		if( Application.platform == RuntimePlatform.Android ) {
			AndroidJavaClass clsGF = new AndroidJavaClass( "jp.basicinc.gamefeat.ranking.android.sdk.controller.GFRankingController" );
			AndroidJavaClass clsPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject objActivity = clsPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

			// The ranking shown is the one picked by nLatestScoreType. The method returns true on
			// every platform.
			clsGF.CallStatic( "show", objActivity, score_id_str[nLatestScoreType] );
		}
		return true;
	}

	public virtual void DispBanner( bool bDisp ) {
		AdBannerObserver.SetDisp( bDisp );
	}



	public virtual void UpdateGameMode(){
		// Status 1 means a fade-out is running toward nNextGameMode. Status 2 means the fade-in
		// after the switch is running. Status 0 means idle.
		if( nGameModeChangeStatus == 1 ) {
			if( !FadeInOut.isFade() ) {
				// The transition is chosen from both modes. Reaching the title from the logo, the
				// menu or anything else each has its own setup. Entering the game uses
				// bGameRestart to tell a restart from a start out of the menu.
				if( nNextGameMode == GameDefs.mode_title ) {
					if( nGameMode == GameDefs.mode_logo ) {
						ChangeGameMode_LOGO2TITLE();
					}
					else if( nGameMode == GameDefs.mode_menu ) {
						ChangeGameMode_MENU2TITLE();
					}
					else {
						ChangeGameMode_GAME2TITLE();
					}
				}
				else if( nNextGameMode == GameDefs.mode_menu ) {
					ChangeGameMode_TITLE2MENU();
				}
				else if( nNextGameMode == GameDefs.mode_game ) {
					if( bGameRestart ) {
						ChangeGameMode_GAME2GAME();
					}
					else {
						ChangeGameMode_MENU2GAME();
					}
				}
				
				// nGameMode is assigned only after the transition has run, because the branches
				// above read the old mode to pick which transition to use.
				nGameMode = nNextGameMode;
				FadeInOut.fadeIn();
				nGameModeChangeStatus = 2;
			}
		}
		else if( nGameModeChangeStatus == 2 ) {
			if( !FadeInOut.isFade() ) {
				nGameModeChangeStatus = 0;
			}
		}
	}	
	
	public virtual void StartTitle() {
		// StartTitle skips the nGameModeChangeStatus guard that the other request methods use.
		FadeInOut.fadeOut();
		nNextGameMode = GameDefs.mode_title;
		nGameModeChangeStatus = 1;
	}

	public virtual void Return2Title() {
		if( nGameModeChangeStatus != 0 ) return;
		BgmHandlerObject.SendMessage( "FadeOutBgm" );
		// The pause is released before the fade so the return to the title can proceed out of a
		// paused game.
		ReleasePause();
		FadeInOut.fadeOut();
		nNextGameMode = GameDefs.mode_title;
		nGameModeChangeStatus = 1;
	}

	public virtual void StartGame( bool bTutorial, bool bRestart ) {
		if( nGameModeChangeStatus != 0 ) return;
		FadeInOut.fadeOut();
		nNextGameMode = GameDefs.mode_game;
		bDispTutorialMes = false;
		bTutorialWait = false;
		bProhibitArrow = false;

		bGameModeTutorial = bTutorial;
		bGameRestart = bRestart;
		// Tutorial play always uses member 0. bTutorialDone is set here, as the tutorial starts,
		// and it un-dims the menu buttons in DispTitleMenu. The tutorial counters are reset before
		// ForwardTutorial reads them.
		if( bTutorial ) {
			nMemberType = 0;
			bTutorialDone = true;
			nTutorialWotaTableOffs = 0;
			fTutorialCounter = 0;
			nTutorialMesOffs = 0;
			bBlinkTimeBar = false;
			bTutorialWait = false;
			bReserveNextEvent = false;
			nTutorialEventNo = 0;
			bProhibitArrow = false;

			ForwardTutorial();
			
		}
		// The status is set last, after all game flags are in place, because UpdateGameMode acts
		// on it.
		nGameModeChangeStatus = 1;
	}

	public virtual void Return2TitleFromMenu() {
		if( nGameModeChangeStatus != 0 ) return;
		FadeInOut.fadeOut();
		nNextGameMode = GameDefs.mode_title;
		nGameModeChangeStatus = 1;
	}

	public virtual void OpenMenu() {
		if( nGameModeChangeStatus != 0 ) return;
		audio.PlayOneShot(clickSE);
		
		HitObjectStart.SetActive( false );
		HitObjectOption.SetActive( false );
		
		// -1 matches no member, so every title model shows face type 0 the next time
		// DispTitleModels runs.
		nFaceActiveTitleMemberNo = -1;

		FadeInOut.fadeOut();
		nNextGameMode = GameDefs.mode_menu;
		nGameModeChangeStatus = 1;
	}

	public virtual void ChangeGameMode_LOGO2TITLE(){
		GameObject_PanelEtc.SetActive( true );

		LabelETC.gameObject.SetActive( false );
		LabelFPS.gameObject.SetActive( false );

		Set_Ad_Cutter();

		_SetActiveRecursively(GameObject_PanelTitle,true);
		
		InitTitle();
		SetMemberModelCloth();
	}

	public virtual void ChangeGameMode_GAME2TITLE(){
		GameObject_PanelNGUI.SetActive( false );
		GameObject_PanelNGUI2.SetActive( false );
		
		DestroyWotaAll();
		PlayerObject.SetActive( false );
		
		DispAppIcon( false );
		
		ReleasePause();
		
		InitTitle();
	}

	public virtual void ChangeGameMode_GAME2GAME(){
		PauseWin.SetActive( false );
		
		DestroyWotaAll();
		InitGame( true );
		// The flag is cleared after InitGame so that the next entry into the game from the menu
		// goes through ChangeGameMode_MENU2GAME.
		bGameRestart = false;
	}

	public virtual void ChangeGameMode_MENU2GAME(){
		GameObject_PanelNGUI.SetActive( false );
		GameObject_PanelNGUI2.SetActive( false );
		GameObject_PanelTitle.SetActive( false );
		InitGame( false );
		InitDebugParams();
	}

	public virtual void ChangeGameMode_TITLE2MENU(){
		LabelStart.SetActive( false );
		LabelTitle.SetActive( false );
		LabelLicense.SetActive( false );
		TitleAppButton.SetActive( false );
		PelroliaBase.SetActive( false );
		DispSoundButton( false, false );
		ClothButtonObj.SetActive( false );

		DispTitleMenu();
		EraseTitleModels();

		StageObject.SetActive( false );
	}

	public virtual void ChangeGameMode_MENU2TITLE(){
		TitleButtons.SetActive( false );

		DispTitleStart();
	}

	/// <summary>
	/// Builds the title's reusable UI once: the digit sprites for the total shake count, the
	/// character items, mode select and collection.
	/// </summary>
	public virtual void PrepareTitle() {
		PrepareTotalShakeNumWin();
		PrepareCharaSelect();
		PrepareModeSelect();
		PrepareCollection();
	}

	public virtual void InitTitle(){
		GameObject_PanelTitle.SetActive( true );

		TitleButtons.SetActive( false );
		CharaSelButtons.SetActive( false );
		ModeSelButtons.SetActive( false );
		AppSelButtons.SetActive( false );
		CollectionRootObj.SetActive( false );
		ReviewWin.SetActive( false );
		OptionButtons.SetActive( false );

		mesWinObj.SetActive( false );
		logo.SetActive( false );

		bMesWinOpen = false;
		bReviewWinOpen = false;


		bPause = false;
	
		DispWallBG( false );

		LabelTimeUp.SetActive( false );
		
		// The camera is moved back to the stored title pose, because game play may have moved it.
		MainCameraObject.camera.transform.localPosition = CameraPos_title;
		MainCameraObject.camera.transform.localEulerAngles = CameraAng_title;

		ClearEffectAll();

		DispTitleStart();
	}
	
	
	public virtual void SetSoundButton( bool bSE ) {
		// Sound is muted through the global AudioListener volume rather than per source. bSE only
		// controls whether the confirmation sound plays when sound is on.
		if( bSoundON ) {
			AudioListener.volume = 1;
			SoundButtonObj.spriteName = "sound_on";
			if( bSE ) {
				audio.PlayOneShot( soundBtnSE );
			}
		}
		else {
			AudioListener.volume = 0;
			SoundButtonObj.spriteName = "sound_off";
		}
	}
	
	public virtual void ToggleSoundMode() {
		bSoundON = !bSoundON;
		SetSoundButton( true );
	}
	
	public virtual void DispSoundButton( bool bDisp, bool bSE ) {
		if( bDisp ) {
			SetSoundButton( false );
		}
		
		SoundButtonObj.gameObject.SetActive( bDisp );
	}

	public virtual void ScrollWallBG() {
		// Moves the background diagonally at 32 units per second on both axes.
		Vector3 pos = BGObj.transform.localPosition;
		pos.x -= Time.deltaTime*32;
		pos.y -= Time.deltaTime*32;
		BGObj.transform.localPosition = pos;
		
		// Wraps by 96 and then copies x into y, so both axes stay equal. For example, x = -32.5
		// becomes 63.5, and y is set to 63.5 as well.
		if( BGObj.transform.localPosition.x <= -32 ) {
			pos = BGObj.transform.localPosition;
			pos.x += 96;
			pos.y = pos.x;
			BGObj.transform.localPosition = pos;
		}
	}

	public virtual void DispWallBG( bool bDisp ) {
		BGObj.SetActive( bDisp );
	}

	public virtual void DispTitleModels() {
		int iDisp;

		// メンバー
		MemberModels[0].transform.localPosition = new Vector3( -0.9f, 0, 2.0f ); 
		
		MemberModels[1].transform.localPosition = new Vector3( 0.9f, 0, 2.0f ); 
		
		MemberModels[2].transform.localPosition = new Vector3( -1.8f, 0, 4.0f ); 
		
		MemberModels[3].transform.localPosition = new Vector3( 0, 0, 0 ); 
		
		MemberModels[4].transform.localPosition = new Vector3( 1.8f, 0, 4.0f ); 

		// 画面に表示
		for( int i=0; i<5; i++ ) {
			MemberModels[i].transform.localEulerAngles = new Vector3( 0,180,0 );
			MemberModels[i].SetActive( true );
			MemberModels[i].animation.Play( "title" );

			// Each shadow copies its model's x and z but sits at a fixed height of 0.06.
			MemberShadow[i].transform.localPosition = MemberModels[i].transform.localPosition;
			Vector3 shadowPos = MemberShadow[i].transform.localPosition;
			shadowPos.y = 0.06f;
			MemberShadow[i].transform.localPosition = shadowPos;
			MemberShadow[i].SetActive( true );
		}

		// ステージ
		StageObject.SetActive( true );
		
		// モデルオブジェクト
		ModelObjects.SetActive( true );
		
		// メンバーの表情
		for( int i=0; i<5; i++ ) {
			// Only the member in nFaceActiveTitleMemberNo shows a reaction: face 1 when
			// bTitleMemberFaceSuccess is true, face 2 when it is false. All others show face 0.
			if( nFaceActiveTitleMemberNo == i ) {
				if( !bTitleMemberFaceSuccess ) {
					iDisp = 2;
				}
				else {
					iDisp = 1;
				}
			}
			else {
				iDisp = 0;
			}
			
			SetTitleMemberFace( i, iDisp );
		}
	}

	public virtual void SetTitleMemberFace( int id, int type ) {
		// type 0 and 1 pick their own textures, and any other value takes the last branch.
		// texture_name is the material name to look for, not the texture being loaded.
		string texture_name = null;
		Texture my_texture = null;

		switch( id ) {
		case 0:
			if( type == 0 ) {
				my_texture = Resources.Load( "Prefabs/memberA01_tex" ) as Texture;
			} else if( type == 1 )  {
				my_texture = Resources.Load( "Prefabs/memberA08_tex" ) as Texture;
			} else {
				my_texture = Resources.Load( "Prefabs/memberA07_tex" ) as Texture;
			}
			texture_name = "memberA01_tex";
			break;
		case 1:
			if( type == 0 ) {
				my_texture = Resources.Load( "Prefabs/memberB01_tex" ) as Texture;
			} else if( type == 1 )  {
				my_texture = Resources.Load( "Prefabs/memberB08_tex" ) as Texture;
			} else {
				my_texture = Resources.Load( "Prefabs/memberB07_tex" ) as Texture;
			}
			texture_name = "memberB01_tex";
			break;
		case 2:
			if( type == 0 ) {
				my_texture = Resources.Load( "Prefabs/memberC01_tex" ) as Texture;
			} else if( type == 1 )  {
				my_texture = Resources.Load( "Prefabs/memberC08_tex" ) as Texture;
			} else {
				my_texture = Resources.Load( "Prefabs/memberC07_tex" ) as Texture;
			}
			texture_name = "memberC01_tex";
			break;
		case 3:
			if( type == 0 ) {
				my_texture = Resources.Load( "Prefabs/memberD01_tex" ) as Texture;
			} else if( type == 1 )  {
				my_texture = Resources.Load( "Prefabs/memberD08_tex" ) as Texture;
			} else {
				my_texture = Resources.Load( "Prefabs/memberD07_tex" ) as Texture;
			}
			texture_name = "memberD01_tex";

			break;
		case 4:
			if( type == 0 ) {
				my_texture = Resources.Load( "Prefabs/memberE01_tex" ) as Texture;
			} else if( type == 1 )  {
				my_texture = Resources.Load( "Prefabs/memberE08_tex" ) as Texture;
			} else {
				my_texture = Resources.Load( "Prefabs/memberE01_tex" ) as Texture;
			}
			texture_name = "memberE01_tex";
			break;
		}

		// The texture is set on shared materials, so every renderer using a material with that
		// name changes too, not just this model.
		Renderer my_renderer = MemberModels[id].GetComponentInChildren<Renderer>();
		
		int cnt = my_renderer.sharedMaterials.Length;
		for( int i=0; i<cnt; i++ ) {
			if( my_renderer.sharedMaterials[i] != null && my_renderer.sharedMaterials[i].name == texture_name ) {
				my_renderer.sharedMaterials[i].SetTexture( "_MainTex", my_texture );
			}
		}
	}

	public virtual void EraseTitleModels() {
		ModelObjects.SetActive( false );
	}
	
	public virtual void SetDispClothButton() {
		// Scans the collection flags for costumes 1 and 2 across all five members. A button
		// appears if any member has either costume, and each flag records whether that costume
		// type is available anywhere.
		bActiveCloth_shifuku = false;
		bActiveCloth_mizugi = false;
		
		for( int mem=0; mem<5; mem++ ) {
			for( int cloth=1; cloth<3; cloth++ ) {
				if( nGetCollection[mem][cloth] != 0 ) {
					if( cloth == 1 ) {
						bActiveCloth_shifuku = true;
					}
					else {
						bActiveCloth_mizugi = true;
					}
				}
			}
		}
		
		ClothButtonObj.SetActive( bActiveCloth_shifuku||bActiveCloth_mizugi );
		
	}
	
	public virtual void ChangeBodyTex( int id, string texName, Texture _tex ) {
		Renderer my_renderer = MemberModels[id].GetComponentInChildren<Renderer>();
		int cnt = my_renderer.sharedMaterials.Length;
		for( int i=0; i<cnt; i++ ) {
			if( my_renderer.sharedMaterials[i] != null && my_renderer.sharedMaterials[i].name == texName ) {
				my_renderer.sharedMaterials[i].SetTexture( "_MainTex", _tex );
			}
		}
	}
	
	public virtual void SetMemberModelCloth() {
		Texture my_texture = null;

		// Member 0 falls back to body01_tex for type 0 and for a costume it has not collected.
		if( nMemberClothType == 1 && nGetCollection[0][1] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberA_huku_tex" ) as Texture;
		}
		else if( nMemberClothType == 2 && nGetCollection[0][2] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberA_mizugi_tex" ) as Texture;
		} 
		else {
			my_texture = Resources.Load( "Prefabs/body01_tex" ) as Texture;
		}
		ChangeBodyTex( 0, "body01_tex", my_texture );

		if( nMemberClothType == 1 && nGetCollection[1][1] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberB_huku_tex" ) as Texture;
		}
		else if( nMemberClothType == 2 && nGetCollection[1][2] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberB_mizugi_tex" ) as Texture;
		} 
		else if( nMemberClothType == 0 ) {
			// 通常時の場合
		}
		else {
			my_texture = Resources.Load( "Prefabs/body01_tex" ) as Texture;
		}
		ChangeBodyTex( 1, "body02_tex", my_texture );
		
		if( nMemberClothType == 1 && nGetCollection[2][1] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberC_huku_tex" ) as Texture;
		}
		else if( nMemberClothType == 2 && nGetCollection[2][2] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberC_mizugi02_tex" ) as Texture;
		} 
		else if( nMemberClothType == 0 ) {
			// 通常時の場合
		}
		else {
			my_texture = Resources.Load( "Prefabs/body01_tex" ) as Texture;
		}
		ChangeBodyTex( 2, "body03_tex", my_texture );
		
		if( nMemberClothType == 1 && nGetCollection[3][1] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberD_huku_tex" ) as Texture;
		}
		else if( nMemberClothType == 2 && nGetCollection[3][2] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberD_mizugi_tex" ) as Texture;
		} 
		else if( nMemberClothType == 0 ) {
			// 通常時の場合
		}
		else {
			my_texture = Resources.Load( "Prefabs/body01_tex" ) as Texture;
		}
		ChangeBodyTex( 3, "body04_tex", my_texture );
		
		if( nMemberClothType == 1 && nGetCollection[4][1] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberE_huku_tex" ) as Texture;
		}
		else if( nMemberClothType == 2 && nGetCollection[4][2] != 0 ) {
			my_texture = Resources.Load( "Prefabs/memberE_mizugi_tex" ) as Texture;
		} 
		else if( nMemberClothType == 0 ) {
			// 通常時の場合
		}
		else {
			my_texture = Resources.Load( "Prefabs/body01_tex" ) as Texture;
		}
		ChangeBodyTex( 4, "body05_tex", my_texture );
		
	}
	
	public virtual void ExecClothChange() {
		// Cycles 0 to 1 to 2 to 0, skipping costumes not available to any member. With only the
		// swimsuit available, 0 goes to 1, then on to 2. With neither available, 0 goes to 1, then
		// 2, then back to 0.
		nMemberClothType = ( nMemberClothType+1 )%3;
		
		if( nMemberClothType == 1 && !bActiveCloth_shifuku ) {
			nMemberClothType = 2;
		}
		if( nMemberClothType == 2 && !bActiveCloth_mizugi ) {
			nMemberClothType = 0;
		}
		
		SetMemberModelCloth();
	}

	public virtual void DispTitleStart(){
		Vector3 pos;

		LabelStart.SetActive( false );

		HitObjectStart.SetActive( true );

		LabelTitle.SetActive( true );
		
		pos = PelroliaBase.transform.localPosition;
		// Title widgets are placed at fixed offsets above cutterSprite_D's y, so they follow
		// wherever Set_Ad_Cutter placed it.
		pos.y = cutterSprite_D.transform.localPosition.y + 83f;
		PelroliaBase.transform.localPosition = pos;
		PelroliaBase.SetActive( true );

		MaoIcon_and.SetActive( true );
		MaoIcon_ios.SetActive( false );

		pos = LabelLicense.transform.localPosition;
		pos.y = cutterSprite_D.transform.localPosition.y +110;
		LabelLicense.transform.localPosition = pos;
		LabelLicense.SetActive( true );

		pos = TitleAppButton.transform.localPosition;
		pos.y = cutterSprite_D.transform.localPosition.y +161;
		TitleAppButton.transform.localPosition = pos;
		TitleAppButton.SetActive( true );
		
		pos = SoundButtonObj.gameObject.transform.localPosition;
		pos.y = cutterSprite_D.transform.localPosition.y +161;
		SoundButtonObj.gameObject.transform.localPosition = pos;
		DispSoundButton( true, false );
		
		pos = ClothButtonObj.transform.localPosition;
		pos.y = cutterSprite_D.transform.localPosition.y +161+14;
		ClothButtonObj.transform.localPosition = pos;
		// Shows or hides the costume button depending on what has been collected.
		SetDispClothButton();
		
		DispWallBG( false );
		
		fGameCounter = 0;
		DispTitleModels();

		HitObjectOption.SetActive( true );
		
		// The review window opens on any title display once seven or more collection items are
		// owned, until bDispReviewDone is set.
		if( !bDispReviewDone && nGetCollectionNum >= 7 ) {
			OpenReviewWin();
		}
	}

	public virtual void PushTitleStart() {
		// A tap on the start area is ignored while the message or review window is open.
		if( bMesWinOpen ){
			return;
		}

		if(bReviewWinOpen) {
			return;
		}
		
		OpenMenu();
	}

	public virtual void DispTitleMenu() {
		nTitleScreenType = GameDefs.title_menu;
	
		TitleButtons.SetActive( true );
		
		HitObjectOption.SetActive( false );
		
		DispWallBG( true );
	
		Color myColor;
		// Until the tutorial has been done, the four buttons are tinted to half grey. Only their
		// colour changes, and presses are still handled in PushTitleButton.
		if( bTutorialDone ) {
			myColor = new Color(1,1,1);
		}
		else {
			myColor = new Color(0.5f,0.5f,0.5f);
		}
		TitleButton_Game.color = myColor;
		TitleButton_Ranking.color = myColor;
		TitleButton_Collection.color = myColor;
		TitleButton_Info.color = myColor;
	}
	
	public virtual void PushTitleButton(GameObject obj) {	
		if( nGameModeChangeStatus != 0 ) return;
	
		if( bMesWinOpen ){
			return;
		}
		
		if( obj.name == "ButtonStart" ) {
			audio.PlayOneShot(clickSE);
			TitleButtons.SetActive( false );
			DispCharaSelect();
		}
		else if( obj.name == "ButtonRanking" ) {
			audio.PlayOneShot(clickSE);

			ShowRanking();
		}
		else if( obj.name == "ButtonCollection" ) {
			audio.PlayOneShot(clickSE);
			StartDispCollectionRoot();
		}
		else if( obj.name == "ButtonHelp" ) {
			StartTutorial();
		}
		else if( obj.name == "ButtonApp" ) {
			audio.PlayOneShot(clickSE);
			TitleButtons.SetActive( false );
			DispAppSelect();
		}
		else {
			audio.PlayOneShot(cancelSE);
			Return2TitleFromMenu();
		}
	}
	
	// 総振り数ウィンドウ表示用データ準備
	public virtual void PrepareTotalShakeNumWin() {
		// Room for seven digits, so SetTotalShakeNumWin caps the count at 9999999.
		nMaxTotalShakeNumFigure = 7; // 7桁
		ShakeNumWin_numObj = new GameObject[nMaxTotalShakeNumFigure];
		var prefab = Resources.Load("Prefabs/NumSprite_White") as GameObject;

		Vector3 numScale = new Vector3(16,32,1);

		for( int i=0; i<nMaxTotalShakeNumFigure; i++ ) {
			ShakeNumWin_numObj[i] = (GameObject)Instantiate( prefab ); 
			ShakeNumWin_numObj[i].transform.parent = this.ShakeNumWin.transform;
			ShakeNumWin_numObj[i].transform.localScale = numScale;
			// Digit 0, the ones place, is rightmost at x = 133, and each higher digit sits 16
			// units further left.
			ShakeNumWin_numObj[i].transform.localPosition = new Vector3( 133-i*16,-1,0 );
			ShakeNumWin_numObj[i].GetComponent<UISprite>().depth = 10;
			ShakeNumWin_numObj[i].SetActive( false );
		}
	}
	
	// 総振り数ウィンドウ

	public virtual void SetTotalShakeNumWin() {
		int num;
		int cnt;
		
		num = nTotalShakeNum;
		if( num > 9999999 ) {
			num = 9999999;
		}
		
		// Writes digits from the ones place upward and stops after the highest non-zero digit. For
		// 305 it writes 5, 0 and 3 and breaks with cnt = 2. The increment then moves to 3, and
		// slots 3 to 6 are hidden. A count of 0 writes one digit 0. At 9999999 the loop ends
		// without a break and the increment pushes cnt past the hiding loop.
		for( cnt=0; cnt<nMaxTotalShakeNumFigure; cnt++ ) {
			int x = num%10;
			SetSpriteNum_White( ShakeNumWin_numObj[cnt], x );
			
			num /= 10;
			if( num == 0 ) {
				break;
			}
		}
		cnt ++;
		
		for( ; cnt<nMaxTotalShakeNumFigure; cnt++ ) {
			ShakeNumWin_numObj[cnt].SetActive( false );
		}

	}

	
	public virtual void PrepareCharaSelect() {
		// Object
		CharaSelButtons.SetActive( true );
		
		CharaSelItem = new GameObject[5];
		GameObject prefab_obj = Resources.Load("Prefabs/CharaSelItem") as GameObject;
		GameObject itemObj = null;
		string path_root = "/UIRoot/PanelTitle/CharaSelectWin/";
		string path_item = null;
		string path = null;
		
		for( int i=0; i<5; i++ ) {//キャラの人数分
			//Itemの設置
			path_item = "CharaSel_"+i;

			CharaSelItem[i] = (GameObject)Instantiate( prefab_obj );//Prefabから生成
			// These names are what PushCharaSel compares against, and they are also part of the
			// Find path. The items stack downward 112 apart, from y = 270 to y = -178.
			CharaSelItem[i].name = path_item;
			CharaSelItem[i].transform.parent = CharaSelButtons.transform;
			CharaSelItem[i].transform.localScale = new Vector3(1,1,1);
			CharaSelItem[i].transform.localPosition = new Vector3(0,270-112*i,0);

			// Each spawned item sends its button messages to this object.
			CharaSelItem[i].GetComponent<UIButtonMessage>().target = this.gameObject;
			
			
		
		// SpirteBase
			path = path_root+path_item+"/SpriteBase";
			itemObj = GameObject.Find(path);
			itemObj.GetComponent<UISprite>().spriteName = charasel_base_name[i];
		}

		CharaSelButtons.SetActive( false );
	}

	public virtual void DispCharaSelect() {
		nTitleScreenType = GameDefs.title_chara_sel;
		CharaSelButtons.SetActive( true );
		
		// 総振り数を表示
		SetTotalShakeNumWin();
	}

	public virtual void PushCharaSel(GameObject obj) {
		// Hiding the buttons before the branch means both Back and a selection leave the character
		// list.
		if( nGameModeChangeStatus != 0 ) return;

		CharaSelButtons.SetActive( false );
		if( obj.name == "ButtonBack" ) {
			audio.PlayOneShot(cancelSE);
			DispTitleMenu();
		}
		else {
			audio.PlayOneShot(clickSE);
			if( obj.name == "CharaSel_0" ) {
				nMemberType = 0;
			}
			else if( obj.name == "CharaSel_1" ) {
				nMemberType = 1;
			}
			else if( obj.name == "CharaSel_2" ) {
				nMemberType = 2;
			}
			else if( obj.name == "CharaSel_3" ) {
				nMemberType = 3;
			}			
			else {
				nMemberType = 4;
			}

			DispModeSelect();
		}
	}
}
