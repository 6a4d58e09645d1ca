// Stand-in for the Spine runtime (spine-csharp): ExposedList<T>, a growable list whose backing array is open to the timelines.
using System;

namespace Spine
{
	public class ExposedList<T>
	{
		// The first Count entries are the list; the rest of the array is spare room.
		public T[] Items = new T[0];
		public int Count;

		public void Add(T item)
		{
			if (Count == Items.Length)
			{
				Array.Resize(ref Items, Math.Max(4, Items.Length * 2));
			}
			Items[Count++] = item;
		}

		public void Clear()
		{
			Array.Clear(Items, 0, Count);
			Count = 0;
		}
	}
}
