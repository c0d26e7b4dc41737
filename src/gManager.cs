/*
 * Runs the game's flow. A click with no game over starts play, fades the title out and then the
 * chameleon, tongue and slider sprites in, and spawns the first flies and a mushroom. iTween
 * ValueTo callbacks write the alphas into fields, and Update copies them onto the sprites every
 * frame. The tongue component lowers nbFlies on each catch; when it falls below 1, Update pulls
 * the tongue back through pivot and spawns a new wave. Setting isGameOver during play fades the
 * chameleon group out and the game-over sprite in, after which a click quits.
 */
using UnityEngine;

public class gManager : MonoBehaviour {
	public GameObject mushSlomo;
	public GameObject fly;
	public GameObject luciole;
	public GameObject leaves;
	public GameObject pivot;
	public GameObject title;
	public GameObject chameleon;
	public GameObject tongue;
	public GameObject slider;
	public GameObject tongueTip;
	public GameObject sliderArc;
	public GameObject gameOver;
	public GameObject camera;
	public float gameSpeed;
	public bool isPlaying;
	public bool isGameOver;

	
	private int level;
	/// <summary>
	/// Flies left in the current wave; the tongue component decrements it and Update checks it.
	/// </summary>
	public int nbFlies;
	private float timer;
	private float titleAlpha;
	private float alphaCameleon= 0f;
	private float alphaGameOver =0f;
	private pivot Pivot;
	/// <summary>
	/// Catches made during one tongue extension; the tongue component raises it and pivot resets it
	/// to 0 once the tongue is back.
	/// </summary>
	public int scoreCombo = 0;

	void Awake() {
 		gameSpeed = 1;
 		scoreCombo = 0;
		isPlaying = false;
		titleAlpha = 1; 
		alphaCameleon = 0;
		alphaGameOver = 0;
		Pivot = pivot.GetComponent<pivot>();
		// Integer Random.Range excludes its maximum, so this gives 3, 4 or 5; being nonzero keeps
		// Update from spawning a wave before play starts.
		nbFlies = Random.Range(3, 6);
		isGameOver = false;
	}

	// Use this for initialization
	void Start () {
		level = 0;
		timer = 2.0f;
	}

	// Update is called once per frame
	void Update () {
		// Only the alpha of each sprite is replaced here: the title takes titleAlpha, the
		// chameleon group alphaCameleon and the game-over sprite alphaGameOver.
		title.GetComponent<SpriteRenderer>().color = new Vector4(title.GetComponent<SpriteRenderer>().color.r,title.GetComponent<SpriteRenderer>().color.g,title.GetComponent<SpriteRenderer>().color.b,titleAlpha);
		chameleon.renderer.material.color = new Vector4(chameleon.renderer.material.color.r, chameleon.renderer.material.color.g, chameleon.renderer.material.color.b, alphaCameleon);
		sliderArc.GetComponent<SpriteRenderer>().color = new Vector4(sliderArc.GetComponent<SpriteRenderer>().color.r,sliderArc.GetComponent<SpriteRenderer>().color.g,sliderArc.GetComponent<SpriteRenderer>().color.b,alphaCameleon);
		tongue.GetComponent<SpriteRenderer>().color = new Vector4(tongue.GetComponent<SpriteRenderer>().color.r,tongue.GetComponent<SpriteRenderer>().color.g,tongue.GetComponent<SpriteRenderer>().color.b,alphaCameleon);
		slider.GetComponent<SpriteRenderer>().color = new Vector4(slider.GetComponent<SpriteRenderer>().color.r,slider.GetComponent<SpriteRenderer>().color.g,slider.GetComponent<SpriteRenderer>().color.b,alphaCameleon);
		tongueTip.GetComponent<SpriteRenderer>().color = new Vector4(tongueTip.GetComponent<SpriteRenderer>().color.r,tongueTip.GetComponent<SpriteRenderer>().color.g,tongueTip.GetComponent<SpriteRenderer>().color.b,alphaCameleon);
		gameOver.GetComponent<SpriteRenderer>().color  = new Vector4(gameOver.GetComponent<SpriteRenderer>().color.r,gameOver.GetComponent<SpriteRenderer>().color.g,gameOver.GetComponent<SpriteRenderer>().color.b,alphaGameOver);
		// Runs once per game over because isPlaying is cleared right after; the 1 to 0.01 fade
		// goes through TweenedAlphaGameOver and its completion chains showGameOver.
		if(isGameOver && isPlaying == true){
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0.01f, "time", 3f,  "onupdate", "TweenedAlphaGameOver", "oncomplete", "showGameOver",
												 "loop", "none", "easeType", "easeOutQuint")  );
			isPlaying = false;
		}
		if (Input.GetMouseButtonDown(0) && isPlaying == false)
		{	
			// Quits only once the game-over sprite has fully faded in to alpha 1; until then a click
			// after game over does nothing.
			if(gameOver.GetComponent<SpriteRenderer>().color.a == 1 && isGameOver == true){
				Application.Quit();
			}
			else if(isGameOver == false){
				isPlaying = true;
				iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0, "time", 3f,  "onupdate", "TweenedAlpha", "oncomplete", "showChameleon",
														 "loop", "none", "easeType", "easeOutQuint")  );
				chameleon.SetActive(true);
				startLevel(0);
			}
		}
		// The wave is cleared, so an extended tongue is retracted and 3 to 5 flies, one mushroom
		// and one luciole are spawned.
		if(nbFlies < 1){
			
			// The tongue is pulled back only when it sits exactly at pivot's extended size.
			if(tongue.transform.localScale.x == Pivot.tongueSize){
				Pivot.returnTongue();
				// Mirrors the Space return path, blocking input until pivot's completion callback
				// clears isMoving.
				Pivot.isMoving = true;
				Pivot.isLaunch = false;
			}
			nbFlies = Random.Range(3, 6);
			GenerateFlies(nbFlies);
			GenerateMushrooms(1);
			GenerateLucioles(1);
		}
	}

	/// <summary>
	/// Two tweens share this. While titleAlpha is nonzero it fades the title; once it is 0, later
	/// updates drive the chameleon group until the game is over, when the game-over fade takes it.
	/// </summary>
	void TweenedAlpha(float newValue)
	{
		if(titleAlpha == 0 ){
			if(isGameOver == false){
				alphaCameleon = newValue;
			}
		}
		else{
		titleAlpha = newValue;
		}
	}
	
	/// <summary>
	/// Sends the value to alphaCameleon while that is nonzero and to alphaGameOver once it is 0, so
	/// one callback serves both the chameleon fade-out and the game-over fade-in.
	/// </summary>
	void TweenedAlphaGameOver(float newValue)
	{
		if(alphaCameleon != 0)
		{
		alphaCameleon = newValue;
		}
		else{
			alphaGameOver = newValue;
		}
	}
	
	void TweenedAlphaNewGame(float newValue)
	{
		alphaGameOver = newValue;
	}
	
	/// <summary>
	/// Runs when the title fade completes; titleAlpha is then 0, so this 0 to 1 tween reaches
	/// alphaCameleon through TweenedAlpha.
	/// </summary>
	void showChameleon()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 3f,  "onupdate", "TweenedAlpha", "oncomplete", "showMenu",
												 "loop", "none", "easeType", "easeOutQuint")  );
	}

	void showMenu()
	{
	}
	
	/// <summary>
	/// Fades the game-over sprite in; once its alpha reaches 1, a click quits.
	/// </summary>
	void showGameOver()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1f, "time", 3f,  "onupdate", "TweenedAlphaGameOver", 
													"loop", "none", "easeType", "easeOutQuint")  );
	}
	/// <summary>
	/// Opens play with a smaller first wave of 1 or 2 flies and one mushroom.
	/// </summary>
	void startLevel(int level){

		nbFlies = Random.Range(1, 3);
		GenerateMushrooms(1);
		GenerateFlies(nbFlies);
	}

	void GenerateMushrooms(int nbMush){
		for (int i = 0; i < nbMush; i++) {	
			// Mushrooms stack 2 units apart from y = -3 (i = 0 gives -3, i = 1 gives -1) at a
			// random x between 8.2 and 8.6.
			float posy = (i*2)-3;
			float posx = Random.Range(8.2f,8.6f);
			float rotationZ = Random.Range(0.4f,0.7f);
		  	Instantiate(mushSlomo, new Vector3(posx, posy, 0), new Quaternion(transform.localRotation.x, transform.localRotation.y, rotationZ, transform.localRotation.w));
	  	}
	}

	void GenerateFlies(int nbFlies){

		for (int i = 0; i < nbFlies; i++) {	
			// With integer ranges x is 0 to 5 and y is 2 or 3; each fly then moves by a random
			// offset and back in a pingpong loop lasting 3 or 4 seconds.
			float posx = Random.Range(0, 6);
			float posy = Random.Range(2, 4);
			GameObject newFly = Instantiate(fly, new Vector3(posx, posy, -0.5f), Quaternion.identity) as GameObject;
			// The direction 0 to 3 picks the offset ranges; every case moves down by 2 to 5 units
			// and differs only in horizontal drift.
			int direction = Random.Range(0, 4);
			if(direction == 0){
				iTween.MoveBy(newFly, iTween.Hash("x", Random.Range(-6f, 2f),"y", Random.Range(-5f, -2f),"looptype", "pingpong", "time", Random.Range(3, 5), "easeType", "easeInOutQuad"));
			}
			if(direction == 1){
				iTween.MoveBy(newFly, iTween.Hash("x", Random.Range(-6f, 2f),"y", Random.Range(-5f, -2f),"looptype", "pingpong", "time", Random.Range(3, 5), "easeType", "easeInOutQuad"));
			}
			if(direction == 2){
				iTween.MoveBy(newFly, iTween.Hash("y", Random.Range(-5f, -2f),"x", Random.Range(-1.0f, 1.0f), "looptype", "pingpong", "time", Random.Range(3, 5), "easeType", "easeInOutQuad"));
			}
			if(direction == 3){
				iTween.MoveBy(newFly, iTween.Hash("y", Random.Range(-5f, -2f),"x", Random.Range(-3.0f, -4.0f), "looptype", "pingpong", "time", Random.Range(3, 5), "easeType", "easeInOutQuad"));
			}
	  	}
	}
	
	void GenerateLucioles(int nbLucioles){
		for (int i = 0; i < nbLucioles; i++) {	
			// With integer ranges x is always -3 and y is -3 to 2; the luciole then bobs up by 1
			// to 3 units in a pingpong loop.
			float posx = Random.Range(-3, -2);
			float posy = Random.Range(-3, 3);
			GameObject newLuciole = Instantiate(luciole, new Vector3(posx, posy, -0.5f), Quaternion.identity) as GameObject;
			int direction = Random.Range(0, 4);
			iTween.MoveBy(newLuciole, iTween.Hash("y", Random.Range(1.0f, 3.0f), "looptype", "pingpong", "time", Random.Range(3, 5), "easeType", "easeInOutQuad"));
	  	}
	}
}
