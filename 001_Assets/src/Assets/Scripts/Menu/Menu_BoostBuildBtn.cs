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
    public virtual System.Collections.IEnumerator Start()
    {

        this.GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        this.cancelIcon = this.transform.FindChild("Boost_Cancel").renderer;
        this.BoostPower = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        this.IM = (Gui_InRunInappSc)UnityEngine.GameObject.Find("MainM_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
        yield return null;
        this.IniPos = this.transform.position;
        yield return null;
        this.cancelIcon.transform.parent = this.transform.parent;
    }
    public virtual void Update()
    {
        if (this.Active)
            this.Active = false;
        if (this.MyIcon)
        {
            this.MyIcon.position = this.transform.position;
            UnityEngine.Vector3 L = this.MyIcon.localPosition;
            L.y = this.transform.localPosition.y + 0.1f;
            this.MyIcon.localPosition = L;
        }
        if (UnityEngine.Input.GetButtonDown("Fire1"))
            if (!this.IM.menuActive && !GameInfo.BtnBlock)
            {
                UnityEngine.Ray R = this.GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
                UnityEngine.RaycastHit H = new UnityEngine.RaycastHit();
                if (this.collider.Raycast(R, out H, 100.0f))
                {
                    UnityEngine.Debug.DrawLine(R.origin, H.point);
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
            UnityEngine.Vector3 Pos = this.GuiCam.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
            float X = UnityEngine.Mathf.Lerp(this.transform.position.x, Pos.x, UnityEngine.Time.deltaTime * 15);
            UnityEngine.Vector3 P = this.transform.position;
            P.x = X;
            this.transform.position = P;
            float Y = UnityEngine.Mathf.Lerp(this.transform.position.y, Pos.y, UnityEngine.Time.deltaTime * 15);
            UnityEngine.Vector3 Q = this.transform.position;
            Q.y = Y;
            this.transform.position = Q;
        }
        if (this.Pressed)
            if (UnityEngine.Input.GetButtonUp("Fire1"))
            {
                this.Pressed = false;
                UnityEngine.Ray R = this.GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
                UnityEngine.RaycastHit H;
                if (!this.MouseMovement)
                    if (this.collider.Raycast(R, out H, 100.0f))
                        this.Active = true;
                if (this.MouseMovement)
                {
                    if (this.transform.position.y - this.IniPos.y > 0.1f)
                    {
                        this.BoostPower.ActiveBoostPowers[this.BoostLink] = global::BoostPower.None;
                        ((Menu_MainSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc))).UpdateBoostBuild();
                    }
                    else if (this.collider.Raycast(R, out H, 100.0f))
                        this.Active = true;
                    this.MouseMovement = false;
                    this.transform.position = this.IniPos;
                }
            }
        if (this.MouseMovement)
            this.cancelIconAnim = UnityEngine.Mathf.Lerp(this.cancelIconAnim, 1, UnityEngine.Time.deltaTime * 3);
        if (!this.MouseMovement)
            if (!(this.cancelIconAnim <= 0.00001f))
                this.cancelIconAnim = UnityEngine.Mathf.Lerp(this.cancelIconAnim, 0, UnityEngine.Time.deltaTime * 6);
        if (!(this.cancelIconAnim <= 0.01f))
        {
            if (!this.cancelIcon.renderer.enabled)
                this.cancelIcon.renderer.enabled = true;
        }
        else if (!(this.cancelIconAnim >= 0.01f))
            if (this.cancelIcon.renderer.enabled)
                this.cancelIcon.renderer.enabled = false;
        if (!(this.cancelIconAnim <= 0.001f))
            if (!(this.cancelIconAnim >= 1))
                this.cancelIcon.renderer.material.SetFloat("_Blend", this.cancelIconAnim);
    }
} // class Menu_BoostBuildBtn
