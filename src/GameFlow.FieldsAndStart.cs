/*
 * Holds the shared state of the GameFlow MonoBehaviour and its startup code: scene references set
 * in the Unity inspector, tuning values, lookup tables and static game-mode flags. Start runs once
 * when Unity starts the component. It puts the scene into the logo mode with only the Title panel
 * visible, and derives fScreenRate from the screen aspect and applies it as the orthographic size
 * of both NGUI cameras. It then fills the camera presets and calls the Prepare routines and
 * DataLoad in a fixed order. Set_Ad_Cutter reads fScreenRate and bScreen23, so it depends on Start
 * having run, and uses them to size the cutter bars and the banner window in the same layout
 * units. Static fields are shared by every instance and keep their values between runs, and Start
 * resets only some of them.
 */
using UnityEngine;


[System.Serializable]
public partial class GameFlow : MonoBehaviour {

 public bool bSoundON;

 /// <summary>
 /// Layout units per screen pixel, set in Start: 480/width when width/height is at most 0.6,
 /// otherwise 800/height. Both NGUI cameras use it as orthographic size, and Set_Ad_Cutter uses it
 /// to turn pixels into layout units.
 /// </summary>
 static public float fScreenRate;

 /// <summary>
 /// True when Start took the aspect-above-0.6 branch; Set_Ad_Cutter then never shows the upper
 /// cutter.
 /// </summary>
 static public bool bScreen23;
 /// <summary>
 /// Start sets this false; when it is true, Set_Ad_Cutter hides both cutters after placing them.
 /// </summary>
 static public bool bIPhone5;

 public GameObject cutterSprite_U;
 public GameObject cutterSprite_D;
 /// <summary>
 /// Height of the lower cutter's y above -400, computed after it is placed; a y of -358 gives 42.
 /// </summary>
 public float fBottomCutHeight;

 /// <summary>
 /// How far half the screen height, in layout units, reaches past 400, rounded up and never below
 /// 0.
 /// </summary>
 public float ctHeight;
 public GameObject AdWin;
 public GameObject AdWinBase;
 /// <summary>
 /// Banner height in layout units, rounded up; see Set_Ad_Cutter for the derivation.
 /// </summary>
 public float 		adHeight;
 public bool bDispAppIcon;

 public UILabel LabelFPS;

 /// <summary>
 /// Start copies this into m_timeUntilNextInterval.
 /// </summary>
 public float m_updateInterval = 1.0f;
 public float m_accumulated = 0.0f;
 public float m_timeUntilNextInterval;
 public int m_numFrames;
 public float m_fps;
 public int nFPSUnder30Counter;

 public bool bDataLoad;


 static public int nGameMode;
 static public int nNextGameMode;
 static public int nGameModeChangeStatus;

 static public float fGameCounter; 
 public int nGenCounter;

 static public int nGameStat;
 static public bool bPause;

 public int nTotalShakeNum;
 public float fTimeAttackCounter;
 public float fTimeAttackLimit;

 public int nResultStep;

 public int nLife;

 public int nFaceActiveTitleMemberNo;
 public bool bTitleMemberFaceSuccess;

 public bool bDispReviewDone;

 public int nGetCollectionNum;

 public bool bGameRestart;
 public bool bTutorialDone;


 /// <summary>
 /// Fifteen identifiers: indexes 0 to 13 run in pairs whose odd member is the Fever variant per the
 /// notes, and index 14 stands alone.
 /// </summary>
 public static string[] score_id_str = { 
											  "com.pridelia.hand.001" ,	//ノーマル

											  "com.pridelia.hand.002" ,	//ノーマルFever

											  "com.pridelia.hand.003" ,	//タイムアタック20秒
											  "com.pridelia.hand.004" ,	//タイムアタック20秒Fever

											  "com.pridelia.hand.005" ,	//タイムアタック60秒
											  "com.pridelia.hand.006" ,	//タイムアタック60秒Fever

											  "com.pridelia.hand.007" ,	//極ビギナー
											  "com.pridelia.hand.008" ,	//極ビギナーFever

											  "com.pridelia.hand.009" ,	//極ビギナータイムアタック
											  "com.pridelia.hand.010" ,	//極ビギナータイムアタックFever

											  "com.pridelia.hand.011" ,	//アンチ・スタテル
											  "com.pridelia.hand.012" ,	//アンチ・スタテルフィーバー

											  "com.pridelia.hand.013" ,	//アンチ・エルフ
											  "com.pridelia.hand.014" ,	//アンチ・エルフフィーバー

											  "com.pridelia.hand.015" 	//歴代1位
											} ;

 public int nMemberClothType;

 public int nLatestScoreType;


 public int nMemberType;

 /// <summary>
 /// Five entries, the same count as MemberModels and as the rows of the score tables below.
 /// </summary>
 public static string[] charasel_base_name = { "charaselect_02",
												"charaselect_03",
												"charaselect_04",
												"charaselect_05",
												"charaselect_06"
												} ;

 /// <summary>
 /// Five rows of three, all zero until filled. Being static, the values are shared by every
 /// GameFlow and are not cleared by Start.
 /// </summary>
 public static int[][] nMyHiScore = new int[][]{ 	new int[3],
												new int[3],
												new int[3],
												new int[3],
												new int[3]
											};

 /// <summary>
 /// Preset values with the same five-by-three shape as nMyHiScore; the last two rows hold higher
 /// values than the first three.
 /// </summary>
 public static int[][] nNormaScore = new int[][]{ 	new int[]{ 300, 30, 100 },		//オシマ
													new int[]{ 300, 30, 100 },		//ササリンリン
													new int[]{ 300, 30, 100 },		//ミネアヤナ
													new int[]{ 400, 40, 120 },		//マエダアタル
													new int[]{ 350, 35, 110 }		//シマダヨシニ
											} ;

 /// <summary>
 /// Same five-by-three shape as nMyHiScore, all zero at first and not reset by Start.
 /// </summary>
 public static int[][] nGetCollection = new int[][]{ 	new int[3],
												new int[3],
												new int[3],
												new int[3],
												new int[3]
											} ;




 public int nGameType;
 public int nGameLevel;


 public static  string[] modesel_icon_name = {"modeselect_001", "modeselect_002", "modeselect_003", "modeselect_004", "modeselect_005"};



 public GameObject BgmHandlerObject;






 public int nGameStep;
 public float fGameStepCounter;



 public GameObject LabelSpeedUp;






  /// <summary>
  /// Start overwrites all eight presets, so values entered in the inspector are replaced.
  /// </summary>
  public Vector3 CameraPos_title ;
  public Vector3 CameraAng_title ;
  public Vector3 CameraPos_normal ;
  public Vector3 CameraAng_normal ;
  public Vector3 CameraPos_fever ;
  public Vector3 CameraAng_fever ;
  public Vector3 CameraPos_result ;
  public Vector3 CameraAng_result ;




 public bool isMouseDown = false;
 /// <summary>
 /// Set in Start from the screen height; see the worked value there.
 /// </summary>
 public float flickSense;
 public float mouseDownY;





 public GameObject GameObject_PanelNGUI;
 public GameObject GameObject_PanelNGUI2;
 public GameObject GameObject_PanelTitle;
 public GameObject GameObject_PanelEtc;

 public GameObject MainCameraObject;
 public GameObject NGUICameraObject;
 public GameObject NGUI2CameraObject;

 public GameObject numAprefab;
 public GameObject numBprefab;

 public GameObject StageObject;
 public GameObject MemberModel_oshima;
 public GameObject MemberModel_sashi;
 public GameObject MemberModel_mine;
 public GameObject MemberModel_maeda;
 public GameObject MemberModel_shima;
 /// <summary>
 /// Rebuilt in Start from the five MemberModel_ fields in declaration order, replacing anything
 /// assigned here.
 /// </summary>
 public GameObject[] MemberModels;


 public GameObject MemberShadow_0;
 public GameObject MemberShadow_1;
 public GameObject MemberShadow_2;
 public GameObject MemberShadow_3;
 public GameObject MemberShadow_4;
 /// <summary>
 /// Rebuilt in Start from MemberShadow_0 to MemberShadow_4, in the same index order as
 /// MemberModels.
 /// </summary>
 public GameObject[] MemberShadow;


 public AudioClip pushSE;
 public AudioClip pauseSE;
 public AudioClip clickSE;
 public AudioClip cancelSE;
 public AudioClip soundBtnSE;

 /// <summary>
 /// Starts at -1 and Start sets it back to -1, because a static value would otherwise keep whatever
 /// an earlier run left.
 /// </summary>
 static public int nReservedSEType = -1;

 public AudioClip ngFlickSE;
 public AudioClip pushWotaSE;
 public AudioClip pullWotaSE;
 public AudioClip pullWotaSE2;
 public AudioClip missFlickSE;
 public AudioClip countdownSE;
 public AudioClip timeoverSE;
 public AudioClip speedupSE;
 public AudioClip resultSE_best;

 public AudioClip voiceSE_0;
 public AudioClip voiceSE_1;
 public AudioClip voiceSE_2;
 public AudioClip voiceSE_3;
 public AudioClip voiceSE_4;
 public AudioClip voiceSE_5;
 public AudioClip voiceSE_6;
 public AudioClip voiceSE_7;
 public AudioClip voiceSE_8;
 public AudioClip voiceSE_10;
 public AudioClip voiceSE_11;
 public AudioClip voiceSE_12;

 static public bool bSmoothFloatEnd;







// Title特殊有効化フラグ

 public bool bActiveCloth_shifuku;
 public bool bActiveCloth_mizugi;





// Title用

 public int nTitleScreenType;


// Title主要構成

 public GameObject logo;

 public GameObject TitleButtons;
 public GameObject CharaSelButtons;
 public GameObject ModeSelButtons;
 public GameObject AppSelButtons;
 public GameObject OptionButtons;

 public UISprite TitleButton_Game;
 public UISprite TitleButton_Ranking;
 public UISprite TitleButton_Collection;
 public UISprite TitleButton_Info;
 public UISprite SoundButtonObj;

 public GameObject HitObjectOption;
 public GameObject HitObjectStart;

 public GameObject LabelStart;
 public GameObject LabelTitle;
 public GameObject LabelLicense;

// Titleオプション

 public GameObject TitleAppButton;
 public GameObject ClothButtonObj;
 public GameObject PelroliaBase;
 public GameObject MaoIcon_and;
 public GameObject MaoIcon_ios;

 public GameObject BGObj;




// 回数窓
    public GameObject ShakeNumWin;
    public GameObject[] ShakeNumWin_numObj;
    public int nMaxTotalShakeNumFigure;



// キャラセレ

  public GameObject[] CharaSelItem;



// ゲームモードセレクト
 public UISprite spriteBase_ModeSel;

 public GameObject spriteAnti_0;
 public GameObject spriteAnti_1;
 public GameObject spriteAnti_2;
 
 public GameObject GameLevelButton_N_lv1;

 public GameObject GameLevelButton_T_lv1;
 public GameObject GameLevelButton_T_lv2;
 
 public GameObject[] GameMode_numObj;



// コレクション

 public GameObject CollectionRootObj;

 public GameObject photoObjB;
 public UILabel LabelPhotoB_name;
 public UILabel LabelPhotoB_title;

 public GameObject[] photoObj;

 public GameObject photoBlackSheet;

 public Material[] materialTable;

 /// <summary>
 /// Fifteen materials, the same count as photo_sprite_name.
 /// </summary>
 public Material photo_material_0;
 public Material photo_material_1;
 public Material photo_material_2;
 public Material photo_material_3;
 public Material photo_material_4;
 public Material photo_material_5;
 public Material photo_material_6;
 public Material photo_material_7;
 public Material photo_material_8;
 public Material photo_material_9;
 public Material photo_material_10;
 public Material photo_material_11;
 public Material photo_material_12;
 public Material photo_material_13;
 public Material photo_material_14;


public static string[] photo_sprite_name = {"collection_02", "collection_03", "collection_04", "collection_05", "collection_06", "collection_07", "collection_08", "collection_09", "collection_10", "collection_11", "collection_12", "collection_13", "collection_14", "collection_15", "collection_16"};




// banner


 public GameObject MaoBanner_iOS;
 public GameObject MaoBanner_And;




// Test用メッセージNGUIオブジェクト
    public bool bMesWinOpen;
    public UILabel MesWinLabel;
    public GameObject mesWinObj;




// レビュー

    public bool bReviewWinOpen;
    public GameObject ReviewWin;
    public UILabel LabelReview;




// Modelサンプル

    public GameObject ModelObjects;



// デバッグ用ヒットチェックマーカー

    public GameObject HitObjectDebug;




// Game用

    public int nFlickTurn;


    public float fStatCounter;


    public int nMissPauseType;
    public float fMissPauseTimer;


// 結果窓

    public GameObject ResultWin;
    public GameObject ResultButtons;
    public GameObject ResultMesWin;

    public UISprite ResultLabelSprite;
    public UILabel ResultLabelMes;
    public GameObject ResultLabelCol;
    public GameObject ResultSpotSprite;



    public int nResultLevel;
    public int nResultColType;





//  Result ボタン主要オブジェクト

 public GameObject ResultBanner;

 public GameObject ResultButton_appview;
 public GameObject ResultButton_twitter;
 public GameObject ResultButton_line;



    public GameObject LabelTimeUp;




    public int nDetectFlickFlag;
    public float LabelSpeedUpSpeed = 300.0f;		// SpeedUpラベルの表示速度

    public float fStartTiming = 3.2f;

// 左・右・前 残し係数
	public float WotaLeaveRateX = 10.0f;
	public float WotaLeaveRateY;
	public float WotaLeaveRateZ = 10.0f;

// Wota消滅用係数
	public float WotaExitRateX = 10.0f;
	public float WotaExitRateY = 4.0f;
	public float WotaExitRateZ = 10.0f;




// fever時間、およびカウンター

 public int nFeverMode;

 public float fFeverTime;
 public float fFeverCounter;

 public bool bFeverBgmFinish;		// 追加

// fever発動間隔、パターン


 public int nFeverInterval;
 public int nFeverKeepNum;
 public int nFeverTurn;
 public int nFeverDispWotaNum;


 public GameObject LabelFeverIn;
 public GameObject LabelFeverOut;


 public GameObject FeverObject;
 public UISprite FeverTitleSprite;
 public GameObject[] FeverNumObj;
 public GameObject FeverNumObj_0;
 public GameObject FeverNumObj_1;
 public GameObject FeverNumObj_2;
 public GameObject FeverEffect;


 public GameObject MemberObject;

 public float fMemberPosBaseX = -85;
 public float fMemberPosBaseY = -44;
 public float fMemberPosBaseZ;

 public float fMemberAngBaseX;
 public float fMemberAngBaseY = 226;
 public float fMemberAngBaseZ;

 public float fMemberBaseScale = 6.4f;

 public int nMemberSwingType;
 public float fMemberSwingCounter;
 public float fMemberSwingScale;


 public Texture  tex_smile;
 public Texture  tex_love;
 public Texture  tex_trouble;
 public Texture  tex_cry;
 public Texture  tex_sad;

 public Texture  tex_success;
 public Texture  tex_fault;

 public string faceTexName;


// Wota用

 public int nMaxWotaNum;

 public int nMaxWotaID;		// 追加

 public GameObject[] PrefabWota;

 public GameObject[] WotaObject;

 public int[] nWotaID;
 public int[] nWotaType;		// 通常Wota、願掛けWota、セール品Wota
 public int[] nWotaStatus;
 public float[] fWotaStatusCounter;


 public int nPrevWotaType;


// Feverのタイミングで使う専用IDキャッチ

 public int nFeverWotaID;


// 着地位置が一番手前のIDをキャッチ

 public int nCurrentTopWotaID;


// Wota移動パターン

 public int nWotaMoveType;


// 現在セットしてるWotaシリーズ

 public int nCurrentWotaType;




// Wotaランダム生成用テーブル（追加）
 public int nWotaNormalTypeNum;
 public int nWotaPersistentTypeNum;
 public int nWotaBadTypeNum;
 public int[] nWotaNormalTable;
 public int[] nWotaPersistentTable;
 public int[] nWotaBadTable;


// 位置パラメータ

 public float fWotaPosBaseX_0 = 0.43f;
 public float fWotaPosBaseY_0;
 public float fWotaPosBaseZ_0 = 0.39f;

 public float fWotaPosBaseX_1 = 1.11f;
 public float fWotaPosBaseY_1;
 public float fWotaPosBaseZ_1 = 4.48f;

 public float fWotaPosBaseX_2 = 2.18f;
 public float fWotaPosBaseY_2;
 public float fWotaPosBaseZ_2 = 7.54f;


// 角度パラメータ

 public float fWotaAngBaseX;
 public float fWotaAngBaseY_0 = 160;
 public float fWotaAngBaseY_1 = 190;
 public float fWotaAngBaseY_2 = 200;
 public float fWotaAngBaseZ;


// 尺度パラメータ

 public float fWotaBaseScale = 6.4f;



// swing var

 public int nCurrentWotaSwingType;
 public float fCurrentWotaSwingCounter;
 public float fCurrentWotaSwingScale;



// Player用

 public GameObject PlayerObject;
 public int nPlayerStatus;		// 0:プレイ状態   1:攻撃状態   2:消滅状態


// 予約エフェクト用

 public Vector3 posRemoveEffect;


// Annouceマーク

 public GameObject AnnounceSprite;				// レベル判定時の「！」マーク


// 吹き出し用

 public GameObject ConvWinW;
 public GameObject ConvWinW_Label;
 public GameObject ConvWinW_Sheet;
 public GameObject ConvWinM;
 public GameObject ConvWinM_Label;
 public GameObject ConvWinM_Sheet;

 public bool bDispConvM;
 public bool bDispConvW;
 public bool bDispConvS;
 public float fConvWinM_Timer;
 public float fConvWinW_Timer;
 public float fConvWinS_Timer;



// 吹き出しカウント用データ

 public string str4CountM;
 public string str4CountW;


 public bool bConvDispCountingM;
 public bool bConvDispCountingW;

 public float fConvDispCounterM;
 public float fConvDispCounterW;

 public int nConvDispCountLenM;
 public int nConvDispCountLenW;


 public float fLetterFlowSpeedM = 15;
 public float fLetterFlowSpeedW = 30;

 public bool	bReserveDispConvM;
 public float	fReserveDispConvMCounter;
 public float	fReserveDispConvMTime = 0.2f;



// Member直撃用 
 public int nMaxMemberConvNum;
 public int[] nMemberConvNum;
 public int[,] nMemberConvOffs;






// Wota直撃用
 public int nMaxWotaConvNum;
 public int[] nWotaConvNum;
 public int[,] nWotaConvOffs;






 public int nMaxPersistentConvNum;
 public int nPersistentConvNum;
 public int[] nPersistentConvOffs;





// 文章素生成テーブル
 public int nMaxConvRawDataNum;



// テーブル群

 public int[] nMemberGroup_memberData;		// 構成メンバー最新年度
 public int[] nWotaGroup_memberData;		// 推しメン最新年度

 public int[] nMemberGroup_wotaData;		// グループ -> メンバーWota最新年度
 public int[] nWotaGroup_wotaData;			// アピオ -> メンバーWota最新年度

 public int[] nWotaGroup_persistent;		// アピオ -> 願掛けWota
 public int[] nMemberGroup_bad;				// 構成メンバー最新年度へBadWota
 public int[] nWotaGroup_bad;				// アピオBadWota


// 着弾時テーブルアクセス用

 public int nMemberConvData_Raw;			// Wota -> 構成メンバー最新年度
 public int nWotaConvData_raw;				// Wota -> 推しメン最新年度

 public int nPersistentConvData_raw;		// 願掛けWota -> メンバーWota
 public int nBadConvData_raw;				// Badwota（構成メンバー、アピオ問わず）






// 表示するオブジェクト類


// Timer

 public GameObject TimeObject;
 public GameObject TimeBarObject;

 public GameObject[] TimeNumObj;
 public GameObject TimeNumObj_0;
 public GameObject TimeNumObj_1;
 public GameObject TimeNumObj_2;


// Shake

 public int nCurrentShakeNum;
 public int nMaxShakeNumFigure;


 public GameObject[] ShakeNumObj_num;

 public GameObject ShakeNumObj;


 public int nCurrentNormaNum;
 public int nMaxNormaNumFigure;


 public GameObject[] NormaNumObj_num;

 public GameObject NormaNumObj;




// Indicator関連

 public GameObject ReadyObject;
 public GameObject GoObject;

 public float fIndicatorCounter;
 public int nDispIndicatorStep;


 public GameObject ArrowObject;
 public UISprite ArrowSprite_arrow;
 public GameObject ArrowFinger;

 public float fArrowCounter;
 public int nDispArrowID;





// ポーズ窓

 public GameObject PauseButton;

 public GameObject PauseWin;



// エフェクト群

 static public GameObject effectPrefab_attack;
 
 
// 汎用型
 static public GameObject[] effectObjectArray;
 static public int[] nEffectType;		// スモークの数を可変にして、それに合わせて色を変えるため
 static public float[] fEffectTimer;
 static public int nMaxEffectObject;





// チュートリアルモード
 public bool bGameModeTutorial;	
 public int nTutorialEventNo;
 public int nTutorialMesOffs;
 public bool bDispTutorialMes;
 public bool bDispTutorialWarning;
 public float fTutorialWaitTime;
 public float fTutorialCounter;
 public int nTutorialWotaTableOffs;
 public int nTutorialWotaCounter;
 public int nTutorialWotaNum;


// チュートリアル関連表示オブジェクト

 public GameObject TutorialWin;
 public UILabel TutorialLabel;
 public GameObject TutorialFinger;


 public bool bBlinkTimeBar;
 public bool bTutorialWait;

 public bool bReserveNextEvent;

 public bool bProhibitArrow;





  /// <summary>
  /// 27 entries, the same count as each of the two tutorial offset tables below; changing one
  /// length leaves the three tables unequal.
  /// </summary>
  public static int[] nTutorialWotaTable = { 	0, 0, 0, 0, 0,
												0, 0, 2, 2, 8, 2, 2, 2, 0, 3, 7, 4, 6, 6,
												1, 2, 4, 7,
												0, 0, 0,
												0 };



  /// <summary>
  /// 27 entries, matching nTutorialWotaTable and nTutorialMemberConvOffsTable in length.
  /// </summary>
  public static int[] nTutorialWotaConvOffsTable = { 	  2,  5, 41, 44, 47, 
														 14, 23,  0,  0,  2, 
														  0,  0,  0,  8, 56,
														 50,    0,  0,  0, 
														  8, 11, 26,   0,   0, 
														    0,  0, 
													     0 };


  /// <summary>
  /// 27 entries, matching the two tables above in length.
  /// </summary>
  public static int[] nTutorialMemberConvOffsTable = { 2, 8, 38, 8, 2, 
														47, 11, 0, 0, 2, 
														0, 0, 0, 14, 2, 
														89,  0, 0, 0, 8, 
														17, 5,  0,  0,  0, 
														0, 
													  0 };




  /// <summary>
  /// Three labels: normal mode, then the 20-second and 60-second time attack.
  /// </summary>
  public static string[] ModeStr = 
  { 
  	"ノーマルモード",
	 "20秒タイムアタック",
	 "60秒タイムアタック"
  } ;




  /// <summary>
  /// Start replaces these with 2.0 and 0.1, so these defaults and inspector edits are overwritten
  /// before play.
  /// </summary>
  public float fV_WotaReadyTime = 1.0f;
  public float fV_WotaMoveTime = 1.0f;

  public float		fWotaPosRateX = 20;
  public float		fWotaPosRateY = 20;
  public float		fWotaPosRateZ = 20;

  public float		fWotaAngRateY = 10;





// ミス連続時ポーズ時間

 public float fV_MissPauseTime = 2.0f;


// 願掛けWota持続時間

 public float fV_WotaPersistTime = 5.0f;




// クロスフェード時間

  public float fCrossFadeTime = 0.1f;




// パラメータ

 public float fSpeedUpInterval = 35.0f;
 
 public int nFeverInterval_min = 70;
 public int nFeverInterval_max = 100;

 public float fAmendPersistentTime = 1.0f;
 
 public int nAppearRatePersistent = 6;
 public int nAppearRateBad = 33;


// 結果表示時間

 public float fResultMoveTime = 0.5f;

 public float fResultDispTime1 = 0.1f;
 public float fResultDispTime2 = 0.75f;



// FeverIn、Out 時間

 public float fFeverIntroTime = 2.5f;
 public float fFeverOutroTime = 1.5f;





 public GameObject DebugParamButtons;
 public UILabel LabelETC;
 public int nCurrentDebugParamID;
 
 public UILabel LabelDebugNeverEnd;
 public int nDebugNeverEndMode;
 
 public int nDebugFPSMode;
 public UILabel LabelDebugFPSMode;
 
 public UILabel LabelDebugParamName;
 public UILabel LabelDebugParamValue;



 /// <summary>
 /// Unity calls this once before the first frame update. The order matters: the screen rate is
 /// computed before the cameras use it, the camera presets and wota timings are set before the
 /// Prepare routines run, and DataLoad comes only after the member arrays are built and hidden.
 /// </summary>
 public virtual void  Start ()
 {



	int i;


	// server コンパイル時//
	bDataLoad = false ;

	// debug fps 用//
	Application.targetFrameRate = 60;

	nDebugFPSMode = 0;




	// Static mode state is reset here because it belongs to no instance and would otherwise keep
	// values from an earlier run.
	nGameMode = GameDefs.mode_logo;
	fGameCounter = 0;


	bPause = false;


	nLatestScoreType = 0;





	// アクティブオブジェクト決定

	_SetActiveRecursively(GameObject_PanelEtc, true);
	_SetActiveRecursively(GameObject_PanelNGUI, true);
	_SetActiveRecursively(GameObject_PanelNGUI2, true);
	_SetActiveRecursively(GameObject_PanelTitle, false);



	// ロゴからスタート
	GameObject_PanelEtc.SetActive(false);
	GameObject_PanelNGUI.SetActive(false);
	GameObject_PanelNGUI2.SetActive(false);
	// These root calls come after the recursive pass, so they decide the final state: of the four
	// panels only Title is visible.
	GameObject_PanelTitle.SetActive(true);

	logo.SetActive(true);




	StageObject.SetActive(false);
	PlayerObject.SetActive(false);


	nGameModeChangeStatus = 0;


	//---------------------------------------------------- screen rate setting
	// タブレット端末サイズ計算
	float width;
	float height;
	float aspect;

	width = Screen.width;
	height = Screen.height;
	// Width over height, so portrait screens give values below 1: 640x1136 gives about 0.56, and
	// 640x960 gives about 0.67.
	aspect = width / height;


	// At or below 0.6 the width is the limiting side and the rate is 480/width, so 640 wide gives
	// 0.75. Above 0.6 the height limits and the rate is 800/height, so 960 tall gives about 0.833.
	if( 0.6f >= aspect )
	{
		bScreen23 = false;

		// タブレットサイズ向け
		fScreenRate = 480.0f / width;
	}
	else
	{
		bScreen23 = true;

		fScreenRate = 800.0f / height;
	}



	// iPhone5計算

	bIPhone5 = false;



	//---------------------------------------- camera rate setting


	// NGUIカメラ

	NGUICameraObject.camera.orthographicSize = fScreenRate;

	// 端末背景色とあわせる
	NGUICameraObject.camera.clearFlags = CameraClearFlags.SolidColor;
	NGUICameraObject.camera.backgroundColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);	// あわせる

	// NGUI2カメラ

	NGUI2CameraObject.camera.orthographicSize = fScreenRate;





	CameraPos_title = new Vector3( 0.0f, 4.6f, -10.59f );
	CameraAng_title = new Vector3( 16.0f, 0.0f, 0.0f );

	CameraPos_normal = new Vector3( 0.0f, 2.64f, -9 );
	CameraAng_normal = new Vector3( 7.0f, 0.0f, 0.0f );

	CameraPos_fever = new Vector3( -1.46f, 4.56f, -9.0f );
	CameraAng_fever = new Vector3( (2.5f+13.11f), 8.73f, 0.0f );

	CameraPos_result = new Vector3( 0.0f, 2.64f, -9.0f );
	CameraAng_result = new Vector3( 7.0f, -5.0f, 0.0f );




	// These values replace the field defaults of 1.0 and 1.0.
	fV_WotaReadyTime = 2.0f;
	fV_WotaMoveTime = 0.1f;


	// Set before the Prepare calls below.
	nMaxWotaID = 13;		// 初期値



	// The six Prepare routines run in this order after the cameras and presets are set, and before
	// the debug flags and flickSense below.
	PrepareFever();
	PrepareTimeBar();
	PrepareConv();
	PrepareEffect();
	PrepareTitle();
	PrepareShakeMeter();
	PrepareGame();




	nDebugNeverEndMode = 0;
	nCurrentDebugParamID = 0;
	nReservedSEType = -1;




	// Two per 800 pixels of screen height, in float arithmetic: a 1136-pixel-tall screen gives
	// 2.84, and an 800-pixel one gives 2.
	flickSense = 2.0f * Screen.height/800;
	m_timeUntilNextInterval = m_updateInterval;


	// Hidden again after the Prepare calls, so it stays off whatever state they leave it in.
	GameObject_PanelNGUI2.SetActive(false);





// キャラクターシーン用初期化（仮）

	nMemberType = 0;
	nMemberClothType = 0;




	// Gamesettingドット文字
	nGameType = GameDefs.gametype_normal;
	nGameLevel = GameDefs.gamelevel_lv1;





	// The length of 5 matches the loop below and the five MemberModel_ fields. If any of those
	// fields is unassigned, the SetActive call in the loop throws.
	MemberModels = new GameObject[5];

	MemberModels[0] = MemberModel_oshima;
	MemberModels[1] = MemberModel_sashi;
	MemberModels[2] = MemberModel_mine;
	MemberModels[3] = MemberModel_maeda;
	MemberModels[4] = MemberModel_shima;





	MemberShadow = new GameObject[5];

	MemberShadow[0] = MemberShadow_0;
	MemberShadow[1] = MemberShadow_1;
	MemberShadow[2] = MemberShadow_2;
	MemberShadow[3] = MemberShadow_3;
	MemberShadow[4] = MemberShadow_4;






	// Every model and shadow starts hidden during the logo.
	for( i = 0; i < 5; i ++)
	{
	
		MemberModels[i].SetActive( false );

		MemberShadow[i].SetActive(false);

	}


	nFaceActiveTitleMemberNo = -1;


	// Runs after bDataLoad was cleared and after the member objects are set up.
	DataLoad();




	// The logo is switched on again after DataLoad.
	logo.SetActive(true);


}


/// <summary>
/// Places the cutter bars and the banner window in layout units where y = ±400 are the edges of the
/// 800-unit area. It needs fScreenRate and bScreen23 from Start. Called before Start, fScreenRate
/// is 0, so ctHeight clamps to 0 and barWidth comes out as 2.
/// </summary>
public virtual void  Set_Ad_Cutter (){



	float	y;
	float	barWidth;
	Vector3	v;
	int	i;

	y = 0.0f;
	barWidth = 0.0f;

	// バナー広告枠高さ計算（仮）
	// 480 参照
	float h;

	h = Screen.height;

	// Takes 48 pixels of banner per 320 pixels of width, so a 640-wide screen gives 96 pixels,
	// then rescales to an 800-unit height. On 640x1136 that is 800*96/1136, about 67.6, rounded up
	// to 68.
	adHeight = 48.0f*Screen.width/320;
	adHeight = 800*adHeight/h;
	adHeight = Mathf.Ceil(adHeight);



	// カット窓高さを計算
	ctHeight = (h/2.0f)*fScreenRate - 400.0f;
	ctHeight = Mathf.Ceil(ctHeight);

	// Half the screen height times the rate, minus 400: on 640x1136, 568*0.75 = 426 gives 26. When
	// the rate is 800/height this is 400 - 400, so the result is at or near 0. A negative result
	// becomes 0.
	if( ctHeight < 0 )
		ctHeight = 0;


	// Screen width in layout units, rounded up, plus 2 units; 640*0.75 = 480 gives 482.
	barWidth = Screen.width * fScreenRate;
	barWidth = Mathf.Ceil(barWidth) + 2.0f;


	// The upper bar shows only when there is spare height beyond 400 and the width-limited branch
	// was taken in Start.
	if( ctHeight > 0 && !bScreen23 )
	{

	// 写真シートのカット
		y = 400.0f;
		v = cutterSprite_U.transform.localPosition;
		v.y = y;
		cutterSprite_U.transform.localPosition = v;

		v = cutterSprite_U.transform.localScale;
		v.x = barWidth;
		v.y = ctHeight;
		cutterSprite_U.transform.localScale = v;

		cutterSprite_U.SetActive(true);
	}
	else
	{
		cutterSprite_U.SetActive(false);
	}


	v = cutterSprite_D.transform.localScale;
	v.x = barWidth;
	cutterSprite_D.transform.localScale = v;

	// If the spare strip is taller than the banner, the lower bar sits at -400 with height
	// ctHeight + 1. Otherwise it moves up to the banner line with height adHeight + 1. On
	// 640x1136, 26 is not above 68, so y = -400 - 26 + 68 = -358 and the height is 69.
	if( ctHeight > adHeight ) 	// AdBanner三行目端あたりと同じラインより上に設置
	{
		y = -400.0f;
		v = cutterSprite_D.transform.localPosition;
		v.y = y;
		cutterSprite_D.transform.localPosition = v;
		v = cutterSprite_D.transform.localScale;
		v.y = ctHeight + 1.0f;
		cutterSprite_D.transform.localScale = v;
	}
	else
	{
		y = -400.0f - ctHeight + adHeight;
		v = cutterSprite_D.transform.localPosition;
		v.y = y;
		cutterSprite_D.transform.localPosition = v;
		v = cutterSprite_D.transform.localScale;
		v.y = adHeight + 1.0f;
		cutterSprite_D.transform.localScale = v;
	}

	fBottomCutHeight = cutterSprite_D.transform.localPosition.y + 400.0f;


	cutterSprite_D.SetActive(true);


	if( bIPhone5 )
	{
		cutterSprite_U.SetActive(false);
		cutterSprite_D.SetActive(false);
	}




	// AdBanner 関連

	y = -400.0f - ctHeight + adHeight;
	// The banner window gets the same y as the lower bar's second branch: -358 in the example
	// above.
	v = AdWin.transform.localPosition;
	v.y = y;
	AdWin.transform.localPosition = v;

	v = AdWinBase.transform.localScale;
	v.x = barWidth;
	v.y = adHeight;
	AdWinBase.transform.localScale = v;

	AdWin.SetActive(true);

	bDispAppIcon = false;


	// On Android only, the banner service is initialised and PrepareExitBead runs; other platforms
	// get only the layout above.
	if( Application.platform == RuntimePlatform.Android )
	{

		i = UnityEngine.Random.Range(0, 99999);
	
		// testad開始
		AdBannerObserver.Initialize("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "", 30.0f);


		// Exitビーズ
		PrepareExitBead ();

	}



	Debug.Log("Screen:" + Screen.width + ":" + Screen.height);
	Debug.Log("ctHeight:" + ctHeight + " adHeight:" + adHeight);

}





}
