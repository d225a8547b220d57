// 物品附加属性: one attribute change of an item (negative = damage)
[System.Serializable]
public class AttributeAddInfo
{
	public AttributeType eAttrType = AttributeType.None;
	public int nAttrValue;
}
