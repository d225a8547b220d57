/*
 * Shows every finished task part in two labels: for each part, one line of its task and part title
 * and one line of its text, matched by position.
 */
using UnityEngine;

/// <summary>
/// 已完成任务列表: the title and text of each finished task part.
/// </summary>
public class FinishTaskManage : MonoBehaviour
{
	private UILabel titleLabel;
	private UILabel msgLabel;

	public void InitAwake()
	{
		titleLabel = transform.Find("TaskTitle").GetComponent<UILabel>();
		msgLabel = transform.Find("TaskMsg").GetComponent<UILabel>();
	}

	public void Display()
	{
		string titles = string.Empty;
		string msgs = string.Empty;
		foreach (TaskSaveData sd in Main.taskMgr.GetFinishTaskSave())
		{
			titles += Main.languageMgr.GetText(sd.taskTitle) + " " + Main.languageMgr.GetText(sd.partTitle) + "\n";
			msgs += Main.languageMgr.GetText(sd.partMsg) + "\n";
		}
		// TrimEnd drops the last newline; with no finished parts, both labels end up empty.
		titleLabel.text = titles.TrimEnd('\n');
		msgLabel.text = msgs.TrimEnd('\n');
	}
}
