using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
/// <summary>
/// Quick and easy binary file reader.
/// </summary>
public class ByteReader
{
	byte[] mBuffer;

	int mOffset = 0;

    public ByteReader(byte[] bytes)
    {
		mBuffer = bytes;
    }

	public ByteReader(TextAsset asset) { mBuffer = asset.bytes; }

	/// <summary>
	/// Read the specified file into a byte array.
	/// </summary>

	public ByteReader(string path)
	{
		var path2 = path;
		var array = System.IO.File.ReadAllBytes(path2);
		mBuffer = array;
	}

    /// <summary>
    /// Whether there is more data left to read.
    /// </summary>

    public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }

    /// <summary>
    /// Read a single line from the buffer.
    /// </summary>

    static string ReadLine(byte[] buffer, int start, int count)
    {
#if STANDALONE_PLAYER || UNITY_3_5 || UNITY_FLASH || UNITY_WP8 || UNITY_METRO
        return System.Text.Encoding.UTF8.GetString(buffer, start, count);
#else
        return System.Text.Encoding.UTF8.GetString(buffer, start, count) as string;
#endif
	}

    /// <summary>
    /// Read a single line from the buffer.
    /// </summary>

    public string ReadLine()
    {
		var num = mBuffer.Length;

        while (mOffset < num && mBuffer[mOffset] < 32) mOffset++;

		var lineEnd = mOffset;

		if (lineEnd < num)
        {
			while (true)
			{
				if (lineEnd < num)
				{
					int b = mBuffer[lineEnd++];
					if (b != 10 && b != 13)
					{
						continue;
					}
				}
				else
				{
					lineEnd++;
				}

				var result = ReadLine(mBuffer, mOffset, lineEnd - mOffset - 1);
				mOffset = lineEnd;
				return result;
			}
        }
        else
        {
			mOffset = num;
            return null;
        }
    }

    public Dictionary<string, string> ReadDictionary()
    {
		var temp = new Dictionary<string, string>();
        char[] separator = { '=' };

        while (canRead)
        {
			var s = ReadLine();

            if (s == null)
				break;
            if (s.StartsWith("//"))
				continue;

			var items = s.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

            if (items.Length == 2)
            {
				var key = items[0].Trim();
				var val = items[1].Trim().Replace("\\n", "\n");
				temp[key] = val;
            }
        }
        return temp;
    }
}
