/*
 * Loads assets from Resources through one lazily created shared instance; sprites come from
 * prefabs under "UI/", hint objects from prefabs under "Hint/".
 */
using UnityEngine;

public class ResourceManager
{
	public const string path = "UI/";
	public const string hintPath = "Hint/";

	public static ResourceManager instance=null;
	public static ResourceManager GetInstance(){
		if (instance == null) {
			instance = new ResourceManager();
		}
		return instance;
	}
	public Sprite GetSpriteByName(string name){
		// Throws if the prefab is missing or has no SpriteRenderer.
		return Resources.Load<GameObject> (path + name).GetComponent<SpriteRenderer>().sprite;
	}
	public GameObject GetObjByName(string name){
		return Resources.Load<GameObject> (name);
	}
	public GameObject GetHintObjByName(string name){
		return GetObjByName (hintPath + name);
	}
}
