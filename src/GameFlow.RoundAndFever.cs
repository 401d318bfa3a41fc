/*
 * Runs one frame of the round as a state machine over nGameStat. Flick and swipe input
 * (nDetectFlickFlag) is applied to the current wota according to its type, and the code also
 * handles miss pauses, lives, game over, the staged result screen and the fever cycle. UpdateGame
 * is the frame entry: it advances fStatCounter, ends any finished miss pause, dispatches on the
 * state, then ticks the time-attack timer or game step and, while fever is on, UpdateFeverMode.
 * Fever moves none → intro → active → outro → none, each phase timed by fFeverCounter against
 * fFeverTime, with the camera interpolated between the normal and fever poses. GameOver switches
 * to the result state, and UpdateGame_result then advances nResultStep from 0 to 4, resetting
 * fGameCounter at each step.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour{

	//毎フレーム更新
	public void UpdateGame(){
		// Only the ready and shake branches set these: time is the gauge length in seconds and
		// ratio is the fraction still left.
		float ratio = 0.0f;
		float time = 0.0f;
		
		//内部カウンタ更新
		fStatCounter += Time.deltaTime;

		//指標スプライト表示切替
		UpdateIndicator();

		//フリック確認
		if( nMissPauseType == 0 && !bDispTutorialMes && !bTutorialWait ) WotaFlickCheck();
		else nDetectFlickFlag = 0;

        //会話ウィンドウ更新
        UpdateConvWin();

		//エフェクト更新
		UpdateEffect();

		//ミス一時停止処理
		if( nMissPauseType > 0 ){
			// Counts the miss pause down. Once it drops below zero, the conversation is cleared,
			// the non-top wotas move again and fStatCounter restarts, so the next gauge starts
			// full.
			fMissPauseTimer -= Time.deltaTime;
			if( fMissPauseTimer < 0 ){
				if( nMissPauseType == 1 ){
					EraseConvBoth();
					SetWotaMove( GameDefs.wota_move_except_top );
				}else if( nMissPauseType == 2 ){
					EraseConvBoth();
					SetWotaMove( GameDefs.wota_move_except_top );
				}
				
				// With the pause type back at 0, WotaFlickCheck runs again from the next frame.
				nMissPauseType = 0;
				fStatCounter = 0;
			}
		}

		//フィーバー中はフリック判定を受け付けない
		if( nFeverMode == GameDefs.fevermode_intro ||
			nFeverMode == GameDefs.fevermode_outro ){
			// During the fever intro and outro the counter is pinned at zero and any flick is
			// dropped. This keeps the gauge and the timeouts from advancing while the camera is
			// moving.
			fStatCounter = 0;
			nDetectFlickFlag = 0;
		}

		// The chain below is else-if on this copy, so at most one state handler runs per frame
		// even if a handler changes nGameStat.
		int gameStat = nGameStat;//高速化のためコピー

		//ゲームスタートの時
		if( gameStat == GameDefs.gamestat_start ){
			if( !bGameModeTutorial ) UpdateGame_start();

		//ウォ太はやってくるの時
		}else if( gameStat == GameDefs.gamestat_move ){
			if( nWotaMoveType != GameDefs.wota_move_top_exit_only ) UpdateGame_move();

		//これから選択のウォ太の時
		}else if( gameStat == GameDefs.gamestat_ready && nMissPauseType <= 0 &&
			nFeverMode != GameDefs.fevermode_intro &&
			nFeverMode != GameDefs.fevermode_outro ){

			//ゲージ更新
			time = fV_WotaReadyTime;
			// Only the active fever phase reaches here, because intro and outro are excluded
			// above. It uses a fixed 9.9 s gauge, so fStatCounter 3.3 gives ratio 1 - 3.3/9.9 ≈
			// 0.667.
			if( nFeverMode != GameDefs.fevermode_none ) time = 9.9f;
			ratio = 1 - fStatCounter / time;
			UpdateTimeBar_N( ratio, time );

			//チュートリアル時
			if( bGameModeTutorial ){
				if( !IsArrowDisp() && fStatCounter > 0.5f && !bDispTutorialMes && !bProhibitArrow ){
					StartDispArrow( true );
				}

			//フリックされているとき
			}else if( nDetectFlickFlag == 1 ){
				// In the ready state a flick only calls SetWotaShake. The type-specific flick
				// reactions are in the shake branch below.
				SetWotaShake();

			//スワイプされているとき
			}else if( nDetectFlickFlag == -1 ){
				StartRemoveEffect();	//消滅エフェクト開始
				this.audio.PlayOneShot( pushWotaSE );
				SetWotaMove( GameDefs.wota_move_top_exit );

			//時間切れの時
			}else if( fStatCounter > time && nGameType == GameDefs.gametype_normal ){
				// Timeout applies only in the normal game type. In time-attack the ready state
				// waits indefinitely, and the global time-attack counter ends the game instead.
				SetWotaShake();
				
			//アローを出す
			}else if( nMemberType == 0 && nGameStep == 0 && !IsArrowDisp() && fStatCounter > 1.5f ){
				// The automatic arrow hint appears after 1.5 s, and only for member type 0 at game
				// step 0.
				StartDispArrow( true );
			}
			
			
		//ウォ太揺れる待機中の時
		}else if( gameStat == GameDefs.gamestat_shake && nMissPauseType <= 0 &&
			nFeverMode != GameDefs.fevermode_intro &&
			nFeverMode != GameDefs.fevermode_outro ){

			//ゲージ更新
			time = fV_WotaReadyTime;
			if( nFeverMode != GameDefs.fevermode_none ) time = 9.9f;
			// A persistent wota that has already been flicked at least once gets a longer gauge,
			// by fAmendPersistentTime.
			if( nFlickTurn > 0 && nCurrentWotaType == GameDefs.wota_persistent ) time += fAmendPersistentTime;
			// Once fStatCounter passes time, ratio goes negative and is passed to UpdateTimeBar_N
			// as it is.
			ratio = 1 - fStatCounter / time;

			if( nCurrentWotaSwingType != 0 ) UpdateWotaSwing();

			//メンバー再生中ならメンバー揺れ更新
			if( nMemberSwingType != 0 ) UpdateMemberSwing();

			//ゲージ更新
			UpdateTimeBar_N( ratio, time );

			//チュートリアル時
			if( bGameModeTutorial ){
				if( !IsArrowDisp() && fStatCounter > 0.5f && !bDispTutorialMes && !bProhibitArrow ){
					StartDispArrow( false );
				}

			//フリックされているとき
			}else if( nDetectFlickFlag == 1 ){
				// PlayerHagashi runs for every flick in this state, whatever the wota type.
				PlayerHagashi();
				if( nCurrentWotaType == GameDefs.wota_fever ){
					SetWotaMove( GameDefs.wota_move_normal );
					this.audio.PlayOneShot( pullWotaSE );
					
				}else if( nCurrentWotaType == GameDefs.wota_favorite || nCurrentWotaType == GameDefs.wota_normal ){
					SetWotaMove( GameDefs.wota_move_normal );
					this.audio.PlayOneShot( pullWotaSE );
					
				}else if( nCurrentWotaType == GameDefs.wota_persistent || nCurrentWotaType == GameDefs.wota_bad ){
					// Persistent and bad wotas resist the flick. The wota swings forward and the
					// member swings the other way (-1 gives a negative swing scale). The gauge
					// restarts and nFlickTurn counts the attempts.
					SwingCurrentWota( 1 );//正転
					SwingMember( -1 );
					
					// Only the first flick on a persistent wota shows the trouble face, the
					// conversation and the arrow; later flicks just restart the gauge.
					if( nFlickTurn == 0 ){
						fStatCounter = 0;
						nFlickTurn++;
						if( nCurrentWotaType == GameDefs.wota_persistent ){
							DispConv(-3,-1);
							SetMemberFace( GameDefs.face_trouble );
							StartDispArrow( true );
						}
						
					}else{
						fStatCounter = 0;
						nFlickTurn++;
					}
					
					this.audio.PlayOneShot( pullWotaSE2 );
				}

			//スワイプされているとき
			}else if( nDetectFlickFlag == -1 ){
				StartRemoveEffect();	//消滅エフェクト開始
				
				//激辛ごはん
				if( nCurrentWotaType == GameDefs.wota_bad ){
					this.audio.PlayOneShot( pushWotaSE );
					DispConv(-2,1.5f);
					SetWotaMove( GameDefs.wota_move_top_exit_only );
					StartMissPause(2);
				
				//うまかねばってない筋トレ１セット目
				}else if( nCurrentWotaType == GameDefs.wota_persistent ){
					// Swiping a persistent wota before any flick costs a life. After at least one
					// flick, the swipe is a normal exit with no penalty.
					if( nFlickTurn == 0 ){
						PlayPushWotaSE();
						DispConv(-1,1.5f);
						SetWotaMove( GameDefs.wota_move_top_exit_only );
						SubLife( false );
						SetMemberFace( GameDefs.face_sad );
						StartMissPause(1);
						
					}else{
						this.audio.PlayOneShot( pushWotaSE );
						SetWotaMove( GameDefs.wota_move_top_exit );
					}
					
				}else{//その他
					// Swiping any other type (normal, favorite, fever) counts as a miss: a life is
					// lost and pause type 1 starts.
					PlayPushWotaSE();
					DispConv(-1,1.5f);
					SetWotaMove( GameDefs.wota_move_top_exit_only );
					SetMemberFace( GameDefs.face_sad );
					SubLife( false );
					StartMissPause(1);
				}

			//時間が切れた
			}else if( fStatCounter > time && nGameType == GameDefs.gametype_normal ){
				// On timeout a life is lost with sound, and the wota stays. The counter is set
				// back so that, with the base gauge length, the next loss comes 5 s later. For
				// example, fV_WotaReadyTime 8 sets the counter to 3, and it passes 8 again after 5
				// s.
				DispStaffConv( 0, 4.0f );
				SubLife( true );
				fStatCounter = fV_WotaReadyTime - 5.0f;
				
			//アローを出す
			}else if( nMemberType == 0 && nGameStep == 0 && !IsArrowDisp() && fStatCounter > 1.5f ){
				// The arrow argument is true only for bad wotas.
				StartDispArrow( (nCurrentWotaType==GameDefs.wota_bad) );
			}

		//リザルト中の時
		}else if( gameStat == GameDefs.gamestat_result ){
			UpdateGame_result();
		}


		//いらないウォ太の退場
		UpdateWotaExit();

		//チュートリアル時
		if( bGameModeTutorial ) UpdateTutorial();
		
		//矢印表示
		if( nDispArrowID != 0 ) UpdateArrow();


		// The round timer, the game step and fever only advance outside the start and result
		// states. After GameOver switches to result, this block stops on the next frame.
		if( nGameStat!=GameDefs.gamestat_start && nGameStat!=GameDefs.gamestat_result ){
			//ゲーム開始まで待機中ならタイマーは更新しない
		    if( nGameType == GameDefs.gametype_time ){
		    	fTimeAttackCounter -= Time.deltaTime;
		    	UpdateTimeBar_T();
		    	// Time-attack always ends here, because the never-end debug check in GameOver
		    	// applies only to the normal type.
		    	if( fTimeAttackCounter <= 0 ){
		    		this.audio.PlayOneShot( timeoverSE );
		    		GameOver();
		    	}
		    
		    }else{
		    	UpdateGameStep();
		    }
	    	
	    	//フィーバーモード中以外はフィーバー処理をしない
	    	if( nFeverMode != GameDefs.fevermode_none ) UpdateFeverMode();
	    }
	}


	//残機を減らす
	public void SubLife( bool bPlaySE ){
		// The miss sound plays even in time-attack, where no life is taken.
		if( bPlaySE ) this.audio.PlayOneShot( missFlickSE );
		// Time-attack mode never loses lives.
		if( nGameType == GameDefs.gametype_time ) return;
		nLife--;
		// The check is <= 0 rather than == 0 because, when GameOver returns early in never-end
		// debug mode, nLife keeps going below zero.
		if( nLife <= 0 ) GameOver();
	}
	
	//ゲーム終了
	public void GameOver(){
		if( nDebugNeverEndMode != 0 && nGameType == GameDefs.gametype_normal ) return;
		
		// The result state starts at step 0 with fGameCounter cleared; UpdateGame_result drives
		// everything from these.
		nGameStat = GameDefs.gamestat_result;
		nResultStep = 0;
		fGameCounter = 0;
		bTutorialDone = true;
		
		//フィーバー中なら強制終了させる
		if( nFeverMode != GameDefs.fevermode_none ) ForceEndFever();

		DispTimeBar( false );	//ゲージを隠す
		EndDispArrow();			//矢印を消す
		LabelSpeedUp.SetActive( false );
		
		//スポットライト系初期化
		Color spotSpriteColor = ResultSpotSprite.GetComponent<UISprite>().color;
		// The spotlight starts fully transparent, and result step 1 fades its alpha up to 1.
		spotSpriteColor.a = 0;
		ResultSpotSprite.GetComponent<UISprite>().color = spotSpriteColor;
		ResultSpotSprite.GetComponent<UISprite>().spriteName = "Black";
		Vector3 spotSpriteScale = ResultSpotSprite.transform.localScale;
		spotSpriteScale.x = 560;
		ResultSpotSprite.transform.localScale = spotSpriteScale;

		//リザルトウィンドウを表示する
		ResultWin.SetActive( true );
		ResultButtons.SetActive( false );
		ResultMesWin.SetActive( false );
		ResultLabelSprite.gameObject.SetActive( false );
		ResultLabelCol.SetActive( false );

		//タイムアップロゴ表示
		if( nGameType == GameDefs.gametype_time ){
			LabelTimeUp.SetActive( true );
		}
		
		//ノルマ・ハイスコアの取得
		int norma = 0;
		int hi = 0;
		// Score tables are indexed by [member][column]. Column 0 is the normal game; in the other
		// game type the column is nGameLevel + 1. nResultColType keeps the column for ranking,
		// collection and the latest-score index.
		if( nGameType == GameDefs.gametype_normal ){
			norma = nNormaScore[ nMemberType ][ 0 ];
			hi = nMyHiScore[ nMemberType ][ 0 ];
			nResultColType = 0;
		}else{
			norma = nNormaScore[ nMemberType ][ nGameLevel + 1 ];
			hi = nMyHiScore[ nMemberType ][ nGameLevel + 1 ];
			nResultColType = nGameLevel + 1;
		}
		
		//リザルト判定
		if( nCurrentShakeNum < norma ){
			nResultLevel = 0;
		}else if( nCurrentShakeNum > hi ){
			nResultLevel = 2;
		}else{
			nResultLevel = 1;
		}

		//ハイスコア保存
		if( nCurrentShakeNum > hi ){
			if( nGameType == GameDefs.gametype_normal ) nMyHiScore[ nMemberType ][ 0 ] = nCurrentShakeNum;
			else nMyHiScore[ nMemberType ][ nGameLevel + 1 ] = nCurrentShakeNum;
		}
		
		//ランキング送信
		if( nCurrentShakeNum > 0 ){
			PostRanking( nCurrentShakeNum, nMemberType, nResultColType );
		}
		
		//FINALレベル有効化
		nLatestScoreType = nMemberType * 3 + nResultColType;
		
		//総フリック数を計算
		nTotalShakeNum += nCurrentShakeNum;
		
		//タイトルでのメンバーの表示設定
		nFaceActiveTitleMemberNo = nMemberType;
		// The title screen shows this member with a success face only if the high score was
		// beaten.
		bTitleMemberFaceSuccess = (nResultLevel==2);
	}
	
	//リザルト中の処理まとめ
	public void UpdateGame_result(){
		float ratio = 0;
		int num = 0;
		// Step 0 holds the screen for 1.2 s before the spotlight move.
		if( nResultStep == 0 ){
			if( fGameCounter > 1.2f ){
				nResultStep = 1;//スポットライト当てとメンバー移動
				fGameCounter = 0;
				
				//ポップ会話消しもここ
				EraseConvBoth();
				EraseStaffConv();
			}
			
		//スポットライト当てとメンバー移動
		}else if( nResultStep == 1 ){
			if( fGameCounter < fResultMoveTime ){
				// Position and Euler angles are interpolated linearly per component. At half of
				// fResultMoveTime, the camera is midway and the spotlight alpha is 0.5.
				ratio = fGameCounter / fResultMoveTime;
				MainCameraObject.camera.transform.localPosition = CameraPos_normal + (CameraPos_result - CameraPos_normal) * ratio;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_normal + (CameraAng_result - CameraAng_normal) * ratio;
				Color spotSpriteColor = ResultSpotSprite.GetComponent<UISprite>().color;
				spotSpriteColor.a = ratio;
				ResultSpotSprite.GetComponent<UISprite>().color = spotSpriteColor;
				
				LabelTimeUp.SetActive( false );
				
			}else{
				// The final pose is set exactly, because the last interpolated frame can stop
				// short of ratio 1.
				MainCameraObject.camera.transform.localPosition = CameraPos_result;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_result;
				ratio = 1.0f;
				Color spotSpriteColor = ResultSpotSprite.GetComponent<UISprite>().color;
				spotSpriteColor.a = ratio;
				ResultSpotSprite.GetComponent<UISprite>().color = spotSpriteColor;
				
				// The wotas and the player are removed only after the camera move finishes. The
				// member is turned to y = 180 and plays the Success or Fault animation.
				DestroyWotaAll();
				PlayerObject.SetActive( false );
				
				nResultStep = 2;
				fGameCounter = 0;
				
				//成功orz失敗orz
				if( nResultLevel == 2 ){
					SetMemberFace( GameDefs.face_success );
					MemberObject.animation.Play( "Success" );
				}else{
					SetMemberFace( GameDefs.face_fault );
					MemberObject.animation.Play( "Fault" );
				}

				//メンバー回転
				Vector3 memberAngles = MemberObject.transform.localEulerAngles;
				memberAngles.y = 180;
				MemberObject.transform.localEulerAngles = memberAngles;
				
				//リザルトBGM再生
				BgmHandlerObject.SendMessage( "PlayResultBgm", nResultLevel );
			}
			
		//リザルト打ち上げ
		}else if( nResultStep == 2 ){
			// Steps 2 and 3 do nothing until their display time has passed, then run once and
			// advance.
			if( fGameCounter < fResultDispTime1 ) return;
				
			if( nResultLevel == 2 ){
				ResultLabelSprite.gameObject.SetActive( true );
				
				this.audio.PlayOneShot( resultSE_best );
				//コレクションに挿入してなければ表示
				if( nGetCollection[ nMemberType ][ nResultColType ] == 0 ){
					ResultLabelCol.SetActive( true );
					nGetCollection[ nMemberType ][ nResultColType ] = 1;
					nGetCollectionNum++;
					
				}else{
					ResultLabelCol.SetActive( false );
				}

			}else{
				ResultLabelSprite.gameObject.SetActive( false );
				ResultLabelCol.SetActive( false );
			}
			
			// The result text is chosen by member*3 + level. Its CountCRNum value moves the text
			// up for longer messages: 0 gives y 112, 1 gives 128, and 2 or more gives 145.
			num = CountCRNum( DialogueData.ConvStr_result[ nMemberType * 3 + nResultLevel ] );
			Vector3 mesPos = ResultLabelMes.gameObject.transform.localPosition;
			if( num == 0 ){
				mesPos.y = 112;//表示位置を解読文の行数ごとにちょっと変更
			}else if( num == 1 ){
				mesPos.y = 128;
			}else{
				mesPos.y = 145;
			}
			ResultLabelMes.gameObject.transform.localPosition = mesPos;
			ResultLabelMes.text = DialogueData.ConvStr_result[ nMemberType * 3 + nResultLevel ];//リザルトの文字を設定

			ResultMesWin.SetActive( true );
			// Swaps the spotlight to its final sprite and width and tilts the camera for the
			// message layout.
			ResultSpotSprite.GetComponent<UISprite>().spriteName = "result_07";
			Vector3 spotSpriteScale = ResultSpotSprite.transform.localScale;
			spotSpriteScale.x = 534;
			ResultSpotSprite.transform.localScale = spotSpriteScale;

			Vector3 cameraAngles = MainCameraObject.camera.transform.localEulerAngles;
			cameraAngles.x = 9.22f;
			MainCameraObject.camera.transform.localEulerAngles = cameraAngles;

			nResultStep = 3;
			fGameCounter = 0;
			
		//ふきだし後の打ち上げ
		}else if( nResultStep == 3 ){
			if( fGameCounter < fResultDispTime2 ) return;
			
			//ボタン表示
			ResultButtons.SetActive( true );
			ResultBanner.SetActive( true );
			// Level 2 shows the two share buttons. Otherwise the app-view button and the app icon
			// are shown instead.
			if( nResultLevel == 2 ){
				ResultBanner.GetComponent<UISprite>().spriteName = "result_12";
				ResultButton_appview.SetActive( false );
				ResultButton_twitter.SetActive( true );
				ResultButton_line.SetActive( true );
				
			}else{
				ResultBanner.GetComponent<UISprite>().spriteName = "result_10";
				ResultButton_appview.SetActive( true );
				ResultButton_twitter.SetActive( false );
				ResultButton_line.SetActive( false );
				
				DispAppIcon( true );
			}

			// No branch handles step 4, so the result screen stays until RetryGame or another
			// caller acts.
			nResultStep = 4;
			fGameCounter = 0;
		}
	}
	
	//リトライ
	public void RetryGame(){
		// Fades the BGM and hides the app icon shown by result step 3, then reinitialises the
		// game.
		BgmHandlerObject.SendMessage( "FadeOutBgm" );
		DispAppIcon( false );

		InitGame( true );
	}
	
	//フィーバー作成
	public void PrepareFever(){
		// During fever, six wotas are shown.
		nFeverDispWotaNum = 6;
		
		FeverEffect.SetActive( false );
		LabelFeverIn.SetActive( false );
		LabelFeverOut.SetActive( false );

		// The array is rebuilt on each call from the three assigned objects. SetFeverBarNum uses
		// index 0 for ones, 1 for tens and 2 for hundreds.
		FeverNumObj = new GameObject[3];
		FeverNumObj[0] = FeverNumObj_0;
		FeverNumObj[1] = FeverNumObj_1;
		FeverNumObj[2] = FeverNumObj_2;

		//フィーバー数表示を隠す
		for( int i=0; i<3; i++ ) FeverNumObj[i].SetActive( false );
	}

	//フィーバーゲージを明示的に隠す
	public void InitFeverMode(){
		nFeverMode = GameDefs.fevermode_none;
		// Resetting nFeverTurn means the next interval is drawn with no per-fever increase.
		nFeverTurn = 0;
		
		SetFeverParam( false );
		
		SetFeverInterval();
		
		FeverObject.SetActive( false );
		FeverEffect.SetActive( false );
		LabelFeverIn.SetActive( false );
		LabelFeverOut.SetActive( false );
	}
	
	//nFeverIntervalを設定する
	public void SetFeverInterval(){
		// Each completed fever adds 10 to the interval. Random.Range with ints excludes the max,
		// so turn 2 with min 20 and max 30 gives 40 to 49.
		nFeverInterval = nFeverTurn * 10 + Random.Range( nFeverInterval_min, nFeverInterval_max );
	}
	
	//フィーバー演出開始
	public void StartFever(){
		nFeverMode = GameDefs.fevermode_intro;
		fFeverCounter = 0;
		// The intro phase lasts fFeverIntroTime, during which UpdateGame pins fStatCounter and
		// drops flicks.
		fFeverTime = fFeverIntroTime;
		
		SetFeverParam( true );
		
		// Starts far above any reachable value. This file lowers it only after the active time
		// runs out, when it is clamped to nFeverDispWotaNum. The phase ends when it reaches 2 or
		// less.
		nFeverKeepNum = 10000;
		bFeverBgmFinish = false;
		
		//移動中の餅をフィーバー用に６個まで引き伸ばす
		for( int i=3; i<nFeverDispWotaNum; i++ ){
			// Fills display slots 3 to 5 from the wota ring. With nCurrentTopWotaID 8 and
			// nMaxWotaNum 10, slot 3 uses wota 1.
			int m = (i+nCurrentTopWotaID) % nMaxWotaNum;
			CreateNewWota( m, i );
		}
		LabelFeverIn.SetActive( true );
		
		EndDispArrow();
		
		//BGMを再生する（フェードインする）
		BgmHandlerObject.SendMessage( "PlayFeverBgm" );
	}
	
	//フィーバー状態を強制で発動する
	public void ForceFever(){
		nFeverInterval = 2;
	}
	
	//フィーバーゲージのナンバーを合わせる
	public void SetFeverBarNum( float fNum ){
		// Works in tenths. A value of 12.34 becomes 123, giving digits 3, 2 and 1. A value of 9.87
		// becomes 98, which shows 8 and 9 and hides the hundreds digit.
		var num = Mathf.FloorToInt( fNum * 10 );
		int digit;
		
		//一の位
		digit = num % 10;
		SetSpriteNum_Yellow( FeverNumObj[0], digit );
		
		//十の位
		digit = (num / 10) % 10;
		SetSpriteNum_Yellow( FeverNumObj[1], digit );
		
		//百の位
		if( num >= 100 ){
			digit = (num / 100) % 10;
			SetSpriteNum_Yellow( FeverNumObj[2], digit );
		}else{
			FeverNumObj[2].SetActive( false );
		}
	}
	
	//フィーバーゲージの表示内容を整える
	public void UpdateFeverGauge(){
		var time = fFeverTime - fFeverCounter;
		// Clamped so the count shows zero rather than a negative after time runs out.
		if( time < 0 ) time = 0;
		SetFeverBarNum( time );
		
		var rainbowSpeed = 16;
		// s cycles through [0, 6) every 6/16 = 0.375 s. The pieces below blend red, green and
		// blue; for example, s = 4.5 gives r 0.5, g 1 and b 0.5.
		var s = (fFeverCounter*rainbowSpeed) % 6;
		var r = 0.0f;
		var g = 0.0f;
		var b = 0.0f;

		if( s < 1.0f ) r = 1.0f;
		else if( s < 2.0f ) r = 2.0f - s;
		else if( s < 4.0f ) r = 0;
		else if( s < 5.0f ) r = (s-4.0f);
		else r = 1.0f;
		
		if( s < 1.0f ) g = 1.0f - s;
		else if( s < 3.0f ) g = 0;
		else if( s < 4.0f ) g = (s-3.0f);
		else g = 1.0f;
		
		if( s < 1.0f ) b = 0;
		else if( s < 2.0f ) b = s-1.0f;
		else if( s < 4.0f ) b = 1.0f;
		else if( s < 5.0f ) b = 5.0f-s;
		else b = 0;
		
		FeverTitleSprite.color = new Color( r, g, b );
	}
	
	//フィーバーモード更新
	public void UpdateFeverMode(){
		float ratio;
		fFeverCounter += Time.deltaTime;

		int feverMode = nFeverMode;
		if( feverMode == GameDefs.fevermode_intro ){
			if( fFeverCounter < fFeverTime ){
				// The camera moves from the normal to the fever pose linearly over
				// fFeverIntroTime.
				ratio = fFeverCounter / fFeverTime;
				MainCameraObject.camera.transform.localPosition = CameraPos_normal + (CameraPos_fever - CameraPos_normal) * ratio;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_normal + (CameraAng_fever - CameraAng_normal) * ratio;
				
			}else{
				MainCameraObject.camera.transform.localPosition = CameraPos_fever;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_fever;
				
				// At the end of the intro the phase turns active, fFeverCounter restarts from 0,
				// and the gauge is drawn immediately so it appears with its full value.
				nFeverMode = GameDefs.fevermode_active;
				LabelFeverIn.SetActive( false );
				FeverEffect.SetActive( true );
				
				EraseConvBoth();
				DispStaffConv( 1, -1 );
				fFeverCounter = 0;
				fFeverTime = 30.0f;//実際の表示は１上手なので、残り時間が０を切ったら終了バナーを表示する
				UpdateFeverGauge();
				
				FeverObject.SetActive( true );
				FeverTitleSprite.color = new Color( 1, 0, 0 );
			}
				
		}else if( feverMode == GameDefs.fevermode_active ){
			// Toggles the announcement on the parity of floor(counter*3.3), about every 0.3 s. At
			// 0.5 s the value is 1 (odd), so it is hidden.
			var counter = Mathf.FloorToInt(fFeverCounter*3.3f);
			var val = (counter%2)==0;
			AnnounceSprite.SetActive( val );
			
			UpdateFeverGauge();
			
			if( fFeverCounter > fFeverTime ){
				// Past the active time, the keep count is clamped down, and bFeverBgmFinish makes
				// the fade-out request happen only once.
				if( nFeverKeepNum > nFeverDispWotaNum ) nFeverKeepNum = nFeverDispWotaNum;
				if( !bFeverBgmFinish ){
					BgmHandlerObject.SendMessage( "FadeOutBgm" );
					bFeverBgmFinish = true;
				}
			}
			
			if( nFeverKeepNum <= 2 ){
				// Switching to outro hides the fever UI and conversations, and the next phase is
				// timed by fFeverOutroTime.
				nFeverMode = GameDefs.fevermode_outro;
				FeverEffect.SetActive( false );
				
				FeverObject.SetActive( false );
				EraseConvBoth();
				EraseStaffConv();
				LabelFeverOut.SetActive( true );
				fFeverCounter = 0;
				fFeverTime = fFeverOutroTime;
			}
				
		}else if( feverMode == GameDefs.fevermode_outro ){
			if( fFeverCounter < fFeverTime ){
				ratio = fFeverCounter / fFeverTime;
				// Reverse of the intro: the camera moves from the fever pose back to the normal
				// pose.
				MainCameraObject.camera.transform.localPosition = CameraPos_fever + (CameraPos_normal - CameraPos_fever) * ratio;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_fever + (CameraAng_normal - CameraAng_fever) * ratio;
				
			}else{
				MainCameraObject.camera.transform.localPosition = CameraPos_normal;
				MainCameraObject.camera.transform.localEulerAngles = CameraAng_normal;
				nFeverMode = GameDefs.fevermode_none;
				// The turn is counted before SetFeverInterval, so each completed fever lengthens
				// the next interval by 10.
				nFeverTurn++;
				LabelFeverOut.SetActive( false );

				SetFeverParam( false );
				SetFeverInterval();
			}
		}
	}
	
	//強制でフィーバー状態を削除する
	public void ForceEndFever(){
		// Snaps straight to the normal state without an outro. nFeverTurn is not incremented, so
		// the next interval is not lengthened.
		MainCameraObject.camera.transform.localPosition = CameraPos_normal;
		MainCameraObject.camera.transform.localEulerAngles = CameraAng_normal;
		nFeverMode = GameDefs.fevermode_none;
		
		LabelFeverOut.SetActive( false );

		SetFeverParam( false );
		SetFeverInterval();
		
		FeverEffect.SetActive( false );
		FeverObject.SetActive( false );
	}
	
	//フィーバー中かどうかを受け取ってパラメータ調整
	public void SetFeverParam( bool bFever ){
		// Only the X position rate differs between fever (0.85) and normal play (0.9).
		if( bFever ){
			fWotaPosRateX = 0.85f;
			fWotaPosRateY = 0;
			fWotaPosRateZ = 0.1f;
			fV_WotaMoveTime = 0.1f;
			
		}else{
			fWotaPosRateX = 0.9f;
			fWotaPosRateY = 0;
			fWotaPosRateZ = 0.1f;
			fV_WotaMoveTime = 0.1f;
		}
		fWotaAngRateY = 10.0f;
	}
	
	//メンバーオブジェクトの生成
	public void CreateMemberObject( int type ){
		Vector3 vec;
		
		// Loads the seven face textures for the member type. faceTexName is the material name that
		// SetMemberFace looks for.
		switch( type ){
			case 0:
				tex_smile = (Texture)Resources.Load( "Prefabs/oshima01_tex" );
				tex_love = (Texture)Resources.Load( "Prefabs/oshima06_tex" );
				tex_trouble = (Texture)Resources.Load( "Prefabs/oshima04_tex" );
				tex_cry = (Texture)Resources.Load( "Prefabs/oshima03_tex" );
				tex_sad = (Texture)Resources.Load( "Prefabs/oshima05_tex" );
				tex_success = (Texture)Resources.Load( "Prefabs/oshima08_tex" );
				tex_fault = (Texture)Resources.Load( "Prefabs/oshima07_tex" );
				faceTexName = "oshima01_tex";
				break;
			case 1:
				tex_smile = (Texture)Resources.Load( "Prefabs/sashi01_tex" );
				tex_love = (Texture)Resources.Load( "Prefabs/sashi06_tex" );
				tex_trouble = (Texture)Resources.Load( "Prefabs/sashi04_tex" );
				tex_cry = (Texture)Resources.Load( "Prefabs/sashi03_tex" );
				tex_sad = (Texture)Resources.Load( "Prefabs/sashi05_tex" );
				tex_success = (Texture)Resources.Load( "Prefabs/sashi08_tex" );
				tex_fault = (Texture)Resources.Load( "Prefabs/sashi07_tex" );
				faceTexName = "sashi01_tex";
				break;
			case 2:
				tex_smile = (Texture)Resources.Load( "Prefabs/mine01_tex" );
				tex_love = (Texture)Resources.Load( "Prefabs/mine06_tex" );
				tex_trouble = (Texture)Resources.Load( "Prefabs/mine04_tex" );
				tex_cry = (Texture)Resources.Load( "Prefabs/mine03_tex" );
				tex_sad = (Texture)Resources.Load( "Prefabs/mine05_tex" );
				tex_success = (Texture)Resources.Load( "Prefabs/mine08_tex" );
				tex_fault = (Texture)Resources.Load( "Prefabs/mine07_tex" );
				faceTexName = "mine01_tex";
				break;
			case 3:
				tex_smile = (Texture)Resources.Load( "Prefabs/maeda01_tex" );
				tex_love = (Texture)Resources.Load( "Prefabs/maeda06_tex" );
				tex_trouble = (Texture)Resources.Load( "Prefabs/maeda04_tex" );
				tex_cry = (Texture)Resources.Load( "Prefabs/maeda03_tex" );
				tex_sad = (Texture)Resources.Load( "Prefabs/maeda05_tex" );
				tex_success = (Texture)Resources.Load( "Prefabs/maeda08_tex" );
				tex_fault = (Texture)Resources.Load( "Prefabs/maeda07_tex" );
				faceTexName = "maeda01_tex";
				break;
			case 4:
				tex_smile = (Texture)Resources.Load( "Prefabs/shima01_tex" );
				tex_love = (Texture)Resources.Load( "Prefabs/shima06_tex" );
				tex_trouble = (Texture)Resources.Load( "Prefabs/shima04_tex" );
				tex_cry = (Texture)Resources.Load( "Prefabs/shima03_tex" );
				tex_sad = (Texture)Resources.Load( "Prefabs/shima01_tex" );
				tex_success = (Texture)Resources.Load( "Prefabs/shima08_tex" );
				tex_fault = (Texture)Resources.Load( "Prefabs/shima01_tex" );
				faceTexName = "shima01_tex";
				break;
		}

		// Of the five member models, only the selected one stays active, and it becomes
		// MemberObject for all later face and swing calls.
		for( var i=0; i<5; i++ ){
			MemberModels[ i ].SetActive( i == type );
		}
		MemberObject = MemberModels[ type ];
		
		vec = new Vector3( fMemberPosBaseX, fMemberPosBaseY, fMemberPosBaseZ );
		Vector3 vecScale = new Vector3( fMemberBaseScale, fMemberBaseScale, fMemberBaseScale );
		MemberObject.transform.localPosition = vec;
		MemberObject.transform.localEulerAngles = new Vector3( fMemberAngBaseX, fMemberAngBaseY, fMemberAngBaseZ );
		MemberObject.transform.localScale = vecScale;
	}
	
	//メンバーの表情を設定する
	public void SetMemberFace( int type ){
		// An unmatched face type leaves tex null, and that null is what gets assigned to the
		// material.
		Texture tex = null;
		
		if( type == GameDefs.face_smile ) tex = tex_smile;
		else if( type == GameDefs.face_love ) tex = tex_love;
		else if( type == GameDefs.face_trouble ) tex = tex_trouble;
		else if( type == GameDefs.face_cry ) tex = tex_cry;
		else if( type == GameDefs.face_sad ) tex = tex_sad;
		else if( type == GameDefs.face_success ) tex = tex_success;
		else if( type == GameDefs.face_fault ) tex = tex_fault;
		
		int i;
		Renderer renderer = MemberObject.GetComponentInChildren<Renderer>();
		// Only materials named faceTexName are changed. Because sharedMaterials is used, the
		// change reaches every renderer that uses that material.
		var lim = renderer.sharedMaterials.Length;
		for( i=0; i<lim; i++ ){
			if( renderer.sharedMaterials[i] != null && renderer.sharedMaterials[i].name == faceTexName ){
				renderer.sharedMaterials[i].SetTexture("_MainTex", tex);
			}
		}
	}
	
	//メンバーの揺れ情報をリセット
	public void ResetMemberSwing(){
		nMemberSwingType = 0;
		MemberObject.transform.localPosition = new Vector3( fMemberPosBaseX, fMemberPosBaseY, fMemberPosBaseZ );
	}
	
	//メンバーを揺らしはじめる
	public void SwingMember( int type ){
		// Type 1 gives a positive swing; any other value gives a negative one.
		nMemberSwingType = type;
		fMemberSwingCounter = 0;
		//0.1秒で揺れ終える
		if( type == 1 ) fMemberSwingScale = 1.0f;//正転
		else fMemberSwingScale = -1.0f;//反転
	}
	
	//メンバー揺れ更新
	public void UpdateMemberSwing(){
		fMemberSwingCounter += Time.deltaTime;
		
		// The offset rises linearly to 0.05 at 0.05 s, falls back toward 0 by 0.1 s, and then
		// resets. With scale -1, 0.03 s gives base - 0.03 and 0.08 s gives base - 0.02.
		if( fMemberSwingCounter > 0.1f ){
			ResetMemberSwing();
			
		}else if( fMemberSwingCounter > 0.05f ){
			var vec = MemberObject.transform.localPosition;
			vec.x = fMemberPosBaseX + (0.1f - fMemberSwingCounter) * fMemberSwingScale;
			MemberObject.transform.localPosition = vec;
			
		}else{
			var vec = MemberObject.transform.localPosition;
			vec.x = fMemberPosBaseX + fMemberSwingCounter * fMemberSwingScale;
			MemberObject.transform.localPosition = vec;
		}
	}
}
