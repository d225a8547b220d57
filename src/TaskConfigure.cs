/*
 * Static settings shared by the task editor and the test tool. They cover ID ranges for the zhu,
 * zhi and qi task kinds, which TaskEdtManager.IDRange picks by task type, as well as digit
 * lengths, the player id, character names and ids, weather and camera-distance labels, and a
 * mapping from character id strings to FavorabilityType. The label arrays are filled from
 * Main.languageMgr when the type initialises, so the language manager must be usable before any
 * static field here is first read.
 */
using UnityEngine;

public class TaskConfigure  
{
	/// <summary>
	/// IDRange treats both bounds as inclusive. Task ids 101–500, 501–800 and 801–999 do not
	/// overlap, while part and node ranges are the same for every kind.
	/// </summary>
	public  static int zhuTaskIdMin=101;
	public static int zhuTaskIdMax=500;	
	public static int zhuPartIdMin=1001;
	public static int zhuPartIdMax=9999;	
	public static int zhuNodeIdMin=101;
	public static int zhuNodeIdMax=999;
	
	public static int zhiTaskIdMin=501;
	public static int zhiTaskIdMax=800;	
	public static int zhiPartIdMin=1001;
	public static int zhiPartIdMax=9999;	
	public static int zhiNodeIdMin=101;
	public static int zhiNodeIdMax=999;

	public static int qiTaskIdMin=801;
	public static int qiTaskIdMax=999;	
	public static int qiPartIdMin=1001;
	public static int qiPartIdMax=9999;	
	public static int qiNodeIdMin=101;
	public static int qiNodeIdMax=999;
	
	public static string playerId="10100";
	
	/// <summary>
	/// These lengths match the digit counts of the largest task id (999) and part id (9999).
	/// </summary>
	public static int tasklen=3;
	public static int partlen=4;	

	public static string curTaskId;
	public static string curTaskIdAtPartLst;
	    
    
    /// <summary>
    /// White blended 30 percent of the way toward blue.
    /// </summary>
    public static Color zicolor = Color.Lerp (Color.white, Color.blue, 0.3f);
	//角色名字
	public static string[] zjname={"YeLvQing","XiaWeiXue","WenSiJiu","ZhaoHeXian","YangBuFan","ZhuHe","ZhuZhan","LangDang"};
	/// <summary>
	/// Ids pair with zjname by index, so id 1 goes with "YeLvQing".
	/// </summary>
	public static int[] zjid={1,2,3,4,5,6,7,8};
	//天气值
    
    public static string[] WeatherName = {"None",Main.languageMgr.GetText("LiMing"),Main.languageMgr.GetText("ZhongWu"),Main.languageMgr.GetText("HuangHun"),Main.languageMgr.GetText("YinTian"),Main.languageMgr.GetText("YinYu"),
        Main.languageMgr.GetText("LeiYu"),Main.languageMgr.GetText("CanYue"),Main.languageMgr.GetText("ManYue"),Main.languageMgr.GetText("SuYue"),Main.languageMgr.GetText("XinMo") };
	/// <summary>
	/// Ids pair with WeatherName by index; id 0 is "None".
	/// </summary>
	public static int[] WeatherId={0,1,2,3,4,5,6,7,8,9,10};
	//镜头距离
    public static string[] cameraDistance = { Main.languageMgr.GetText("jin"), Main.languageMgr.GetText("zhong"), Main.languageMgr.GetText("yuan"), Main.languageMgr.GetText("jiyuan")};
	
	/// <summary>
	/// Maps "1" through "8" to a character's favorability type; any other string, including null,
	/// gives None.
	/// </summary>
	public static FavorabilityType GetFavorabilityType(string type)
	{
		FavorabilityType zjtype=FavorabilityType.None;
		switch(type){
		case "1":
			zjtype=FavorabilityType.YeLvQing;
			break;
		case "2":
			zjtype=FavorabilityType.XiaWeiXue;
			break;
		case "3":
			zjtype=FavorabilityType.WenSiJiu;
			break;
		case "4":
			zjtype=FavorabilityType.ZhaoHeXian;
			break;
		case "5":
			zjtype=FavorabilityType.YangBuFan;
			break;
		case "6":
			zjtype=FavorabilityType.ZhuHeZhi;
			break;
		case "7":
			zjtype=FavorabilityType.ZhuZhanZhi;
			break;
		case "8":
			zjtype=FavorabilityType.LangDangZhi;
			break;
		}
		return zjtype;
  }
}
