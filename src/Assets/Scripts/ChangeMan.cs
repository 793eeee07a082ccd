/*
 * Keeps one message entry per room name, returning the stored entry for a room or creating and
 * storing a new one on first request.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeMan : MonoBehaviour {

	public List<Changer.Messages> messagesToEachRoom;
	void Awake () {
		
	}

	/// <summary>
	/// Linear search; if names repeat, the first matching entry wins.
	/// </summary>
	public Changer.Messages GetMessages(string roomName) {
        foreach (Changer.Messages m in messagesToEachRoom)
            if (m.targetRoom == roomName)
                return m;

        return CreateMessageList(roomName);
	}

    Changer.Messages CreateMessageList(string roomName) {

        Changer.Messages newList = new Changer.Messages();
        newList.targetRoom = roomName;
        messagesToEachRoom.Add(newList);
        return newList;
    }
	
}
