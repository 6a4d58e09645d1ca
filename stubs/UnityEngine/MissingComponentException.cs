// Stand-in for the Unity engine: MissingComponentException, thrown when a needed component is missing
using System;

namespace UnityEngine
{
	public class MissingComponentException : Exception
	{
	}
}
