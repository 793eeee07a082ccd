using UnityEngine;

public class KratKeyCarrier : MonoBehaviour 
{
	public PackedSprite AgAnim;
	public PackedSprite AuAnim;
	public PackedSprite CuAnim;
	public PackedSprite FeAnim;
	public PackedSprite HgAnim;
	public PackedSprite PbAnim;
	public PackedSprite SnAnim;
	public PackedSprite KiwiAnim;
	public PackedSprite LesserAnim;
	public string type;
	public bool isKiwi;
	public KratSpriteManager kratSpriteManagerReference;

	void Awake()
	{
		// This hides every key sprite at spawn.
		SetKeyCarried("noKey");
	}

	void Update () 
	{
		//this statement is at the update just because the kiwi is not created when the script iss at the awake or strat function. 
		//level with kiwi created after this functions
		//if we create a kiwi outside the awake or start functions, we can put this code at the awake or start functions like the lesser buddy
		
		//if kiwi NOT holded
		if(kratSpriteManagerReference.objectHolding == MiniObjectHolder.MiniObject.empty)
		{
			KiwiAnim.GetComponent<MeshRenderer>().enabled = false;
		}
		//if kiwi holded
		else 
		{
			KiwiAnim.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	//use to be called from the kratspritemanager script
	public void DoTheAnimation(string Animname)
	{
		// Every sprite, hidden ones included, gets the same animation, so a sprite shown later is
		// already in step.
		AgAnim.DoAnim(Animname);
		AuAnim.DoAnim(Animname);
		CuAnim.DoAnim(Animname);
		FeAnim.DoAnim(Animname);
		HgAnim.DoAnim(Animname);
		PbAnim.DoAnim(Animname);
		SnAnim.DoAnim(Animname);

		KiwiAnim.DoAnim(Animname);
		LesserAnim.DoAnim(Animname);
	}

	public void SetKeyCarried(string Type)
	{
		type = Type;
		// Setting a key type only shows that sprite and never hides the one shown before. Only
		// "noKey" hides them, so switching keys needs "noKey" first. LesserAnim is never hidden
		// here.
		if(type == "Ag"){AgAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Au"){AuAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Cu"){CuAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Fe"){FeAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Hg"){HgAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Pb"){PbAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "Sn"){SnAnim.GetComponent<MeshRenderer>().enabled = true;}
		if(type == "noKey")
		{
			AgAnim.GetComponent<MeshRenderer>().enabled=false;
			AuAnim.GetComponent<MeshRenderer>().enabled=false;
			CuAnim.GetComponent<MeshRenderer>().enabled=false;
			FeAnim.GetComponent<MeshRenderer>().enabled=false;
			HgAnim.GetComponent<MeshRenderer>().enabled=false;
			PbAnim.GetComponent<MeshRenderer>().enabled=false;
			SnAnim.GetComponent<MeshRenderer>().enabled=false;
		}

	}
}
