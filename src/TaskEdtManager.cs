/*
 * Holds the task editor's current task, part and node ids and task type as shared static state.
 * Its helpers build keys from those ids, remove an id from a dash-separated list, and check an id
 * against the range for the current task type.
 */
using UnityEngine;

public class TaskEdtManager  
{
	public static string curTaskId=string.Empty;
	public static string curPartId=string.Empty;
	public static string curNodeId=string.Empty;
	public static tasktype curTaskType;
	/// <summary>
	/// n chooses the depth: with task "101", part "1001", node "101" and num 2, n=3 gives
	/// "101_1001_101~2". Any n other than 1–3 gives an empty string.
	/// </summary>
	public static string GetKey(int n,int num){
		string tag=string.Empty;
		switch(n){
		case 1:
			tag=curTaskId+"~"+num;
			break;
		case 2:
			tag=curTaskId+"_"+curPartId+"~"+num;
			break;
		case 3:
			tag=curTaskId+"_"+curPartId+"_"+curNodeId+"~"+num;
			break;
		}
		return tag;
		
	}
	
	/// <summary>
	/// Every matching entry is removed and the trailing dash is trimmed: "1-2-3" without "2"
	/// becomes "1-3". Removing the only id gives an empty string.
	/// </summary>
	public static string delIds(string ids,string id){
		string[] idlist=ids.Split(new char[]{'-'});
		string newids=string.Empty;
		foreach(string i in idlist){
			if(i!=id){
				newids=newids+i+"-";
			}
		}
		if(newids!=string.Empty){
			newids=newids.Substring(0,newids.Length-1);
		}
		return newids;
		
	}
	//type=0  nodeid  type=1  partid  type=2  taskid
	public static bool IDRange(int type,string id)
	{
		// A type other than 0–2 leaves both bounds at 0, so only "0" passes. int.Parse throws on
		// text that is not a number.
		int min=0;
		int max=0;
		
		if(curTaskType==tasktype.zhuTask){
			if(type==0){
				min=TaskConfigure.zhuNodeIdMin;
				max=TaskConfigure.zhuNodeIdMax;
			}else if(type==1){
				min=TaskConfigure.zhuPartIdMin;
				max=TaskConfigure.zhuPartIdMax;
			}else if(type==2){
				min=TaskConfigure.zhuTaskIdMin;
				max=TaskConfigure.zhuTaskIdMax;
			}
			
		}else if(curTaskType==tasktype.branchTask){
			if(type==0){
				min=TaskConfigure.zhiNodeIdMin;
				max=TaskConfigure.zhiNodeIdMax;
			}else if(type==1){
				min=TaskConfigure.zhiPartIdMin;
				max=TaskConfigure.zhiPartIdMax;
			}else if(type==2){
				min=TaskConfigure.zhiTaskIdMin;
				max=TaskConfigure.zhiTaskIdMax;
			}
			
		}else{
			if(type==0){
				min=TaskConfigure.qiNodeIdMin;
				max=TaskConfigure.zhuNodeIdMax;
			}else if(type==1){
				min=TaskConfigure.qiPartIdMin;
				max=TaskConfigure.qiPartIdMax;
			}else if(type==2){
				min=TaskConfigure.qiTaskIdMin;
				max=TaskConfigure.qiTaskIdMax;
			}
		}
		
		int value=int.Parse(id);
		
		// Both bounds are inclusive: for a zhu task with type 2, "500" passes and "501" fails.
		if(value>max||value<min){
			return false;
		}
		
		return true;
	}
}
