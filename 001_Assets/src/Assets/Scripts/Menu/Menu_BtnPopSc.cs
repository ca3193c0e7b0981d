/*
 * A generic tap button. A press and release that both land on its collider, with the pointer
 * staying within about 70 pixels, raise Active for one frame and play a click sound. If
 * ActiveByQuitBtn is set, Escape does the same. Rays come from the menu camera unless OverrideCam
 * is assigned. Unlike Menu_BtnSc, presses here are not gated on GameInfo.BtnBlock or the in-app
 * menu.
 */
using System;

[Serializable]
public class Menu_BtnPopSc : UnityEngine.MonoBehaviour
{
    private UnityEngine.Camera GuiCam;
    private UnityEngine.Vector2 MouseStart;
    private bool MouseMovement;
    public bool Pressed;
    public bool Active;
    public bool ActiveByQuitBtn;
    public UnityEngine.Camera OverrideCam;
    public bool InAppMenuBlock;
    private Gui_InRunInappSc IM;
    public virtual void Start()
    {
        this.GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        // OverrideCam replaces the menu camera for both the press and release raycasts.
        if (this.OverrideCam)
            this.GuiCam = this.OverrideCam;
        if (this.InAppMenuBlock)
            this.IM = (Gui_InRunInappSc)UnityEngine.GameObject.Find("MainM_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
    }
    public virtual void Update()
    {
        // Active lasts one frame, so readers must poll it before this Update runs again.
        if (this.Active)
            this.Active = false;
        if (UnityEngine.Input.GetButtonDown("Fire1"))
        {
            UnityEngine.Ray ray = this.GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
            UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
            if (this.collider.Raycast(ray, out hit, 100.0f))
            {
                UnityEngine.Debug.DrawLine(ray.origin, hit.point);
                this.Pressed = true;
                this.MouseStart = UnityEngine.Input.mousePosition;
                this.MouseMovement = false;
            }
        }
        if (this.Pressed)
            if (!((this.MouseStart - (UnityEngine.Vector2)UnityEngine.Input.mousePosition).sqrMagnitude <= 5000))
                this.MouseMovement = true;
        if (this.Pressed)
            if (UnityEngine.Input.GetButtonUp("Fire1"))
                if (!this.MouseMovement)
                {
                    this.Pressed = false;
                    UnityEngine.Ray ray = this.GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
                    UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
                    // The release must also be over the collider, so letting go just off the
                    // button does nothing.
                    if (this.collider.Raycast(ray, out hit, 100.0f))
                    {
                        this.Active = true;
                        Sound.PlayBtnClick();
                    }
                }
        // Escape activates the button regardless of pointer state or where the pointer is.
        if (this.ActiveByQuitBtn)
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                this.Active = true;
                Sound.PlayBtnClick();
            }
    }
} // class Menu_BtnPopSc
