// Stand-in for the device's haptics: logs what would vibrate.
public static class HapticFeedback
{
    public enum HapticForce { Light, Medium, Heavy }
    public enum NotificationType { Success, Warning, Failure }

    public static void DoHaptic(HapticForce _Force) { UnityEngine.Engine.Log("[haptic] " + _Force); }
    public static void DoHaptic(NotificationType _Type) { UnityEngine.Engine.Log("[haptic] " + _Type); }
}
