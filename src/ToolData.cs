/*
 * Plain holder of a scene setting, string id lists and a few numeric and boolean flags; it does no
 * work of its own.
 */
using System.Collections.Generic;

public class ToolData  
{
	public SceneName scenename;
	public string borthPos=string.Empty;
	public string showNpc=string.Empty;
	public string friendlyNpc=string.Empty;
	/// <summary>
	/// These lists start empty rather than null.
	/// </summary>
	public List<string> startTaskLst=new List<string>();
	public List<string> finishiTaskLst=new List<string>();	
	public List<string> jinengLst=new List<string>();	
	public List<string> itemLst=new List<string>();	
	public List<string> haoganLst=new List<string>();	
	public int yuanbao;	
	public bool wudi;	
	public bool miaoguai;	
	public bool huifuZC;
		
}
