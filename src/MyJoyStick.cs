/*
 * An empty MonoBehaviour with no fields or methods, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyJoyStick : MonoBehaviour
{

}
