/*
 * Opens a level only when its number label is visible, which LevelChoseMng shows for unlocked
 * levels. It parses the label as the level id, then switches to the main view and builds the
 * level.
 */
using UnityEngine;

public class btnLevel : MonoBehaviour {

	public tk2dSprite btnBG;
	public tk2dTextMesh textTM;
	public tk2dClippedSprite starSprite;

	void OnBtnClick ()
	{
		if (textTM.renderer.enabled) {
            int id = int.Parse(textTM.text);
			GlobelData.levelInGame = id;
			ViewMng.Instance.ViewChange (ViewMng.ViewNames.ChoseLevel, ViewMng.ViewNames.MainGame);
			LevelOprater.Instance.CreateLevel (id);
		} else {
            print("Locked");
		}
	}
}
