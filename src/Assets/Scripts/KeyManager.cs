/*
 * Keeps one saved record per door key type in keyList (room, transform, holding guard) and
 * rebuilds the scene's keys from those records whenever a level loads. On load, each key object
 * not following Krat is destroyed. Before that, if the key's record still has the sentinel room
 * "null", its transform and the level name are copied into the record. Keys are then spawned for
 * records naming this level, or one hidden carried key for a "withKrat" record. The M_ methods
 * rewrite records as keys change hands, each finding its record by type through GetKeyInMyVision.
 */
using UnityEngine;
using System.Runtime.Serialization;

public class KeyManager : MonoBehaviour 
{
	public GameObject keyPrefab;
	
	[System.Serializable]
	public class KeyInMyVision : ISerializable
	{
		public DoorKey.Type type;
		public SaveManager.SerVector3 serPosition;
		public SaveManager.SerQuaternion serRotation;
		public SaveManager.SerVector3 serScale;
		public string roomName;
		public int guardId;
		
		public KeyInMyVision(){}
		
		public KeyInMyVision(SerializationInfo info, StreamingContext ctxt)
		{
			type = (DoorKey.Type)info.GetValue( "type", typeof(DoorKey.Type) );
			
			serPosition = (SaveManager.SerVector3)info.GetValue( "serPosition", typeof(SaveManager.SerVector3) );
			serRotation = (SaveManager.SerQuaternion)info.GetValue( "serRotation", typeof(SaveManager.SerQuaternion) );
			serScale = (SaveManager.SerVector3)info.GetValue( "serScale", typeof(SaveManager.SerVector3) );
			
			roomName = (string)info.GetValue( "roomName", typeof(string) );
			
			guardId = (int)info.GetValue( "guardID" , typeof(int));
		}
		
		/// <summary>
		/// Builds an unplaced record. roomName "null" is the sentinel that makes the next level
		/// load capture the key's scene transform, and guardId -1 means no guard holds it.
		/// </summary>
		public KeyInMyVision (DoorKey.Type tp)
		{
			type = tp;
			roomName = "null";
			serPosition = new SaveManager.SerVector3();
			serRotation = new SaveManager.SerQuaternion();
			serScale = new SaveManager.SerVector3();
			guardId = -1;
			
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("type", type);
			
			info.AddValue("serPosition", serPosition);
			info.AddValue("serRotation", serRotation);
			info.AddValue("serScale", serScale);
			
			info.AddValue("roomName", roomName);
			
			info.AddValue("guardID", guardId);
		}
		
		
	}
	
	/// <summary>
	/// Lookups return the first record whose type matches, so any later record with the same type
	/// is never read or updated.
	/// </summary>
	public KeyInMyVision[] keyList;
	
	/// <summary>
	/// Refilled by tag: "DoorKey" on load and in M_RegisterMeGuard, but "KeyWithMe" in
	/// M_RegisterMeKrat, so GetKeyInRoom searches whichever set was found last.
	/// </summary>
	public GameObject[] keysInRoom;
	public KeyInMyVision currKeyInVision;
	
	/// <summary>
	/// The guardId values stored in records are indexes into this array.
	/// </summary>
	public GameObject[] guardsInRoom;

	public KratAttackArea kratAttackAreaReference;
	public KratKeyCarrier kratKeyCarrierReference;

	void Start () 
	{
	}
	
	void OnLevelWasLoaded ()
	{
		guardsInRoom = GameObject.FindGameObjectsWithTag("Guard");
		
		
		keysInRoom = GameObject.FindGameObjectsWithTag("DoorKey");
		
		foreach(GameObject k in keysInRoom)
		{
			if(k.GetComponent<DoorKey>().isFollowingKrat == false)
			{
				currKeyInVision = GetKeyInMyVision(k.GetComponent<DoorKey>().type);
		
				// Only a record still at "null" takes the placed transform. Otherwise the scene
				// copy is just destroyed, so a key already moved or taken elsewhere does not come
				// back at its placed spot.
				if(currKeyInVision.roomName == "null")
				{
					currKeyInVision.roomName = Application.loadedLevelName;
					currKeyInVision.serPosition = new SaveManager.SerVector3(k.transform.position);
					currKeyInVision.serRotation = new SaveManager.SerQuaternion(k.transform.rotation);
					currKeyInVision.serScale = new SaveManager.SerVector3(k.transform.localScale);
					Destroy (k);
				}
				else
				{	
					Destroy(k);
				}
			}
		}
			
		foreach(KeyInMyVision k in keyList)
		{
		if(k.roomName == Application.loadedLevelName)
			{
				GameObject p = Instantiate(keyPrefab,k.serPosition.toVec3(), k.serRotation.toQuat()) as GameObject;
				
				p.GetComponent<DoorKey>().type = k.type;
				// Moves the key onto its guard by the index M_GuardGotKey stored, which assumes
				// guardsInRoom has the same order and length as when that index was taken.
				if(k.guardId != -1)
				{
					p.transform.position = guardsInRoom[k.guardId].transform.position;
				}
			}
			else if(k.roomName == "withKrat" && kratAttackAreaReference.isCarringKey == false)
			{
				kratAttackAreaReference.isCarringKey = true;
				GameObject p = Instantiate(keyPrefab,k.serPosition.toVec3(), k.serRotation.toQuat()) as GameObject;
				p.GetComponent<DoorKey>().type = k.type;
				p.GetComponent<DoorKey>().isFollowingKrat = true;
				// The carried key is hidden (its mesh and its first child's renderer) and retagged
				// "KeyWithMe", so "DoorKey" searches skip it.
				p.GetComponent<MeshRenderer>().enabled = false;
				p.transform.GetChild(0).gameObject.renderer.enabled = false;
				p.tag = "KeyWithMe";
				
				kratAttackAreaReference.currentKey = p;
				kratKeyCarrierReference.SetKeyCarried(k.type.ToString());
				p.transform.parent = GameObject.Find("OverLord").transform;
			}
		}		
	}
	
	/// <summary>
	/// Linear search that returns null when no record has the type. Every caller uses the result
	/// without a check, so each key type in play needs a record in keyList.
	/// </summary>
	KeyInMyVision GetKeyInMyVision(DoorKey.Type type)
	{
		foreach(KeyInMyVision k in keyList) 
		{
			if(k.type == type)
				return k;
		}
		return null;
	}
	
	DoorKey GetKeyInRoom(DoorKey.Type type)
	{
		foreach(GameObject k in keysInRoom)
		{
			if(k.GetComponent<DoorKey>().type == type)
				return k.GetComponent<DoorKey>();
		}
		return null;
	}
	
	/// <summary>
	/// Refreshes keysInRoom first, because keys may have been spawned or destroyed since load. It
	/// then stores the level name and transform of the first scene key of this type and clears
	/// guardId.
	/// </summary>
	void M_RegisterMeGuard (DoorKey.Type type)
	{
		keysInRoom = GameObject.FindGameObjectsWithTag("DoorKey");
		
		DoorKey currKeyInRoom = GetKeyInRoom(type);
		KeyInMyVision currKey = GetKeyInMyVision(type);
		
		currKey.roomName = Application.loadedLevelName;
		currKey.serPosition = new SaveManager.SerVector3(currKeyInRoom.transform.position);
		currKey.serRotation = new SaveManager.SerQuaternion(currKeyInRoom.transform.rotation);
		currKey.serScale = new SaveManager.SerVector3(currKeyInRoom.transform.localScale);
		currKey.guardId = -1;
	}
	
	/// <summary>
	/// Same as M_RegisterMeGuard, but it reads the carried key, found through the "KeyWithMe" tag
	/// given to it when spawned.
	/// </summary>
	void M_RegisterMeKrat (DoorKey.Type type)
	{
		keysInRoom = GameObject.FindGameObjectsWithTag("KeyWithMe");
		
		DoorKey currKeyInRoom = GetKeyInRoom(type);
		KeyInMyVision currKey = GetKeyInMyVision(type);
		
		currKey.roomName = Application.loadedLevelName;
		currKey.serPosition = new SaveManager.SerVector3(currKeyInRoom.transform.position);
		currKey.serRotation = new SaveManager.SerQuaternion(currKeyInRoom.transform.rotation);
		currKey.serScale = new SaveManager.SerVector3(currKeyInRoom.transform.localScale);
		currKey.guardId = -1;
	}

	/// <summary>
	/// With room "LIMBO" the record is neither treated as unplaced nor spawned, except in a level
	/// with that exact name.
	/// </summary>
	void M_Limbo (DoorKey.Type type)
	{
		KeyInMyVision currKey = GetKeyInMyVision(type);
		
		currKey.roomName = "LIMBO";
		currKey.guardId = -1;
	}
	
	/// <summary>
	/// Back at the sentinel, the next load of a level with a scene key of this type recaptures that
	/// key's placed transform.
	/// </summary>
	void M_Null (DoorKey.Type type)
	{
		KeyInMyVision currKey = GetKeyInMyVision(type);
		
		currKey.roomName = "null";
		currKey.guardId = -1;
	}
	
	/// <summary>
	/// Copies only position, room and guard index; rotation and scale keep their old values.
	/// </summary>
	void M_ChangeKey(KeyManager.KeyInMyVision newKeyValues)
	{
		KeyInMyVision currKey = GetKeyInMyVision(newKeyValues.type);
		
		currKey.serPosition = newKeyValues.serPosition;
		currKey.roomName = newKeyValues.roomName;
		currKey.guardId = newKeyValues.guardId;
	}
	
	void M_KratGotKey(DoorKey.Type type)
	{
		KeyInMyVision currKey = GetKeyInMyVision(type);
		
		currKey.roomName = "withKrat";
		currKey.guardId = -1;
	}
	
	/// <summary>
	/// Matches the guard by reference in guardsInRoom and stores its index. A guard not in the
	/// array changes no record.
	/// </summary>
	void M_GuardGotKey(GameObject guard)
	{
		for(int i=0;i <= guardsInRoom.Length-1; i++)
		{
			if(guardsInRoom[i] == guard)
			{	
				DoorKey.Type type = guard.GetComponent<Guard>().keyThatImHolding.GetComponent<DoorKey>().type;
				GetKeyInMyVision(type).guardId = i;
			}
		}
	}
}
