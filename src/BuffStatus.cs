// 角色身上的一个Buff, as the HUD lists it (RoleStatus.arrBuff)
public class BuffStatus
{
	public int nBuffID;

	public BuffStatus(int i_nBuffID)
	{
		nBuffID = i_nBuffID;
	}
}
