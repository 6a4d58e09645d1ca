/*
 * Moves the object once to a percentage position toward the chosen screen corner, then removes
 * itself.
 */
using UnityEngine;

public class ResolutionPosition : MonoBehaviour 
{
	public coordinateLocation coordinate_Location;
	public float x_position_percent;
	public float y_position_percent;

	void Start ()
	{
		switch(coordinate_Location)
		{
		case coordinateLocation.left_top_location:
			x_position_percent = -x_position_percent;
			break;
		case coordinateLocation.right_top_location:
			
			break;
		case coordinateLocation.left_bottom_location:
			x_position_percent = -x_position_percent;
			y_position_percent = -y_position_percent;
			break;
		case coordinateLocation.right_bottom_location:
			y_position_percent = -y_position_percent;
			break;
		}
		
		// 100 percent gives half the screen size, so 50 percent on a 1280-wide screen gives x =
		// 320.
		float pos_x = x_position_percent * (Screen.width / 200f);
		float pos_y = y_position_percent * (Screen.height / 200f);
		
		transform.position = new Vector3(pos_x, pos_y,transform.position.z);

		Destroy(this);
	}
}
