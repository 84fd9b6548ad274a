/*
 * Reloads the current weapon on its own when its ammo runs out. Awake finds the vShooterManager on
 * this object and re-arms a flag on each reload event; FixedUpdate requests a reload once ammo is
 * zero or less, then waits for that event before asking again.
 */
using UnityEngine;
using Invector;

namespace Ralrovik.InvectorAddons
{
    [vClassHeader("AUTO-RELOAD MANAGER", true, "shooterIcon")]
    public class vAutoReloadManager : vMonoBehaviour
    {
        protected vShooterManager ShooterManager;


        private bool _canAutoReload = true;


        private void Awake()
        {
            if (ShooterManager == null)
            {
                ShooterManager = GetComponent<vShooterManager>();
                if (ShooterManager == null)
                {
                    Debug.LogError("Couldn't find a vShooterManager component on your player!");
                }
            }

            if (ShooterManager != null)
            {
                ShooterManager.onReloadWeapon.AddListener(sw =>
                {
                    _canAutoReload = true;

                });
            }
        }

        private void FixedUpdate()
        {
            if (ShooterManager == null || ShooterManager.rWeapon == null)
                return;

            if (ShooterManager.rWeapon.ammoCount <= 0 && _canAutoReload)
            {
                // Cleared first so later physics steps don't request another reload while this one
                // runs.
                _canAutoReload = false;
                ShooterManager.ReloadWeapon(false);
            }
        }
    }
}
