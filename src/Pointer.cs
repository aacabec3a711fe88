/*
 * Drives the aim reticle and fire controls from a forward raycast on each physics step. A hit on
 * an object tagged Flesh on layer 13 turns the reticle red and, in auto-fire mode, sets the static
 * WeaponBehavior.autoFire; other hits clear it and whiten the reticle. The step then classifies
 * PlayerWeapons.currentSelectedWeapon as a gun (1 to 9), a grenade (10) or neither, and shows the
 * matching buttons and icons. The weapon flags are set after the raycast, so the raycast always
 * works from the previous step's classification.
 */
using UnityEngine;
using UnityEngine.UI;
public class Pointer : MonoBehaviour {

    private bool weaponIsGun;
    private bool weaponIsGrenade;


    public GameObject gunAimImage, fireButton;
    public GameObject GunImage, Grenade;
    public GameObject grenadeGameObject;
    public Text grenadeText;
    public GameObject[] autoFireButton;
    bool ref_colorBool = true;

    public bool isAutoFire = true;
    /// <summary>
    /// Toggles auto-fire and swaps the two button images: [0] shows while auto-fire is off and [1]
    /// while it is on, so autoFireButton needs at least two entries.
    /// </summary>
    public void IsAutoFireFunction()
    {
        if (isAutoFire)
        {
            autoFireButton[0].SetActive(true);
            autoFireButton[1].SetActive(false);
            isAutoFire = false;
        }
        else
        {
            autoFireButton[0].SetActive(false);
            autoFireButton[1].SetActive(true);
            isAutoFire = true;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

  
    void FixedUpdate()
    {
        if (ref_colorBool)
        {

            RaycastHit hit;
            Vector3 fwd = transform.TransformDirection(Vector3.forward);



            // 100-unit reach. A miss clears autoFire and turns the aim white.
            if (Physics.Raycast(transform.position, fwd, out hit, 100))
            {
                Debug.DrawLine(transform.position, hit.point, Color.red);
                // Both the tag and layer 13 must match; a Flesh object on any other layer is
                // treated like a non-target hit.
                if (hit.collider.gameObject.tag == "Flesh" && hit.collider.gameObject.layer == 13)
                {
                    if (isAutoFire)
                    {
                        if (weaponIsGun)
                        {
                            WeaponBehavior.autoFire = true;
                          
                        }
                        else if (weaponIsGrenade)
                        {
                            WeaponBehavior.autoFire = false;
                        }
                        else
                        {
                            if (!isAutoFire)
                            {
                                WeaponBehavior.autoFire = false;
                              
                            }
                            else
                            {
                                // With neither a gun nor a grenade selected, auto-fire triggers
                                // only on close targets: a hit at 1.2 units sets it, while one at
                                // 2.0 clears it.
                                if (hit.distance < 1.5f)
                                {
                                    WeaponBehavior.autoFire = true;
                                }
                                else
                                {
                                    WeaponBehavior.autoFire = false;
                                  
                                }
                            }

                        }

                    }
                    else
                    {
                        // In manual mode a target only brings up the fire button, and autoFire
                        // keeps whatever value it had.
                        fireButton.SetActive(true);
                    }
                    gunAimImage.GetComponent<Image>().color = Color.red;
                }
                else
                {
                    WeaponBehavior.autoFire = false;
                    gunAimImage.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                WeaponBehavior.autoFire = false;
                gunAimImage.GetComponent<Image>().color = Color.white;
            }
            // The grenade count is refreshed every step from the ammo on the grenade object's
            // WeaponBehavior.
            grenadeText.text = grenadeGameObject.GetComponent<WeaponBehavior>().ammo.ToString();
        }
        if (PlayerWeapons.currentSelectedWeapon == 1 || PlayerWeapons.currentSelectedWeapon == 2 || PlayerWeapons.currentSelectedWeapon == 3 || PlayerWeapons.currentSelectedWeapon == 4 || PlayerWeapons.currentSelectedWeapon == 5 || PlayerWeapons.currentSelectedWeapon == 6 || PlayerWeapons.currentSelectedWeapon == 7 || PlayerWeapons.currentSelectedWeapon == 8 || PlayerWeapons.currentSelectedWeapon == 9)
        {
            gunAimImage.GetComponent<Image>().enabled = true;
            weaponIsGun = true;
            weaponIsGrenade = false;
            if (isAutoFire)
            {
                fireButton.SetActive(false);
            }
            else
            {
                fireButton.SetActive(true);
            }
            Grenade.SetActive(false);
            GunImage.SetActive(true);
        }
        else if (PlayerWeapons.currentSelectedWeapon == 10)
        {
            // The grenade shows the fire button and forces autoFire off in either mode.
            fireButton.SetActive(true);
            WeaponBehavior.autoFire = false;

            weaponIsGrenade = true;
            Grenade.SetActive(true);
            GunImage.SetActive(false);


        }
        else
        {
            // Any other value, such as 0, counts as no weapon: the aim is hidden, there is no fire
            // button, and the next raycast uses the 1.5-unit rule.
            gunAimImage.GetComponent<Image>().enabled = false;
            weaponIsGun = false;
            fireButton.SetActive(false);

            weaponIsGrenade = false;
            Grenade.SetActive(false);
            GunImage.SetActive(true);
        }
        
        
    }


}
