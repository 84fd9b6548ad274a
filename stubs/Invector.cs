// Stand-in for the Invector third-person, shooter and inventory packages (outside code that is not
// served here): the members the game's scripts call, doing that work in a small way.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Invector
{
    public class vMonoBehaviour : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class vClassHeader : Attribute
    {
        public vClassHeader(string header, bool openClose = true, string iconName = "") { }
    }

    public class v_AIController : vMonoBehaviour
    {
        public float currentHealth = 100f;
        public float maxHealth = 100f;
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : Invector.vMonoBehaviour
    {
        public float currentHealth = 100f;
    }
}

namespace Invector.ItemManager
{
    public class ItemReference
    {
        public int id;
        public int amount = 1;
        public ItemReference(int id) { this.id = id; }
    }

    /// <summary>The items held, by id.</summary>
    public class vItemManager : Invector.vMonoBehaviour
    {
        public List<ItemReference> items = new List<ItemReference>();
        public bool ContainItem(int id) => items.Any(i => i.id == id);

        /// <summary>Adds the item, or tops up the amount of one with the same id.</summary>
        public void AddItem(ItemReference itemReference, bool immediate = false)
        {
            ItemReference held = items.FirstOrDefault(i => i.id == itemReference.id);
            if (held != null) held.amount += itemReference.amount;
            else items.Add(new ItemReference(itemReference.id) { amount = itemReference.amount });
        }
    }
}

/// <summary>A ranged weapon: the loaded clip of its ammo id.</summary>
public class vShooterWeapon : MonoBehaviour
{
    public int ammoID;
    public int clipSize = 10;
    public int ammoCount;
}

public class vAmmo
{
    public int ammoID;
    public int count;
}

public class vShooterManager : Invector.vMonoBehaviour
{
    public vShooterWeapon rWeapon;
    public bool shooting;
    public List<vAmmo> ammoList = new List<vAmmo>();
    public UnityEvent<vShooterWeapon> onReloadWeapon = new UnityEvent<vShooterWeapon>();

    /// <summary>The reserve of the held weapon's ammo id.</summary>
    public vAmmo WeaponAmmo()
    {
        if (rWeapon == null) return null;
        vAmmo ammo = ammoList.FirstOrDefault(a => a.ammoID == rWeapon.ammoID);
        if (ammo == null) ammoList.Add(ammo = new vAmmo { ammoID = rWeapon.ammoID });
        return ammo;
    }

    /// <summary>Fills the clip from the reserve; a reload that moved rounds raises onReloadWeapon.</summary>
    public void ReloadWeapon(bool ignoreAnimation = false)
    {
        if (rWeapon == null) return;
        vAmmo ammo = WeaponAmmo();
        int moved = Math.Min(rWeapon.clipSize - rWeapon.ammoCount, ammo.count);
        if (moved <= 0) return;
        ammo.count -= moved;
        rWeapon.ammoCount += moved;
        onReloadWeapon.Invoke(rWeapon);
    }
}
