// Stand-in for the Android native permissions plugin (PermissionsManager, AN_ManifestPermission and the
// SA.Android.Manifest names; AN_MenifestPermissionMethods is the plugin's own spelling): asking prints the system
// prompt, and the player allows it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AN_ManifestPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE }
public enum AN_PermissionState { GRANTED, DENIED }

public static class AN_MenifestPermissionMethods
{
    public static string GetFullName(this AN_ManifestPermission permission) => "android.permission." + permission;
}

namespace SA.Android.Manifest
{
    public enum AMM_ManifestPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE }
}

public class AN_GrantPermissionsResult
{
    public Dictionary<AN_ManifestPermission, AN_PermissionState> RequestedPermissionsState = new Dictionary<AN_ManifestPermission, AN_PermissionState>();
}

public class PermissionsManager
{
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted = delegate { };
    public static PermissionsManager Instance { get; } = new PermissionsManager();
    static readonly HashSet<AN_ManifestPermission> granted = new HashSet<AN_ManifestPermission>();

    public static bool IsPermissionGranted(AN_ManifestPermission permission) => granted.Contains(permission);

    /// <summary>
    /// The result comes before RequestPermissions returns, with no prompt shown; on Android the
    /// answer arrives later, after the player closes the system dialog.
    /// </summary>
    public void RequestPermissions(params AN_ManifestPermission[] permissions)
    {
        var result = new AN_GrantPermissionsResult();
        foreach (AN_ManifestPermission p in permissions)
        {
            Console.WriteLine("[Permission] allow " + p.GetFullName() + "? allowed");
            granted.Add(p);
            result.RequestedPermissionsState[p] = AN_PermissionState.GRANTED;
        }
        ActionPermissionsRequestCompleted(result);
    }
}
