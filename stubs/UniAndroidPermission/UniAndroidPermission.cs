// Stand-in for the UniAndroidPermission plug-in (Android's runtime permission prompt). A device setting says
// whether the permission is granted (the host's --deny-storage turns it off); RequestPermission asks the
// device's answer, which the host sets (--permission-answer allow|deny), and calls back.
using System;

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}

public static class UniAndroidPermission
{
    /// <summary>The device setting: whether the storage permission is already granted.</summary>
    public static bool StorageGranted = true;

    /// <summary>What the player answers when the system asks for the permission.</summary>
    public static bool AnswerAllow = true;

    public static bool IsPermitted(AndroidPermission permission)
    {
        return StorageGranted;
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null)
    {
        if (AnswerAllow)
        {
            StorageGranted = true;
            if (onAllow != null) onAllow();
        }
        else if (onDeny != null)
        {
            onDeny();
        }
    }
}
