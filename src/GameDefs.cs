/*
 * Holds the named integer codes for modes, title screens, game types and levels, play states,
 * member and fan groups, faces, fan kinds, movement rules, fan states and fever phases. Each group
 * is numbered on its own, so the same value repeats across groups, and a value only means
 * something when compared within its own group. Fields without an initializer are 0 by C# default,
 * which makes each of them the first entry of its group.
 */
using UnityEngine;

public class GameDefs : MonoBehaviour
{
	/// <summary>
	/// These are static fields, not constants, so any code can reassign them at run time, and every
	/// comparison uses whatever value they hold at that moment.
	/// </summary>
	public static int		mode_logo ;
	public static int		mode_title = 1 ;
	public static int		mode_menu = 2 ;
	public static int		mode_game = 3 ;

	public static int		title_menu ;
	public static int		title_chara_sel = 1 ;
	public static int		title_mode_sel = 2 ;
	public static int		title_app_sel = 3 ;
	public static int		title_collection_root = 4 ;

	public static int		gametype_normal = 0 ;
	public static int		gametype_time = 1 ;

	public static int		gamelevel_lv1 = 0 ;
	public static int		gamelevel_lv2 = 1 ;
	public static int		gamelevel_lv3 = 2 ;

	public static int		gamestat_start = 0 ;
	public static int		gamestat_move = 1 ;
	public static int		gamestat_ready = 2 ;
	public static int		gamestat_shake = 3 ;
	public static int		gamestat_result = 4 ;

	public static int		effect_attack = 0 ;

	public static int		membergroup_oshima = 1 ;
	public static int		membergroup_sashi = 2 ;
	public static int		membergroup_mine = 3 ;
	public static int		membergroup_maeda = 4 ;
	public static int		membergroup_shima = 5 ;
	public static int		membergroup_e_sashi = 6 ;
	public static int		membergroup_god3 = 7 ;
	public static int		membergroup_all ;

	public static int		wotagroup_all ;
	public static int		wotagroup_favorite = 1 ;
	public static int		wotagroup_mw = 2 ;
	public static int		wotagroup_m = 3 ;
	public static int		wotagroup_w = 4 ;
	public static int		wotagroup_a = 5 ;
	public static int		wotagroup_megane = 6 ;
	public static int		wotagroup_bandana = 7 ;
	public static int		wotagroup_brother = 8 ;

	public static int		face_smile ;
	public static int		face_love = 1 ;
	public static int		face_trouble = 2 ;
	public static int		face_cry = 3 ;
	public static int		face_sad = 4 ;
	public static int		face_success = 5 ;
	public static int		face_fault = 6 ;

	public static int		wota_normal = 1 ;
	public static int		wota_persistent = 2 ;
	public static int		wota_bad = 3 ;
	/// <summary>
	/// wota_favorite is 0 while the other fan kinds run from 1 to 4, so a zeroed fan kind reads as
	/// favorite.
	/// </summary>
	public static int		wota_favorite ;
	public static int		wota_fever = 4 ;

	public static int		wota_move_normal ;
	public static int		wota_move_top_exit = 1 ;
	public static int		wota_move_top_exit_only = 2 ;
	public static int		wota_move_except_top = 3 ;

	public static int		wota_status_null ;
	public static int		wota_status_normal = 1 ;
	public static int		wota_status_leave = 2 ;
	public static int		wota_status_exit = 3 ;

	public static int		fevermode_none ;
	public static int		fevermode_intro = 1 ;
	public static int		fevermode_active = 2 ;
	public static int		fevermode_outro = 3 ;

}
