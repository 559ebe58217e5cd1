/*
 * Shared constants: the pack list, the tags that collision and UI handlers compare against, the
 * names of object groups that FDLevel finds or loads by name, and the resource path that levels
 * load from.
 */
using System.Collections.Generic;

public class FDConstants
{	
	/// <summary>
	/// The FDPack constructor takes name, level count and access, so both packs hold 20 levels;
	/// FDPack.GetIndex returns a pack's position in this list.
	/// </summary>
	public static readonly List<FDPack> packs = new List<FDPack> { 
		new FDPack("Pack1", 20, 1), 
		new FDPack("Pack2", 20, 0)
	};

	public static readonly string FINISH_TAG = "Finish";
	public static readonly string SWITCH_TAG = "Switch";
	public static readonly string KNIVES_TAG = "Knives";
	public static readonly string CANDLE_TAG = "Candle";
	public static readonly string STAR_TAG = "Star";
	public static readonly string BALL_TAG = "Ball";
	public static readonly string WATERBALL_TAG = "WaterBall";
	public static readonly string OTHER_TAG = "Other";

	public static readonly string TOMAINMENU_TAG = "ToMainMenu";
	public static readonly string NEXT_TAG = "Next";
	public static readonly string REPLAY_TAG = "Replay";
	public static readonly string PLAY_TAG = "Play";
	public static readonly string BACKWHEEL_TAG = "BackWheel";
	public static readonly string EXIT_TAG = "Exit";

	public static readonly string APP = "App";
	public static readonly string LEVELTEXT_TAG = "LevelText";
	public static readonly string MENU_OBJECTS = "MENU_OBJECTS";
	public static readonly string ENDLEVEL_OBJECTS = "ENDLEVEL_OBJECTS";
	public static readonly string AUTHORS_OBJECTS = "AUTHORS";
	public static readonly string OPTIONS_OBJECTS = "OPTIONS";
	/// <summary>
	/// FDLevel passes false to SetBannerAdsEnabled only while this group is listed as visible and
	/// ENDLEVEL_OBJECTS is not.
	/// </summary>
	public static readonly string GAMESCENE_OBJECTS = "_GameObjects";
	public static readonly string PACKS_OBJECTS = "Packs";
	public static readonly string LEVELS_OBJECTS = "LEVELS_OBJECTS"; 

	
	/// <summary>
	/// The path is relative to a Resources folder. FDLevel loads LEVEL_PATH + "/" + name for groups
	/// and LEVEL_PATH + "/" + pack + "/" + number for levels, e.g. Prefabs/Levels/Pack1/3.
	/// </summary>
	public static readonly string LEVEL_PATH = "Prefabs/Levels";

	public static readonly string FULL_LEVEL_PATH = "Resources/" + LEVEL_PATH;
}
