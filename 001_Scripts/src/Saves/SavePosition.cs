using System;
using System.IO;
using UnityEngine;
  
/// <summary>
/// This script saves the position of the object
/// </summary>
public class SavePosition : MonoBehaviour
{
	public StreamWriter sw;

	void Start ()
	{
		// One file per tag, relative to the working directory; an existing file is overwritten.
		sw = new StreamWriter (transform.tag + "Position.txt"); 
	}

	public void EventTimer(DateTime dateTime)
	{
		if (!Task.getEndTask ()) {
			sw.WriteLine (transform.position.x + ";" + transform.position.y + ";" + transform.position.z + ";");
		}
	} 

	//Fermer le fichier
	public void verifFermSauvg()
	{
		sw.Close ();
	}

	void Update()
	{
		// The writer is closed every frame once the task ends; EventTimer stops writing at that
		// point.
		if (Task.getEndTask ()) {
			sw.Close();
		}
	}

	void OnApplicationQuit()
	{
		sw.Close();
	}
}
