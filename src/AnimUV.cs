/*
 * Scrolls this renderer's material texture offset over time along U, V or both, at a rate set by
 * speed.
 */
using UnityEngine;

public class AnimUV : MonoBehaviour {
	
	public float speed;
	public bool U;
	public bool V = true;
	public float offset;
	public Material mat;

	// Use this for initialization
	void Start () {

		mat = GetComponent<Renderer> ().material;

	}
	
	// Update is called once per frame
	void Update () {
	
		// The offset grows with elapsed time and is applied negated: speed 0.5 at 4 seconds gives
		// an offset of 2, shown as -2.
		offset = Time.time * speed;
		if( U &&  V){
			mat.mainTextureOffset = new Vector2(-offset , -offset);
		}
		else if( U ){
			mat.mainTextureOffset = new Vector2(-offset , 0) ;
		}
		else if( V ){
			mat.mainTextureOffset = new Vector2(0 , -offset) ;
		}


	}
}
