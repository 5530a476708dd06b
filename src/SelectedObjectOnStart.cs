using UnityEngine;

public class SelectedObjectOnStart : MonoBehaviour 
{
	public GameObject selectedObject;					//the object to select as selected (an object with buttons) so player can use control stick to navigate it.

	void Start () 
	{
	
	}
	
	//if the polled selected object is null or is not active - select our object
	void Update () 
	{
		// Every frame, an empty or inactive selection is replaced so a controller always has
		// something to navigate. This also switches NGUI to the controller scheme.
		if (UICamera.selectedObject == null || !NGUITools.GetActive(UICamera.selectedObject))
		{
			UICamera.currentScheme=UICamera.ControlScheme.Controller;
			UICamera.selectedObject = selectedObject;
		}
	}
}
