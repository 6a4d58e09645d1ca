// Stand-in for the Unity engine: Random, the engine's random numbers (seedable through Random.seed)
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed = Environment.TickCount;
		static System.Random rng = new System.Random(currentSeed);

		// Setting the seed restarts the sequence.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				rng = new System.Random(value);
			}
		}

		// 0..1 inclusive.
		public static float value
		{
			get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
		}

		// min..max, both inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min inclusive, max exclusive; min when they are equal.
		public static int Range(int min, int max)
		{
			if (min < max)
				return rng.Next(min, max);
			if (min == max)
				return min;
			return min - rng.Next(0, min - max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = rng.NextDouble() * Math.PI * 2.0;
				double r = Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
			}
		}
	}
}
