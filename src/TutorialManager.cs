/*
 * Drives the tutorial by swapping SegmentsGenerator's categories for the lesson categories, then
 * putting the saved originals back when the tutorial is completed or cancelled. Init starts or
 * resumes the lessons, and ResetCurrentLesson rewinds to the player's current category, marking it
 * for replay on the next Init. The original categories are captured once in tempCategories, and
 * every restoring step reads them from there.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	static TutorialManager instance;
	public SegmentCategory[] lessons; //lessons categories to teach player about game controls and mechanics
	public SegmentCategory[] transitionCategory; // to exchange back and forth between lesson categories for the tutorial
	public SegmentCategory[] tempCategories; // to store default segment categories that need to be replayed after tutorial

	public static TutorialManager Instance{
		get{ 
			// Looked up by scene object name on first use and then cached; stays null if no object
			// with that name exists.
			if (instance == null) {
				GameObject singletonObj = GameObject.Find("TutorialManager");
				if(singletonObj != null){
					instance = singletonObj.GetComponent<TutorialManager>();
				}
			}
			return instance;
		}
	}

	//keeps track of which lesson player is currently on
	int currentLessonIndex=0;
	public int CurrentLessonIndex{
		get{ return currentLessonIndex;}
	}

	// Use this for initialization
	void Start () {
	
	}

	bool replayCurrentLesson = false;
	bool isInitializedOnce = false;

	internal void Init ()
	{
		// When ResetCurrentLesson has set the flag, this call keeps the chosen lesson index and
		// categories and only clears the flag.
		if (!replayCurrentLesson) {
						currentLessonIndex = 0;
		                 
						// Saving only on the first call keeps the first captured categories, even
						// if later calls find the lessons array already installed.
						if (!isInitializedOnce) {
								tempCategories = SegmentsGenerator.Instance.SegmentCategories;
								isInitializedOnce = true;
						}
						SegmentsGenerator.Instance.SegmentCategories = lessons;
				} else {	
						replayCurrentLesson = false;
				}

		GameManager.Instance.PlayerController.enablePlayerInput= true;
	}

	internal void ResetCurrentLesson() {
	    currentLessonIndex = SegmentsGenerator.Instance.CurrentCategoryIndex;
        // Falls back to the generator's category index, and a name match with the player's current
        // category overrides it.
        for (int i = 0; i < SegmentsGenerator.Instance.SegmentCategories.Length; i++) {
            Debug.Log("CurrentPlayerCategory" + SegmentsGenerator.Instance.CurrentPlayerCategory.Name +":SegmentCategories:" + SegmentsGenerator.Instance.SegmentCategories[i].Name);
            if (SegmentsGenerator.Instance.CurrentPlayerCategory.Name == SegmentsGenerator.Instance.SegmentCategories[i].Name) {
                currentLessonIndex = i;
                break;
            }
        }
	    replayCurrentLesson = true;
	    SegmentsGenerator.Instance.Reset();
	    if (SegmentsGenerator.Instance.CurrentCategoryIndex == 0) {
	       SegmentsGenerator.Instance.pagodaStartSegment.gameObject.SetActiveRecursively(true);
	    }
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnLessonCompleted(){


	}

	internal void TutorialCompleted()
	{
		GameManager.Instance.tutorialAlreadyRunning =  false;
		MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively(false);
		SegmentsGenerator.Instance.SegmentCategories = tempCategories;
		// The index is cleared before InitCategories so the restored categories start from their
		// first entry.
		SegmentsGenerator.Instance.CurrentCategoryIndex = 0;
		SegmentsGenerator.Instance.InitCategories();

		DataManager.Instance.FirstTimeTutorialCompleted();
		GameManager.Instance.SwitchToNormalGame();

		MenuManager.Instance.TutorialReactivated = false;
		CutSceneCameraScript.instance.PagodaSegmentExit("Player");

	}

	public bool tutorialCancelled = false;

	internal void TutorialCancelled ()
	{
		MenuManager.Instance.hudRef.SkipTutorialBtn.SetActive(false);
		MenuManager.Instance.hudRef.DisableObjectsNotNeeded();
		// Categories are restored, and tutorialCancelled raised, only when originals were saved;
		// the category index is left unchanged.
		if (tempCategories != null && tempCategories.Length > 0) {
						SegmentsGenerator.Instance.SegmentCategories = tempCategories;
						tutorialCancelled = true;
				}
		GameManager.Instance.tutorialAlreadyRunning = false;
		GameManager.Instance.PlayerController.DistanceTravelled =0;
	}

	#region UI
	
	public void SkipTutorial(){
		
		TutorialCompleted();
		
	}
	#endregion 
}
