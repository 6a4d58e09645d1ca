/*
 * Empty component with no behaviour of its own.
 */
using UnityEngine;

public class tetete : MonoBehaviour {
}
