/*
 * Plays a medium haptic impact only while the static isVibrate switch, which starts on, is true.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class VibrateManager : MonoBehaviour
{
    public static bool isVibrate = true;

    public static void VibrateMedium()
    {
        if (isVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.MediumImpact);
        }
    }
}
