using UnityEngine;

public class moveLight : MonoBehaviour {
	public GameObject gameManager;
	private gManager manager;
	// Use this for initialization
	void Start () {
		manager = gameManager.GetComponent<gManager>();
		// Slides 10 units along x and back forever, 15 seconds each way.
		iTween.MoveBy(gameObject, iTween.Hash("x", 10.0f, "looptype", "pingpong", "time", 15, "easeType", "easeInOutQuad"));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
