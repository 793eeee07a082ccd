/*
 * Fades its mesh material's alpha in or out each frame, following Appear and Disappear messages.
 * currentAlpha moves as a 0 to 100 percentage at speedIn or speedOut per second and scales
 * startAlpha, so at 50 with a startAlpha of 0.8 the alpha is 0.4. Colour channels are kept as they
 * are.
 */
using UnityEngine;

public class PressEnter : MonoBehaviour {

	public  float currentAlpha;
	public  float startAlpha;
	bool    appearState = false;

	public float speedIn = 100.0f;
	public float speedOut = 200.0f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (appearState)
		{
			if (currentAlpha<100)
			{
				currentAlpha += speedIn * Time.deltaTime;
			}
			else
				currentAlpha = 100.0f;
		}
		else
		{
			if (currentAlpha>0)
			{
				currentAlpha -= speedOut * Time.deltaTime;
			}
			else
				currentAlpha = 0.0f;
		}
		setAlpha(startAlpha * currentAlpha/100);
	}

	void Appear()
	{
		appearState = true;
	}

	void Disappear()
	{	
		appearState = false;
	}

	public void setAlpha(float a)
	{
			gameObject.GetComponent<MeshRenderer>().material.color = new Color(gameObject.GetComponent<MeshRenderer>().material.color.r, gameObject.GetComponent<MeshRenderer>().material.color.g, gameObject.GetComponent<MeshRenderer>().material.color.b, a);		
	}
}
