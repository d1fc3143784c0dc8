/*
 * Declares an empty nested score table and a static instance field for this partial class.
 */
using Firebase.Messaging;
using UnityEngine;
using Firebase.Analytics;
using Firebase.RemoteConfig;


public partial class OfflineScoring
{
    /// <summary>
    /// The outer array has one entry, which is itself empty, so ScoreArray[0].Length is 0.
    /// </summary>
    public int[][][][] ScoreArray = new int[][][][]{
        new int[][][]{   //无难度
		}

    };

    private static OfflineScoring ins;
}
