// 任务区间比较结果: non-zero, CheckTaskQujianId returns 0 for no match
public class TaskEnums
{
	public enum TaskBetweenResults
	{
		Between = 1,
		Same = 2,
		EqualStart = 3,
		EqaulEnd = 4,
	}
}
