/*
 * Holds, per parent, each child's prefab and local position, rotation and scale that
 * LoadingManager instantiates under it.
 */
using UnityEngine;

public class ParentManager : MonoBehaviour {
	[System.Serializable]
    public class ChildInfo {
        public Object prefab;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }
	public ChildInfo[] childsInfo;
}
