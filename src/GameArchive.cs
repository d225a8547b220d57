using System;

//一个存档文件的内容 (BinaryFormatter)
[Serializable]
public class GameArchive
{
	public ArchiveShowData showData;
}
