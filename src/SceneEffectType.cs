/// <summary>
/// Kinds of floating number shown over an actor in the scene.
/// </summary>
public enum SceneEffectType
{
	AddExp,
	AddNum,
	CutNum,
	BaoJi,
	LevelUp,
	ShanBi,
}
