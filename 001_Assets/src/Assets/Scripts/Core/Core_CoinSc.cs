/*
 * Drives one pickup coin. It spins its mesh and hands itself back to GameInfo.CoinControl when it
 * falls behind the player or the session ends. When touched, it flies to the HUD over 0.4 s and
 * then credits GameInfo.PlayerSc with its Level. While GameInfo.Coin_BoostMagnet is positive, the
 * trigger radius grows to 2 and a touched coin first homes in on the character before that flight.
 * SlowUpdate runs every 0.02 s; Update moves the coin every frame.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Core_CoinSc : MonoBehaviour
{
    public int Level = 1;
    public Transform CoinTransfrom;
    public Transform MyMesh;
    public float RotSpeed;
    public Vector3 MyLastPos;
    private Camera GuiCam;
    private Camera MainCam;
    private bool PickUpAnim;
    private float AnimTimer;
    private Vector3 AnimStartPont;
    private Vector3 AnimEndPont;
    private bool MagnetSwitch;
    private float OriginTriggerRad;
    private SphereCollider MyCollider;
    private bool MagnetPickAnim;
    /// <summary>
    /// Needs at least three entries; SetLevel shows entry Level-1 and hides the other two.
    /// </summary>
    public GameObject[] coinLevelMesh;

    public virtual void Start()
    {
        // A random start offset of up to 0.02 s keeps coins from all running SlowUpdate on the
        // same tick.
        InvokeRepeating("SlowUpdate", UnityEngine.Random.Range(0, 0.02f), 0.02f);
        GuiCam = GameInfo.GuiCamera;
        MainCam = GameInfo.MainCamera;
        MyCollider = (SphereCollider)transform.GetComponent(typeof(SphereCollider));
        // The original radius is stored so it can be restored when the magnet ends.
        OriginTriggerRad = MyCollider.radius;
    }

    public virtual void CoinUpdate()
    {
    }

    public virtual void Update()
    {
        if (gameObject.active)
        {
            if (!PickUpAnim)
            {
                float newY = MyMesh.localEulerAngles.y + RotSpeed * Time.deltaTime;
                Vector3 angles = MyMesh.localEulerAngles;
                angles.y = newY;
                MyMesh.localEulerAngles = angles;
            }
            else
            {
                // Progress is elapsed time times 2.5, so the flight takes 0.4 s; at 0.2 s the coin
                // is halfway. Once progress passes 1, the coin is returned and its Level is
                // credited.
                float progress = (Time.time - AnimTimer) * 2.5f;
                transform.position = Vector3.Lerp(AnimStartPont, AnimEndPont, (Time.time - AnimTimer) * 2.5f);
                if (!(progress <= 1))
                {
                    PickUpAnim = false;
                    GameInfo.CoinControl.ReturnCoin(this);
                    GameInfo.PlayerSc.CoinPickUp(Level);
                }
            }

            if (MagnetPickAnim)
            {
                // Homes on a point 0.11 above the character.
                Vector3 target = GameInfo.CharT.position + new Vector3(0, 0.11f, 0);
                // Moves at the player's RunSpeed plus 0.5 per second, so it gains on a running
                // character.
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * (GameInfo.PlayerSc.RunSpeed + .5f));
                // Within sqrt(0.025), about 0.16 units, it starts the same HUD flight that
                // OnTriggerEnter starts without the magnet.
                if (!( (target - transform.position).sqrMagnitude >= 0.025f))
                {
                    Sound.PlayCoin();
                    PickUpAnim = true;
                    MagnetPickAnim = false;
                    AnimTimer = Time.time;
                    // Maps the character's viewport position from the main camera into the GUI
                    // camera's world, so the coin appears to leave the character on screen.
                    transform.position = GuiCam.ViewportToWorldPoint(MainCam.WorldToViewportPoint(GameInfo.CharT.position + new Vector3(0, 0.11f, 0)));
                    AnimStartPont = transform.position;
                    AnimEndPont = GuiCam.ViewportToWorldPoint(GameInfo.Coin_CoinAnimTrg);
                }
            }
        }
    }

    /// <summary>
    /// Values other than 1, 2 or 3 leave Level and the meshes unchanged.
    /// </summary>
    public virtual void SetLevel(int trg)
    {

        if (trg == 1)
        {
            Level = 1;
            coinLevelMesh[0].SetActive(true);
            coinLevelMesh[1].SetActive(false);
            coinLevelMesh[2].SetActive(false);
        }

        if (trg == 2)
        {
            Level = 2;
            coinLevelMesh[0].SetActive(false);
            coinLevelMesh[1].SetActive(true);
            coinLevelMesh[2].SetActive(false);
        }

        if (trg == 3)
        {
            Level = 3;
            coinLevelMesh[0].SetActive(false);
            coinLevelMesh[1].SetActive(false);
            coinLevelMesh[2].SetActive(true);
        }
    }

    public virtual void SlowUpdate()
    {

        if(gameObject.active && !PickUpAnim)
        {
            // A coin more than 1 unit along the player's negative local X is returned to the pool.
            var pos = GameInfo.PlayerT.InverseTransformPoint(transform.position);

            if(pos.x < -1)
                GameInfo.CoinControl.ReturnCoin(this);
        }

        // The magnet turns on when the boost value is above 0 and off only when it is exactly 0; a
        // negative value keeps the current state.
        if (!MagnetSwitch && !(GameInfo.Coin_BoostMagnet <= 0))
        {
            MagnetSwitch = true;
            MyCollider.radius = 2;
        }

        if (MagnetSwitch && GameInfo.Coin_BoostMagnet == 0)
        {
            MagnetSwitch = false;
            MyCollider.radius = OriginTriggerRad;
        }

        // Any active coin is returned when the session ends.
        if (gameObject.active && !GameInfo.SessionInProgress) GameInfo.CoinControl.ReturnCoin(this);
    }

    /// <summary>
    /// Any collider entering starts a pickup. With the magnet on, it only starts homing, and the
    /// sound plays later on arrival.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (MagnetSwitch) MagnetPickAnim = true;
        else
        {
            Sound.PlayCoin();
            PickUpAnim = true;
            AnimTimer = Time.time;
            transform.position = GuiCam.ViewportToWorldPoint(MainCam.WorldToViewportPoint(GameInfo.CharT.position + new Vector3(0, 0.11f, 0)));
            AnimStartPont = transform.position;
            AnimEndPont = GuiCam.ViewportToWorldPoint(GameInfo.Coin_CoinAnimTrg);
        }
    }
}
