/*
 * Keeps a static status value that starts at -1, plus an empty init.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideUtils
{
    private static int currentStatus = -1;

    public static void init()
    {
    }
}
