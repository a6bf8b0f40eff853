/*
 * Extension methods that activate a transform and reset its local position, rotation and scale;
 * reparent attaches the transform to a new parent first, so the reset is relative to that parent.
 */
using UnityEngine;

public static class ExtensionMethods {

	public static void ResetTrans(this Transform trans){
		trans.gameObject.SetActive(true);
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = new Vector3(1, 1, 1);
	}

	public static void reparent(this Transform trans, Transform parent){
		trans.gameObject.SetActive(true);
		trans.parent = parent;

		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = new Vector3(1, 1, 1);
	}


}
