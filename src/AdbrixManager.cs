/*
 * An empty Unity component with no fields, methods or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdbrixManager : MonoBehaviour {
	
}
