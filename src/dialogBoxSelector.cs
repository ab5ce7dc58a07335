/*
 * Hides both assigned dialog boxes at start; openLevelDialogBox then shows the level box and keeps
 * the main box hidden.
 */
using UnityEngine;

[System.Serializable]
public class dialogBoxSelector : MonoBehaviour
{
	public GameObject  levelDBox ;
	public GameObject  MainDBox ;	
	
	void  Start (){
		levelDBox.SetActive(false);
		MainDBox.SetActive(false);
	}
	
	void  Update (){
	
	}
	
	public void  openLevelDialogBox (){
		levelDBox.SetActive(true);
		MainDBox.SetActive(false);
	}
}
