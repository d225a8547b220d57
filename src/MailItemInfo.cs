// 服务器邮件道具: a mall item the user owns and how many
public class MailItemInfo
{
	public int nID;
	public int nNum;
}
