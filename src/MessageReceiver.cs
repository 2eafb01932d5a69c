/*
 * Exposes the most recently awakened instance statically and starts asynchronous scene loads.
 */
using UnityEngine;

public class MessageReceiver : MonoBehaviour {
	private static MessageReceiver messageReceiver;
	private AsyncOperation ao;
	void Awake(){
		messageReceiver = this;
	}
	private void LoadLevel(string levelName){
		if(Application.loadedLevelName != levelName){
			// A new load starts only when none is pending, so repeated requests during a load are
			// ignored.
			if(ao == null || ao.isDone){
       			ao = Application.LoadLevelAsync(levelName);
			}
       	}
		
	}
	public static MessageReceiver Instance(){
		return messageReceiver;
	}
}
