using UnityEngine;

public static class DestroyObj {

	public static void ClearChildren(Transform parent) {
		for (int i = 0; i < parent.childCount; i++) {
			Object.Destroy(parent.GetChild(i).gameObject);
		}
	}
}
