/*
 * Shows a role's name sprite. SetCurrBitMapName finds the id in roleIDList and uses the sprite at
 * the same index; for example, 10300 gives "bb_0024". Unknown ids leave the sprite unchanged.
 * InitAwake must run first.
 */
using UnityEngine;

public class UIBitMapName : MonoBehaviour 
{
	private UISprite bitMapSp;
	private string[] mapNameList = {"bb_0019","bb_0022","bb_0024","bb_0021","bb_0023"};
	private int[] roleIDList = {10100,10200,10300,10400,10500};
	public void InitAwake() {
        bitMapSp = transform.Find("NameSprite").GetComponent<UISprite>();
    }

    public void SetCurrBitMapName(int id) {
        for (int i = 0; i < roleIDList.Length; i++) {
            if (roleIDList[i] == id)
            {
                bitMapSp.spriteName = mapNameList[i];
                bitMapSp.MakePixelPerfect();
                break;
            }
        }
    }
}
