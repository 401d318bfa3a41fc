/*
 * Runs the title-side menus (mode select, photo collection, app links, message and review windows)
 * and the in-game queue of Wota for GameFlow. The Prepare methods build the sprite objects once.
 * The Disp and Start methods fill those objects from saved score and collection arrays. The Push
 * handlers do nothing while nGameModeChangeStatus is nonzero; otherwise they play a sound and
 * either switch screens or call StartGame. In play, InitGame resets state and spawns the first
 * Wota. SetWotaMove starts each queue advance, and UpdateGame_move moves every queued Wota one
 * place forward. When the move ends, UpdateGame_move rotates nCurrentTopWotaID around a ring of
 * nMaxWotaNum slots and calls SetWotaShake or SetWotaReady, while UpdateWotaExit animates and
 * destroys the Wota that are leaving.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour {
	public void PrepareModeSelect(){
		int i;
		GameObject obj=null;

		Vector3 size;


		// Holds six 4-digit numbers as 24 digit slots. Slots 0-7 sit on N_lv1, 8-15 on T_lv1 and
		// 16-23 on T_lv2. Within each button the first four slots form a left group at x=-84 and
		// the next four a right group at x=102, with digits 16 units apart.
		GameMode_numObj=new GameObject[24];

		obj = Resources.Load("Prefabs/NumSprite_Black") as GameObject;

		size=new Vector3(16,32,1);


		// i is never reset between the loops, so each loop carries on from the last index, and i%4
		// gives the digit column. For example, i=13 gives 13%4=1, so that digit sits at
		// x=102+16=118 on T_lv1.
		for(i=0;(i<4);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_N_lv1.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(-84+i*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			// Each slot starts hidden; DispModeSelect fills it later through _SetNumSprite.
			GameMode_numObj[i].SetActive(false);
		}
		for(;(i<8);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_N_lv1.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(102+(i%4)*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			GameMode_numObj[i].SetActive(false);
		}


		for(;(i<12);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_T_lv1.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(-84+(i%4)*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			GameMode_numObj[i].SetActive(false);
		}

		for(;(i<16);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_T_lv1.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(102+(i%4)*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			GameMode_numObj[i].SetActive(false);
		}

		for(;(i<20);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_T_lv2.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(-84+(i%4)*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			GameMode_numObj[i].SetActive(false);
		}

		for(;(i<24);i++){
			GameMode_numObj[i]=Instantiate(obj) as GameObject;
			GameMode_numObj[i].transform.parent=GameLevelButton_T_lv2.transform;
			GameMode_numObj[i].transform.localScale=size;
			GameMode_numObj[i].transform.localPosition=new Vector3(102+(i%4)*16,-18,-2);
			GameMode_numObj[i].GetComponent<UISprite>().depth=10;
			GameMode_numObj[i].SetActive(false);
		}
	}
	/// <summary>
	/// Writes num into the four slots starting at offs, so offs+3 must stay below 24. The value is
	/// capped at 9999. Only a zero thousands digit is hidden; the other three digits are always
	/// drawn, so 42 shows as a blank followed by 0, 4, 2, and 12345 shows as 9, 9, 9, 9.
	/// </summary>
	public void _SetNumSprite(int offs,int num){
		int digit;
		if(num>9999) num=9999;
		digit=(num/1000)%10;

		if(digit!=0){
			SetSpriteNum_Black(GameMode_numObj[offs++],digit);
		}else{
			GameMode_numObj[offs++].SetActive(false);
		}
        digit=(num/100)%10;
        SetSpriteNum_Black(GameMode_numObj[offs++],digit);

        digit=(num/10)%10;
        SetSpriteNum_Black(GameMode_numObj[offs++],digit);

        digit=(num)%10;
        SetSpriteNum_Black(GameMode_numObj[offs++],digit);
	}

	public void DispModeSelect(){
		nTitleScreenType=GameDefs.title_mode_sel;

		// The icon and the spriteAnti counts follow nMemberType. Types 0 and 1 show one sprite, 2
		// and 3 show two, and 4 shows three. Any other value leaves the spriteAnti sprites as they
		// were.
		spriteBase_ModeSel.spriteName=modesel_icon_name[nMemberType];
		switch(nMemberType){
		case 0:
			spriteAnti_0.GetComponent<UISprite>().spriteName="modeselect_06";
			spriteAnti_0.SetActive(true);
			spriteAnti_1.SetActive(false);
			spriteAnti_2.SetActive(false);
			break;
		case 1:
			spriteAnti_0.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_0.SetActive(true);
			spriteAnti_1.SetActive(false);
			spriteAnti_2.SetActive(false);
			break;
		case 2:case 3:
			spriteAnti_0.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_1.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_0.SetActive(true);
			spriteAnti_1.SetActive(true);
			spriteAnti_2.SetActive(false);
			break;
		case 4:
			spriteAnti_0.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_1.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_2.GetComponent<UISprite>().spriteName="modeselect_17";
			spriteAnti_0.SetActive(true);
			spriteAnti_1.SetActive(true);
			spriteAnti_2.SetActive(true);
			break;
		}

		// Each call writes a high score and its target for one column of the score arrays. Offsets
		// 0/4 go to N_lv1, 8/12 to T_lv1 and 16/20 to T_lv2, matching the groups laid out in
		// PrepareModeSelect.
		_SetNumSprite(0,nMyHiScore[nMemberType][0]);
		_SetNumSprite(4,nNormaScore[nMemberType][0]);
		_SetNumSprite(8,nMyHiScore[nMemberType][1]);
		_SetNumSprite(12,nNormaScore[nMemberType][1]);
		_SetNumSprite(16,nMyHiScore[nMemberType][2]);
		_SetNumSprite(20,nNormaScore[nMemberType][2]);

		ModeSelButtons.SetActive(true);

	}

	public void PushModeButton(GameObject obj){
		// Button presses are dropped while a mode change is in progress, and the same guard
		// appears in every Push handler below.
		if(nGameModeChangeStatus!=0) return;

		if(obj.name=="ButtonBack"){
			this.audio.PlayOneShot(cancelSE);
			ModeSelButtons.SetActive(false);
			DispCharaSelect();

		}else{
			// N_Lv1 and T_Lv1 both select level 1. Any other name leaves nGameLevel unchanged.
			if(obj.name=="N_Lv1") nGameLevel=GameDefs.gamelevel_lv1;
			else if(obj.name=="T_Lv1") nGameLevel=GameDefs.gamelevel_lv1;
			else if(obj.name=="T_Lv2") nGameLevel=GameDefs.gamelevel_lv2;


			// Only the first letter of the name picks the game type: "N" gives normal and any
			// other letter gives time attack.
			if(obj.name.Substring(0,1)=="N") nGameType=GameDefs.gametype_normal;
			else nGameType=GameDefs.gametype_time;

			this.audio.PlayOneShot(pushSE);
			StartGame(false,false);
		}

	}

	public void PrepareCollection(){
		GameObject obj=null;
		int i;

		photoObj=new GameObject[15];

		obj =(GameObject) Resources.Load("Prefabs/PhotoSprite");

		// Lays the 15 photos out in 3 columns and 5 rows. For example, i=4 is column 1 and row 1,
		// which gives x=0 and y=190. The name "Photo_"+i is parsed back by OpenPhoto with
		// Substring(6), so the six-character prefix must not change.
		for(i=0;i<15;i++){
			photoObj[i]=Instantiate(obj) as GameObject;
			photoObj[i].name="Photo_"+i;
			photoObj[i].transform.parent=CollectionRootObj.transform;
			photoObj[i].transform.localScale=new Vector3(136,103,1);
			photoObj[i].transform.localPosition=new Vector3(-150+(i%3)*150,318-(i/3)*128,-1);
			photoObj[i].GetComponent<UISprite>().depth=4;
			photoObj[i].GetComponent<UIButtonMessage>().target=this.gameObject;
			photoObj[i].SetActive(true);
		}

		// The material index matches the photo index, and OpenPhoto looks it up by the number
		// parsed from the clicked photo's name.
		materialTable=new Material[15];
		materialTable[0]=photo_material_0;
		materialTable[1]=photo_material_1;
		materialTable[2]=photo_material_2;
		materialTable[3]=photo_material_3;
		materialTable[4]=photo_material_4;
		materialTable[5]=photo_material_5;
		materialTable[6]=photo_material_6;
		materialTable[7]=photo_material_7;
		materialTable[8]=photo_material_8;
		materialTable[9]=photo_material_9;
		materialTable[10]=photo_material_10;
		materialTable[11]=photo_material_11;
		materialTable[12]=photo_material_12;
		materialTable[13]=photo_material_13;
		materialTable[14]=photo_material_14;


		// The enlarged photo, its backing sheet and the whole collection stay hidden until
		// StartDispCollectionRoot opens them.
		photoObjB.SetActive(false);
		photoBlackSheet.SetActive(false);

		CollectionRootObj.SetActive(false);

	}

	public void StartDispCollectionRoot(){
		int i;

		nTitleScreenType=GameDefs.title_collection_root;
		TitleButtons.SetActive(false);

		// Photo i is member i/3's reward i%3; one not earned yet is hidden, so it can't be opened.
		for(i=0;i<15;i++){
			photoObj[i].GetComponent<UISprite>().spriteName=photo_sprite_name[i];
			photoObj[i].SetActive(nGetCollection[i/3][i%3]!=0);
		}

		// Hides any enlarged photo left from a previous visit, though ClosePhoto only does so
		// while nGameModeChangeStatus is 0.
		ClosePhoto();
		CollectionRootObj.SetActive(true);
	}

	public void PushCollectionRoot(GameObject obj){
		if(nGameModeChangeStatus!=0) return;
		if(obj.name=="ButtonBack"){
			this.audio.PlayOneShot(cancelSE);
			CollectionRootObj.SetActive(false);
			DispTitleMenu();
		}
	}

	public void OpenPhoto(GameObject obj){
		if(nGameModeChangeStatus!=0) return;
		this.audio.PlayOneShot(clickSE);
		int photoDecideNum;

		// Reads the index after the "Photo_" prefix. For example, "Photo_11" gives 11, which maps
		// to member 11/3=3 and label 11%3=2 in the lines below.
		photoDecideNum=int.Parse(obj.name.Substring(6));

		// Swaps the material on photoObjB's atlas so the enlarged sprite draws the chosen photo.
		photoObjB.GetComponent<UISprite>().atlas.spriteMaterial=materialTable[photoDecideNum];

		photoObjB.SetActive(true);
		photoBlackSheet.SetActive(true);

		LabelPhotoB_name.text=DialogueData.MemberStr_name[photoDecideNum/3];
		LabelPhotoB_title.text=DialogueData.PhotoLabelStr[photoDecideNum%3];

		LabelPhotoB_name.gameObject.SetActive(true);
		LabelPhotoB_title.gameObject.SetActive(true);
	}

	public void ClosePhoto(){
		if(nGameModeChangeStatus!=0) return;
		photoObjB.SetActive(false);
		photoBlackSheet.SetActive(false);

		LabelPhotoB_name.gameObject.SetActive(false);
		LabelPhotoB_title.gameObject.SetActive(false);
	}

	public void DispAppSelect(){
		nTitleScreenType=GameDefs.title_app_sel;
		AppSelButtons.SetActive(true);

		// Only the And banner is shown on this screen; the iOS banner is kept off.
		MaoBanner_And.SetActive(true);
		MaoBanner_iOS.SetActive(false);
	}

	public void PushAppButton(GameObject obj){
		if(nGameModeChangeStatus!=0) return;
		if(obj.name=="ButtonHp"){
			this.audio.PlayOneShot(clickSE);
			OpenHP();
		}else if(obj.name=="ButtonBlog"){
			this.audio.PlayOneShot(clickSE);
			OpenBlog();
		}else if(obj.name=="ButtonTwitter"){
			this.audio.PlayOneShot(clickSE);
			OpenTwitter();
		}else if(obj.name=="ButtonReview"){
			this.audio.PlayOneShot(clickSE);
			OpenReview();
		}else{
			this.audio.PlayOneShot(cancelSE);
			AppSelButtons.SetActive(false);
			DispTitleMenu();
		}
	}

	public void OpenMesWin(string str){
		// bMesWinOpen follows the window's visibility, and CloseMesWin clears it again.
		bMesWinOpen=true;

		MesWinLabel.text=str;
		mesWinObj.SetActive(true);
	}

	public void CloseMesWin(){
		bMesWinOpen=false;
		mesWinObj.SetActive(false);
	}

	public void OpenReviewWin(){
		LabelReview.text="本アプリを遊んでいただいてありがとうございます。\nもしよろしければGooglePlayにレビューをしていただけると幸いです。";
		bReviewWinOpen=true;

		ReviewWin.SetActive(true);
	}

	/// <summary>
	/// Accepting and declining both set bDispReviewDone, so the prompt counts as handled either
	/// way. ExecReview hides the window before OpenReviewCore runs.
	/// </summary>
	public void ExecReview(){
		bReviewWinOpen=false;
		ReviewWin.SetActive(false);
		
		OpenReviewCore();
		bDispReviewDone=true;
	}
	public void CancelReview(){
		bReviewWinOpen=false;
		ReviewWin.SetActive(false);
		bDispReviewDone=true;
	}




	///////////////////////////////////////////////////////////////////
	public void PrepareGame(){
		ModelObjects.SetActive(false);
		PrepareWotaData();

		posRemoveEffect=new Vector3(0.16f,1.4f,0.42f);
	}
	/// <summary>
	/// Resets every per-round counter and flag before building the scene. The target number has to
	/// be set before UpdateShakeNumMeter and UpdateCurrentNorma draw the meters.
	/// </summary>
	public void InitGame(bool bRetry){
		int i;




		m_fps=60;



		nGameStat=GameDefs.gamestat_start;
		nGameStep=0;
		fGameStepCounter=0;

		fStatCounter=0;

		nDetectFlickFlag=0;
		nCurrentWotaSwingType=0;

		PauseButton.SetActive(true);


		InitFeverMode();

		InitPlayer();

		nCurrentShakeNum=0;
		// The tutorial has no target; normal uses index 0 and time attack uses nGameLevel+1 of the
		// target table.
		if(bGameModeTutorial) nCurrentNormaNum=0;
		else if(nGameType==GameDefs.gametype_normal) nCurrentNormaNum=nNormaScore[nMemberType][0];
		else nCurrentNormaNum=nNormaScore[nMemberType][nGameLevel+1];
		UpdateShakeNumMeter();
		UpdateCurrentNorma();
		ShakeNumObj.SetActive(true);
		NormaNumObj.SetActive(true);

		TutorialWin.SetActive(false);


		EndDispArrow();

		DebugParamButtons.SetActive(false);

		ClearEffectAll();

		bPause=false;
		PauseWin.SetActive(false);
		nReservedSEType=-1;

		fGameCounter=0;
		nGenCounter=0;

		HitObjectDebug.SetActive(true);
		GameObject_PanelNGUI2.SetActive(true);


		if(bGameModeTutorial){
			EndDispIndicator();
		}else{
			StartDispIndicator();
		}

		LabelSpeedUp.SetActive(false);



		SetWotaFavoriteTable();

		// The Wota ready time shrinks by 0.5 s per member type, from 3.0 s for type 0 to 1.0 s for
		// type 4. A type outside 0-4 keeps the previous value.
		switch(nMemberType){
		case 0:
			fV_WotaReadyTime=3.0f;
			break;
		case 1:
			fV_WotaReadyTime=2.5f;
			break;
		case 2:
			fV_WotaReadyTime=2.0f;
			break;
		case 3:
			fV_WotaReadyTime=1.5f;
			break;
		case 4:
			fV_WotaReadyTime=1.0f;
			break;
		}


		// Level 1 gets a 20 s limit and level 2 gets 60 s. The counter starts full at the limit,
		// and any other level keeps the old limit.
		if(nGameLevel==GameDefs.gamelevel_lv1){
			fTimeAttackLimit=20;
		}else if(nGameLevel==GameDefs.gamelevel_lv2){
			fTimeAttackLimit=60;
		}
		fTimeAttackCounter=fTimeAttackLimit;

		nCurrentTopWotaID=0;

		nPrevWotaType=GameDefs.wota_normal;
		// Time attack draws its own bar, while other modes draw the bar full against the ready
		// time.
		if(nGameType==GameDefs.gametype_time) UpdateTimeBar_T();
		else UpdateTimeBar_N(1.0f,fV_WotaReadyTime);
		DispTimeBar(true);

		nLife=1;

		MainCameraObject.camera.transform.localPosition=CameraPos_normal;
		MainCameraObject.camera.transform.localEulerAngles=CameraAng_normal;


		for(i=0;i<5;i++) MemberShadow[i].SetActive(false);



		ModelObjects.SetActive(true);
		// On a retry the existing member object is reused, except in the tutorial, which always
		// rebuilds it.
		if(bRetry){
			if(bGameModeTutorial) CreateMemberObject(nMemberType);
		}else CreateMemberObject(nMemberType);

		MemberObject.transform.localPosition=new Vector3(fMemberPosBaseX,fMemberPosBaseY,fMemberPosBaseZ);
		MemberObject.transform.localEulerAngles=new Vector3(fMemberAngBaseX,fMemberAngBaseY,fMemberAngBaseZ);
		MemberObject.animation.Play("Base");

		ResetMemberSwing();

		ResultWin.SetActive(false);

		SetMemberFace(GameDefs.face_smile);

		StageObject.SetActive(true);


		LabelTimeUp.SetActive(false);

		InitConv();

		nMissPauseType=0;

		// Fills ring slots 1 and 2 before the first move. SetWotaMove then adds each new Wota
		// three slots ahead of the top.
		CreateNewWota(1,1);
		CreateNewWota(2,2);
	}

	public void StartSpeedUp(){
		// Each speed-up multiplies the ready time by 0.8, so 3.0 s becomes 2.4 s and then 1.92 s.
		fV_WotaReadyTime*=0.8f;

		this.audio.PlayOneShot(speedupSE);
		LabelSpeedUp.SetActive(true);
		Vector3 labelPos=LabelSpeedUp.transform.localPosition;
		// Restarts the label at x=270. UpdateGameStep slides it left and hides it once it passes
		// -670.
		labelPos.x=270f;
		LabelSpeedUp.transform.localPosition=labelPos;
	}

	public void UpdateGameStep(){

		//速度アップ演出
		if(LabelSpeedUp.activeInHierarchy && !bDispTutorialMes){
			Vector3 labelPos=LabelSpeedUp.transform.localPosition;
			// The slide stops while a tutorial message is shown, so the label waits in place.
			labelPos.x-=Time.deltaTime*LabelSpeedUpSpeed;
			LabelSpeedUp.transform.localPosition=labelPos;

			if(LabelSpeedUp.transform.localPosition.x<-670f){
				LabelSpeedUp.SetActive(false);
			}
		}

		//ゲームステップ管理
		if(nFeverMode==GameDefs.fevermode_none)
		if(!bGameModeTutorial){

			// The timer only runs outside fever and outside the tutorial. Each time it reaches
			// fSpeedUpInterval it resets to 0, dropping any overshoot, and nGameStep goes up by
			// one.
			fGameStepCounter+=Time.deltaTime;
			if(fGameStepCounter>=fSpeedUpInterval){
				fGameStepCounter=0;
				nGameStep++;
				StartSpeedUp();
			}
		}
	}
	public void UpdateGame_start(){
		// The first queue advance starts once fStatCounter exceeds fStartTiming.
		if(fStatCounter>fStartTiming) SetWotaMove(GameDefs.wota_move_normal);

	}
	public void SetWotaMove(int type){

		// Does nothing once the result screen is up.
		if(nGameStat==GameDefs.gamestat_result) return;

		EndDispArrow();

		nWotaMoveType=type;

		// In the start state the top slot is not sent away; only the queue advance and the new
		// Wota below take place.
		if(nGameStat!=GameDefs.gamestat_start){
			// A normal move makes the top Wota leave with its Exit animation at 0.1 speed. Both
			// top-exit types play Exit at full speed and use the exit path in UpdateWotaExit.
			if(type==GameDefs.wota_move_normal){
				nWotaStatus[nCurrentTopWotaID]=GameDefs.wota_status_leave;
				fWotaStatusCounter[nCurrentTopWotaID]=0;
				WotaObject[nCurrentTopWotaID].animation["Exit"].speed=0.1f;
				WotaObject[nCurrentTopWotaID].animation.Play("Exit");
			}else if(type==GameDefs.wota_move_top_exit ||type==GameDefs.wota_move_top_exit_only){
				nWotaStatus[nCurrentTopWotaID]=GameDefs.wota_status_exit;
				fWotaStatusCounter[nCurrentTopWotaID]=0;
				WotaObject[nCurrentTopWotaID].animation["Exit"].speed=1.0f;
				WotaObject[nCurrentTopWotaID].animation.Play("Exit");
			}
		}

		int id;
		// In fever, a new Wota is placed nFeverDispWotaNum slots ahead only while nFeverKeepNum is
		// at least nFeverDispWotaNum. For example, if nFeverDispWotaNum is 4, a keep count of 4
		// spawns one and a keep count of 3 does not. Outside fever, each move except top_exit_only
		// adds one three slots ahead, and the modulo wraps the index: top 5 with 6 slots gives
		// (3+5)%6=2.
		if(nFeverMode!=GameDefs.fevermode_none){
			if(nFeverKeepNum>nFeverDispWotaNum-1){
				id=(nFeverDispWotaNum+nCurrentTopWotaID)%nMaxWotaNum;
				CreateNewWota(id,nFeverDispWotaNum);
			}
		}else{
			if(type!=GameDefs.wota_move_top_exit_only)
			{
				id=(3+nCurrentTopWotaID)%nMaxWotaNum;
				CreateNewWota(id,3);
			}
		}

		nCurrentWotaSwingType=0;

		ResetMemberSwing();

		// Resetting fStatCounter makes UpdateGame_move start its interpolation from 0.
		nGameStat=GameDefs.gamestat_move;
		fStatCounter=0;
	}

	public void UpdateGame_move(){

		int i,id;
		bool bEnd;
		float cur;
		Vector3 pos;
		float angY;





		// cur is the move's progress from 0 to 1, clamped at 1 once fV_WotaMoveTime has passed.
		if(fStatCounter>=fV_WotaMoveTime){
			cur=1.0f;
			bEnd=true;
		}else{
			cur=fStatCounter/fV_WotaMoveTime;
			bEnd=false;
		}


		// i is a Wota's place behind the top and id is its ring slot. Slots that are leaving or
		// exiting are skipped, so only UpdateWotaExit moves them.
		for(i=0;i<nMaxWotaNum;i++){
			id=(i+nCurrentTopWotaID)%nMaxWotaNum;

			if(nWotaStatus[id]!=GameDefs.wota_status_normal) continue;

			// Place 1 slides toward base 0, place 2 toward base 1, and every later place moves one
			// rate step closer. For example, at cur=0.5, place 1 sits halfway between base 1 and
			// base 0. Place 0 also takes the last branch, with i-2=-2.
			if(i==1){
				pos=new Vector3(fWotaPosBaseX_1-cur*(fWotaPosBaseX_1-fWotaPosBaseX_0),0,fWotaPosBaseZ_1-cur*(fWotaPosBaseZ_1-fWotaPosBaseZ_0));
				angY=fWotaAngBaseY_1-cur*(fWotaAngBaseY_1-fWotaAngBaseY_0);
			}else if(i==2){
				pos=new Vector3(fWotaPosBaseX_2-cur*(fWotaPosBaseX_2-fWotaPosBaseX_1),0,fWotaPosBaseZ_2-cur*(fWotaPosBaseZ_2-fWotaPosBaseZ_1));
				angY=fWotaAngBaseY_2-cur*(fWotaAngBaseY_2-fWotaAngBaseY_1);
			}else{
				pos=new Vector3(fWotaPosBaseX_2+fWotaPosRateX*(i-2)-cur*fWotaPosRateX,0,fWotaPosBaseZ_2+fWotaPosRateZ*(i-2)-cur*fWotaPosRateZ);
				angY=fWotaAngBaseY_2+fWotaAngRateY*(i-2)-cur*fWotaAngRateY;
			}

			WotaObject[id].transform.localPosition=pos;
			Vector3 ang=WotaObject[id].transform.localEulerAngles;
			ang.y=angY;
			WotaObject[id].transform.localEulerAngles=ang;
		}

		// When the move ends, the top moves one slot forward, except for top_exit_only, which
		// leaves the queue where it is. The new top's type comes from its ID: a bad Wota goes to
		// the ready state and any other type goes to shake.
		if(bEnd && nWotaMoveType!=GameDefs.wota_move_top_exit_only){
			nCurrentTopWotaID=(nCurrentTopWotaID+1)%nMaxWotaNum;
			nCurrentWotaType=nWotaType[nWotaID[nCurrentTopWotaID]];
			if(nCurrentWotaType!=GameDefs.wota_bad) SetWotaShake();
			else SetWotaReady();
		}
	}

	/// <summary>
	/// Leaving and exiting Wota both move from base 0 along their own per-second rate vectors. Each
	/// is destroyed after more than one second, so a frame at exactly 1.0 is still drawn.
	/// </summary>
	public void UpdateWotaExit(){
		Vector3 pos;
		bool bDestroy;
		int i;

		for(i=0;i<nMaxWotaNum;i++){
			bDestroy=false;
			if(nWotaStatus[i]==GameDefs.wota_status_leave){
				fWotaStatusCounter[i]+=Time.deltaTime;
				if(fWotaStatusCounter[i]>1.0f) bDestroy=true;
				else{
					pos=new Vector3(fWotaPosBaseX_0+fWotaStatusCounter[i]*WotaLeaveRateX,
					                fWotaPosBaseY_0+fWotaStatusCounter[i]*WotaLeaveRateY,
					                fWotaPosBaseZ_0+fWotaStatusCounter[i]*WotaLeaveRateZ);
					WotaObject[i].transform.localPosition=pos;
				}
			}else if(nWotaStatus[i]==GameDefs.wota_status_exit){
				fWotaStatusCounter[i]+=Time.deltaTime;
				if(fWotaStatusCounter[i]>1) bDestroy=true;
				else{
					pos=new Vector3(fWotaPosBaseX_0+fWotaStatusCounter[i]*WotaExitRateX,
					                fWotaPosBaseY_0+fWotaStatusCounter[i]*WotaExitRateY,
					                fWotaPosBaseZ_0+fWotaStatusCounter[i]*WotaExitRateZ);
					WotaObject[i].transform.localPosition=pos;
				}
			}

			if(bDestroy) DestroyWota(i);
		}
	}



	//swing判定
	public void WotaFlickCheck(){
		float dy;
		// The flag is cleared on every call, so it is nonzero only in the frame where the release
		// is read.
		nDetectFlickFlag=0;



		// While input is ignored, a press already recorded stays pending until a later release.
		if(nMissPauseType>0 || bDispTutorialMes || bTutorialWait || nGameStat==GameDefs.gamestat_result || nGameStat==GameDefs.gamestat_start) return;


		// The press records its Y position, and the release is judged on dY. Screen Y grows
		// upward, so an upward drag beyond flickSense gives -1, a downward one gives 1, and
		// anything shorter gives 2 with the NG sound. For example, with flickSense 30 and dy=-50
		// the result is 1. In fever every release gives 1.
		if(isMouseDown){
			if(Input.GetMouseButtonUp(0)){
				dy=Input.mousePosition.y-mouseDownY;
				if(nFeverMode!=GameDefs.fevermode_none){
					nDetectFlickFlag=1;
				}else if(dy>flickSense){
					nDetectFlickFlag=-1;
				}else if(dy<-flickSense){
					nDetectFlickFlag=1;
				}else{
					nDetectFlickFlag=2;
					this.audio.PlayOneShot(ngFlickSE);
				}

				isMouseDown=false;
			}
			
		}else if(Input.GetMouseButtonDown(0)){
			mouseDownY=Input.mousePosition.y;
			isMouseDown=true;
		}
	}

	/// <summary>
	/// Entered for a bad Wota: the member turns back with a troubled face, both conversation
	/// displays are cleared, and the state becomes ready.
	/// </summary>
	public void SetWotaReady(){
		ResetPlayerPose();
		WotaObject[nCurrentTopWotaID].animation.Play("Go");
		MemberObject.animation.Play("Back");
		SetMemberFace(GameDefs.face_trouble);
		nGameStat=GameDefs.gamestat_ready;
		fStatCounter=0;

		EraseConvBoth();
		EraseStaffConv();
	}

	public void SetWotaShake(){
		int faceType=GameDefs.face_smile;

		ResetPlayerPose();
		// Each shake adds one to the count, and nFlickTurn restarts at 0 for the new Wota.
		nCurrentShakeNum++;
		UpdateShakeNumMeter();

		nFlickTurn=0;

		nGameStat=GameDefs.gamestat_shake;
		fStatCounter=0;

		this.audio.PlayOneShot(pullWotaSE);


		if(nCurrentWotaType!=GameDefs.wota_bad)
		WotaObject[nCurrentTopWotaID].animation.Play("Go");

		if(nCurrentWotaType==GameDefs.wota_favorite){
			DispConv(nWotaID[nCurrentTopWotaID],-1);
			faceType=GameDefs.face_love;
		}else if(nCurrentWotaType==GameDefs.wota_fever || nCurrentWotaType==GameDefs.wota_normal || nCurrentWotaType==GameDefs.wota_persistent){
			DispConv(nWotaID[nCurrentTopWotaID],-1);
			faceType=GameDefs.face_smile;
		}else if(nCurrentWotaType==GameDefs.wota_bad){
			SubLife(true);
			DispConv(nWotaID[nCurrentTopWotaID],-1);
			if(nGameType==GameDefs.gametype_time)
			StartDispArrow(true);
			this.audio.PlayOneShot(pullWotaSE);
			faceType=GameDefs.face_cry;
		}

		// StartFever runs before the counter step below, so whatever nFeverMode it leaves decides
		// which counter drops on this same shake.
		if(nCurrentWotaType==GameDefs.wota_fever) StartFever();



		// In fever each shake uses up one kept Wota; otherwise it counts nFeverInterval down.
		if(nFeverMode!=GameDefs.fevermode_none) nFeverKeepNum--;
		else nFeverInterval--;




		MemberObject.animation.Play("Go");

		SetMemberFace(faceType);
	}

	public void PlayPushWotaSE(){
		int i;

		// Picks the voice by the top Wota's ID. IDs 9 and anything outside 0-12 play nothing.
		i=nWotaID[nCurrentTopWotaID];

		switch(i){
		case 0:
			this.audio.PlayOneShot(voiceSE_0);
			break;
		case 1:
			this.audio.PlayOneShot(voiceSE_1);
			break;
		case 2:
			this.audio.PlayOneShot(voiceSE_2);
			break;
		case 3:
			this.audio.PlayOneShot(voiceSE_3);
			break;
		case 4:
			this.audio.PlayOneShot(voiceSE_4);
			break;
		case 5:
			this.audio.PlayOneShot(voiceSE_5);
			break;
		case 6:
			this.audio.PlayOneShot(voiceSE_6);
			break;
		case 7:
			this.audio.PlayOneShot(voiceSE_7);
			break;
		case 8:
			this.audio.PlayOneShot(voiceSE_8);
			break;
		case 10:
			this.audio.PlayOneShot(voiceSE_10);
			break;
		case 11:
			this.audio.PlayOneShot(voiceSE_11);
			break;
		case 12:
			this.audio.PlayOneShot(voiceSE_12);
			break;
		}
	}

	/// <summary>
	/// While nMissPauseType is above 0, WotaFlickCheck ignores input. The pause timer starts at
	/// fV_MissPauseTime, and the time bar is redrawn full.
	/// </summary>
	public void StartMissPause(int type){
		nMissPauseType=type;
		fMissPauseTimer=fV_MissPauseTime;
		fStatCounter=0;

		UpdateTimeBar_N(1.0f,fV_WotaReadyTime);

	}
}
