//FightUIInterface.SetGameState 的参数: 0 opens a window (UI state), 3 goes back to the game (Normal)
public class GameState
{
	public const int DEADWINDOW = 0;
	public const int RUNNING = 3;
}
