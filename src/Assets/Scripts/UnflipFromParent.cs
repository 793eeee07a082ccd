using UnityEngine;

public class UnflipFromParent : MonoBehaviour {
	
	private float originalScale;
	
	// Use this for initialization
	void Start () {
		originalScale = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		// The child's x sign follows the parent's, so their product, the world facing, stays
		// constant. Mathf.Sign(0) is 1.
		transform.localScale = new Vector3(originalScale * Mathf.Sign(transform.parent.localScale.x), transform.localScale.y, transform.localScale.z);
	}
}
