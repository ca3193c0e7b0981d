/*
 * Drives one boost slot button in the menu. A tap on its collider raises Active for one frame.
 * Dragging a slot that holds a boost makes the button follow the pointer. Dropping it more than
 * 0.1 units above its start clears that boost and asks the main menu to rebuild its boost display.
 * Presses are ignored while the in-run purchase menu is active or GameInfo.BtnBlock is set. During
 * a drag a cancel icon fades in, and it fades out afterward through its material's _Blend value.
 */
using System;

[Serializable]
public class Menu_BoostBuildBtn : UnityEngine.MonoBehaviour
{
    private UnityEngine.Camera GuiCam;
    private UnityEngine.Vector2 MouseStart;
    private bool MouseMovement;
    public bool Pressed;
    public bool Active;
    private UnityEngine.Vector3 IniPos;
    public int BoostLink;
    public UnityEngine.Transform MyIcon;
    private UnityEngine.Renderer cancelIcon;
    private float cancelIconAnim;
    private Core_CharacterControllerSc BoostPower;
    private Gui_InRunInappSc IM;
    /// <summary>
    /// The yields delay the IniPos capture by one frame and the cancel icon reparenting by two
    /// frames after the lookups.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {

        this.GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        this.cancelIcon = this.transform.FindChild("Boost_Cancel").renderer;
        this.BoostPower = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        this.IM = (Gui_InRunInappSc)UnityEngine.GameObject.Find("MainM_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
        yield return null;
        this.IniPos = this.transform.position;
        yield return null;
        // Once moved to the parent, the cancel icon stays put while the button itself is dragged.
        this.cancelIcon.transform.parent = this.transform.parent;
    }
    public virtual void Update()
    {
        // Active is a one-frame pulse, and other scripts only see it until this Update runs again.
        if (this.Active)
            this.Active = false;
        if (this.MyIcon)
        {
            this.MyIcon.position = this.transform.position;
            UnityEngine.Vector3 iconPos = this.MyIcon.localPosition;
            // The icon is placed 0.1 above the button's local y.
            iconPos.y = this.transform.localPosition.y + 0.1f;
            this.MyIcon.localPosition = iconPos;
        }
        if (UnityEngine.Input.GetButtonDown("Fire1"))
            if (!this.IM.menuActive && !GameInfo.BtnBlock)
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
            if (!((this.MouseStart - (UnityEngine.Vector2)UnityEngine.Input.mousePosition).sqrMagnitude <= 1000))
                if (this.BoostPower.ActiveBoostPowers[this.BoostLink] != global::BoostPower.None)
                    this.MouseMovement = true;
        if (this.MouseMovement)
        {
            UnityEngine.Vector3 pointerPos = this.GuiCam.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
            // Each axis closes deltaTime*15 of the gap to the pointer, which is about 25% per
            // frame at 60 fps.
            float x = UnityEngine.Mathf.Lerp(this.transform.position.x, pointerPos.x, UnityEngine.Time.deltaTime * 15);
            UnityEngine.Vector3 horizontalPos = this.transform.position;
            horizontalPos.x = x;
            this.transform.position = horizontalPos;
            float y = UnityEngine.Mathf.Lerp(this.transform.position.y, pointerPos.y, UnityEngine.Time.deltaTime * 15);
            UnityEngine.Vector3 verticalPos = this.transform.position;
            verticalPos.y = y;
            this.transform.position = verticalPos;
        }
        if (this.Pressed)
            if (UnityEngine.Input.GetButtonUp("Fire1"))
            {
                this.Pressed = false;
                UnityEngine.Ray ray = this.GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
                UnityEngine.RaycastHit hit;
                if (!this.MouseMovement)
                    if (this.collider.Raycast(ray, out hit, 100.0f))
                        this.Active = true;
                if (this.MouseMovement)
                {
                    // This compares world y with IniPos.y. With IniPos.y at 2.0, a release at 2.15
                    // clears the boost. A release at 2.05 instead counts as a tap if the pointer
                    // is over the collider.
                    if (this.transform.position.y - this.IniPos.y > 0.1f)
                    {
                        this.BoostPower.ActiveBoostPowers[this.BoostLink] = global::BoostPower.None;
                        ((Menu_MainSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc))).UpdateBoostBuild();
                    }
                    else if (this.collider.Raycast(ray, out hit, 100.0f))
                        this.Active = true;
                    this.MouseMovement = false;
                    // The button snaps back to IniPos after every drag, whether or not the boost
                    // was cleared.
                    this.transform.position = this.IniPos;
                }
            }
        if (this.MouseMovement)
            this.cancelIconAnim = UnityEngine.Mathf.Lerp(this.cancelIconAnim, 1, UnityEngine.Time.deltaTime * 3);
        if (!this.MouseMovement)
            if (!(this.cancelIconAnim <= 0.00001f))
                this.cancelIconAnim = UnityEngine.Mathf.Lerp(this.cancelIconAnim, 0, UnityEngine.Time.deltaTime * 6);
        // The renderer is enabled above 0.01 and disabled below it. At exactly 0.01 neither branch
        // changes it.
        if (!(this.cancelIconAnim <= 0.01f))
        {
            if (!this.cancelIcon.renderer.enabled)
                this.cancelIcon.renderer.enabled = true;
        }
        else if (!(this.cancelIconAnim >= 0.01f))
            if (this.cancelIcon.renderer.enabled)
                this.cancelIcon.renderer.enabled = false;
        // _Blend is only written strictly between 0.001 and 1. Outside that range the material
        // keeps its last value.
        if (!(this.cancelIconAnim <= 0.001f))
            if (!(this.cancelIconAnim >= 1))
                this.cancelIcon.renderer.material.SetFloat("_Blend", this.cancelIconAnim);
    }
} // class Menu_BoostBuildBtn
