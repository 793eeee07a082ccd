/*
 * Keeps the camera rig's parent across scene loads and sets ProCamera2D follow smoothness per
 * scene: zero in SU_WOODS, restored in SU_R10. The rig is destroyed when FINAL_ROLHA or
 * MENU_SCREEN_REBUILD loads.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
public class PersistCamera : MonoBehaviour {
	
	bool parentpersist;
	ProCamera2D proCam2d;
	float cameraSmoothness = 0.1f;
	
	void Start () 
	{
		proCam2d = GetComponent<ProCamera2D>();
		// Only the vertical value is captured, replacing the 0.1 default; TurnOnSmoothness and the
		// SU_R10 case restore both axes from it.
		cameraSmoothness = proCam2d.VerticalFollowSmoothness;
	}
	void Update ()
	{
		if(!parentpersist)
		{
			// The flag makes DontDestroyOnLoad run only once.
			parentpersist = true;
			DontDestroyOnLoad(transform.parent);
		}
	}
	void TurnOffSmoothness()
	{
		proCam2d.HorizontalFollowSmoothness = 0.0f;
		proCam2d.VerticalFollowSmoothness = 0.0f;
	}
	void TurnOnSmoothness()
	{
		proCam2d.HorizontalFollowSmoothness = cameraSmoothness;
		proCam2d.VerticalFollowSmoothness = cameraSmoothness;
	}
	void OnLevelWasLoaded()
	{
		if( Application.loadedLevelName == "FINAL_ROLHA" || Application.loadedLevelName == "MENU_SCREEN_REBUILD")
			Destroy(transform.parent.gameObject);

		else if( Application.loadedLevelName =="SU_WOODS")
		{
			proCam2d.HorizontalFollowSmoothness = 0.0f;
			proCam2d.VerticalFollowSmoothness = 0.0f;
		}
		else if( Application.loadedLevelName =="SU_R10")
		{
			proCam2d.HorizontalFollowSmoothness = cameraSmoothness;
			proCam2d.VerticalFollowSmoothness = cameraSmoothness;
		}
	}
		
}
