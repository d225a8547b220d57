using UnityEngine;

//游戏状态: Init until the data has loaded; the UI and input code ask it what they may do
public class GameStateManager : MonoBehaviour
{
	public enum GameState
	{
		None,
		Init,
		Normal,
		Fighting,
		Talking,
		UI,
		PopUI,
		ModalUI,
		CG,
		ChangeScene,
		Saving
	}

	private GameState currState = GameState.Init;

	public GameState getCurrState()
	{
		return currState;
	}

	public void setCurrState(GameState state)
	{
		currState = state;
	}
}
