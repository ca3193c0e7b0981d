/*
 * Lets the player choose how many gems, from 0 to 6, to put into lengthening a boost. The choice
 * is shown as a row of indicators and a duration label. Btn[0] toggles between two MenuSwitch
 * objects and closes other submenus. Btn[1] and Btn[2] step the count up and down, and stepping
 * past the gems held requests a purchase when the store is ready. While no session runs, Update
 * also lowers the count to the current gem total. UpdateIndi redraws the row and label, then has
 * the main menu rebuild its boost display.
 */
using System;

[Serializable]
public class Menu_DimondIndiSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] IndiAee;
    public int CurrentIndi;
    private Core_BoostDataSc BD;
    private UnityEngine.TextMesh TimeText;
    public Menu_BtnSc[] Btn;
    public UnityEngine.GameObject[] MenuSwitch;
    /// <summary>
    /// False means MenuSwitch[0] is shown, and true means MenuSwitch[1] is shown.
    /// </summary>
    private bool MenuOpend;
    private Core_SesStatControlSc SST;
    public virtual void Start()
    {

        this.SST = (Core_SesStatControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
    }
    public virtual void Update()
    {
        if (!GameInfo.SessionInProgress)
        {
            this.UpdateBtns();
            // This only ever lowers the count. It runs after UpdateBtns, so a step above the gem
            // total is undone in the same frame unless gems rise. For example, with 2 gems a step
            // to 3 drops back to 2.
            if (this.CurrentIndi > this.SST.Cur_Gems.GetValue())
            {
                this.CurrentIndi = this.SST.Cur_Gems.GetValue();
                this.UpdateIndi();
            }
        }
    }
    public virtual void Close()
    {
        this.MenuOpend = false;
        this.MenuSwitch[0].SetActive(true);
        this.MenuSwitch[1].SetActive(false);
    }
    /// <summary>
    /// Unlike Btn[0], this never closes the menu, and it calls popup 9 every time rather than once.
    /// </summary>
    public virtual void OpenGemsBoostMenu()
    {
        if (!this.MenuOpend)
        {
            this.MenuOpend = true;
            this.MenuSwitch[0].SetActive(false);
            this.MenuSwitch[1].SetActive(true);
            Menu_SubMenuSc MM = (Menu_SubMenuSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_SubMenuSc));
            if (MM.ActiveMenu != 0)
                MM.DeactivateAll();
        }
        PopUpControlSc Pop = (PopUpControlSc)UnityEngine.GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
        Pop.CallPopUp(9);
    }
    public virtual void UpdateBtns()
    {
        if (this.Btn[0].Active)
        {
            if (!this.MenuOpend)
            {
                this.MenuOpend = true;
                this.MenuSwitch[0].SetActive(false);
                this.MenuSwitch[1].SetActive(true);
                Menu_SubMenuSc MM = (Menu_SubMenuSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_SubMenuSc));
                if (MM.ActiveMenu != 0)
                    MM.DeactivateAll();
                // GetInt returns 0 for a missing key, so popup 9 shows the first time only. After
                // that the stored 1 suppresses it.
                if (UnityEngine.PlayerPrefs.GetInt("GemBoosterPOP") != 1)
                {
                    UnityEngine.PlayerPrefs.SetInt("GemBoosterPOP", 1);
                    PopUpControlSc OutPop = (PopUpControlSc)UnityEngine.GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
                    OutPop.CallPopUp(9);
                }
            }
            else
            {
                this.MenuOpend = false;
                this.MenuSwitch[0].SetActive(true);
                this.MenuSwitch[1].SetActive(false);
            }
        }
        if (this.Btn[1].Active)
        {
            // UpdateIndi clamps the count, so at 6 it stays 6. It can still exceed the gems held,
            // for example 6 against 5, and request a purchase again.
            this.UpdateIndi(this.CurrentIndi + 1);
            if (this.CurrentIndi > this.SST.Cur_Gems.GetValue())
                if (GameInfo.MainMenu.IPC.InAppReady && GameInfo.MainMenu.IPC.connectionEstablished)
                    GameInfo.MainMenu.MiniInApp.Call_BuyGems(1, 1);
        }
        if (this.Btn[2].Active)
            this.UpdateIndi(this.CurrentIndi - 1);
    }
    public virtual void UpdateIndi()
    {
        this.UpdateIndi(this.CurrentIndi);
    }
    public virtual void UpdateIndi(int trgValue)
    {
        // BD and TimeText are looked up on first use and cached after that.
        if (!this.BD)
            this.BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        if (!this.TimeText)
            this.TimeText = (UnityEngine.TextMesh)this.transform.FindChild("BoostTimeText").GetComponent(typeof(UnityEngine.TextMesh));
        // Indicators below the count show their "_On" child, and the rest show their base
        // renderer. With a count of 2, indicators 0 and 1 are lit.
        trgValue = UnityEngine.Mathf.Clamp(trgValue, 0, 6);
        this.CurrentIndi = trgValue;
        for (int i = 0; i < this.IndiAee.Length; i++)
            if (i < this.CurrentIndi)
            {
                this.IndiAee[i].renderer.enabled = false;
                this.IndiAee[i].FindChild("Boost_Dimpndindi_On").renderer.enabled = true;
            }
            else
            {
                this.IndiAee[i].renderer.enabled = true;
                this.IndiAee[i].FindChild("Boost_Dimpndindi_On").renderer.enabled = false;
            }
        // The duration is UniversalBoostLength plus count times DimondBoostLengthBonus. For
        // example, a base of 10 and a bonus of 5 with a count of 2 shows 20 followed by the
        // localized unit.
        this.TimeText.text = (this.BD.UniversalBoostLength + this.CurrentIndi * this.BD.DimondBoostLengthBonus).ToString() + " " + Singleton<LocalizationController>.Instance.GetStr("SEC_ID");
        // Every redraw calls this, including the Update-driven lowering.
        GameInfo.MainMenu.UpdateBoostBuild();
    }
} // class Menu_DimondIndiSc
