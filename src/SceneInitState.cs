//场景初始化状态: Init until the scene's bundles are loaded and EnterScene has run
public enum SceneInitState
{
	Init,
	Finish
}
