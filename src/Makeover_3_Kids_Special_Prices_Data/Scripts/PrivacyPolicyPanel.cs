using UnityEngine;

public class PrivacyPolicyPanel : BasePanel 
{
	/**************************************************/
	// UNITY CALLBACKS
	// Use this for initialization
	void Start() 
	{

	}

	
	/**************************************************/
	// INCOMING CALLBACKS 
	public void OnOkButtonClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		// Closes this panel by popping it off the navigation stack.
		GameNavigationController.Instance.PopMenu();
	}
}
