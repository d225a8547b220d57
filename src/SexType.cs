// 性别限制: None = usable by all
public enum SexType
{
	None = 0,
	Male = 1,
	Female = 2,
}
