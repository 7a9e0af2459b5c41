/*
 * Debug harness: on wake it sets the score to 55, gives two keys and writes zero lock flags for
 * levels 2 to 24. While alive it listens for GameOver and runs a quicksort check once, and the
 * Delete, 1, 2 and 3 keys clear prefs, unlock all levels, play music and print level 3's record.
 */
using UnityEngine;

public class TestControler : MonoBehaviour {
	public GameObject choseLevel;
	// Use this for initialization
	void Awake () {
		GlobelData.scoreInGame = 55;
		PersistenceData.NumberOfKey = 2;
		for (int i = 2; i < 25; i++) {
			PlayerPrefs.SetInt ("isLocked" + i.ToString (), 0);
		}
	}
	void Start()
	{
		GameEventMng.GameOver += testRegister;
		TestQuickSort();
	}
	void OnDestroy()
	{
		GameEventMng.GameOver -= testRegister;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Delete)) {
			PlayerPrefs.DeleteAll ();
			print ("DeletePlayerPrefs");
		}
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			Debug.Log("unlock");
			for (int i = 1; i < 25; i++)
			{
				PersistenceData.UnLockedLevel(i);
			}
			// Toggling the object off and on makes its components' OnDisable and OnEnable run, so
			// the level chooser can redraw.
			choseLevel.SetActive (false);
			choseLevel.SetActive (true);
		}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			print ("Enter!");
			SoundMng.Instance.Play(SoundMng.soundName.bg_main);
		}
		if (Input.GetKeyDown (KeyCode.Alpha3)) {
			int levelStat = PersistenceData.GetRecordInLevel(3);
			print(levelStat);
		}
	}

	private void testRegister()
	{
		print("GameOver");
	}

	public void QuickSort(int[] a,int startIndex,int endIndex)
	{
		if(startIndex > endIndex)
		{
			return;
		}
		int pivort = Partion(a,startIndex,endIndex);
		QuickSort (a, startIndex, pivort - 1);
		QuickSort (a, pivort + 1, endIndex);
	}

	/// <summary>
	/// Lomuto partition: the last element is the pivot, smaller-or-equal values move left, and the
	/// pivot's final index is returned.
	/// </summary>
	public int Partion(int[] a,int startIndex, int endIndex)
	{
		int temp = 0;
		int i = startIndex - 1;
		int pivort = a[endIndex];
		for(int j = startIndex;j < endIndex ;j++)
		{
			if(a[j] <= pivort)
			{
				temp = a[i + 1];
				a[i + 1] = a[j];
				a[j] = temp;
				i++;
			}
		}
		temp = a[i + 1];
		a[i + 1] = a[endIndex];
		a[endIndex] = temp;
		return i +1;
	}


	private void TestQuickSort()
	{

		int[] a = new int[]{12,2,1,5,6,11,76};
		print(string.Empty);
		// Only indices 1 to 5 are sorted: {12,2,1,5,6,11,76} becomes {12,1,2,5,6,11,76}.
		QuickSort (a, 1, 5);
		for(int i =0; i < a.Length; i++)
		{
			print(a[i]);
		}
	}
}
