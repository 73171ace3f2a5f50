using UnityEngine;

public static class ShakePhone
{
    /// <summary>
    /// A short vibration, unless the player has switched vibration off in UISettings.
    /// </summary>
    public static void ShakeLight()
    {
        if (!Global.gPlayerData.isShake)
            return;
        Handheld.Vibrate();
    }
}
