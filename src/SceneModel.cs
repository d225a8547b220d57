// 场景模型控制节点: the scripted scene pieces ModelControlTask drives
public enum SceneModel
{
	/// <summary>
	/// Values run from 0 in declaration order, so inserting or reordering members shifts every
	/// later member's integer value.
	/// </summary>
	wxc_Qiao,
	lyz_Men,
	xiHuxd_Chuan,
	shaoLinSi_tiaoYa,
	TianRenJiaoHY_B001Fly,
	TianRenJiaoHY_B013Fly,
	TianRenJiaoZongTan_ZiBao,
	cuiyanmen_DouDong,
	RongJinZongBu_DouDong1,
	RongJinZongBu_DouDong2,
	NpcMove,
	TianRenJiaoZongTan_DaDou,
	CuiYanMen_MengJi,
	CuiYanMen_XuLi,
	CuiYanMen_XuZhong,
	RongJinZongBu_JiNeng3_JQ,
	RongJinZongBu_JiNeng4_JQ,
	WuLingZhen_XinHaoDan,
}
