/*
 * Copies the inspector's Layer and Order onto this object's Renderer sorting, in the editor and at
 * runtime; SetAboveParent takes the parent's layer and draws one order above it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OrderAndLayer : MonoBehaviour {
	public int Layer;
	public int Order;

	void Start () {
		OnValidate();
	
	}

	void OnValidate () {
		GetComponent<Renderer>().sortingOrder = Order;
		GetComponent<Renderer>().sortingLayerID = Layer;
	}

	[ContextMenu("SetAboveParent")]
	public void SetAboveParent () {
		Renderer parentRenderer = transform.parent.GetComponent<Renderer>();
		if(parentRenderer){
			Layer = parentRenderer.sortingLayerID;
			Order = parentRenderer.sortingOrder+1;
			OnValidate();
		}
	}
}
