/*
 * Plain data: an open time, a close time and two integers.
 */
using System;

public class PetEvent
{
	public DateTime OpenTime;
	public DateTime CloseTime;
	public int Type;
	public int Scale;
}
