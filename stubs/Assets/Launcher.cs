// Stand-in for the weapon kit's launcher (UltraReal.WeaponSystem.UltraRealLauncherBase): Fire
// puts a copy of its projectile at the launcher; the host delivers what the projectile hits.
using UnityEngine;

namespace UltraReal.WeaponSystem
{
    public class UltraRealLauncherBase : MonoBehaviour
    {
        public GameObject projectile;

        public void Fire()
        {
            Instantiate(projectile, transform.position, transform.rotation);
        }
    }
}
