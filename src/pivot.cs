/*
 * Aims and fires the chameleon's tongue. The object swings between -16 and 16 degrees on z through
 * RotateTo tweens whose completions start each other. Space launches the tongue at the current
 * angle by tweening its x scale to tongueSize, and a second Space shrinks it back. isMoving blocks
 * Space while a 0.2-second scale tween runs, and the completion callbacks clear it; the return
 * also resets the combo and restores time scale and blur.
 */
using UnityEngine;

public class pivot : MonoBehaviour {

	public bool isLaunch;
 	private float launchPosition;
 	private float tongueScale;
 	private float sliderRotationAngle;
 	public float tongueSize;
	private float tongueInitialSize;
	public bool isMoving;
	public bool stretchTongue;

	public GameObject tongue;
	public GameObject slider;
	public GameObject cameleon;
	public GameObject tongueTip;
	public GameObject sliderArc;
	public GameObject light;
	public GameObject gameManager;
	public gManager manager;
	public Sprite cam1;
	public Sprite cam2;


	// Use this for initialization
	void Start () {
		sliderRotationAngle = 16f;
		tongueSize = 0.92f;
		tongue.SetActive(false);
		stretchTongue = true;
		isLaunch = false;
		manager = gameManager.GetComponent<gManager>();
		// The width set in the scene is the size the tongue returns to.
		tongueInitialSize = tongue.transform.localScale.x;
		moveDownSlider();
	}
	
	// Update is called once per frame
	void Update () {
		if(manager.isPlaying == true){
			if (Input.GetKeyDown(KeyCode.Space) ){
	
				// isLaunch tells which half of the launch and return cycle comes next.
				if(!isLaunch && !isMoving)
				{
					isMoving = true;
					isLaunch = true;
					launchPosition = gameObject.transform.eulerAngles.z;
					tongue.transform.eulerAngles = new Vector3(tongue.transform.eulerAngles.y, tongue.transform.eulerAngles.y, launchPosition);
					launchTongue();
					slider.SetActive(false);
					tongue.SetActive(true);
					cameleon.GetComponent<SpriteRenderer>().sprite = cam1;
				}
				else if (isLaunch && !isMoving)
				{
					isMoving = true;
					isLaunch = false;
					returnTongue();
					cameleon.GetComponent<SpriteRenderer>().sprite = cam2;
				}
			}
			// tongueScale is written only by TweenedScale, so the tongue's width follows the
			// running tween.
			tongue.transform.localScale = new Vector3(tongueScale, tongue.transform.localScale.y, tongue.transform.localScale.z);
		}
 	}

   public void moveDownSlider(){
 		iTween.RotateTo(gameObject, iTween.Hash("z", -1 * sliderRotationAngle, "time", 1.5f,"oncomplete", "moveUpSlider", "easetype", "easeInOutQuad"));
 	}

   public void moveUpSlider(){
   		iTween.RotateTo(gameObject, iTween.Hash("z", sliderRotationAngle, "time", 1.5f,"looptype", "none", "oncomplete", "moveDownSlider", "easetype", "easeInOutQuad"));
	}
	
	void launchTongue()
 	{
 		setScaleFromTo(tongue.transform.localScale.x,  tongueSize);
 	}

	public void returnTongue(){
  		setScaleFromTo(tongueSize, tongueInitialSize);
  	}
  	
  	void setScaleFromTo(float from, float to){
  		// Only the return targets the starting size, so only its completion resets the combo and
  		// ends slow motion.
  		if(to == tongueInitialSize){
  		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", 0.2f,   "onupdate", "TweenedScale", "loop", "none", "easeType", "easeInQuint",
													"oncomplete", "setSpaceAndCombo")  );
		}
		else{

  		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", 0.2f,   "onupdate", "TweenedScale", "loop", "none", "easeType", "easeInQuint",
													"oncomplete", "setSpace")  );
		}
	}

	public void setSpace(){
		isMoving = false;
	}
	public void setSpaceAndCombo(){
		isMoving = false;
		manager.scoreCombo = 0;
		slider.SetActive(true);
		Time.timeScale = 1.0f;
		GameObject.Find("Main Camera").GetComponent<MotionBlur>().blurAmount = 0.2f;
	}
	
	void TweenedScale(float newValue)   
    {
        tongueScale = newValue;
    }
}
