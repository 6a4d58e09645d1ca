/*
 * Rotates the transform each frame by speed degrees about one axis: X uses right, Y uses back, Z
 * uses up.
 */
using UnityEngine;

public enum Direction
{ 
	X, Y ,Z
}
public class SWRotation : MonoBehaviour
{
	public Direction direction;
	public float speed = 1;
	
	// Update is called once per frame
	void Update()
	{	
		switch(direction)
		{
		case Direction.X:
			this.transform.Rotate(Vector3.right * speed);
			break;
		case Direction.Y:
			this.transform.Rotate(Vector3.back * speed);
			break;
		case Direction.Z:
			this.transform.Rotate(Vector3.up * speed);
			break;
		}
	}
}
