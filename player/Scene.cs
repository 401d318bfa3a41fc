// The player's scene: the objects that the game's scene would hold, built as the engine would load
// it, and the blank placeholder assets that the scripts load from Resources. Nothing is drawn: an
// object stands for a panel, window, label, sprite, button or model, with the components the
// scripts look up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	// Each line: a parent, then the objects under it ("-": the top of the scene). A token is a
	// GameFlow field, which gets the object (or its UISprite or UILabel), or else a plain object's
	// name; "Field=Name" gives the field's object another name and "+Type" adds a component.
	static readonly string[] sceneLayout = {
		"-: UIRoot MainCameraObject+Camera+MainCamera NGUICameraObject+Camera NGUI2CameraObject+Camera BgmHandlerObject+AudioSource+BgmHandler FadeInOut+FadeInOut StageObject ModelObjects PlayerObject+Animation",
		"UIRoot: GameObject_PanelTitle=PanelTitle GameObject_PanelNGUI=PanelNGUI GameObject_PanelNGUI2=PanelNGUI2 GameObject_PanelEtc=PanelEtc",
		"PanelEtc: cutterSprite_U cutterSprite_D AdWin LabelETC LabelFPS",
		"AdWin: AdWinBase",
		"PanelTitle: logo LabelTitle LabelStart LabelLicense HitObjectStart HitObjectOption PelroliaBase MaoIcon_and MaoIcon_ios TitleAppButton SoundButtonObj ClothButtonObj BGObj TitleButtons CharaSelButtons=CharaSelectWin ModeSelButtons AppSelButtons CollectionRootObj OptionButtons mesWinObj ReviewWin",
		"TitleButtons: TitleButton_Game=ButtonStart TitleButton_Ranking=ButtonRanking TitleButton_Collection=ButtonCollection ButtonHelp TitleButton_Info=ButtonApp ButtonBack",
		"CharaSelectWin: ShakeNumWin ButtonBack",
		"ModeSelButtons: spriteBase_ModeSel spriteAnti_0+UISprite spriteAnti_1+UISprite spriteAnti_2+UISprite GameLevelButton_N_lv1=N_Lv1 GameLevelButton_T_lv1=T_Lv1 GameLevelButton_T_lv2=T_Lv2 ButtonBack",
		"AppSelButtons: ButtonHp ButtonBlog ButtonTwitter ButtonReview MaoBanner_And MaoBanner_iOS ButtonBack",
		"CollectionRootObj: photoBlackSheet photoObjB+UISprite LabelPhotoB_name LabelPhotoB_title ButtonBack",
		"OptionButtons: ButtonInit ButtonDebug",
		"mesWinObj: MesWinLabel",
		"ReviewWin: LabelReview",
		"PanelNGUI2: HitObjectDebug PauseButton TimeObject ShakeNumObj NormaNumObj ReadyObject GoObject LabelSpeedUp ConvWinW ConvWinM AnnounceSprite+UISprite ArrowObject LabelFeverIn LabelFeverOut FeverObject FeverEffect LabelTimeUp ResultWin PauseWin TutorialWin DebugParamButtons",
		"TimeObject: TimeBarObject TimeNumObj_0+UISprite TimeNumObj_1+UISprite TimeNumObj_2+UISprite",
		"ConvWinW: ConvWinW_Sheet ConvWinW_Label+UILabel",
		"ConvWinM: ConvWinM_Sheet ConvWinM_Label+UILabel",
		"ArrowObject: ArrowSprite_arrow ArrowFinger",
		"FeverObject: FeverTitleSprite FeverNumObj_0+UISprite FeverNumObj_1+UISprite FeverNumObj_2+UISprite",
		"ResultWin: ResultSpotSprite+UISprite ResultLabelSprite ResultLabelCol ResultMesWin ResultBanner+UISprite ResultButtons",
		"ResultMesWin: ResultLabelMes",
		"ResultButtons: ResultButton_twitter ResultButton_line ResultButton_appview",
		"TutorialWin: TutorialLabel TutorialFinger",
		"DebugParamButtons: LabelDebugParamName LabelDebugParamValue LabelDebugNeverEnd LabelDebugFPSMode",
		"ModelObjects: MemberModel_oshima+Animation MemberModel_sashi+Animation MemberModel_mine+Animation MemberModel_maeda+Animation MemberModel_shima+Animation MemberShadow_0 MemberShadow_1 MemberShadow_2 MemberShadow_3 MemberShadow_4",
	};

	// The prefabs under Resources/Prefabs, and those that GameFlow's fields hold.
	static readonly string[] assetLayout = {
		"-: numAprefab+UISprite numBprefab+UISprite NumSprite_Black+UISprite NumSprite_White+UISprite CharaSelItem+UIButtonMessage PhotoSprite+UISprite+UIButtonMessage damage01",
		"-: otaku01+Animation otaku02+Animation otaku03+Animation otaku04+Animation otaku05+Animation otaku06+Animation otaku07+Animation otaku08+Animation otaku09+Animation akimoto01+Animation otaku11+Animation otaku12+Animation otaku13+Animation",
		"CharaSelItem: SpriteBase+UISprite",
		"damage01: Particle+ParticleSystem",
	};

	// The textures under Resources/Prefabs, each loaded as "Prefabs/<name>_tex".
	const string textures = "memberA01 memberA07 memberA08 memberB01 memberB07 memberB08 memberC01 memberC07 memberC08 memberD01 memberD07 memberD08 memberE01 memberE08 " +
		"body01 memberA_huku memberA_mizugi memberB_huku memberB_mizugi memberC_huku memberC_mizugi02 memberD_huku memberD_mizugi memberE_huku memberE_mizugi " +
		"oshima01 oshima03 oshima04 oshima05 oshima06 oshima07 oshima08 sashi01 sashi03 sashi04 sashi05 sashi06 sashi07 sashi08 " +
		"mine01 mine03 mine04 mine05 mine06 mine07 mine08 maeda01 maeda03 maeda04 maeda05 maeda06 maeda07 maeda08 shima01 shima03 shima04 shima06 shima08";

	// The materials on each member model's renderer, by the names the scripts swap textures on.
	static readonly string[] memberMaterials = {
		"memberA01_tex body01_tex oshima01_tex", "memberB01_tex body02_tex sashi01_tex", "memberC01_tex body03_tex mine01_tex",
		"memberD01_tex body04_tex maeda01_tex", "memberE01_tex body05_tex shima01_tex",
	};

	public static GameFlow Build()
	{
		GameObject host = new GameObject( "GameFlow" );
		GameFlow game = host.AddComponent<GameFlow>();
		host.AddComponent<AudioSource>();

		Make( sceneLayout, game );
		Fill( game );
		Fill( game.BgmHandlerObject.GetComponent<BgmHandler>() );
		GameObject.Find( "FadeInOut" ).GetComponent<FadeInOut>().fadeOutTexture = new Texture2D { name = "fadeOutTexture" };
		game.photoObjB.GetComponent<UISprite>().atlas = new UIAtlas();
		GameObject[] models = { game.MemberModel_oshima, game.MemberModel_sashi, game.MemberModel_mine, game.MemberModel_maeda, game.MemberModel_shima };
		for( int i = 0; i < models.Length; i++ )
		{
			GameObject body = new GameObject( "Body" );
			body.transform.parent = models[ i ].transform;
			body.AddComponent<Renderer>().sharedMaterials = Array.ConvertAll( memberMaterials[ i ].Split( ' ' ), n => new Material { name = n } );
		}

		foreach( GameObject prefab in Make( assetLayout, game ) )
		{
			if( prefab.name.EndsWith( "prefab" ) ) prefab.transform.Detach();
			else Resources.Add( "Prefabs/" + prefab.name, prefab );
		}
		foreach( string name in textures.Split( ' ' ) )
		{
			Resources.Add( "Prefabs/" + name + "_tex", new Texture { name = name + "_tex" } );
		}
		return game;
	}

	// Gives each AudioClip, Material and Texture field of a component its asset, named after it.
	static void Fill( Component target )
	{
		foreach( FieldInfo f in target.GetType().GetFields() )
		{
			if( f.FieldType == typeof( AudioClip ) ) f.SetValue( target, new AudioClip { name = f.Name } );
			if( f.FieldType == typeof( Material ) ) f.SetValue( target, new Material { name = f.Name } );
			if( f.FieldType == typeof( Texture ) ) f.SetValue( target, new Texture { name = f.Name } );
		}
	}

	// Builds a layout and gives back the objects made at its top.
	static List<GameObject> Make( string[] layout, GameFlow game )
	{
		Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
		List<GameObject> top = new List<GameObject>();
		foreach( string line in layout )
		{
			int colon = line.IndexOf( ':' );
			string parent = line.Substring( 0, colon );
			foreach( string token in line.Substring( colon + 2 ).Split( ' ' ) )
			{
				string[] parts = token.Split( '+' );
				string[] head = parts[ 0 ].Split( '=' );
				GameObject obj = new GameObject( head[ head.Length - 1 ] );
				if( parent == "-" ) top.Add( obj );
				else obj.transform.parent = named[ parent ].transform;
				for( int i = 1; i < parts.Length; i++ )
				{
					obj.AddComponent( typeof( GameFlow ).Assembly.GetType( parts[ i ] ) ?? typeof( GameFlow ).Assembly.GetType( "UnityEngine." + parts[ i ] ) );
				}
				FieldInfo f = typeof( GameFlow ).GetField( head[ 0 ] );
				if( f != null && f.FieldType.IsArray ) f = null;
				if( f != null ) f.SetValue( game, f.FieldType == typeof( GameObject ) ? (object)obj : obj.AddComponent( f.FieldType ) );
				named[ obj.name ] = obj;
			}
		}
		return top;
	}
}
