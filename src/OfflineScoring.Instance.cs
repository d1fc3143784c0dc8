/*
 * Creates one shared OfflineScoring on first read, then returns that same object.
 */
using UnityEngine;

public partial class OfflineScoring
{
    public static OfflineScoring instance
    {
        get
        {
            if (ins == null)
            {
                ins = new OfflineScoring();
            }
            return ins;
        }
    }
}
