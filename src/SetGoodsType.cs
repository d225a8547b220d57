// 物品节点的操作
public enum SetGoodsType
{
	/// <summary>
	/// Values run from 0 in declaration order, so reordering shifts them.
	/// </summary>
	GetGoods,
	DeductGoods,
	SetBlood,
	AddExp,
	UseGood,
}
