using UnityEngine;

/// <summary>
/// Hands out free copies from the NoGameObjectPools on its object.
/// </summary>
public class NoPool : MonoBehaviour 
{
	/// <summary>
	/// The first inactive copy from the pool of the prefab named inPrefabName, or null when none is
	/// free. The caller activates it.
	/// </summary>
	public GameObject Get ( string inPrefabName )
	{
		foreach ( NoGameObjectPool pool in GetComponents<NoGameObjectPool>() )
		{
			if ( pool.mPrefab.name == inPrefabName )
			{
				foreach ( GameObject copy in pool.gameObjects )
				{
					if ( ! copy.activeSelf )
					{
						return copy;
					}
				}
			}
		}

		return null;
	}
}
