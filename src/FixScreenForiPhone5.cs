using UnityEngine;

public class FixScreenForiPhone5 : MonoBehaviour {

	//the reference to all scrollable scrolls in menus, should be put here so theywill also be fixed
	public UIDraggablePanel[] AllPanals;

	// Use this for initialization
	void Start () {
		// Matches only these exact resolutions, in portrait orientation; every other screen keeps
		// its scale.
		if( Screen.width == 640 && Screen.height == 1136 ||// iphone 5
		   Screen.width == 320 && Screen.height == 568 ) {// iphone 5 half size for testing
			transform.localScale = new Vector3(0.845f,1,1);
			if(AllPanals!= null){
				// Panels are widened by the amount the root shrank: 1 - 0.845 adds 0.155 to each
				// panel's x scale.
				float diff = 1 - transform.localScale.x;
				for (int i = 0; i < AllPanals.Length; i++) {
					AllPanals[i].gameObject.transform.localScale = new Vector3(AllPanals[i].gameObject.transform.localScale.x + diff,AllPanals[i].gameObject.transform.localScale.y,AllPanals[i].gameObject.transform.localScale.z);

				}
			}
			Debug.Log("Screen width: " + Screen.width + " Screen Height: " + Screen.height+ " RUNNING IPHONE 5!");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
