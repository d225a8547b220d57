/*
 * Saved state of one chest, kept by id in TreasureBoxManager's per-scene tables.
 */
using System;

//宝箱存档
[Serializable]
public class TreasureBoxArchive
{
	public int id;
	public bool isOpen;
	public bool isTask;
}
