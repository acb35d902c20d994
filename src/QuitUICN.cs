/*
 * Exposes a method that quits the application through Application.Quit.
 */
using UnityEngine;

public class QuitUICN : MonoBehaviour
{
	public void Quit(){
		Application.Quit ();
	}
}
