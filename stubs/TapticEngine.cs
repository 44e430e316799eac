// Stand-in of TapticEngine, the phone's haptics: it prints the trigger.
using System;

public static class TapticEngine
{
    public static bool isHapticSupported() => true;
    public static bool is_HapticEnabled() => true;
    public static void TriggerLight() => Console.WriteLine("haptic: light");
    public static void TriggerMedium() => Console.WriteLine("haptic: medium");
}
