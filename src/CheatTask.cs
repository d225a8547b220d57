/*
 * Adds a test task from an id typed as three digits, a dash and four digits. StartAddTask
 * validates the text with TaskIdCheck, splits it at the dash, passes both parts to the task
 * manager as an unfinished or a finished task, and then shows a prompt. InitAwake must run before
 * the other methods, since they all use the input it finds.
 */
using UnityEngine;

public class CheatTask : MonoBehaviour
{
    private UIInput taskInput;//任务编辑ID

    public void InitAwake()
    {
        taskInput = transform.FindChild("TaskInput").GetComponent<UIInput>();
    }

    public void InitStart()
    {
        taskInput.defaultText = string.Empty;
    }

    /// <summary>
    /// 添加不同类型的任务
    /// </summary>
    /// <param name="index">0：添加没有完成的任务  1：已经完成的任务</param>
    public void StartAddTask(int index = 0)
    {
        // Any index other than 1 adds an unfinished task. Empty text fails the check, and because
        // of the else-if below it shows no error.
        if (TaskIdCheck(taskInput.text))
        {
            string[] arr = taskInput.text.Split('-');
            string prompt = string.Empty;
            if (index == 1)
            {
                Main.taskMgr.AddTestFinishTask(arr[0], arr[1]);
                prompt = "添加已完成任务成功!";
            }
            else
            {
                Main.taskMgr.AddTestTask(arr[0], arr[1]);
                prompt = "添加任务成功!";
            }

            FightUIInterface.ShowPromptText(prompt, (int)ColorStyle.White, 2f);
        }
        else if (taskInput.text != string.Empty)
        {
            FightUIInterface.ShowPromptText("编辑任务ID错误", (int)ColorStyle.White, 2f);
        }
    }

    public void InitData()
    {
        taskInput.text = string.Empty;
        InitStart();
    }

    /// <summary>
    /// 检查任务ID输入是否正确
    /// </summary>
    private bool TaskIdCheck(string id)
    {
        //string id 001-0018
        string[] arr = id.Split('-');

        // Only the first two parts are checked and used, so input with a third dash-separated part
        // still passes if those two are valid.
        if (arr.Length < 2)
        {
            return false;
        }

        if (arr[0].Length != 3 || !isIntNum(arr[0]))
        {
            return false;
        }

        if (arr[1].Length != 4 || !isIntNum(arr[1]))
        {
            return false;
        }

        if (id == string.Empty)
        {
            return false;
        }

        return true;
    }

    private bool isIntNum(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsDigit(c))
            {
                return false;
            }
        }

        if (text == string.Empty)
        {
            return false;
        }

        return true;
    }
}
