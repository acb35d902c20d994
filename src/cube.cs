/*
 * A component whose Start and Update are empty, so it has no effect.
 */
using UnityEngine;

public class cube : MonoBehaviour
{

	void Start ()
	{

	}

	void Update ()
	{

	}
}
