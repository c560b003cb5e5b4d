/*
 * Creates mCount inactive copies of mPrefab in Awake and exposes them through gameObjects; it does
 * not hand them out or take them back.
 */
using UnityEngine;

public class NoGameObjectPool : MonoBehaviour 
{
	// ///////////////////////////////////////////////////////// //
	// Types
	// ///////////////////////////////////////////////////////// //
	public enum FindType
	{
		kPrefabName,
		kGameObjectName
	}

	// ///////////////////////////////////////////////////////// //
	// Fields
	// ///////////////////////////////////////////////////////// //
	
	public GameObject mPrefab;
	public int mCount;
	
	private GameObject[] mGameObjects;

	public GameObject[] gameObjects { get { return mGameObjects; } }
	
	void Awake ()
	{
		mGameObjects = new GameObject[mCount];
		
		for ( int i = 0 ; i < mCount ; ++i)
		{
			mGameObjects[i] = (GameObject)Instantiate ( mPrefab );
			// Renaming drops the "(Clone)" suffix that Instantiate adds, so the copies carry the
			// prefab's name.
			mGameObjects[i].name = mPrefab.name;
			mGameObjects[i].SetActive ( false );
		}
	}
}
