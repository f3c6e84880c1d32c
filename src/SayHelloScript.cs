/*
 * Logs a greeting containing this GameObject's name whenever Hello is called.
 */
using UnityEngine;

public class SayHelloScript : MonoBehaviour {

	public void Hello () 
	{
		print ("Hello ! My name is " + gameObject.name);
	}
}
