/*
 * Holds a cube's class and open order; the constructor leaves keyValue null.
 */
using UnityEngine;

public class CubeInfo
{
	public int Class;
	public CubeOpenOrder Order;
	
	public string keyValue;

	public CubeInfo(int C, CubeOpenOrder O)
	{
		Class = C;
		Order = O;
	}
}
