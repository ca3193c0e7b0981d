/*
 * Converts a tile's authored rail curves from the tile's local space into world space and derives
 * a next step: the end point of a chosen rail plus a yaw heading toward it. UpdateRails refreshes
 * the world arrays for the main, corner and coin paths, then calls GetStepPoint on the main rail
 * to fill NextStep, which it returns. GetStepPoint moves and aims the shared GameInfo.LookatHelper
 * transform to get that heading, so each call overwrites the helper's position and orientation.
 * Because of ExecuteInEditMode, Update also runs in the editor, where it redoes the conversions
 * and draws every path while GameInfo.Debug_DisplayRails is set.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class Core_Tile_RailsSc : MonoBehaviour
{
    /// <summary>
    /// Main rail points in the tile's local space; LocalPath holds their world-space copies.
    /// </summary>
    public Vector3[] CurvePath;

    /// <summary>
    /// Single instance rewritten by every GetStepPoint call and returned from UpdateRails and
    /// GetStepPoint.
    /// </summary>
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
        // Reallocates only when the point count changes, so later calls reuse the same array.
        if (LocalPath.Length != CurvePath.Length)
            LocalPath = new Vector3[CurvePath.Length];

        for (int i = 0; i < CurvePath.Length; i++) {
            Vector3 point = CurvePath [i];
            LocalPath [i] = transform.TransformPoint (point);
        }


        // Corner and coin paths are optional; an empty source leaves its world array as it was.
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
        // The returned StepInfo is dropped here; results are read through NextStep.
        GetStepPoint (0);
    }

    /// <summary>
    /// Only 0 (main), 1 (left corner) and 2 (right corner) select a rail, and the selected world
    /// array must hold at least one point for the last-point read to succeed.
    /// </summary>
    public virtual StepInfo GetStepPoint (int Rails)
    {
        Vector3[] CurrentRails = null;
        if (Rails == 0)
            CurrentRails = LocalPath;
        if (Rails == 1)
            CurrentRails = CornerPathLocal_Left;
        if (Rails == 2)
            CurrentRails = CornerPathLocal_Right;

        // The step target is the last point of the selected rail.
        NextStep.position = CurrentRails [CurrentRails.Length - 1];

        // The helper sits at 90% of the way along the constant-speed eased spline and looks at the
        // end point, so the heading follows the curve's final stretch.
        GameInfo.LookatHelper.position =
            Spline.InterpConstantSpeed (CurrentRails, .9f, EasingType.EaseInOut, true, true);
        GameInfo.LookatHelper.LookAt (NextStep.position);

        // Yaw is shifted by 90 degrees, e.g. a helper yaw of 90 gives a rotation of 0 and a yaw of
        // 180 gives 90.
        NextStep.rotation = GameInfo.LookatHelper.eulerAngles.y - 90;

        return NextStep;
    }

    public virtual void Update ()
    {
        if (GameInfo.Debug_DisplayRails) {

            // Unlike UpdateRails, this reallocates LocalPath on every frame while debugging.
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


            // Red shows the raw polyline between control points.
            for (ii = 1; ii < LocalPath.Length; ii++)
                Debug.DrawLine (LocalPath [ii - 1], LocalPath [ii], Color.red);


            // Each spline is sampled as 60 segments with t stepping by 1/60, e.g. segment 1 spans
            // t 0 to about 0.0167 and segment 60 ends at t 1.
            float vCountSpline = 60;
            float interperSplineMult = 1 / vCountSpline;

            for (int i = 1; i <= vCountSpline; i++) {
                Debug.DrawLine (
                    Spline.InterpConstantSpeed (LocalPath, interperSplineMult * (i - 1),
                        EasingType.EaseInOut, true, true),
                    Spline.InterpConstantSpeed (LocalPath, interperSplineMult * i,
                        EasingType.EaseInOut, true, true), Color.green);
            }

            // Yellow marks the right corner rail, cyan the left one and blue the coin path; each
            // is drawn only if its world array has points.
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
