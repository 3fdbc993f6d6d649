/*
 * Declares a Unity component whose Start and Update callbacks do nothing yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Answer : MonoBehaviour {
	void Start () {
		
	}
	
	
	void Update () {
		
	}
}
