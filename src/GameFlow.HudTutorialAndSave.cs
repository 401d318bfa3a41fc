/*
 * Runs the in-game HUD (time bar, digit counters, countdown and arrow hints), pause handling, a
 * pooled effect list, the scripted tutorial and PlayerPrefs persistence for the GameFlow
 * component. Update dispatches each frame by nGameMode and advances fGameCounter, which the logo
 * and title animations read. Counters are drawn one digit per sprite object, least significant
 * digit in slot 0. ForwardTutorial steps through DialogueData.strTutorial entries and
 * UpdateTutorial polls nDetectFlickFlag to decide when to advance. PrepareEffect must allocate the
 * static effect arrays before StartEffect is used, and DataLoad must run before DataSave writes
 * anything.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour
{
	public virtual void PrepareTimeBar()
	{
		int i;
		
		// Copies the three inspector-assigned digit objects into an array so SetTimeBarNum can
		// index them, then hides all three until a value is shown.
		TimeNumObj = new GameObject[3];
		TimeNumObj[0] = TimeNumObj_0;
		TimeNumObj[1] = TimeNumObj_1;
		TimeNumObj[2] = TimeNumObj_2;

		for(i=0;i<3;i++) TimeNumObj[i].SetActive(false);
	}
	
	/// <summary>
	/// Shows fNum with one decimal place, tenths in slot 0. For example, 12.34 gives n=123, so the
	/// slots read 3, 2 and 1; 5.67 gives n=56, so the slots read 6 and 5 and slot 2 is hidden. Slot
	/// 1 is always shown, so 0.5 shows as 0 and 5.
	/// </summary>
	public virtual void SetTimeBarNum(float fNum)
	{
		int i;
		int n;
		
		n=Mathf.FloorToInt(fNum*10);
		
		i=n%10;
		SetSpriteNum_Blue(TimeNumObj[0],i);
		i=(n/10)%10;
		SetSpriteNum_Blue(TimeNumObj[1],i);
		if(n>=100){
			i=(n/100)%10;
			SetSpriteNum_Blue(TimeNumObj[2],i);
		}else TimeNumObj[2].SetActive(false);
	}
	
	/// <summary>
	/// Only acts in the normal game type. The tutorial forces a full bar. The bar width is fRate
	/// times the full scale of 308, and the shown number is fRate*fBase; for example, fRate 0.5 and
	/// fBase 30 give 15.0.
	/// </summary>
	public virtual void UpdateTimeBar_N(float fRate,float fBase)
	{
		if(nGameType!=GameDefs.gametype_normal) return;
		
		if(bGameModeTutorial) fRate=1;
		
		if(fRate > 1) fRate=1;
		
		if(fRate>0){
			Vector3 scale;
			scale = TimeBarObject.transform.localScale; scale.x = fRate * 308; TimeBarObject.transform.localScale = scale;
		}else{
			Vector3 scale;
			scale = TimeBarObject.transform.localScale; scale.x = 0.0001f; TimeBarObject.transform.localScale = scale;
		}
		
		SetTimeBarNum(fRate*fBase);
	}
	
	/// <summary>
	/// Fills the bar by the ratio of fTimeAttackCounter to fTimeAttackLimit, capped at 1, and shows
	/// the raw counter value rather than a scaled one.
	/// </summary>
	public virtual void UpdateTimeBar_T()
	{
		float f;
		
		f = fTimeAttackCounter / fTimeAttackLimit;
		
		if(f > 1) f=1;
		
		if(f>0){
			Vector3 scale;
			scale = TimeBarObject.transform.localScale; scale.x = f * 308; TimeBarObject.transform.localScale = scale;
		}else{
			Vector3 scale;
			scale = TimeBarObject.transform.localScale; scale.x = 0.0001f; TimeBarObject.transform.localScale = scale;
		}
		
		SetTimeBarNum(fTimeAttackCounter);
	}
	
	public virtual void DispTimeBar(bool bDisp)
	{
		TimeObject.SetActive(bDisp);
	}
	
	/// <summary>
	/// Both counters get four digit slots cloned from a prefab and parented under a hidden
	/// container. Slot i sits 32 units left of slot i-1, so slot 0, the ones digit, is rightmost:
	/// shake digits start at x=262 and norma digits at x=-40.
	/// </summary>
	public virtual void PrepareShakeMeter()
	{
		int i;

		nMaxShakeNumFigure=4;
		nMaxNormaNumFigure=4;

		ShakeNumObj.SetActive(false);
		ShakeNumObj_num = new GameObject [ nMaxShakeNumFigure ];
		for ( i=0;  i < nMaxShakeNumFigure; i++) {
			ShakeNumObj_num [ i ] = (GameObject)Object.Instantiate( numAprefab);
			ShakeNumObj_num [ i ].transform.parent = ShakeNumObj.transform;
			ShakeNumObj_num [ i ].transform.localPosition = new Vector3(262-i*32,-4,0);
			ShakeNumObj_num [ i ].transform.localScale = new Vector3(32,64,0);
		}
		
		NormaNumObj.SetActive(false);
		NormaNumObj_num = new GameObject [ nMaxNormaNumFigure ];
		for ( i=0;  i < nMaxNormaNumFigure; i++) {
			NormaNumObj_num [ i ] = (GameObject)Object.Instantiate( numBprefab);
			NormaNumObj_num [ i ].transform.parent = NormaNumObj.transform;
			NormaNumObj_num [ i ].transform.localPosition = new Vector3(-40-i*32,-4,0);
			NormaNumObj_num [ i ].transform.localScale = new Vector3(32,64,0);
		}
	}
	
	public virtual void SetSpriteNum_Yellow(GameObject obj,int value)
	{
		obj.GetComponent<UISprite>().spriteName = "ki_" + value;
		obj.SetActive(true);
	}
	
	public virtual void SetSpriteNum_Blue(GameObject obj,int value)
	{
		obj.GetComponent<UISprite>().spriteName = "ao_" + value;
		obj.SetActive(true);
	}
	
	public virtual void SetSpriteNum_Black(GameObject obj,int value)
	{
		obj.GetComponent<UISprite>().spriteName = "kuro_" + value;
		obj.SetActive(true);
	}
	
	public virtual void SetSpriteNum_White(GameObject obj,int value)
	{
		obj.GetComponent<UISprite>().spriteName = "shiro_" + value;
		obj.SetActive(true);
	}

	/// <summary>
	/// Fills digits from the ones place upward and stops once the remaining value is 0, but only
	/// after slot 0, so inner zeros survive. For example, 305 fills 5, 0 and 3, then hides slot 3.
	/// Values above 9999 are clamped so four slots always suffice.
	/// </summary>
	public virtual void UpdateShakeNumMeter()
	{
		int i;
		int n;
		int cnt;
		
		n=nCurrentShakeNum;
		if(n>9999) n=9999;
		
		for(cnt=0;cnt<nMaxShakeNumFigure;cnt++){
			if(n==0 && cnt>0) break;
			i=n%10;
			SetSpriteNum_Yellow(ShakeNumObj_num[cnt],i);
			n /= 10;
		}
		
		// A zero count breaks the loop at slot 1. Resetting cnt to 1 keeps the single "0" in slot 0
		// visible and hides every slot after it.
		if(nCurrentShakeNum==0) cnt=1;
		for(;cnt<nMaxShakeNumFigure;cnt++)
		 ShakeNumObj_num[cnt].SetActive(false);
	}
	
	/// <summary>
	/// Same digit layout as UpdateShakeNumMeter, using blue sprites and the norma slots.
	/// </summary>
	public virtual void UpdateCurrentNorma()
	{
		int i;
		int n;
		int cnt;
		
		n=nCurrentNormaNum;
		if(n>9999) n=9999;
		
		for(cnt=0;cnt<nMaxNormaNumFigure;cnt++){
			if(n==0 && cnt>0) break;
			i=n%10;
			SetSpriteNum_Blue(NormaNumObj_num[cnt],i);
			n /= 10;
		}
		
		// As in the shake meter, a zero count keeps only the single 0 in slot 0 visible.
		if(nCurrentNormaNum==0) cnt=1;
		for(;cnt<nMaxNormaNumFigure;cnt++)
		 NormaNumObj_num[cnt].SetActive(false);
	}
	
	/// <summary>
	/// Step 1 starts a countdown sequence that UpdateIndicator advances by elapsed time; step 0
	/// means idle.
	/// </summary>
	public virtual void StartDispIndicator()
	{
		ReadyObject.SetActive(true);
		GoObject.SetActive(false);
		fIndicatorCounter=0;
		
		nDispIndicatorStep=1;
	}
	
	/// <summary>
	/// Step 1 plays the countdown sound after 0.5 s. Step 2 swaps the Ready object for Go once
	/// fStartTiming passes. Step 3 hides both one second later. The step-2 check is a separate if,
	/// so steps 1 and 2 can both complete in one frame when fStartTiming is already past.
	/// </summary>
	public virtual void UpdateIndicator()
	{
		fIndicatorCounter += Time.deltaTime;
		
		if(nDispIndicatorStep==1){
			if(fIndicatorCounter>0.5f){
				nDispIndicatorStep=2;
				audio.PlayOneShot(countdownSE);
			}
		}
		if(nDispIndicatorStep==2){
			if(fIndicatorCounter>fStartTiming){
				nDispIndicatorStep=3;
				ReadyObject.SetActive(false);
				GoObject.SetActive(true);
			}
		}else if(nDispIndicatorStep==3){
			if(fIndicatorCounter>fStartTiming+1) EndDispIndicator();
		}
	}
	
	public virtual void EndDispIndicator()
	{
		GoObject.SetActive(false);
		ReadyObject.SetActive(false);
		
		nDispIndicatorStep=0;
	}
	
	/// <summary>
	/// Ignored during fever mode. nDispArrowID records the direction (1 up, 2 down) and picks the
	/// finger path in UpdateArrow. It also tells CloseTutorialMessage whether to re-show the arrow.
	/// </summary>
	public virtual void StartDispArrow(bool bUp)
	{
		if(nFeverMode!=GameDefs.fevermode_none) return;
		
		if(bUp){
			ArrowSprite_arrow.spriteName = "yajirushi2";
			ArrowObject.transform.localPosition = new Vector3(-37,-34,0);
			nDispArrowID=1;
		}else{
			ArrowSprite_arrow.spriteName = "yajirushi1";
			ArrowObject.transform.localPosition = new Vector3(-80,-90,0);
			nDispArrowID=2;
		}
		
		ArrowSprite_arrow.gameObject.SetActive(true);
		ArrowFinger.SetActive(true);
		ArrowObject.SetActive(true);
		fArrowCounter=0;
	}
	
	public virtual bool IsArrowDisp(){
		return nDispArrowID > 0;
	}

	public virtual void EndDispArrow()
	{
		ArrowObject.SetActive(false);
		nDispArrowID=0;
	}
	
	/// <summary>
	/// The counter wraps every 0.5 s, so c runs from 0 to 1 and the finger slides along a line,
	/// then snaps back. For ID 1 it moves from (65,-63) to (30,102). For any other ID it moves from
	/// (87,79) to (29,-75).
	/// </summary>
	public virtual void UpdateArrow()
	{
		Vector3 p;
		float c=0;
		
		fArrowCounter += Time.deltaTime;
		if(fArrowCounter>0.5f) fArrowCounter=0;
		c=fArrowCounter*2;
		
		if(nDispArrowID==1){
			p=new Vector3(65,-63,0)+c*new Vector3(-35,165,0);
		}else{
			p=new Vector3(87,79,0)+c*new Vector3(-58,-154,0);
		}
		
		ArrowFinger.transform.localPosition = p;
	}
	
	/// <summary>
	/// Freezes time-scaled motion and clears the flick flag and mouse state, so input started
	/// before the pause is not acted on afterwards. An active arrow or countdown is ended here, and
	/// ReleasePause does not restore it.
	/// </summary>
	public virtual void ExecPause()
	{
		bPause = true;
		Time.timeScale = 0;
		nDetectFlickFlag=0;
		
		isMouseDown=false;
		
		EndDispArrow();
		EndDispIndicator();
	}
	
	public virtual void ReleasePause()
	{
		bPause = false;
		Time.timeScale = 1;
		nDetectFlickFlag=0;
		
		isMouseDown=false;
	}
	
	/// <summary>
	/// Acts as a toggle and does nothing on the result screen. In the tutorial, CloseTutorialWin
	/// hides the window but leaves bDispTutorialMes set, so ClosePauseWin can reopen the same
	/// message.
	/// </summary>
	public virtual void OpenPauseWin()
	{
		if(nGameStat==GameDefs.gamestat_result) return;
		
		if(bPause) ClosePauseWin();
		else{
			if(bGameModeTutorial){
				if(bDispTutorialMes) CloseTutorialWin();
			}
			
			PauseWin.SetActive(true);
			ExecPause();
			audio.PlayOneShot(pauseSE);
			
			BgmHandlerObject.SendMessage("PauseBgm");
		}
	}
	
	public virtual void ClosePauseWin()
	{
		if(bGameModeTutorial){
			if(bDispTutorialMes) OpenTutorialWin();
		}
		
		audio.PlayOneShot(pauseSE);
		
		ReleasePause();
		PauseWin.SetActive(false);
		
		BgmHandlerObject.SendMessage("RestartBgm");
	}
	
	public virtual void OpenQuitWin()
	{
		ShowExitBead();
	}
	
	/// <summary>
	/// ReleasePause runs first so Time.timeScale is back to 1 before StartGame restarts the current
	/// mode.
	/// </summary>
	public virtual void RestartGame()
	{
		ReleasePause();
		audio.PlayOneShot(pushSE);
		
		StartGame(bGameModeTutorial,true);
	}

	/// <summary>
	/// Called from Update on the Escape key. If paused, it closes the pause window. Otherwise it
	/// steps back one screen according to nGameMode and, on menus, nTitleScreenType; on the logo
	/// and on unlisted menu screens it does nothing.
	/// </summary>
	public virtual void PushAndroidBackButton()
	{
		if(bPause) ClosePauseWin();
		else{
			if(nGameMode==GameDefs.mode_logo){
			}else if(nGameMode==GameDefs.mode_title){
				audio.PlayOneShot(pauseSE);
				OpenQuitWin();
			}else if(nGameMode==GameDefs.mode_menu){
				if(nTitleScreenType==GameDefs.title_menu){
					audio.PlayOneShot(cancelSE);
					Return2TitleFromMenu();
				}else if(nTitleScreenType==GameDefs.title_chara_sel){
					audio.PlayOneShot(cancelSE);
					CharaSelButtons.SetActive(false);
					DispTitleMenu();
				}else if(nTitleScreenType==GameDefs.title_mode_sel){
					audio.PlayOneShot(cancelSE);
					ModeSelButtons.SetActive(false);
					DispCharaSelect();
				}else if(nTitleScreenType==GameDefs.title_collection_root){
					audio.PlayOneShot(cancelSE);
					CollectionRootObj.SetActive(false);
					DispTitleMenu();
				}else if(nTitleScreenType==GameDefs.title_app_sel){
					audio.PlayOneShot(cancelSE);
					AppSelButtons.SetActive(false);
					DispTitleMenu();
				}else{
				}
			}else if(nGameMode==GameDefs.mode_game){
				// During play it returns to the title and then sets bPause directly, without
				// calling ExecPause or changing Time.timeScale.
				Return2Title();
				audio.PlayOneShot(pauseSE);
				bPause=true;
			}
		}
	}
	
	/// <summary>
	/// Allocates the shared static arrays with 16 slots. StartEffect and the other static setters
	/// index these arrays, so this must run before any of them.
	/// </summary>
	public virtual void PrepareEffect()
	{
		nMaxEffectObject=16;
		effectPrefab_attack = (GameObject)Resources.Load( "Prefabs/damage01" );
		
		effectObjectArray = new GameObject [ nMaxEffectObject ];
		fEffectTimer = new float [ nMaxEffectObject ];
		nEffectType = new int [ nMaxEffectObject ];
	}

	/// <summary>
	/// Takes the first empty slot and returns its index, or -1 when all 16 are in use. Only the
	/// attack type creates an object; for any other type the slot stays null, so the Set* calls on
	/// that index do nothing.
	/// </summary>
	public static int StartEffect(int type,Vector3 pos)
	{
		int i;
		
		for(i=0;i<nMaxEffectObject;i++){
			if(effectObjectArray[i]==null){
				nEffectType[i]=0;
				fEffectTimer[i]=1000;
				if(type==GameDefs.effect_attack){
					effectObjectArray[i]=(GameObject)Instantiate( effectPrefab_attack, pos, Quaternion.identity );
					nEffectType[i]=1;
				}
				break;
			}
		}
		
		if(i==nMaxEffectObject) return -1;
		return i;
	}
	
	/// <summary>
	/// Type 0 slots expire when their timer, started at 1000 s, runs out. Type 1 slots are
	/// destroyed once the child ParticleSystem stops playing, so an attack effect cleans itself up
	/// when its particles finish.
	/// </summary>
	public virtual void UpdateEffect()
	{
		int i;
		
		ParticleSystem pas=null;
		
		for(i=0;i<nMaxEffectObject;i++){
			if(effectObjectArray[i]!=null){
				switch(nEffectType[i]){
					case 0:
						fEffectTimer[i]-=Time.deltaTime;
						if(fEffectTimer[i]<0){
							Destroy(effectObjectArray[i]);
							effectObjectArray[i]=null;
						}
						break;
					case 1:
						pas = effectObjectArray[i].GetComponentInChildren<ParticleSystem>();
						if( ! pas.isPlaying ){
							Destroy(effectObjectArray[i]);
							effectObjectArray[i]=null;
						}
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Index -1 is skipped so callers can pass StartEffect's failure result directly.
	/// </summary>
	public static void SetEffectPos(int id,Vector3 pos)
	{
		if(id==-1) return;
		if(effectObjectArray[id] != null) effectObjectArray[id].transform.localPosition = pos;
	}
	
	public virtual void SetEffectAng(int id,Vector3 ang)
	{
		if(id==-1) return;
		if(effectObjectArray[id] != null) effectObjectArray[id].transform.localEulerAngles = ang;
	}
	
	public static void SetEffectAngY(int id,float angY)
	{
		if(id==-1) return;
		if(effectObjectArray[id] != null){
			Vector3 ang;
			ang = effectObjectArray[id].transform.localEulerAngles; ang.y = angY; effectObjectArray[id].transform.localEulerAngles = ang;
		}
	}
	
	public static void SetEffectScale(int id,float scale)
	{
		if(id==-1) return;
		if(effectObjectArray[id] != null) effectObjectArray[id].transform.localScale=new Vector3(scale,scale,scale);
	}

	public virtual void EndEffect(int id)
    {
		if(id==-1) return;
		if(effectObjectArray[id] != null){
			Destroy(effectObjectArray[id]);
			effectObjectArray[id]=null;
		}
	}
	
	public virtual void ClearEffectAll()
    {
		int i;
		
		for(i=0;i<nMaxEffectObject;i++){
			if(effectObjectArray[i] != null){
				Destroy(effectObjectArray[i]);
				effectObjectArray[i]=null;
			}
		}
	}
	
	
	/// <summary>
	/// Forces the normal game type before starting in tutorial mode, so UpdateTimeBar_N, which only
	/// runs for that type, draws the bar.
	/// </summary>
	public virtual void StartTutorial()
	{
		nGameType=GameDefs.gametype_normal;
		audio.PlayOneShot(pushSE);
		StartGame(true,false);
	}
	
	/// <summary>
	/// Shows the tutorial entry at the current offset and clears the warning flag, so the next
	/// ForwardTutorial advances the script instead of only closing the window.
	/// </summary>
	public virtual void OpenTutorialMessage()
	{
		bDispTutorialMes=true;
		bDispTutorialWarning=false;
		TutorialLabel.text = DialogueData.strTutorial[nTutorialMesOffs];
		TutorialFinger.SetActive(true);
		OpenTutorialWin();
	}
	
	/// <summary>
	/// Hides the conversation labels and the arrow while the tutorial window covers them;
	/// CloseTutorialWin and CloseTutorialMessage restore them.
	/// </summary>
	public virtual void OpenTutorialWin()
	{
		TutorialWin.SetActive(true);
		if(bDispConvM) ConvWinM_Label.SetActive(false);
		if(bDispConvW) ConvWinW_Label.SetActive(false);
		ArrowObject.SetActive(false);
	}
	
	public virtual void CloseTutorialMessage()
	{
		bDispTutorialMes=false;
		bDispTutorialWarning=false;
		CloseTutorialWin();
		if(nDispArrowID>0) ArrowObject.SetActive(true);
	}
	
	public virtual void CloseTutorialWin()
	{
		TutorialWin.SetActive(false);
		if(bDispConvM) ConvWinM_Label.SetActive(true);
		if(bDispConvW) ConvWinW_Label.SetActive(true);
	}
	
	/// <summary>
	/// Each entry is a command or message text. If its first two characters are WA or EV, the two
	/// characters from index 3 are parsed as a number. A WA entry waits that many tenths of a
	/// second, so 15 waits 1.5 s. An EV entry runs the numbered event. Any other entry is shown as
	/// a message. The offset advances after every entry, except when a warning is merely being
	/// closed.
	/// </summary>
	public virtual void ForwardTutorial()
	{
		string s=null;
		int n;
		
		if(bPause) return;
		
		// Closing a warning does not advance the offset, so the same step is retried.
		if(bDispTutorialWarning){
			CloseTutorialMessage();
		}else{
			bReserveNextEvent=false;
			bTutorialWait=false;
			s=DialogueData.strTutorial[nTutorialMesOffs].Substring(0,2);
			if(s=="WA"){
				s=DialogueData.strTutorial[nTutorialMesOffs].Substring(3,2);
				n=int.Parse(s);
				fTutorialWaitTime=n;
				fTutorialWaitTime/=10;
				
				fTutorialCounter=0;
				CloseTutorialMessage();
				bTutorialWait=true;
			}else if(s=="EV"){
				s=DialogueData.strTutorial[nTutorialMesOffs].Substring(3,2);
				nTutorialEventNo = int.Parse(s);
				
				CloseTutorialMessage();
				// nTutorialWotaNum sets how many correct flicks UpdateTutorial needs before it
				// advances. Events 0, 4, 5 and 6 set bReserveNextEvent, so the next UpdateTutorial
				// processes the following entry at once; the event number stays set until another
				// EV entry replaces it.
				switch(nTutorialEventNo){
					case  0:	ExecWotaMove(); bReserveNextEvent=true;	break;
					case  1:
					case  3:
					case  7:
					case 13:
								nTutorialWotaCounter=0;		nTutorialWotaNum=1;
								break;
					
					case  2:
								nTutorialWotaCounter=0;		nTutorialWotaNum=6;
								break;
								
					case  4:
								bReserveNextEvent=true;
								break;
					
					case  5:
								bReserveNextEvent=true;
								DispTimeBar(true);
								StartSpeedUp();
								break;
					
					case  6:
								bReserveNextEvent=true;
								break;
					
					case  8:
								nTutorialWotaCounter=0;		nTutorialWotaNum=1;
								StartDispArrow(true);
								break;
						
					case  9:
					case 11:
								FadeInOut.fadeOut();
								break;
								
					case 10:
								nDetectFlickFlag=0;
								nGameStat=GameDefs.gamestat_start;
								ExecWotaMove();
								nTutorialWotaCounter=0;	nTutorialWotaNum=3;
								break;
					
					case 12:
								nDetectFlickFlag=0;
								nGameStat=GameDefs.gamestat_start;
								ExecWotaMove();
								nTutorialWotaCounter=0;	nTutorialWotaNum=2;
								break;
					
					case 14:
								Return2Title();
								break;
					
				}
			}else{
				if(bDispTutorialMes){
					TutorialLabel.text = DialogueData.strTutorial[nTutorialMesOffs];
				}else{
					OpenTutorialMessage();
				}
			}
			nTutorialMesOffs++;
		}
	}
	
	/// <summary>
	/// Marks the open window as a warning, so the next ForwardTutorial only closes it. bUp selects
	/// which of two fixed texts is shown.
	/// </summary>
	public virtual void DispTutorialWarning(bool bUp)
	{
		bDispTutorialMes=true;
		bDispTutorialWarning=true;
		if(bUp)	TutorialLabel.text="指を上方向に移動してから放してください。";
		else	TutorialLabel.text="指を下方向に移動してから放してください。";
		TutorialFinger.SetActive(true);
		OpenTutorialWin();
	}
	
	public virtual void ExecWotaMove()
	{
		SetWotaMove(GameDefs.wota_move_normal);
		audio.PlayOneShot(pullWotaSE);
	}
	
	public virtual void ExecWotaExit()
	{
		StartRemoveEffect();
		
		audio.PlayOneShot(pushWotaSE);
		
		SetWotaMove(GameDefs.wota_move_top_exit);
	}
		
	/// <summary>
	/// bProhibitArrow is cleared every frame and set again while a message is open, a wait is
	/// running, or an event that needs no player input is active. While a message is open, the
	/// finger bobs between y -33 and -40 every half second.
	/// </summary>
	public virtual void UpdateTutorial()
	{
		int i;
		
		if(bReserveNextEvent) ForwardTutorial();
		
		fTutorialCounter += Time.deltaTime;
		bProhibitArrow=false;
		if(bDispTutorialMes){
			bProhibitArrow=true;
			i=(int)(fTutorialCounter*2);
			if(i%2==0){
				Vector3 pos;
				pos = TutorialFinger.transform.localPosition; pos.y = -33f; TutorialFinger.transform.localPosition = pos;
			}else{
				Vector3 pos;
				pos = TutorialFinger.transform.localPosition; pos.y = -40f; TutorialFinger.transform.localPosition = pos;
			}
		}
		
		if(bTutorialWait){
			bProhibitArrow=true;
			if(fTutorialCounter>fTutorialWaitTime) ForwardTutorial();
		}
		
		// Flick events only react while no message is shown. A flag of 1 pulls a wota. For events
		// 3 and 8, -1 pushes one out. Any other non-zero flag named in a case shows the matching
		// warning. Each correct flick counts toward nTutorialWotaNum.
		switch(nTutorialEventNo){
			case 1:
			case 2:
			case 10:
			case 12:
			case 13:
						if(bDispTutorialMes){
						}else{
							if(nDetectFlickFlag==1){
									ExecWotaMove();
									nTutorialWotaCounter++;
									if(nTutorialWotaCounter>=nTutorialWotaNum) ForwardTutorial();
							}else if(nDetectFlickFlag==-1 || nDetectFlickFlag==2) DispTutorialWarning(false);
						}
						break;
			
			case  3:
			case  8:
						if(bDispTutorialMes){
						}else{
							if(nDetectFlickFlag==1 || nDetectFlickFlag==2) DispTutorialWarning(true);
							else if(nDetectFlickFlag==-1){
									ExecWotaExit();
									nTutorialWotaCounter++;
									if(nTutorialWotaCounter>=nTutorialWotaNum) ForwardTutorial();
							}
						}
						break;
			
			// Blinks the time bar by toggling it every 0.5 s of tutorial time.
			case  4:
						i=(int)(fTutorialCounter*2);
						DispTimeBar((i%2==0));
						bProhibitArrow=true;
						break;
			
			case  5:
			case  6:
						bProhibitArrow=true;
						break;
			
			case  7:
						if(bDispTutorialMes){
						}else{
							if(nDetectFlickFlag==1){
									EndDispArrow();
									bProhibitArrow=true;
									SwingCurrentWota(1);
									SwingMember(-1);
									DispConv(-3,-1.0f);
									SetMemberFace(GameDefs.face_trouble);
									audio.PlayOneShot(pullWotaSE2);
									ForwardTutorial();
							}else if(nDetectFlickFlag==-1 || nDetectFlickFlag==2) DispTutorialWarning(false);
						}
						break;
			
			// Waits for the fade-out started by the event, then sets the event to -1 so the reset
			// runs only once. It rebuilds the member and wotas, fades back in and moves to the
			// next entry.
			case  9:
						if( ! FadeInOut.isFade() ){
							nTutorialEventNo=-1;
							DestroyWotaAll();
							nCurrentShakeNum=0;
							UpdateShakeNumMeter();
							nMemberType=1;
							CreateMemberObject(1);
							MemberObject.animation.Play("Base");
							CreateNewWota(1,1);
							CreateNewWota(2,2);
							SetupConvData();
							FadeInOut.fadeIn();
							ForwardTutorial();
						}
						bProhibitArrow=true;
						break;
			
			case 11:
						if( ! FadeInOut.isFade() ){
							nTutorialEventNo=-1;
							DestroyWotaAll();
							nCurrentShakeNum=0;
							UpdateShakeNumMeter();
							// Overrides the types in slots 2, 4 and 7 before SetupConvData and
							// CreateNewWota rebuild the scene.
							nWotaType[2]=GameDefs.wota_normal;
							nWotaType[4]=GameDefs.wota_normal;
							nWotaType[7]=GameDefs.wota_bad;
							SetupConvData();
							CreateNewWota(1,1);
							CreateNewWota(2,2);
							MemberObject.animation.Play("Base");
							FadeInOut.fadeIn();
							ForwardTutorial();
						}
						bProhibitArrow=true;
						break;
			
			
			case 14:
						bProhibitArrow=true;
						break;
			
			default:
						break;
		}
	}
	
	public virtual void UpdateLogo()
	{
		// The inner if belongs to this one: the title starts once fGameCounter passes 2 s, and
		// only while no mode change is pending.
		if(nGameModeChangeStatus==0)
			if(3.0f-fGameCounter < 1.0f) StartTitle();
	}
	
	public virtual void UpdateTitle()
	{
		if(bMesWinOpen || bReviewWinOpen) LabelStart.SetActive(false);
		else{
			// Blinks on a 1 s period; for example, 0.3 s gives ceil(0.6)=1, which is odd, so the
			// label shows, and 0.7 s gives 2, so it hides.
			LabelStart.SetActive(Mathf.CeilToInt(fGameCounter * 2)%2!=0);
			
			int i;
			float y;
			float t;
			float cycle;
			cycle =1.9666666666666666f;
			int r;
			r = Mathf.FloorToInt(fGameCounter/cycle);
			r %= 2;//0:聴取 1:注目
			
			// Each cycle of about 1.967 s holds the models still for 1.5 s, then turns them at 360
			// degrees per second; for example, t=1.7 gives 72 degrees. Every other cycle adds 180
			// degrees.
			t = fGameCounter%cycle;
			if(t<1.5f) y=0;
			else y=(t-1.5f)*180.0f*2;
			if(r==0) y+=180;
			for(i=0;i<5;i++)
				MemberModels[i].transform.localEulerAngles = new Vector3(0.0f,y,0.0f);
		}
	}
	
	public virtual void UpdateMenu()
	{
		ScrollWallBG();
	}
	
    public virtual void UpdateFPS() {
        m_timeUntilNextInterval -= Time.deltaTime;
        // This adds an instantaneous frame rate for each frame; a paused frame, with no
        // deltaTime, adds 0. The average is shown once per m_updateInterval.
        if( Time.deltaTime > 0 ) m_accumulated += Time.timeScale/Time.deltaTime;
		
        m_numFrames++;
		
        if( m_timeUntilNextInterval <= 0 ){
            // For example, 30 frames at about 1/60 s each accumulate about 1800, giving 60.
            m_fps = m_accumulated/m_numFrames;

            LabelFPS.text = string.Format("FPS: {0:F2}", m_fps);
			
            m_timeUntilNextInterval = m_updateInterval;
            m_accumulated = 0;
            m_numFrames = 0;
        }
    }

	/// <summary>
	/// Pending mode changes run before the per-mode update. Game logic is skipped while paused or
	/// mid-change. fGameCounter, which drives the logo timing and title animation, stops while
	/// paused.
	/// </summary>
	public virtual void Update()
	{
		if(nGameModeChangeStatus!=0) UpdateGameMode();
		
		UpdateFPS();
		
		if(nGameMode==GameDefs.mode_logo){
						UpdateLogo();
		}else if(nGameMode==GameDefs.mode_title){
						UpdateTitle();
		}else if(nGameMode==GameDefs.mode_menu){
						UpdateMenu();
		}else if(nGameMode==GameDefs.mode_game){
						if( ! bPause && nGameModeChangeStatus == 0) UpdateGame();
		}
		
		if(!bPause) fGameCounter += Time.deltaTime;
		
		if(Input.GetKeyDown(KeyCode.Escape)) PushAndroidBackButton();
	}

	/// <summary>
	/// Deleting every key removes Header, so DataLoad falls back to its defaults.
	/// </summary>
	public virtual void EraseSaveData()
	{
		PlayerPrefs.DeleteAll();
		
		DataLoad();
	}
	
	/// <summary>
	/// A missing Header key reads as 0 and means no save exists yet, so defaults are set. Otherwise
	/// every field is read back and nGetCollectionNum counts the non-zero collection entries of the
	/// 5x3 table. bDataLoad enables DataSave.
	/// </summary>
	public virtual void DataLoad()
	{
		int i;
		int j;
		int d;
		
		nGetCollectionNum=0;
		
		i = PlayerPrefs.GetInt("Header");
		if(i==0){
		//データが作られていない（データがない）時の値セット
			bSoundON=true;
			nTotalShakeNum=0;
			
			bDispReviewDone=false;
			bTutorialDone=false;
			
			for(j=0;j<5;j++){
				for(d=0;d<3;d++){
					nMyHiScore[j][d]=0;
					nGetCollection[j][d]=0;
				}
			}
		}else{
			bSoundON = PlayerPrefs.GetInt("bSoundON") > 0;
			nTotalShakeNum = PlayerPrefs.GetInt("nTotalShakeNum");
			
			bDispReviewDone = PlayerPrefs.GetInt("bDispReviewDone") > 0;
			bTutorialDone = PlayerPrefs.GetInt("bTutorialDone") > 0;
	
			for(j=0;j<5;j++){
				for(d=0;d<3;d++){
					nMyHiScore[j][d]=PlayerPrefs.GetInt("nMyHiScore_" + j + "_" + d);
					nGetCollection[j][d]=PlayerPrefs.GetInt("nGetCollection_" + j + "_" + d);
					if(nGetCollection[j][d]>0) nGetCollectionNum++;
				}
			}
		}
		
		bDataLoad=true;
	}

	public virtual void DataSave()
	{
		int j, d;
	
		// Without this guard, a save before DataLoad would overwrite stored progress with unloaded
		// values.
		if( ! bDataLoad ) return;
		
			PlayerPrefs.SetInt("Header", 1);
			
			// DataLoad does not read this value.
			PlayerPrefs.SetInt("Version", 102);
			
			PlayerPrefs.SetInt("bSoundON", (bSoundON ? 1 : 0) );
			PlayerPrefs.SetInt("nTotalShakeNum", nTotalShakeNum);

			PlayerPrefs.SetInt("bDispReviewDone", (bDispReviewDone ? 1 : 0));
			PlayerPrefs.SetInt("bTutorialDone", (bTutorialDone ? 1 : 0));
			
			for(j=0; j < 5; ++j){
				for(d=0; d < 3; ++d){
					// Keys combine both indexes; for example, row 2, column 1 is stored as
					// nMyHiScore_2_1.
					PlayerPrefs.SetInt("nMyHiScore_" + j + "_" + d, nMyHiScore[j][d]);
					PlayerPrefs.SetInt("nGetCollection_" + j + "_" + d, nGetCollection[j][d]);
				}
			}
		
			PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets rows 1 to 4 to 9999 with every collection entry marked, keeps row 0 as it is, and
	/// recounts, giving 12 plus any marked row-0 entries. Nothing is written to PlayerPrefs here.
	/// </summary>
	public virtual void SetDebugData()
	{
		int j,d;
		
		nGetCollectionNum=0;
		
		for(j=0; j < 5; ++j){
			for(d=0; d < 3; ++d){
				if(j>0){
					nMyHiScore[j][d]=9999;
					nGetCollection[j][d]=1;
				}
				if(nGetCollection[j][d]>0) nGetCollectionNum++;
			}
		}
		
		bDispReviewDone=false;
		bTutorialDone=false;
		Debug.Log("SetDebugData");
	}
	
	/// <summary>
	/// The parameter hides the bPause field; it is Unity's application-pause flag, so progress is
	/// saved only when the app goes into the background.
	/// </summary>
	public virtual void OnApplicationPause(bool bPause)
	{
		if( bPause ) DataSave();
	}
	
	public virtual void OnApplicationQuit()
	{
		DataSave();
		
		EndPlugins();
	}
}
