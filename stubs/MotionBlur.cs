// Stand-in for Standard Assets' MotionBlur image effect: a component holding blurAmount only;
// the blurring itself is renderer work and is not done here.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
	public float blurAmount;
}
