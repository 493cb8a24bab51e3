/*
 * Runs an Android permission request with explanation dialogs, keeping one request's state in
 * static fields, so a new call overwrites a pending one. If the permission is already held, the
 * callback gets true at once. Otherwise a pre-permission dialog is shown and its closing triggers
 * the system request. That result leads to PermissionSuccess, or to a denial dialog that reports
 * false when closed.
 */
using UnityEngine;
using System;

public static class RequestPermission {

    private static AN_ManifestPermission currentPermission;
    private static DTranslation currentPermissionCopy;
    private static DTranslation currentPermissionDeniedCopy;
    private static Action<AN_ManifestPermission, bool> permissionGrantedCallback;

    public static void RequestPermissionIfRequired(AN_ManifestPermission permission, DTranslation needsPermissionCopy, DTranslation permissionDeniedCopy, Action<AN_ManifestPermission, bool> permissionGranted) {
        currentPermission = permission;
        currentPermissionCopy = needsPermissionCopy;
        currentPermissionDeniedCopy = permissionDeniedCopy;
        permissionGrantedCallback = permissionGranted;

        bool hasPermission = PermissionsManager.IsPermissionGranted(permission);
        if (hasPermission) {
            if (permissionGrantedCallback != null) {
                permissionGrantedCallback(currentPermission, true);
            }
        } else {
            Debug.Log("About to show pre-permission message");
            
            string pre = currentPermissionCopy.copy;
            // The copy is split at its first newline into dialog title and body, e.g. "A\nB" gives
            // title "A" and body "B", so the copy must contain a newline.
            string[] res = { pre.Substring(0, pre.IndexOf('\n')), pre.Substring(pre.IndexOf('\n') + 1) };

            currentMessage = AndroidMessage.Create(res[0], res[1]);

            currentMessage.ActionComplete += MessageReturned;
        }
    }

    private static AndroidMessage currentMessage;
    /// <summary>
    /// Any dialog result, including dismissal, goes on to the system request; the handler
    /// unsubscribes first so it runs once per dialog.
    /// </summary>
    private static void MessageReturned(AndroidDialogResult result) {
        currentMessage.ActionComplete -= MessageReturned;
        PermissionsManager.ActionPermissionsRequestCompleted += PermissionRequestComplete;
        PermissionsManager.Instance.RequestPermissions(currentPermission);
    }

    private static void PermissionRequestComplete(AN_GrantPermissionsResult result) {
        PermissionsManager.ActionPermissionsRequestCompleted -= PermissionRequestComplete;
        Debug.Log("permissions returned");

        // Only the entry for the requested permission decides the outcome; if it is absent, the
        // request counts as denied.
        foreach (var permission in result.RequestedPermissionsState) {
            Debug.LogError("Permission: " + permission.Key.GetFullName());

            if (permission.Key == currentPermission) {
                if (permission.Value == AN_PermissionState.GRANTED) {
                    PermissionSuccess();
                } else {
                    PermissionError();
                }
                return;
            }

        }

        Debug.LogError("Permission not returned");
        PermissionError();
    }

    private static void PermissionSuccess() {
		Debug.Log("Permission granted " + currentPermission.GetFullName());
		if (permissionGrantedCallback != null) {
			// Reports the permission state queried again rather than a fixed true.
			permissionGrantedCallback(currentPermission, PermissionsManager.IsPermissionGranted(currentPermission));
		}
	}

    private static void PermissionError() {
		Debug.LogError("Permission denied " + currentPermission.GetFullName());

        string pre = currentPermissionDeniedCopy.copy;
        string[] res = { pre.Substring(0, pre.IndexOf('\n')), pre.Substring(pre.IndexOf('\n') + 1) };
        
        AndroidMessage m = AndroidMessage.Create(res[0], res[1]);
		// The caller hears false only after the denial dialog closes.
		m.ActionComplete += (AndroidDialogResult dialogResult) => {
			if (permissionGrantedCallback != null) {
				permissionGrantedCallback(currentPermission, false);
			}
		};
	}

}
