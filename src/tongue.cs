/*
 * Scores what the tongue touches and shows the score every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class tongue : MonoBehaviour {
	public GameObject gameManager;
	public Text scoreText;
	private int score;
	private gManager manager;
	// Use this for initialization
	void Start () {
		manager = gameManager.GetComponent<gManager>();
		score = 0;
	}
	
	// Update is called once per frame
	void Update () {
		scoreText.text = score.ToString();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// A mushroom halves game speed and raises blur until pivot restores both when the tongue
		// returns.
		if (col.gameObject.tag == "MushSlo") {
			Time.timeScale = 0.5f;
			GameObject.Find("Main Camera").GetComponent<MotionBlur>().blurAmount = 0.92f;
			Destroy(col.gameObject);
		}
		else if (col.gameObject.tag == "fly") {
			// The combo rises before scoring, so the k-th catch in one extension scores k: three
			// flies give 1 + 2 + 3 = 6.
			manager.scoreCombo++;
			score+=1*manager.scoreCombo;
			manager.nbFlies--;
			Debug.Log(manager.nbFlies);
			Destroy(col.gameObject);
		}
		// Sets game over only once and restores normal time and blur.
		if (col.gameObject.tag == "luciole" && !manager.isGameOver) {
			manager.isGameOver = true;
			GameObject.Find("Main Camera").GetComponent<MotionBlur>().blurAmount = 0.2f;
			Time.timeScale = 1.0f;
			Destroy(col.gameObject);
		}
	}	
}
