/*
 * Builds the level-selection grid once and refreshes it each time the view is shown. Start creates
 * 24 buttons and records their parts in a shared list, in level order. InitData then shows each
 * level as locked, or as open with 0 to 3 stars taken from its saved record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the parts of one level button that InitData changes.
/// </summary>
public class ButtonData
{
	public tk2dTextMesh textTM;
	public tk2dSprite btnBackGround;
	public tk2dClippedSprite levelstar;
}

public class LevelChoseMng : MonoBehaviour {

	/// <summary>
	/// These clip windows differ only in their x offset. Sliding the window off the star strip
	/// hides more of it, from the full strip at 0 to none at 1.
	/// </summary>
	Rect noStar;
	Rect oneStar;
	Rect twoStar;
	Rect threeStar;
	
	public GameObject Button_Prefab;
	public Transform BtnsContainer;
	/// <summary>
	/// Index i holds the button for level i+1, because Start adds the buttons in level order.
	/// </summary>
	public static List<ButtonData> ButtonList;

	public GameObject shopObj;

    void Awake()
    {
        noStar = new Rect (1, 0, 1, 1);
        oneStar = new Rect (-0.65f, 0, 1, 1);
        twoStar = new Rect (-0.3f, 0, 1, 1);
        threeStar = new Rect (0, 0, 1, 1);
        ButtonList = new List<ButtonData>();
    }

    /// <summary>
    /// On the first enable the list is still empty, because Start has not run yet. Start therefore
    /// calls InitData again after building the buttons.
    /// </summary>
    void OnEnable()
    {
        SoundMng.Instance.Play(SoundMng.soundName.bg_enter);
        SoundMng.Instance.Stop(SoundMng.soundName.bg_main);
        InitData();
    }

    void Start()
    {
		int number = 0;
		float y = 2.43f;
		float x = -3.54f;
        // The grid has 4 rows of 6 buttons. x is incremented before use, so the columns sit at
        // -2.54 through 2.46 and the rows at y 2.43, 1.19, -0.05 and -1.29.
        for (int i = 0; i < 4; i++) {
            for (int j = 0; j < 6; j++) {
				x++;
				number++;
				GameObject newBtn = Instantiate (Button_Prefab, new Vector3(x,y,0), Quaternion.identity) as GameObject;
				newBtn.transform.parent = BtnsContainer.transform;
				newBtn.name = "Level" + number.ToString ();

                ButtonData data = new ButtonData();
				data.textTM = newBtn.GetComponentInChildren<tk2dTextMesh> ();
                // btnLevel later parses this text back as the level id.
                data.textTM.text = number.ToString();

				data.btnBackGround = newBtn.GetComponentInChildren<tk2dSprite> ();
				data.levelstar = newBtn.GetComponentInChildren<tk2dClippedSprite>();
				ButtonList.Add (data);
			}
			x = -3.54f;
			y -= 1.24f;
		}
        InitData();
	}
	
	void InitData() {
		for (int i = 0; i < ButtonList.Count; i++) {
			int levelId = i + 1;
            if (PersistenceData.GetisLevelLocked(levelId))
            {
				ButtonList[i].btnBackGround.SetSprite("locked");
				ButtonList[i].levelstar.renderer.enabled = false;
				ButtonList[i].textTM.renderer.enabled = false;
			}
			else
			{
				ButtonList[i].btnBackGround.SetSprite("open");
				ButtonList[i].levelstar.renderer.enabled = true;
				ButtonList[i].textTM.renderer.enabled = true;

				int record = PersistenceData.GetRecordInLevel(levelId);
				// Worked case: a record of 45 gives two stars. Records of 51 or more give three, 2
				// to 30 give one, and 0 or 1 give none.
				if (record > 50)
				{
					ButtonList[i].levelstar.ClipRect = threeStar;
				}
				else if (record > 30)
				{
					ButtonList[i].levelstar.ClipRect = twoStar;
				}
				else if (record > 1)
				{
					ButtonList[i].levelstar.ClipRect = oneStar;
				}
				else
				{
					ButtonList[i].levelstar.ClipRect = noStar;
				}
			}
		}
	}
	
	void BtnClick_shop() {
		shopObj.SetActive (true);
	}
}
