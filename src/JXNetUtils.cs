using UnityEngine;

public static class JXNetUtils
{
    /// <summary>
    /// The integers a to b-1 in random order: the order in which a package writes its values.
    /// </summary>
    public static int[] BuildRandomSeqence(int a, int b)
    {
        int[] seq = new int[b > a ? b - a : 0];
        for (int i = 0; i < seq.Length; i++)
        {
            seq[i] = a + i;
        }
        for (int i = seq.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int t = seq[i];
            seq[i] = seq[j];
            seq[j] = t;
        }
        return seq;
    }
}
