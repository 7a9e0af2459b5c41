/*
 * Singleton that builds and clears the playable level. CreateLevel loads the prefab named "Level_"
 * plus the number from Resources and instantiates it under a container. DistoryLevel removes the
 * container along with everything in it.
 */
using UnityEngine;

public class LevelOprater : MonoBehaviour {

	public GameObject LevelContainer;
	private static LevelOprater instance;
	public static LevelOprater Instance {
		get {
			return instance;
		}
	}
	
  	void Awake ()
	{
		instance = this;	
	}
	
    public void CreateLevel(int level)
    {
        // The container is created again here after DistoryLevel has destroyed it. Unity reports a
        // destroyed object as null.
        if (LevelContainer == null)
        {
            LevelContainer = new GameObject("LevelContainer");
            LevelContainer.transform.parent = this.transform;
        }
        GameObject levelTemplate = Resources.Load("Level_" + level.ToString()) as GameObject;
		GameObject levelCopy = Instantiate (levelTemplate) as GameObject;
		levelCopy.transform.parent = LevelContainer.transform;
	}
	
    public void DistoryLevel()
    {
        if (LevelContainer)
        {
            // Immediate destruction makes LevelContainer null right away. A CreateLevel in the
            // same frame, as in replay, then builds a fresh container instead of parenting the new
            // level to one that is about to vanish.
            DestroyImmediate(LevelContainer);
        }
        else
        {
            print("there is no LevelContainer");
        }
	}
}
