/*
 * Joins any number of strings, in argument order, into one through a StringBuilder.
 */
using UnityEngine;
using System.Text;

public class Mng_Text : MonoBehaviour
{
	public static string CombineString(params string[] args)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < args.Length; i++)
		{
			 sb.Append(args[i]);
		}
		return sb.ToString();
	}

	
}
