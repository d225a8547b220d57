/*
 * Static name tables with no logic. The four string arrays list the bundles
 * AssetManager.LoadGlobalRes preloads into constPool, each array read from its own StreamingAssets
 * folder, and the two dictionaries map a scene name to a camera bundle name and a level bundle
 * name. Each name is used as it stands to build a file path of the form folder/name.ABdata, so an
 * entry must match its file name exactly.
 */
using System.Collections.Generic;

public class GlobalBundleMgr {
	/*这里存放一些要对外引用的称量。
	一类是完全不会从一个包卸载、也不会从另一个包加载的资源，一点蔓个A001的贴图
	另一类是要卸载再加载读取到的资源，保存bundle的名字
	
	所有文件名全部要求是小写
	*/
	
	//-------------------------------------------
	#region 一类：存放那些，完全只在初始化时加载（也就是完全最存在的buffer）
	//继续细分。这里存放那些，完全只在初始化时加载（也就是完全最存在的buffer）的名字，主角贴图和通用环境的物体
	//存放的是贴图的bundle名字
	public static string[] GlobalEffect = {
		"diaoluo_E", "bingdong_E", "gongfangyiti", "huifuxiaoguo",
		"huixue_E","sangong_E","shengji_E","shouji_H","shoujibiao_H","shoujiChi_H",
		"shoujidao_H", "shoujidaonpc_H", "shoujidu_H", "shoujijian_H","shoujijiannpc_H",
		"shoujiXiao_H","yangxing_E","yinxing_E", "duxing_E", "hunyuan_E",
		"yunxuan_E", "xuanzhongdiren_E", "xuanzhongyoujun_E", "yangchen_E"};
	
	/// <summary>
	/// Read from the Character folder and stored under the RoleTexture type; since the names are in
	/// constPool, queryConstAsset returns them for any type.
	/// </summary>
	public static string[] A001BodyTexture = 
	{ 
		"A001_body01","A001_body01_1","A001_body01_2", "A001_body01_3", "A001_body01_4"
	};


    /// <summary>
    /// Read from the Sound folder. A sound missing here can still be served by queryConstAsset if
    /// queryNormalAsset has loaded it into normalPool.
    /// </summary>
    public static string[] GlobalSound = 
    {
        "biaoqianqiehuan_S", "chushougoumai_S", "dakaijiemian_S", "dianjibiaoti_S", "dianjigouxuan_S",
        "guanbijiemian_S", "jueseqiehuan_S", "qiehuanjiemian_S", "qiehuanjneigong_S", "renwuditu_S",
        "shubiaofangzhi_S", "shubiaonianlian_S", "shubiaoxiangying_S", "tanchuerjikuang_S","yzhg0618",
        "AoJianJiangHu"
    };

    /// <summary>
    /// Read from the Weapon folder. queryConstAsset has no normalPool fallback for the Weapon type,
    /// so a weapon name absent from this list always answers null there.
    /// </summary>
    public static string[] GlobalWeapon =
    {
        "101_R", "102_R", "201_R", "202_R", "301_R", "302_R", "401_R", "402_R", "501_R", "502_R",
        "1000_R", "1110_R", "1111_R", "1112_R", "1113_R", "1114_R", "1115_R", "1116_R", "1117_R", "1118_R",
        "1119_R", "1120_R", "1121_R", "1122_R", "1123_R", "1130_R", "1131_R", "1132_R", "1133_R", "1134_R",
        "1140_R", "1141_R", "1142_R", "1143_R", "1144_R", "1150_R", "1151_R", "1152_R", "1153_R", "1154_R", 
        "1155_R","1156_R"
    };

	#endregion
	
	
	//-------------------------------------------
	#region 二类：场景镜头，当前大场景镜头和小场景，镜头和关卡在加载完就都释放了
	//Camera个和Level两个包的名字，所有场景都引用他们对应场景的bundle。这两个bundle都是在进入当前场景后释放掉的。

	public static Dictionary<string, string> SceneCameraDic = new Dictionary<string, string>()
	{
		{"BaiYaoMen","CameraBYM"}, 
		{"BaiYaoMenKeFang","CameraBYMSN"},
		{"CuiYanMen","CameraCYM"},
		{"GuanYinTangCun","CameraGYTC"},
		{"HangZhouFenDuo","CameraHZFD"},
		{"HanTan","CameraHT"},
		{"HuaBeiGuanDao","CameraHBGD"},
		{"KuJing", "CameraKJ"},
		{"LinAn","CameraLA"},
		{"LinAnJiaoWai","CameraLAJW"},
		{"langXieshan","CameraLXS"},
		{"LuoYingZhen","CameraLYZ"},
		{"NanJiang01","CameraNJ1"},
		{"NanJiang02","CameraNJ2"},
		{"RongJinZongBu", "CameraRJZB"},
		{"ShaoLinSi","CameraSLS"},
		{"SongShanShanDao","CameraSSSD"},
		{"SanYuanLou","CameraSYL"},
		{"TianRenJiaoDiGong", "CameraTRJDG"},
		{"TianRenJiaoHouYuan", "CameraTRJHY"},
		{"TianRenJiaoHouYuan_FB", "CameraTRJHYFB"},
		{"TianRenJiaoLaoFang", "CameraTRJLF"},
		{"TianRenJiaoShiNei", "CameraTRJSN"},
		{"TianRenJiaoZongTan", "CameraTRJZT"},
		{"TianRenJiaoZongTan_FB", "CameraTRJZTFB"}, 
		{"WuDuJiao", "CameraWDJ"},
		{"WuLingShan", "CameraWLS"},
		{"WuLingZhen", "CameraWLZ"},
		{"WuXianChi", "CameraWXC"},
		{"XiChunLou", "CameraXCL"},
		{"XiHuXiaoDao", "CameraXHXD"},
		{"XiJianZhuang", "CameraXJZ"},
		{"XiJianZhuangLaoFang", "CameraXJZLF"},
		{"XiNanGuanDao", "CameraXNGD"},
		{"YueXiangLou", "CameraYXL"},
		{"YW_TianRenJiaoHouYuan", "CameraTRJHYYW"},
		{"YW_TianRenJiaoZongTan", "CameraTRJZTYW"},
		
	};
	
	/// <summary>
	/// Keys match those of SceneCameraDic, and values are level bundle names. A collection
	/// initializer calls Add, which throws on a duplicate key when the class is first used, so each
	/// scene name may appear once.
	/// </summary>
	public static Dictionary<string, string> SceneLevelDic = new Dictionary<string, string>()
	{
		{"BaiYaoMen","LevelBYM"}, 
		{"BaiYaoMenKeFang","LevelBYMKF"},
		{"CuiYanMen","LevelCYM"},
		{"GuanYinTangCun","LevelGYTC"},
		{"HangZhouFenDuo","LevelHZFD"},
		{"HanTan","LevelHT"},
		{"HuaBeiGuanDao","LevelHBGD"},
		{"KuJing", "LevelKJ"},
		{"LinAn","LevelLA"},
		{"LinAnJiaoWai","LevelLAJW"},
		{"langXieshan","LevelLXS"},
		{"LuoYingZhen","LevelLYZ"},
		{"NanJiang01","LevelNJ1"},
		{"NanJiang02","LevelNJ2"},
		{"RongJinZongBu", "LevelRJZB"},
		{"ShaoLinSi","LevelSLS"},
		{"SongShanShanDao","LevelSSSD"},
		{"SanYuanLou","LevelSYL"},
		{"TianRenJiaoDiGong", "LevelTRJDG"},
		{"TianRenJiaoHouYuan", "LevelTRJHY"},
		{"TianRenJiaoHouYuan_FB", "LevelTRJHYFB"},
		{"TianRenJiaoShiNei", "LevelTRJSN"},
		{"TianRenJiaoLaoFang", "LevelTRJLF"},
		{"TianRenJiaoZongTan", "LevelTRJZT"},
		{"TianRenJiaoZongTan_FB", "LevelTRJZTFB"}, 
		{"WuDuJiao", "LevelWDJ"},
		{"WuLingShan", "LevelWLS"},
		{"WuLingZhen", "LevelWLZ"},
		{"WuXianChi", "LevelWXC"},
		{"XiChunLou", "LevelXCL"},
		{"XiHuXiaoDao", "LevelXHXD"},
		{"XiJianZhuang", "LevelXJZ"},
		{"XiJianZhuangLaoFang", "LevelXJZLF"},
		{"XiNanGuanDao", "LevelXNGD"},
		{"YueXiangLou", "LevelYXL"},
		{"YW_TianRenJiaoHouYuan", "LevelTRJHYYW"},
		{"YW_TianRenJiaoZongTan", "LevelTRJZTYW"},
		
	};
	#endregion
	
}
