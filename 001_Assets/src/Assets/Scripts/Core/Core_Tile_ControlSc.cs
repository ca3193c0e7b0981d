/*
 * Runs one track tile. TileAwake activates the tile, looks up its optional child markers the first
 * time only, asks Rails for the local paths and the next StepInfo, and adds the tile to the
 * GameInfo run-path lists chosen by Branch. Start sets up a repeating SlowUpdate every 0.02 s.
 * SlowUpdate hands the tile back to the pool once the player is past its last rail point, shows or
 * hides ForceRoad as GameInfo.ForceRoads changes, and plays the animated child once per TileAwake
 * when the player comes near. Rails must be set before TileAwake runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Core_Tile_ControlSc : MonoBehaviour
{
    [NonSerialized]
    public bool TileActive;

    public int Config = 0;
    public int Type = 0;

    public int Var = 0;

    public int Branch = 0;

    [NonSerialized]
    public bool PickUp;

    [NonSerialized]
    public bool SoulShard;

    [NonSerialized]
    public Transform SoulShardPos;
    [NonSerialized]
    public Transform BirdPos;

    public PickUpMod PickUpMod;
    [NonSerialized]
    public Transform PickUpSpawn;

    private bool ChildCheck;

    [NonSerialized]
    public Transform MyTransform;

    [NonSerialized]
    public Vector3 DestroyPoint;

    [NonSerialized]
    public Core_Tile_RailsSc Rails;

    [NonSerialized]
    public Vector3[] CurrentRails;
    [NonSerialized]
    public Vector3[] CurrentRails_SubL;
    [NonSerialized]
    public Vector3[] CurrentRails_SubR;

    [NonSerialized]
    public Vector3[] CurrentCoinRails;

    private Transform ForceRoad;

    private bool ForceRoadSwitch;

    public bool AffectPlayerXangle = false;

    public float TriggerDistance = 3f;

    private bool TileHaveAnimatedObject;

    private Animation Animator;

    public bool NoLeftBumpRails;

    public bool NoRightBumpRails;

    private bool AnimatedThisSpwn;

    public CoinSet[] CoinSetup = new CoinSet[3];

    [NonSerialized]
    public Vector3[] TileChain;

    public virtual void Start ()
    {
        MyTransform = transform;
        // Polls on a fixed 0.02 s interval instead of every frame. SlowUpdate passes MyTransform
        // to the pool, so MyTransform is assigned first.
        InvokeRepeating ("SlowUpdate", 0, 0.02f);
    }

    public virtual StepInfo TileAwake ()
    {
        TileActive = true;

        // ChildCheck limits the FindChild lookups to the first TileAwake. Later activations reuse
        // the cached transforms and flags.
        if (!ChildCheck) {
            ChildCheck = true;

            if (transform.FindChild ("ForceRoad")) {
                ForceRoad = transform.FindChild ("ForceRoad");
                ForceRoadSwitch = false;
                // ForceRoad starts hidden. SlowUpdate shows it only while GameInfo.ForceRoads is
                // above zero.
                ForceRoad.gameObject.SetActive (false);
            }

            if (transform.FindChild ("PickUpSpawn")) {
                PickUp = true;
                PickUpSpawn = transform.FindChild ("PickUpSpawn");
            }

            if (transform.FindChild ("AnimatedObject")) {
                TileHaveAnimatedObject = true;
                Animator = transform.FindChild ("AnimatedObject").animation;
            }

            if (transform.FindChild ("BirdSpwn"))
                BirdPos = transform.FindChild ("BirdSpwn");
					
						if (transform.FindChild("SoulShardSpawn"))
						{
								SoulShard = true;
								SoulShardPos = transform.FindChild("SoulShardSpawn").transform;
						}


        }

        StepInfo nextStep = Rails.UpdateRails ();
        CurrentRails = Rails.LocalPath;
        // The last point of the local path marks where the tile ends. SlowUpdate measures the
        // player against this point to decide when to recycle the tile.
        DestroyPoint = Rails.LocalPath [Rails.LocalPath.Length - 1];

        // CurrentCoinRails is replaced only when the coin path has at least two points. Otherwise
        // it keeps its earlier value.
        if (Rails.CoinPathLocal.Length > 1)
            CurrentCoinRails = Rails.CoinPathLocal;



        // Branch 1 adds the tile to the main path, 2 to the left sub path and 3 to the right sub
        // path. Branch 0 adds it to main and also to each side that has corner points. Any other
        // value adds it to no list.
        if (Branch == 1)
            GameInfo.RunPath_Main.Add (this);
        else if (Branch == 2) {
            GameInfo.RunPath_Sub_Left.Add (this);
        } else if (Branch == 3) {
            GameInfo.RunPath_Sub_Right.Add (this);
        } else if (Branch == 0) {

            GameInfo.RunPath_Main.Add (this);
            if (Rails.CornerPathLocal_Left.Length > 0) {
                GameInfo.RunPath_Sub_Left.Add (this);
                CurrentRails_SubL = Rails.CornerPathLocal_Left;
            }

            if (Rails.CornerPathLocal_Right.Length > 0) {
                GameInfo.RunPath_Sub_Right.Add (this);
                CurrentRails_SubR = Rails.CornerPathLocal_Right;
            }
        }

        // Rewinds "Take 001" to time 0 and samples it while the state is disabled. This puts the
        // object in its first pose until the trigger distance is reached.
        if (Animator) {
            Debug.Log ("anim " + Animator ["Take 001"]);
            Animator ["Take 001"].time = 0;
            Animator ["Take 001"].enabled = true;
            Animator.Sample ();
            Animator ["Take 001"].enabled = false;
            AnimatedThisSpwn = false;
        }

        return nextStep;

    }

    public virtual void SlowUpdate ()
    {
        if (gameObject.active) {
            // This is the x of the destroy point in the player's local space. It turns negative
            // once the point lies on the player's negative local x side.
            float DestroyDot = GameInfo.PlayerT.InverseTransformPoint (DestroyPoint).x;

            // Branch 0 tiles get one extra unit of leeway. Example: a raw x of -1.5 recycles a
            // tile with Branch 1, but for a Branch 0 tile it becomes -0.5 and the tile stays.
            if (Branch == 0)
                DestroyDot += 1;


            if (DestroyDot < -1)
                GameInfo.Pool.ReturnPart (MyTransform);

            if (ForceRoad) {
                // The switch flag means SetActive is called only when ForceRoads crosses zero, not
                // on every tick.
                if (!ForceRoadSwitch && GameInfo.ForceRoads > 0) {
                    ForceRoadSwitch = true;
                    ForceRoad.gameObject.SetActive (true);
                }
                if (ForceRoadSwitch && GameInfo.ForceRoads <= 0) {
                    ForceRoadSwitch = false;
                    ForceRoad.gameObject.SetActive (false);
                }
            }

            // AnimatedThisSpwn blocks a replay until the next TileAwake clears it.
            if (TileHaveAnimatedObject && !AnimatedThisSpwn) {
                if (Animator) {
                    float Dist = (Animator.transform.position - GameInfo.PlayerT.position).magnitude;
                    if (Dist < TriggerDistance) {
                        Animator.Play ();
                        AnimatedThisSpwn = true;
                    }
                }
            }
        }
    }

    public virtual void Main ()
    {
    }
}
