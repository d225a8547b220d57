// 任务种类: main line, side line, chance encounter
public enum tasktype
{
	zhuTask,
	branchTask,
	qiyuTask,
}
