using System;
using System.Globalization;

//表格数据的读取帮助
public static class GameData
{
	// A table cell or text as an int: Excel numbers, "-1", "12.0"; null, "" or text read as 0
	public static int ReadInt(object o)
	{
		if (o == null || o is DBNull)
		{
			return 0;
		}
		if (o is int)
		{
			return (int)o;
		}
		if (!(o is string) && o is IConvertible)
		{
			return Convert.ToInt32(o, CultureInfo.InvariantCulture);
		}
		string str = o.ToString().Trim();
		int n;
		if (int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
		{
			return n;
		}
		double d;
		if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d >= int.MinValue && d <= int.MaxValue)
		{
			return (int)d;
		}
		return 0;
	}

	//给物品名字添加颜色: a first "G" or "B" is a quality code, stripped and shown as a colour
	public static string GetItemName(string szName)
	{
		if (string.IsNullOrEmpty(szName))
		{
			return string.Empty;
		}
		string str = szName.Substring(0, 1);
		string nameStr = szName.Substring(1);
		if (str == "G")
		{
			return "[96ff00]" + nameStr + "[-]";
		}
		if (str == "B")
		{
			return "[00DEFF]" + nameStr + "[-]";
		}
		return "[ffffff]" + szName + "[-]";
	}
}
