/*
 * Writes Time.time every frame into the float property named mPropertyName, so that material value
 * keeps rising over time.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Material/NoScrollMaterial")]
public class NoScrollMaterial :MonoBehaviour{
    public string mPropertyName;
    private Material mMaterial;

    private void Awake() {
        // Renderer.material makes a per-object copy, which OnDestroy destroys.
        mMaterial = gameObject.GetComponent<Renderer>().material;

        if(mMaterial == null) {
            Debug.Log("Material doesn't exist on renderer!");
        }
    }

    private void OnDestroy() {
        Destroy(mMaterial);
    }

    private void Update() {
        mMaterial.SetFloat(mPropertyName, Time.time);
    }
}
