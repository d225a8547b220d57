// 一项属性: base value plus the extra from equipment and buffs
public class Attribute
{
	public int nBaseValue;
	public int nExtraValue;

	public int GetBaseValue()
	{
		return nBaseValue;
	}

	public int GetExtraValue()
	{
		return nExtraValue;
	}
}
