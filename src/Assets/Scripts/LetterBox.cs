/*
 * Slides two letterbox bars in and out and steers the camera follow point during cutscenes. The
 * bars are the first two children, and Update writes their offsetActive each frame. While alive,
 * their z offsets close from plus or minus 1.5 times margin to plus or minus margin, and otherwise
 * they open back out, so with margin 20 each bar travels between 20 and 30. While alive, the
 * follow point eases toward the cutscene start plus KratCameraOffset, or toward destinyPosition
 * after GoToPoint. When not alive, it lerps on x and z back to the Player-tagged object.
 */
using UnityEngine;
using System.Collections;

public class LetterBox : MonoBehaviour 
{
	public bool alive = false;
	FollowTransformCamera LetterBox1;
	FollowTransformCamera LetterBox2;
	
	public GameObject KratFollowCameraPoint;
	GameObject KratReference;
	public Vector3 KratCameraOffset;
	
	public GUIText KratGUISpeechReference;
    public GUIText KratGUIThoughReference;
    public GUITexture skipMsg;
	public AnimationCurve skipFadeCurve;

    public bool isMovingKrat = false;
    public bool moveToPos;
    public Vector3 destinyPosition;
    public Vector3 cutsceneStartPosition;
    [SerializeField]
    private Animator tutorialAnimator;
	
	public float margin = 20.0f;
	public float cameraDistance = 58;
	public float letterBoxSpeed = 20;
	public float KratCameraSpeed = 10;
	public float TextGUINormalPosition = 0.717f; //Y 
	public float TextGUICutscenePosition = 0.465f; //Y

    public float destinySpeed = 1.0f;
    public float returnSpeed = 2.0f;
 
	void Start () 
	{
		LetterBox1 = transform.GetChild (0).GetComponent<FollowTransformCamera>();
		LetterBox2 = transform.GetChild (1).GetComponent<FollowTransformCamera>();
		KratReference = GameObject.FindGameObjectWithTag("Player");

		skipMsg.color = new Color(skipMsg.color.r, skipMsg.color.g, skipMsg.color.b, 0);
	}
	
	void Update () 
	{
        if (isMovingKrat)
        {
            // While set, the start position is refreshed each frame to the follow point's own
            // position.
            cutsceneStartPosition = KratFollowCameraPoint.transform.position;
        }

        // x and y are rewritten every frame, so only the z offset keeps state between frames.
        LetterBox1.offsetActive.x = 0;
        LetterBox1.offsetActive.y = cameraDistance;
        LetterBox2.offsetActive.x = 0;
        LetterBox2.offsetActive.y = cameraDistance;
		
		if(alive)
		{
            if (!moveToPos)
            {
                // The step is the remaining gap times deltaTime times speed, so the point slows as
                // it nears its target: at returnSpeed 2 and 60 frames per second, each frame
                // covers about a thirtieth of the gap.
                KratFollowCameraPoint.transform.Translate((cutsceneStartPosition + KratCameraOffset - KratFollowCameraPoint.transform.position) * Time.deltaTime * returnSpeed);
            }
            else
            {
                KratFollowCameraPoint.transform.Translate((destinyPosition - KratFollowCameraPoint.transform.position) * destinySpeed * Time.deltaTime);
            }


			if(LetterBox1.offsetActive.z > margin)
				LetterBox1.offsetActive.z -= letterBoxSpeed*Time.deltaTime;
			if(LetterBox2.offsetActive.z < -margin)
				LetterBox2.offsetActive.z += letterBoxSpeed*Time.deltaTime;
			
			// Clamp after stepping, since one step can carry a bar past the margin.
			if(LetterBox1.offsetActive.z < margin)
				LetterBox1.offsetActive.z = margin;
			if(LetterBox2.offsetActive.z > -margin)
				LetterBox2.offsetActive.z = -margin;
		}
		else
		{
			// y is kept as it is; only x and z follow the player.
			KratFollowCameraPoint.transform.position = new Vector3(Mathf.Lerp(KratFollowCameraPoint.transform.position.x,
                KratReference.transform.position.x,Time.deltaTime * returnSpeed), KratFollowCameraPoint.transform.position.y,
                Mathf.Lerp(KratFollowCameraPoint.transform.position.z, KratReference.transform.position.z,
                Time.deltaTime * returnSpeed));

			if(LetterBox1.offsetActive.z < margin + (margin/2))
				LetterBox1.offsetActive.z += letterBoxSpeed*Time.deltaTime;
			if(LetterBox2.offsetActive.z > -margin - (margin/2))
				LetterBox2.offsetActive.z -= letterBoxSpeed*Time.deltaTime;
	
			if(LetterBox1.offsetActive.z > margin + (margin/2))
				LetterBox1.offsetActive.z = margin + (margin/2);
			if(LetterBox2.offsetActive.z < -margin - (margin/2))
				LetterBox2.offsetActive.z = -margin - (margin/2);
		}
	}

    public void GoToPoint(Vector3 position, float speed)
    {
        destinyPosition = position;
        destinySpeed = speed;
        moveToPos = true;
    }

    public void ResetPosition()
    {
        moveToPos = false;
    }
	
    /// <summary>
    /// Records the follow point's current position as the place to return to while the bars are
    /// closed.
    /// </summary>
    public void ActivateLetterBox()
    {
        cutsceneStartPosition = KratFollowCameraPoint.transform.position;
        alive = true;
    }

    public void DeactivateLetterBox()
    {
        alive = false;
        moveToPos = false;
    }

	IEnumerator SkipMsg()
	{
		yield return new WaitForSeconds(2.5f);
		tutorialAnimator.SetTrigger ("Cancel");
	}
}
