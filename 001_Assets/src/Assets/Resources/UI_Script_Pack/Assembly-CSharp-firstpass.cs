using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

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
        InvokeRepeating ("SlowUpdate", 0, 0.02f);
    }

    public virtual StepInfo TileAwake ()
    {
        TileActive = true;

        if (!ChildCheck) {
            ChildCheck = true;

            if (transform.FindChild ("ForceRoad")) {
                ForceRoad = transform.FindChild ("ForceRoad");
                ForceRoadSwitch = false;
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
        DestroyPoint = Rails.LocalPath [Rails.LocalPath.Length - 1];

        if (Rails.CoinPathLocal.Length > 1)
            CurrentCoinRails = Rails.CoinPathLocal;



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
            float DestroyDot = GameInfo.PlayerT.InverseTransformPoint (DestroyPoint).x;

            if (Branch == 0)
                DestroyDot += 1;


            if (DestroyDot < -1)
                GameInfo.Pool.ReturnPart (MyTransform);

            if (ForceRoad) {
                if (!ForceRoadSwitch && GameInfo.ForceRoads > 0) {
                    ForceRoadSwitch = true;
                    ForceRoad.gameObject.SetActive (true);
                }
                if (ForceRoadSwitch && GameInfo.ForceRoads <= 0) {
                    ForceRoadSwitch = false;
                    ForceRoad.gameObject.SetActive (false);
                }
            }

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


[Serializable]
[ExecuteInEditMode()]
public class Core_Tile_RailsSc : MonoBehaviour
{
    public Vector3[] CurvePath;

    private StepInfo NextStep = new StepInfo ();

    public Vector3[] CoinPath;

    public Vector3[] CornerPath_Right;
    public Vector3[] CornerPath_Left;

    public Vector3[] LocalPath;
    public Vector3[] CoinPathLocal;

    public Vector3[] CornerPathLocal_Right;
    public Vector3[] CornerPathLocal_Left;

    public virtual StepInfo UpdateRails ()
    {
        if (LocalPath.Length != CurvePath.Length)
            LocalPath = new Vector3[CurvePath.Length];

        for (int i = 0; i < CurvePath.Length; i++) {
            Vector3 point = CurvePath [i];
            LocalPath [i] = transform.TransformPoint (point);
        }


        if (CornerPath_Right.Length > 0) {

            if (CornerPathLocal_Right.Length != CornerPath_Right.Length)
                CornerPathLocal_Right = new Vector3[CornerPath_Right.Length];
            
            for (int i = 0; i < CornerPathLocal_Right.Length; i++) {
                CornerPathLocal_Right [i] = transform.TransformPoint (CornerPath_Right [i]);
            }
        }

        if (CornerPath_Left.Length > 0) {

            if (CornerPathLocal_Left.Length != CornerPath_Left.Length)
                CornerPathLocal_Left = new Vector3[CornerPath_Left.Length];
            
            for (int i = 0; i < CornerPathLocal_Left.Length; i++) {
                CornerPathLocal_Left [i] = transform.TransformPoint (CornerPath_Left [i]);
            }
        }


        if (CoinPath.Length > 0) {

            if (CoinPathLocal.Length != CoinPath.Length)
                CoinPathLocal = new Vector3[CoinPath.Length];
            
            for (int i = 0; i < CoinPathLocal.Length; i++) {
                CoinPathLocal [i] = transform.TransformPoint (CoinPath [i]);
            }
        }

        GetStepPoint ();
        return NextStep;

    }

    public virtual void GetStepPoint ()
    {
        GetStepPoint (0);
    }

    public virtual StepInfo GetStepPoint (int Rails)
    {
        Vector3[] CurrentRails = null;
        if (Rails == 0)
            CurrentRails = LocalPath;
        if (Rails == 1)
            CurrentRails = CornerPathLocal_Left;
        if (Rails == 2)
            CurrentRails = CornerPathLocal_Right;

        NextStep.position = CurrentRails [CurrentRails.Length - 1];

        GameInfo.LookatHelper.position =
            Spline.InterpConstantSpeed (CurrentRails, .9f, EasingType.EaseInOut, true, true);
        GameInfo.LookatHelper.LookAt (NextStep.position);

        NextStep.rotation = GameInfo.LookatHelper.eulerAngles.y - 90;

        return NextStep;
    }

    public virtual void Update ()
    {
        if (GameInfo.Debug_DisplayRails) {

            LocalPath = new Vector3[CurvePath.Length];

            for (int i = 0; i < CurvePath.Length; i++) {
                Vector3 point = CurvePath [i];
                LocalPath [i] = transform.TransformPoint (point);
            }

            int ii = 0;

            if (CornerPath_Right.Length > 0) {

                if (CornerPathLocal_Right.Length != CornerPath_Right.Length)
                    CornerPathLocal_Right = new Vector3[CornerPath_Right.Length];
                
                for (ii = 0; ii < CornerPathLocal_Right.Length; ii++) {
                    CornerPathLocal_Right [ii] = transform.TransformPoint (CornerPath_Right [ii]);
                }
            }
            if (CornerPath_Left.Length > 0) {

                if (CornerPathLocal_Left.Length != CornerPath_Left.Length)
                    CornerPathLocal_Left = new Vector3[CornerPath_Left.Length];
                
                for (ii = 0; ii < CornerPathLocal_Left.Length; ii++) {
                    CornerPathLocal_Left [ii] = transform.TransformPoint (CornerPath_Left [ii]);
                }
            }


            if (CoinPath.Length > 0) {

                if (CoinPathLocal.Length != CoinPath.Length)
                    CoinPathLocal = new Vector3[CoinPath.Length];
                
                for (ii = 0; ii < CoinPathLocal.Length; ii++) {
                    CoinPathLocal [ii] = transform.TransformPoint (CoinPath [ii]);
                }
            }


            for (ii = 1; ii < LocalPath.Length; ii++)
                Debug.DrawLine (LocalPath [ii - 1], LocalPath [ii], Color.red);


            float vCountSpline = 60;
            float interperSplineMult = 1 / vCountSpline;

            for (int i = 1; i <= vCountSpline; i++) {
                Debug.DrawLine (
                    Spline.InterpConstantSpeed (LocalPath, interperSplineMult * (i - 1),
                        EasingType.EaseInOut, true, true),
                    Spline.InterpConstantSpeed (LocalPath, interperSplineMult * i,
                        EasingType.EaseInOut, true, true), Color.green);
            }

            if (CornerPathLocal_Right.Length > 0)
                for (int i = 1; i <= vCountSpline; i++) {
                    Debug.DrawLine (
                        Spline.InterpConstantSpeed (CornerPathLocal_Right, interperSplineMult * (i - 1),
                            EasingType.EaseInOut, true, true),
                        Spline.InterpConstantSpeed (CornerPathLocal_Right, interperSplineMult * i,
                            EasingType.EaseInOut, true, true), Color.yellow);
                }


            if (CornerPathLocal_Left.Length > 0)
                for (int i = 1; i <= vCountSpline; i++) {
                    Debug.DrawLine (
                        Spline.InterpConstantSpeed (CornerPathLocal_Left, interperSplineMult * (i - 1),
                            EasingType.EaseInOut, true, true),
                        Spline.InterpConstantSpeed (CornerPathLocal_Left, interperSplineMult * i,
                            EasingType.EaseInOut, true, true), Color.cyan);
                }


            if (CoinPathLocal.Length > 0)
                for (int i = 1; i <= vCountSpline; i++) {
                    Debug.DrawLine (
                        Spline.InterpConstantSpeed (CoinPathLocal, interperSplineMult * (i - 1),
                            EasingType.EaseInOut, true, true),
                        Spline.InterpConstantSpeed (CoinPathLocal, interperSplineMult * i,
                            EasingType.EaseInOut, true, true), Color.blue);
                }
        }
    }

    public virtual void Main ()
    {
    }
}

[Serializable]
public class TutTile
{
    public Vector3 TileIndex;
    public bool TileStartFlag;
    public int TileSoulsLine = 4;
    public int TileSouls;
}

[Serializable]
public class TutMsg
{
    public string Text;
    public TutMsgAnim TextAnimation;
    public float Length = 2;
    public float StartTime;

    public TutAnim ShowAnimation;

    [NonSerialized]
    public bool Played;
}

[Serializable]
public class TutScenario
{
    public string ScenarioName;
    public TutTile[] TilesArr;
    public TutMsg[] MsgArr;
    public TutScript TutScript;
}
