/*
 * Adds an in-place Shuffle to any IList, swapping each index from the end down with a random index
 * at or below it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class ListShuffle
{
	public static void Shuffle<T>(this IList<T> list)
	{
		int n = list.Count;
		System.Random rnd = new System.Random();
		while (n > 1)
		{
			int k = (rnd.Next(0, n) % n);
			n--;
			var temp = list[k];
			list[k] = list[n];
			list[n] = temp;
		}
	}

}
