/*
 * Loads the scene named next, replacing the current one, through Application.LoadLevel.
 */
using UnityEngine;

public class Scene01_Start_Scene : MonoBehaviour {

	public void next_Scene (string next)
	{
		Application.LoadLevel (next);
	}
}
