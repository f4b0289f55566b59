/*
 * Aims a shield and a weapon by stick direction every frame, turning each toward its target angle
 * at a capped number of degrees per second. Holding the left trigger keeps the shield up while
 * EarthManager still has shield seconds, draining them by frame time. Holding the right trigger
 * starts repeated Fire calls, and each call asks the weapon's GunController for a bullet.
 */
using UnityEngine;

public class EarthController : MonoBehaviour
{
    public GameObject Shield;
    private Vector2 _inputVectorShield;
    private float _shieldTrigger;
    public float ShieldSpeed = 200;

    public GameObject Weapon;
    private Vector2 _inputVectorWeapon;
    private float _weaponTrigger;
    public float WeaponSpeed = 300;
    public float FireSpeed = 0.3f;
    private bool _isFiring;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Shield
        _inputVectorShield.x = Input.GetAxis("Horizontal");
        _inputVectorShield.y = Input.GetAxis("Vertical");
        _shieldTrigger = Input.GetAxis("TriggerL");

        // Vector2.Angle is unsigned (0 to 180), so a negative x is mirrored to 180 to 360,
        // clockwise from up: stick (-1,0) gives 90, then 270, and the Euler z of -270 points left.
        var angleShield = Vector2.Angle(Vector2.up, _inputVectorShield);
        if (_inputVectorShield.x < 0)
        {
            angleShield = 180 - angleShield + 180;
        }
        // A zero vector has no direction, so releasing the stick leaves the shield where it is.
        if (!_inputVectorShield.Equals(Vector2.zero))
        {
            // RotateTowards limits each step to ShieldSpeed times frame time, for example 200 *
            // 1/60 ≈ 3.3 degrees per frame.
            Shield.transform.rotation = Quaternion.RotateTowards(Shield.transform.rotation, Quaternion.Euler(new Vector3(0, 0, -angleShield)), ShieldSpeed * Time.deltaTime);
        }

        if (_shieldTrigger > 0.5)
        {
            ShieldUp();
        }
        else
            ShieldDown();

        //Weapon
        _inputVectorWeapon.x = Input.GetAxis("Mouse Y");
        // The weapon uses the same angle mapping, with its vector built from the mouse axes
        // swapped and X negated.
        _inputVectorWeapon.y = -Input.GetAxis("Mouse X");
        _weaponTrigger = Input.GetAxis("TriggerR");

        var angleWeapon = Vector2.Angle(Vector2.up, _inputVectorWeapon);
        if (_inputVectorWeapon.x < 0)
        {
            angleWeapon = 180 - angleWeapon + 180;
        }
        if (!_inputVectorWeapon.Equals(Vector2.zero))
        {
            Weapon.transform.rotation = Quaternion.RotateTowards(Weapon.transform.rotation, Quaternion.Euler(new Vector3(0, 0, -angleWeapon)), WeaponSpeed * Time.deltaTime);
        }

        if (_weaponTrigger > 0.5)
        {
            // Without this flag a new InvokeRepeating would be added each frame the trigger is
            // held; Fire runs at once and then every FireSpeed seconds.
            if (!_isFiring)
            {
                InvokeRepeating("Fire", 0f, FireSpeed);
                _isFiring = true;
            }
        }
        else
        {
            CancelInvoke("Fire");
            _isFiring = false;
        }
    }

    //Shield
    void ShieldDown()
    {
        Shield.SetActive(false);
    }

    void ShieldUp()
    {
        // The test is < 0, so the shield still comes up at exactly 0 seconds and capacity can drop
        // one frame's worth below zero.
        if (EarthManager.Instance.ShieldCapacity < 0)
            ShieldDown();
        else
        {
            Shield.SetActive(true);
            EarthManager.Instance.DepleteShield(Time.deltaTime);
        }
    }

    private void Fire()
    {
        Weapon.GetComponent<GunController>().FireBullet(Weapon.transform.rotation);
    }
}
