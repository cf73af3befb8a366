using UnityEngine;

public static class ICTools {

	/// <summary>
	/// Instantiates prefab under parent, keeping the prefab's local position, rotation and scale.
	/// </summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
