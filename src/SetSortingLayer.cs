/*
 * Applies a sorting layer and order chosen in the inspector to this object's renderer at start.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour {

    public string sortingLayerName;
    public int sortingOrder = 0;

	// Use this for initialization
	void Start ()
    {
        renderer.sortingLayerName = sortingLayerName;
        renderer.sortingOrder = sortingOrder;
	}

}
