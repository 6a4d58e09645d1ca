/*
 * Timed shaker item that adds nothing to ShakerParent, so it has only the base icon, same-type
 * replacement and teardown.
 */
using UnityEngine;

public class ShakingItem_Sonic : ShakerParent
{

}
