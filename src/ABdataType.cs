// 资源包类型: decides the folder and the pool of a bundle
public enum ABdataType
{
	Anim = 0,
	CgMovie = 1,
	Character = 2,
	Effect = 3,
	MiniMap = 4,
	RoleTexture = 5,
	SceneCamera = 6,
	SceneLevel = 7,
	SceneModel = 8,
	Sound = 9,
	Talk = 10,
	Weapon = 11,
}
