/// <summary>
/// Builds the pre-game stat menu and its boost picker, with BoostBuildPower pairing each boost
/// power with a name and a soul price. IniStatMenu finds the scene controllers and instantiates the
/// character icon, name, start button and stat counters. It also builds a 3x3 grid of backplates,
/// of which three survive as boost slots, and registers the start button and those slots in Btn.
/// Update polls the buttons. A slot opens a list built from BoostPowerData, and choosing an entry
/// stores its Power in ActiveBoostPowers and refreshes the slot names and prices. The start button
/// charges the summed soul price, starts the game session and destroys the menu.
/// </summary>
[System.Serializable]
public class BoostBuildPower
{
    /// <summary>
    /// Stored into a slot of ActiveBoostPowers when this entry is picked in the boost list.
    /// </summary>
    public BoostPower Power;
    public string Name;
    /// <summary>
    /// Cost in souls; UpdateBoostBuild shows it for each slot, and CalculateBoostPrice deducts the
    /// sum of the three chosen entries.
    /// </summary>
    public int SoulPrice;

    public BoostBuildPower()
    {
    }
}

[System.Serializable]
public class Menu_StatMenuSc : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Index 0 is the start button and indexes 1 to 3 are the three boost slots, in the order
    /// IniStatMenu adds them; Update relies on that order.
    /// </summary>
    private System.Collections.Generic.List<Menu_BtnSc> Btn;
    public UnityEngine.Transform CharIcon;
    private Menu_BackPlateConfigSc BM;
    private Core_SceneControlSc SC;
    private Core_SesStatControlSc SSC;
    private Core_CharacterControllerSc PC;
    private UnityEngine.Camera GuiCam;
    public UnityEngine.Transform CharacterName;
    public UnityEngine.Transform StartBtn;
    public UnityEngine.Transform[] AbilAcions;
    public float AbilIconsScale;
    public float AbilIconsDist;
    private UnityEngine.Transform MenuTrans;
    private UnityEngine.TextMesh SoulText;
    private UnityEngine.TextMesh GemText;
    /// <summary>
    /// The three chosen powers, one per slot, read from PC by UpdateBoostBuild and changed by
    /// Update when a boost entry is picked.
    /// </summary>
    public BoostPower[] ActiveBoostPowers;
    private bool BoostMenuActive;
    /// <summary>
    /// Slot, 0 to 2, that the open boost list will fill.
    /// </summary>
    private int TrgSlot;
    private UnityEngine.Transform BoostMenuHolder;
    private System.Collections.Generic.List<Menu_BtnSc> BoostBtns;
    /// <summary>
    /// Looked up by (int)BoostPower when slots are shown and priced, but picked by list position in
    /// Update. Entry k should therefore hold the power whose value is k, or the shown name will not
    /// match the pick. Every BoostPower value in use must also be a valid index here.
    /// </summary>
    public BoostBuildPower[] BoostPowerData;

    /// <summary>
    /// Both lists exist from construction, so IniStatMenu and BuildBoostMenu can clear them and add
    /// to them.
    /// </summary>
    public Menu_StatMenuSc()
    {
        this.Btn = new System.Collections.Generic.List<Menu_BtnSc>();
        this.BoostBtns = new System.Collections.Generic.List<Menu_BtnSc>();
    }

    public virtual void Start()
    {
        UnityEngine.Debug.Log("+++ mainmenu");
    }

    /// <summary>
    /// Update reads Btn[0] to Btn[3], which exist only after this has run, so this must come first.
    /// </summary>
    public virtual void IniStatMenu()
    {
        UnityEngine.Debug.Log("+++ init mainmenu");
        this.SC = (Core_SceneControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc));
        this.SSC =
            (Core_SesStatControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        this.PC =
            (Core_CharacterControllerSc)
            UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        this.BM =
            (Menu_BackPlateConfigSc)transform.GetComponent(typeof(Menu_BackPlateConfigSc));
        this.GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        // Clearing first keeps a repeated call from leaving old buttons ahead of the new start
        // button.
        this.Btn.Clear();
        // Everything built here goes under this root, so DeactivateStatMenu can remove the whole
        // menu with one Destroy.
        this.MenuTrans = new UnityEngine.GameObject().transform;
        this.MenuTrans.parent = transform;
        this.MenuTrans.position = UnityEngine.Vector3.zero;
        this.CharIcon =
            (UnityEngine.Transform)
            UnityEngine.Object.Instantiate(
                (UnityEngine.Object)
                (UnityEngine.Transform)
                UnityEngine.Resources.Load("Menu/" + "CharacterIconBackplate", typeof(UnityEngine.Transform)));
        this.CharIcon.localPosition = UnityEngine.Vector3.zero;
        this.CharIcon.localEulerAngles = new UnityEngine.Vector3(90, 180, 0);
        this.CharIcon.parent = this.MenuTrans;
        this.CharIcon.name = "Char Icon";
        this.CharIcon.position = this.BM.BackPlateSlide[0].FindChild("WidthPoint").position;
        this.CharacterName =
            (UnityEngine.Transform)
            UnityEngine.Object.Instantiate(
                (UnityEngine.Object)
                (UnityEngine.Transform)
                UnityEngine.Resources.Load("Menu/" + "BasicMenuText", typeof(UnityEngine.Transform)));
        this.CharacterName.parent = this.MenuTrans;
        this.StartBtn =
            (UnityEngine.Transform)
            UnityEngine.Object.Instantiate(
                (UnityEngine.Object)
                (UnityEngine.Transform)
                UnityEngine.Resources.Load("Menu/" + "StartBtn", typeof(UnityEngine.Transform)));
        this.StartBtn.localEulerAngles = new UnityEngine.Vector3(90, 180, 0);
        this.StartBtn.parent = this.MenuTrans;
        this.StartBtn.name = "StartBtn";
        // Viewport (1, 0) is the bottom-right corner of the menu camera, placed at depth 0.5.
        this.StartBtn.position = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(1, 0, 0.5f));
        this.Btn.Add((Menu_BtnSc)this.StartBtn.GetComponent(typeof(Menu_BtnSc)));
        UnityEngine.Vector3 vp = this.GuiCam.WorldToViewportPoint(this.CharIcon.FindChild("AnchorPoint").position);
        // Puts the name halfway between the icon anchor and the right edge, so an anchor at
        // viewport x 0.2 gives 0.6.
        vp.x = (1 + vp.x) * 0.5f;
        this.CharacterName.position = this.GuiCam.ViewportToWorldPoint(vp);
        ((UnityEngine.TextMesh)this.CharacterName.GetComponent(typeof(UnityEngine.TextMesh))).text =
            Singleton<LocalizationController>.Instance.GetStr("WOLF_RIDER");
        this.AbilAcions = new UnityEngine.Transform[9];
        for (int i = 0; i < 9; i++)
        {
            this.AbilAcions[i] =
                (UnityEngine.Transform)
                UnityEngine.Object.Instantiate(
                    (UnityEngine.Object)
                    (UnityEngine.Transform)
                    UnityEngine.Resources.Load("Menu/" + "IconBackplate", typeof(UnityEngine.Transform)));
            this.AbilAcions[i].localPosition = UnityEngine.Vector3.zero;
            this.AbilAcions[i].localEulerAngles = new UnityEngine.Vector3(90, 180, 0);
            this.AbilAcions[i].parent = this.MenuTrans;
            this.AbilAcions[i].name = "IconBackplate";
            this.AbilAcions[i].localScale = new UnityEngine.Vector3(this.AbilIconsScale, this.AbilIconsScale,
                this.AbilIconsScale);
        }
        UnityEngine.Vector3 Pos = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.5f, 0.425f, 1));
        int Counter = default(int);
        // i runs over columns and j over rows, so Counter = (i + 1) * 3 + (j + 1). Only j = 1 is
        // kept, which leaves backplates 2, 5 and 8. These are scaled and spaced 1.1 times wider
        // and added to Btn as slots 1 to 3 in that order, and the other six are destroyed.
        for (int i = -1; i <= 1; i++)
        for (int j = -1; j <= 1; j++)
        {
            float Xpos = Pos.x + this.AbilIconsDist * i;
            float Ypos = Pos.y + this.AbilIconsDist * j;
            if (j == 1)
            {
                this.AbilAcions[Counter].localScale = new UnityEngine.Vector3(this.AbilIconsScale,
                    this.AbilIconsScale, this.AbilIconsScale) * 1.1f;
                Xpos = Pos.x + this.AbilIconsDist * 1.1f * i;
                Ypos = Pos.y + this.AbilIconsDist * 1.1f * j;
                this.Btn.Add((Menu_BtnSc)this.AbilAcions[Counter].GetComponent(
                    typeof(Menu_BtnSc)));
            }
            else UnityEngine.Object.Destroy(this.AbilAcions[Counter].gameObject);
            // Object.Destroy takes effect after the current frame, so moving a backplate just
            // marked for destruction still works.
            this.AbilAcions[Counter].position = new UnityEngine.Vector3(Xpos, Ypos, 1);
            Counter++;
        }
        // Reads the surviving backplates and StartBtn, so it has to come after both are built.
        this.UpdateBoostBuild();
        UnityEngine.Transform StatCounterHolder = null;
        StatCounterHolder =
            (UnityEngine.Transform)
            UnityEngine.Object.Instantiate(
                (UnityEngine.Object)
                (UnityEngine.Transform)
                UnityEngine.Resources.Load("Menu/" + "StatCounter", typeof(UnityEngine.Transform)));
        StatCounterHolder.localPosition = UnityEngine.Vector3.zero;
        StatCounterHolder.parent = this.MenuTrans;
        StatCounterHolder.name = "Counters";
        // Top-right corner of the camera view.
        StatCounterHolder.position = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(1, 1, 0.5f));
        this.SoulText =
            (UnityEngine.TextMesh)StatCounterHolder.FindChild("SoulText").GetComponent(
                typeof(UnityEngine.TextMesh));
        this.GemText =
            (UnityEngine.TextMesh)StatCounterHolder.FindChild("GemText").GetComponent(
                typeof(UnityEngine.TextMesh));
        this.SoulText.text = this.SSC.Cur_Souls.ToString();
        this.GemText.text = this.SSC.Cur_Gems.ToString();
    }

    public virtual void DeactivateStatMenu()
    {
        UnityEngine.Object.Destroy(this.MenuTrans.gameObject);
    }

    /// <summary>
    /// Fills the name and price of slot i on backplate 2 + 3 * i and puts the negated total on the
    /// start button, so prices of 100, 0 and 250 show -350.
    /// </summary>
    public virtual void UpdateBoostBuild()
    {
        this.ActiveBoostPowers = this.PC.ActiveBoostPowers;
        int price = default(int);
        for (int i = 0; i < 3; i++)
        {
            UnityEngine.TextMesh nameText = null;
            UnityEngine.TextMesh priceText = null;
            if (i == 0)
            {
                nameText =
                    (UnityEngine.TextMesh)this.AbilAcions[2].FindChild("Text").
                    GetComponent(typeof(UnityEngine.TextMesh));
                priceText =
                    (UnityEngine.TextMesh)this.AbilAcions[2].FindChild("Price").
                    GetComponent(typeof(UnityEngine.TextMesh));
            }
            if (i == 1)
            {
                nameText =
                    (UnityEngine.TextMesh)this.AbilAcions[5].FindChild("Text").
                    GetComponent(typeof(UnityEngine.TextMesh));
                priceText =
                    (UnityEngine.TextMesh)this.AbilAcions[5].FindChild("Price").
                    GetComponent(typeof(UnityEngine.TextMesh));
            }
            if (i == 2)
            {
                nameText =
                    (UnityEngine.TextMesh)this.AbilAcions[8].FindChild("Text").
                    GetComponent(typeof(UnityEngine.TextMesh));
                priceText =
                    (UnityEngine.TextMesh)this.AbilAcions[8].FindChild("Price").
                    GetComponent(typeof(UnityEngine.TextMesh));
            }
            int j = (int)this.ActiveBoostPowers[i];
            nameText.text = this.BoostPowerData[j].Name;
            priceText.text = this.BoostPowerData[j].SoulPrice.ToString();
            price -= this.BoostPowerData[j].SoulPrice;
        }
        ((UnityEngine.TextMesh)this.StartBtn.FindChild("Price").GetComponent(
            typeof(UnityEngine.TextMesh))).text = price.ToString();
    }

    /// <summary>
    /// Reads the stored Player_Souls value, subtracts the total price of the three chosen powers
    /// and stores the result back under the same key.
    /// </summary>
    public virtual void CalculateBoostPrice()
    {
        IntEnc Souls = null;
        Souls = IntEnc.DeSerializeFromStr(((string)"Player_Souls"), 0);
        int price = default(int);
        for (int i = 0; i < 3; i++)
        {
            int j = (int)this.ActiveBoostPowers[i];
            price += this.BoostPowerData[j].SoulPrice;
        }
        Souls -= (IntEnc)price;
        Souls.SerializeStr(((string)"Player_Souls"));
    }

    /// <summary>
    /// Opens a list with one backplate per BoostPowerData entry for slot TrgS. BoostBtns gets the
    /// buttons in the same order, which is how Update maps a pressed entry back to its data.
    /// </summary>
    public virtual void BuildBoostMenu(int TrgS)
    {
        this.BoostMenuHolder = new UnityEngine.GameObject().transform;
        this.BoostMenuHolder.parent = transform;
        this.BoostMenuHolder.localPosition = UnityEngine.Vector3.zero;
        this.BoostMenuActive = true;
        this.TrgSlot = TrgS;
        UnityEngine.Vector3 pos = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.05f, 0.45f, 0.55f));
        for (int i = 0; i < this.BoostPowerData.Length; i++)
        {
            UnityEngine.Transform BtnHolder = null;
            BtnHolder =
                (UnityEngine.Transform)
                UnityEngine.Object.Instantiate(
                    (UnityEngine.Object)
                    (UnityEngine.Transform)
                    UnityEngine.Resources.Load("Menu/" + "TempBoostBackplate", typeof(UnityEngine.Transform)));
            // The position is set while the backplate has no parent, so it is a world position,
            // and assigning parent keeps it. Entry 0 sits at viewport (0.05, 0.45), and each later
            // entry sits 0.11 units lower.
            BtnHolder.localPosition = pos + new UnityEngine.Vector3(0, -0.11f, 0) * i;
            BtnHolder.parent = this.BoostMenuHolder;
            BtnHolder.name = "BoostMenu";
            ((UnityEngine.TextMesh)BtnHolder.FindChild("Text").GetComponent(
                typeof(UnityEngine.TextMesh))).text = this.BoostPowerData[i].Name;
            ((UnityEngine.TextMesh)BtnHolder.FindChild("Price").GetComponent(
                typeof(UnityEngine.TextMesh))).text = this.BoostPowerData[i].SoulPrice.ToString();
            this.BoostBtns.Add((Menu_BtnSc)BtnHolder.GetComponent(typeof(Menu_BtnSc)));
        }
    }

    /// <summary>
    /// Emptying BoostBtns stops Update from polling buttons whose objects are being destroyed.
    /// </summary>
    public virtual void DestroyBoostMenu()
    {
        this.BoostBtns.Clear();
        UnityEngine.Object.Destroy(this.BoostMenuHolder.gameObject);
        this.BoostMenuActive = false;
    }

    /// <summary>
    /// While the boost list is closed, the start button and the three slots are polled; while it is
    /// open, only the list entries are.
    /// </summary>
    public virtual void Update()
    {
        if (!this.BoostMenuActive)
        {
            if (this.Btn[0].Active)
            {
                // Active is cleared before acting, so one press is handled once.
                this.Btn[0].Active = false;
                this.CalculateBoostPrice();
                // DeactivateStatMenu destroys only the MenuTrans child, so this component, and the
                // session coroutine it runs, stay alive.
                this.StartCoroutine_Auto(this.SC.ActivateGameSession());
                this.DeactivateStatMenu();
            }
            // Btn[1] to Btn[3] open the list for slots 0 to 2.
            for (int i = 1; i < 4; i++)
                if (this.Btn[i].Active)
                {
                    this.Btn[i].Active = false;
                    this.BuildBoostMenu(i - 1);
                }
        }
        // A plain if rather than else, so a list opened above is polled in the same frame.
        if (this.BoostMenuActive)
            for (int i = 0; i < this.BoostBtns.Count; i++)
                if (this.BoostBtns[i].Active)
                {
                    this.BoostBtns[i].Active = false;
                    // Entry i's Power goes into the slot chosen when the list opened.
                    // DestroyBoostMenu then empties BoostBtns, which ends the loop.
                    this.ActiveBoostPowers[this.TrgSlot] = this.BoostPowerData[i].Power;
                    this.DestroyBoostMenu();
                    this.UpdateBoostBuild();
                }
    }
}
