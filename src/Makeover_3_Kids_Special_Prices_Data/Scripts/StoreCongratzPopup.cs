/*
 * Congratulations popup that fades out through TweenAlpha five seconds after Start and pops itself
 * one second later.
 */
using UnityEngine;

public class StoreCongratzPopup : BasePanel 
{

	// Use this for initialization
	void Start () 
	{
		Invoke("HidePopup",5);
	}

	void HidePopup()
	{
		gameObject.GetComponent<TweenAlpha>().PlayForward();
		Invoke("PopPanel",1);
	}

	void PopPanel()
	{
		GameNavigationController.Instance.PopMenu();
	}
}
