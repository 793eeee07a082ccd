/*
 * Declares a six-slot object type enum ending in none, and an ISerializable class whose hooks
 * store and read nothing; Start and Update are empty.
 */
using UnityEngine;
using System.Runtime.Serialization;

public class MiniObjectManager : MonoBehaviour 
{
	public enum Type
	{
		obj1,obj2,obj3,obj4,obj5,obj6,none
	}

	public class MiniObjectInMyVision : ISerializable
	{
		public MiniObjectInMyVision (SerializationInfo info, StreamingContext ctxt)
		{
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
		{
		}
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
