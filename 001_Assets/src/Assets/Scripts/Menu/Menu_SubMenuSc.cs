/*
 * Runs a sliding sub-menu that shows one of several panels at a time: a boost list for a chosen
 * slot, a character panel, a score panel, a level-up panel or a purchase shop. ActiveMenu records
 * which panel is open, and the Get… entry points toggle panels by comparing against it. The boost
 * list and the shop are built as instantiated slot rows under one scrolling root; TempArray and
 * the parallel button lists hold these rows until DeactivateBoostArray destroys them. Each frame,
 * Update scrolls the rows by mouse drag, enables only buttons inside a vertical band, and acts on
 * buttons whose Active flag is set. Boost choices are written into the character controller's
 * four-entry ActiveBoostPowers array, and shop presses go to the in-app controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Menu_SubMenuSc : MonoBehaviour
{
    /// <summary>
    /// Panel whose collider is the drag target for scrolling and whose renderer is shown with the
    /// score panel; its GameObject is switched on and off with the sub-menu base.
    /// </summary>
    public Transform SlideM;
    public bool SubBaseActive = false;
    private Camera MenuCam;
    /// <summary>
    /// Pointer that marks the menu element the sub-menu belongs to; found by name on each
    /// ActivateSubMenuBase and placed by SetArrow.
    /// </summary>
    private Transform Arrow;
    /// <summary>
    /// Boost slot index the boost list is editing; DeactivateBoostArray resets it to 0.
    /// </summary>
    private int LastTrgSlot = 0;
    /// <summary>
    /// Parent of all slot rows; found once on first activation, and its world y at that moment
    /// becomes ArrayRootStartPoint.
    /// </summary>
    private Transform ArrayRoot;
    /// <summary>
    /// Band for button enabling: a button stays enabled while |y + x| is at most |y| of this
    /// vector.
    /// </summary>
    public Vector2 ArrayBounds;
    public Transform BoostDataSlotP;
    public Transform innAppSlotP;
    public Transform innAppSlotPStartUp;
    /// <summary>
    /// Slot rows currently built, either boost rows or shop rows, never both; an empty list means
    /// the list must be rebuilt on next open.
    /// </summary>
    public List<Transform> TempArray = new List<Transform>();
    /// <summary>
    /// Boost-row buttons parallel to BtnsArray2; entry i belongs to ActiveBoostarray[i + 1],
    /// because row building skips index 0.
    /// </summary>
    public List<Menu_BtnSc> BtnsArray = new List<Menu_BtnSc>();
    public List<Menu_BtnSc> BtnsArray2 = new List<Menu_BtnSc>();
    public List<Menu_BtnSc> InAppBtnsArray = new List<Menu_BtnSc>();
    /// <summary>
    /// For each entry in InAppBtnsArray, the index in ActiveInApparray it was built from, so a
    /// press maps back to the right offer even when some entries were skipped.
    /// </summary>
    public List<int> InAppEnablerArray = new List<int>();
    private Core_BoostDataSc BD;
    /// <summary>
    /// Scroll offset subtracted from ArrayRootActivePoint to get the drag target height of
    /// ArrayRoot.
    /// </summary>
    private float AnchorSlide;
    private bool ActiveSliding = false;
    private Vector2 StartPointSliding;
    private float ArrayRootActivePoint;
    private float ArrayRootStartPoint;
    /// <summary>
    /// Highest y ArrayRoot may scroll to; never below ArrayRootStartPoint.
    /// </summary>
    private float ArrayMaxClampP;
    public Transform SliderIndi;
    public GameObject SliderBack;
    /// <summary>
    /// Open panel: 0 none, 1 boost list, 2 character, 3 score, 4 level-up, 5 shop.
    /// </summary>
    public int ActiveMenu = 0;
    private Menu_MainSc MM;
    private Core_LevelControlSc LC;
    private List<BoostData> ActiveBoostarray;
    private List<InAppEntry> ActiveInApparray;
    public Renderer[] BackPlates;
    public Transform[] ScoreMenuElements;
    public GameObject ScoreIndi;
    public Transform[] CharMenuElements;
    public GameObject LevelIndi;
    public Vector2 ClampZone;
    public TextMesh MenuHeader;
    private Menu_DimondIndiSc DM;
    public GameObject LevelUpIndi;
    private Core_InAppControlSc IC;
 
    /// <summary>
    /// Seven localized subtitle lines for soul offers, indexed by the final digit of an offer's
    /// texture name; entries 0 and 6 are empty.
    /// </summary>
    private String[] soul_bunch;
   
    private String[] gems_bunch;
   
    private Core_CharacterControllerSc CC;
    public Texture[] BtnMats;

    /// <summary>
    /// Looks up the scene objects by name, so objects with those names must exist before this runs;
    /// the subtitle tables are filled once here in the language current at Start.
    /// </summary>
    public virtual void Start ()
    {
        MenuCam = GameObject.Find("Menu Camera").camera;
        BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        MM = (Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc));
        DM = (Menu_DimondIndiSc)GameObject.Find("DinondIndi").GetComponent(typeof(Menu_DimondIndiSc));
        LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
         soul_bunch = new[]
        {
            string.Empty,
            LocalizationController.Instance.GetStr("SOUL_T1"),
            LocalizationController.Instance.GetStr("SOUL_T2"),
            LocalizationController.Instance.GetStr("SOUL_T3"),
            LocalizationController.Instance.GetStr("SOUL_T4"),
            LocalizationController.Instance.GetStr("SOUL_T5"),
            string.Empty,
        };
         gems_bunch = new[]
        {
            string.Empty,
            LocalizationController.Instance.GetStr("GEM_T1"),
            LocalizationController.Instance.GetStr("GEM_T2"),
            LocalizationController.Instance.GetStr("GEM_T3"),
            LocalizationController.Instance.GetStr("GEM_T4"),
            LocalizationController.Instance.GetStr("GEM_T5"),
            string.Empty,
        };
    }
    
    /// <summary>
    /// Destroys the rows before clearing the base so LastTrgSlot and the lists are reset in one
    /// place.
    /// </summary>
    public virtual void CloseMenus ()
    {
        DeactivateBoostArray();
        ActiveMenu = 0;
        DeactivateSubMenuBase();
    }
    
    /// <summary>
    /// Opens the boost list for slot TrgSlot, or closes the sub-menu when the same slot is
    /// requested again or the boost level is 1 or lower.
    /// </summary>
    public virtual void GetBoost ( int TrgSlot, Vector3 ArrowPoint )
    {
        DM.Close();
        // An open shop shares TempArray with the boost list, so its rows are destroyed first;
        // ActiveMenu is then 0 and the boost branch below starts fresh.
        if(ActiveMenu == 5)
        {
            DeactivateBoostArray();
            ActiveMenu = 0;
            DeactivateSubMenuBase();
        }
        // Switching from one slot to another while the list is open keeps the built rows; only the
        // button states are recomputed by IniBoostArray for the new slot.
        if(LastTrgSlot != TrgSlot && LC.Boostlevel > 1)
        {
            LastTrgSlot = TrgSlot;
            if(!SubBaseActive)
            {
                ActivateSubMenuBase();
            }
            // Only on first opening is the scroll reset to the top; switching slots inside the
            // open list keeps the current scroll position.
            if(ActiveMenu != 1)
            {
                ActiveMenu = 1;
                DeactivateCharMenu();
                DeactivateScoreMenu();
               
                Vector3 rootPos = ArrayRoot.position;
                rootPos.y = ArrayRootStartPoint;
                ArrayRoot.position = rootPos;
                AnchorSlide = ArrayRootStartPoint;
            }
            for ( int i = 0 ; i < Extensions.get_length(BackPlates) ; i ++  )
            {
                BackPlates[i].enabled = true;
            }
            
            this.SetArrow(ArrowPoint);
            
            MenuHeader.font = LocalizationController.Instance.GetLocalFont(MenuHeader.font);
            MenuHeader.text = LocalizationController.Instance.GetStr("ABILITIES_ID");
            IniBoostArray();
        }
        else
        {
            // The close path runs DeactivateBoostArray through DeactivateSubMenuBase, which sets
            // LastTrgSlot back to 0.
            ActiveMenu = 0;
            DeactivateSubMenuBase();
        }
    }
    
    /// <summary>
    /// Toggles the character panel: a second call while ActiveMenu is 2 closes everything.
    /// </summary>
    public virtual void GetCharMenu ( Vector3 ArrowPoint )
    {
        DM.Close();
        if(ActiveMenu != 2)
        {
            if(!SubBaseActive)
            {
                ActivateSubMenuBase();
            }
            for ( int i = 0 ; i < Extensions.get_length(BackPlates) ; i ++  )
            {
                BackPlates[i].enabled = false;
            }
            ActiveMenu = 2;
            IniCharMenu();
            this.SetArrow(ArrowPoint);
            // The boost rows are destroyed after the character panel is built, so rows from a
            // previous boost list or shop don't stay visible under it.
            DeactivateBoostArray();
            DeactivateScoreMenu();
        }
        else
        {
            ActiveMenu = 0;
            DeactivateCharMenu();
            DeactivateScoreMenu();
            DeactivateSubMenuBase();
        }
    }
    
    /// <summary>
    /// Toggles the score panel; the slide indicator background is hidden because the panel has no
    /// scrolling rows.
    /// </summary>
    public virtual void GetScoreMenu ()
    {
        DM.Close();
        if(ActiveMenu != 3)
        {
            ActiveMenu = 3;
            DeactivateLevelUpMenu();
            DeactivateCharMenu();
            DeactivateBoostArray();
            if(!SubBaseActive)
            {
                ActivateSubMenuBase();
            }
            this.SetArrow(new Vector3(100, 0, 0));
            AnchorSlide = ArrayRootStartPoint;
            SliderBack.SetActive(false);
            for ( int i = 0 ; i < Extensions.get_length(BackPlates) ; i ++  )
            {
                BackPlates[i].enabled = false;
            }
            IniScoreMenu();
        }
        else
        {
            ActiveMenu = 0;
            DeactivateScoreMenu();
            DeactivateSubMenuBase();
        }
    }
    
    /// <summary>
    /// Toggles the shop; because the rows were destroyed just before, IniInAppArray always rebuilds
    /// them when opening.
    /// </summary>
    public virtual void GetInAppMenu ( Vector3 ArrowPoint )
    {
        DM.Close();
        if(ActiveMenu != 5)
        {
            ActiveMenu = 5;
            DeactivateLevelUpMenu();
            DeactivateCharMenu();
            DeactivateBoostArray();
            if(ArrayRoot)
            {
                Vector3 rootPos = ArrayRoot.position;
                rootPos.y = ArrayRootStartPoint;
                ArrayRoot.position = rootPos;
            }
            // AnchorSlide is 0 only after DeactivateSubMenuBase; otherwise it is set to the start
            // height, and ActivateSubMenuBase below sets it the same way if the base was closed.
            if(AnchorSlide != 0)
            {
                AnchorSlide = ArrayRootStartPoint;
            }
            if(!SubBaseActive)
            {
                ActivateSubMenuBase();
            }
            
            MenuHeader.font = LocalizationController.Instance.GetLocalFont(MenuHeader.font);
            MenuHeader.text = LocalizationController.Instance.GetStr("SOULS_SHOP");
            IniInAppArray();
            // Called after the rows exist so the indicator sees the new row count.
            UpdateSlideIndi();
            this.SetArrow(ArrowPoint);
            for ( int i = 0 ; i < Extensions.get_length(BackPlates) ; i ++  )
            {
                BackPlates[i].enabled = true;
            }
        }
        else
        {
            ActiveMenu = 0;
            DeactivateSubMenuBase();
        }
    }
    
    /// <summary>
    /// Opens the level-up panel; unlike the other panels there is no closing branch, so calling it
    /// while ActiveMenu is 4 does nothing.
    /// </summary>
    public virtual void GetLevelUpMenu ()
    {
        DM.Close();
        if(ActiveMenu != 4)
        {
            ActiveMenu = 4;
            DeactivateCharMenu();
            DeactivateBoostArray();
            if(!SubBaseActive)
            {
                ActivateSubMenuBase();
            }
            this.SetArrow(new Vector3(100, 0, 0));
            AnchorSlide = ArrayRootStartPoint;
            SliderBack.SetActive(false);
            for ( int i = 0 ; i < Extensions.get_length(BackPlates) ; i ++  )
            {
                BackPlates[i].enabled = false;
            }
            IniSLevelUpMenu();
        }
    }
    
    public virtual void IniSLevelUpMenu ()
    {
        LevelUpIndi.SetActive(true);
        // The animation runs as a coroutine owned by this component, not by the level-up object.
        StartCoroutine(((Menu_LevelUpSc)LevelUpIndi.GetComponent(typeof(Menu_LevelUpSc))).AnimateLevelUp());
    }
    
    public virtual void DeactivateLevelUpMenu ()
    {
        ((Menu_LevelUpSc)LevelUpIndi.GetComponent(typeof(Menu_LevelUpSc))).DeactivateMenu();
        LevelUpIndi.SetActive(false);
    }
    
    public virtual void IniScoreMenu ()
    {
        SlideM.renderer.enabled = true;
        ScoreIndi.SetActive(true);
        for ( int i = 0 ; i < Extensions.get_length(ScoreMenuElements) ; i ++  )
        {
            ScoreMenuElements[i].renderer.enabled = true;
        }
        ((Menu_ScoreIndiSc)ScoreIndi.GetComponent(typeof(Menu_ScoreIndiSc))).SetScores();
    }
    
    public virtual void DeactivateScoreMenu ()
    {
        SlideM.renderer.enabled = false;
        ScoreIndi.SetActive(false);
        for ( int i = 0 ; i < Extensions.get_length(ScoreMenuElements) ; i ++  )
        {
            ScoreMenuElements[i].renderer.enabled = false;
        }
    }
    
    /// <summary>
    /// Closes the boost, score and character panels and the base; the level-up panel is not touched
    /// here.
    /// </summary>
    public virtual void DeactivateAll ()
    {
        ActiveMenu = 0;
        DeactivateBoostArray();
        this.DeactivateScoreMenu();
        DeactivateSubMenuBase();
        DeactivateCharMenu();
    }
    
    /// <summary>
    /// Shows the character panel and lets its level indicator initialize itself before the element
    /// renderers are shown.
    /// </summary>
    public virtual void IniCharMenu ()
    {
        SliderBack.SetActive(false);
        LevelIndi.SetActive(true);
        ((Menu_LevelIndiSc)LevelIndi.GetComponent(typeof(Menu_LevelIndiSc))).Ini();
        for ( int i = 0 ; i < Extensions.get_length(CharMenuElements) ; i ++  )
        {
            CharMenuElements[i].renderer.enabled = true;
        }
    }
    
    public virtual void DeactivateCharMenu ()
    {
        LevelIndi.SetActive(false);
        for ( int i = 0 ; i < Extensions.get_length(CharMenuElements) ; i ++  )
        {
            CharMenuElements[i].renderer.enabled = false;
        }
    }
    
    /// <summary>
    /// Polled every frame: while the shop is open, a lost store connection closes all panels.
    /// </summary>
    public virtual void UpdateInAppConnectionCheck ()
    {
        if(ActiveMenu == 5)
        {
            if(!IC)
            {
                IC = ((Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc)));
            }
            if(!IC.connectionEstablished)
            {
                DeactivateAll();
            }
        }
    }

    /// <summary>
    /// Builds one shop row for ActiveInApparray[i] from prefab, placed at local z = z * 0.16 +
    /// shift; for example z 2 and shift 0.025 give 0.345.
    /// </summary>
    public virtual void AddInApp(int i, float ArrayLowPoint, Transform prefab, int z, float shift)
    {
        Transform BDS = ((Transform)Instantiate(prefab));
        BDS.parent = ArrayRoot;
        BDS.localPosition = Vector3.zero;
        float slotZ = z * 0.16f + shift;
        Vector3 slotPos = BDS.localPosition;
        slotPos.z = slotZ;
        BDS.localPosition = slotPos;
        // Description is split on spaces and the second word, split[1], becomes the row's leading
        // text for gem and soul offers, so those descriptions need at least two words.
        String[] split = ActiveInApparray[i].Description.Split(" "[0]);
        String titleText = string.Empty;
        String bodyText = string.Empty;
        String subTitleText = "+ 10 FREE";
        
        
        if (ActiveInApparray[i].Type == InAppType.Gems)
        {
            titleText = LocalizationController.Instance.GetStr ("GEMS_ID_IN_RECIVE_POPUP");
            bodyText = RuntimeServices.op_Addition (string.Empty, split [1]);
            String str = ActiveInApparray [i].DisplayTexture;
            // The last character of DisplayTexture is read as a digit: its character code minus
            // 48, the code of '0', gives the digit value, so a name ending in '3' yields 3. The
            // digit must be 0 to 6 to index the seven-entry table.
            int number = Convert.ToInt32 (str [Extensions.get_length (str) - 1]) - 48;
            ((Transform)BDS.FindChild ("BoostPlate").GetChild (0)).gameObject.SetActive (number == 2);
            subTitleText = gems_bunch [number];
        }
        else if (ActiveInApparray[i].Type == InAppType.Souls)
        {
            titleText = LocalizationController.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
            bodyText =RuntimeServices.op_Addition(string.Empty, split[1]);
            String str = ActiveInApparray[i].DisplayTexture;
            int number = Convert.ToInt32(str[Extensions.get_length(str) - 1]) - 48;
            subTitleText = soul_bunch[number];
        }
        
        else if (ActiveInApparray[i].Type == InAppType.StartUp)
        {
            titleText = LocalizationController.Instance.GetStr ("START_UP");
            subTitleText = LocalizationController.Instance.GetStr("START_UP_DESC");
            // The localized text holds the placeholders G1 and S1, replaced with the gem and soul
            // counts from the in-app controller.
            subTitleText = subTitleText.Replace("G1",IC.specGems.ToString());
            subTitleText = subTitleText.Replace("S1",IC.specSouls.ToString());
            
            Vector3 namePos = BDS.FindChild("BoostName").localPosition;
            namePos.y = -0.017f;
            ((Transform)BDS.FindChild("BoostName")).localPosition = namePos;
            
            // The description line sits lower, at -0.061 instead of -0.051, when the dedicated
            // start-up prefab is used.
            if(prefab!=innAppSlotPStartUp)
            {
                Vector3 descPos = BDS.FindChild("BoostDiscription").localPosition;
                descPos.y = -0.051f;
                ((Transform)BDS.FindChild("BoostDiscription")).localPosition = descPos;
            }
            else
            {
                Vector3 descPos = BDS.FindChild("BoostDiscription").localPosition;
                descPos.y = -0.061f;
                ((Transform)BDS.FindChild("BoostDiscription")).localPosition = descPos;
            }
        }
        else
        {
            // Any other offer type shows its raw description and sub-description with no title.
            bodyText = ActiveInApparray[i].Description;
            subTitleText = ActiveInApparray[i].SubDescription;
            titleText = string.Empty;
        }

        ((TextMesh)((Transform)BDS.FindChild("BoostName")).GetComponent(typeof(TextMesh))).font = LocalizationController.Instance.GetLocalFont(((TextMesh)((Transform)BDS.FindChild("BoostName")).GetComponent(typeof(TextMesh))).font);
        ((TextMesh)((Transform)BDS.FindChild("BoostDiscription")).GetComponent(typeof(TextMesh))).font =LocalizationController.Instance.GetLocalFont(((TextMesh)((Transform)BDS.FindChild("BoostDiscription")).GetComponent(typeof(TextMesh))).font);

        ((TextMesh)((Transform)BDS.FindChild("BoostName")).GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(bodyText, " "), titleText);
        ((TextMesh)((Transform)BDS.FindChild("BoostDiscription")).GetComponent(typeof(TextMesh))).text = subTitleText;
        
        // The icon is loaded from the Resources folder by the offer's texture name; if none is
        // found the plate's texture is cleared and its scale left unchanged.
        Texture icon = ((Texture)Resources.Load(RuntimeServices.op_Addition("Menu/InnAppIcons/", ActiveInApparray[i].DisplayTexture)));
        if(icon)
        {
            ((Transform)BDS.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", icon);
            BDS.FindChild("BoostPlate").localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else
        {
            ((Transform)BDS.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", ((Texture)null));
        }
        Vector3 platePos = BDS.FindChild("BoostPlate").localPosition;
        platePos.y = -0.075f;
        ((Transform)BDS.FindChild("BoostPlate")).localPosition = platePos;
        ((TextMesh)((Transform)BDS.FindChild("BoostCost")).GetComponent(typeof(TextMesh))).text = string.Empty;
        ((Transform)BDS.FindChild("Boost_PriceBack_2")).renderer.enabled = false;
        ((Transform)BDS.FindChild("SoulIcon_2")).renderer.enabled = false;
         // Only regular rows move the scroll limit: the limit grows by how far the row lies below
         // the low-point marker. With start 1.0, marker -2.0 and row at -2.5 the limit is 1.5; a
         // row above the marker yields a limit under start, which is raised back to start.
         if(prefab!=innAppSlotPStartUp)
        {
            ArrayMaxClampP = ArrayRootStartPoint + ((float) (ArrayLowPoint - BDS.position.y));
            if(!(ArrayMaxClampP >= ArrayRootStartPoint))
            {
                ArrayMaxClampP = ArrayRootStartPoint;
            }
        }
       
        Menu_BtnSc btn = ((Menu_BtnSc)((Transform)BDS.FindChild("SlideM_Btn")).GetComponent(typeof(Menu_BtnSc)));
        // The buy button is moved to the world x at 82% of the menu camera's viewport width,
        // whatever the prefab layout.
        float btnX = MenuCam.ViewportToWorldPoint(new Vector3(0.82f, 0, 0)).x;
        Vector3 btnPos = btn.transform.position;
        btnPos.x = btnX;
        btn.transform.position = btnPos;
        // Type 4 sets only the texture and label scale; the label text is then the offer's price.
        this.SetBtn(btn.transform, 4);
        ((TextMesh)((Transform)btn.transform.FindChild("BoostName")).GetComponent(typeof(TextMesh))).text = ActiveInApparray[i].DisplayPrice;
        InAppBtnsArray.Add(btn);
        InAppEnablerArray.Add(i);
        
        TempArray.Add(BDS);

    }


    /// <summary>
    /// Builds the shop rows once per opening; if rows already exist nothing is rebuilt.
    /// </summary>
    public virtual void IniInAppArray ()
    {
        float lowPoint = GameObject.Find("ArrayLowPoint").transform.position.y;
        if(!IC)
        {
            IC = ((Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc)));
        }
        if(TempArray.Count == 0)
        {
            ActiveInApparray = IC.LoadedInAppList;
            int Z=0;
            // In the special-offer layout the start-up offer gets position 0 and every other
            // non-character offer counts up from 1, with a 0.025 shift. For [StartUp, Gems, Souls]
            // the z values are 0, 1, 2, giving 0.025, 0.185 and 0.345.
            if(IC.IsSpecialInApp())
            {
                 for ( int i = 0 ; i < ActiveInApparray.Count ; i ++  )
                {
                     if(ActiveInApparray[i].Type!=InAppType.Character)
                     {
                         int check = (ActiveInApparray[i].Type==InAppType.StartUp) ? 0:Z+1;
                         bool check1 = ActiveInApparray[i].Type==InAppType.StartUp;
                         AddInApp(i,lowPoint,(!check1) ? innAppSlotP :innAppSlotPStartUp,check,0.025f);
                        if(!check1)
                        {
                             Z++;
                        }
                     }

                }
            }
            else
            {

                 // Without the special offer only restore, gem and soul offers are shown, packed
                 // from position 0 with no shift; start-up and character offers are skipped.
                 int Y=0;
                 for ( int i = 0 ; i < ActiveInApparray.Count ; i ++  )
                  {
                      if(ActiveInApparray[i].Type == InAppType.Restore || ActiveInApparray[i].Type == InAppType.Gems || ActiveInApparray[i].Type == InAppType.Souls )
                     {
                         AddInApp(i,lowPoint,innAppSlotP,Y,0);
                         Y++;
                     }


                  }
            }
        }
    }
    
    /// <summary>
    /// Builds the boost rows when none exist, then, on every call, sets each row's button to use,
    /// remove or active for the slot LastTrgSlot.
    /// </summary>
    public virtual void IniBoostArray ()
    {
        float lowPoint = GameObject.Find("ArrayLowPoint").transform.position.y;
        if(!CC)
        {
            CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        }
        if(TempArray.Count == 0)
        {
            ActiveBoostarray = BD.GetAvailableBoost(LC.PlayerLevel);
            // Index 0 of the available boost list is never shown, so row i - 1 and button i - 1
            // belong to boost i.
            for ( int i = 1 ; i < ActiveBoostarray.Count ; i ++  )
            {
                Transform BDS = (Transform)Instantiate(BoostDataSlotP);
                BDS.parent = ArrayRoot;
                BDS.localPosition = Vector3.zero;
                float slotZ = ( i - 1 ) * 0.16f;
                Vector3 slotPos = BDS.localPosition;
                slotPos.z = slotZ;
                BDS.localPosition = slotPos;

                ((TextMesh)BDS.FindChild("BoostName").GetComponent(typeof(TextMesh))).font = LocalizationController.Instance.GetLocalFont(((TextMesh)BDS.FindChild("BoostName").GetComponent(typeof(TextMesh))).font);
                ((TextMesh)BDS.FindChild("BoostDiscription").GetComponent(typeof(TextMesh))).font = Singleton<LocalizationController>.Instance.GetLocalFont(((TextMesh)BDS.FindChild("BoostDiscription").GetComponent(typeof(TextMesh))).font);
                ((TextMesh)BDS.FindChild("BoostName").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(ActiveBoostarray[i].Name);
                ((TextMesh)BDS.FindChild("BoostDiscription").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(ActiveBoostarray[i].Discrition);
                Texture icon = (Texture)Resources.Load(RuntimeServices.op_Addition("Menu/BoostIcons/", ActiveBoostarray[i].BoostTexture));
                if(icon)
                {
                    BDS.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", icon);
                }
                else
                {
                    BDS.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", ((Texture)null));
                }
                // Soul-priced boosts show their price in BoostCost; gem-priced ones hide the soul
                // price and icon and show the gem icon and gem price instead.
                if(!ActiveBoostarray[i].GemPrice)
                {
                     ((TextMesh)BDS.FindChild("BoostCost").GetComponent(typeof(TextMesh))).text = ActiveBoostarray[i].Price.ToString();
                }
                else
                {
                    BDS.FindChild("BoostCost").renderer.enabled = false;
                    BDS.FindChild("SoulIcon_2").renderer.enabled = false;
                    BDS.FindChild("GemIcon").renderer.enabled = true;
                    BDS.FindChild("BoostCostGem").renderer.enabled = true;
                    ((TextMesh)BDS.FindChild("BoostCostGem").GetComponent(typeof(TextMesh))).text = ActiveBoostarray[i].Price.ToString();
                }
                // Recomputed for every row, so the last row built sets the final scroll limit,
                // with the same rule and floor as in AddInApp.
                ArrayMaxClampP = ArrayRootStartPoint + ((float) (lowPoint - BDS.position.y));
                if(!(ArrayMaxClampP >= ArrayRootStartPoint))
                {
                    ArrayMaxClampP = ArrayRootStartPoint;
                }
                // The second button of each row is kept so it can be enabled and read together
                // with the first.
                Menu_BtnSc btn2 = (Menu_BtnSc)BDS.FindChild("SlideM_Btn2").GetComponent(typeof(Menu_BtnSc));
                Menu_BtnSc btn = (Menu_BtnSc)BDS.FindChild("SlideM_Btn").GetComponent(typeof(Menu_BtnSc));
                float btnX = MenuCam.ViewportToWorldPoint(new Vector3(0.82f, 0, 0)).x;
                Vector3 btnPos = btn.transform.position;
                btnPos.x = btnX;
                btn.transform.position = btnPos;
                BtnsArray.Add(btn);
                BtnsArray2.Add(btn2);
                TempArray.Add(BDS);
            }
        }
        // The four-slot loop sets alreadyActive when the boost is in any slot; the check below for
        // the edited slot takes priority, so a boost in this slot shows remove and one in another
        // slot shows active.
        for ( int i = 1 ; i < ActiveBoostarray.Count ; i ++  )
        {
            bool alreadyActive = false;
            for ( int slot = 0 ; slot < 4 ; slot ++  )
            {
                if(CC.ActiveBoostPowers[slot] == ActiveBoostarray[i].BoostPower)
                {
                    alreadyActive = true;
                }
            }
            
            // TempArray[i - 1] is the row built for boost i in the loop above.
            Transform AddBtnTrn = TempArray[i - 1].FindChild("SlideM_Btn");
            int z =LastTrgSlot;
            
            if(CC.ActiveBoostPowers[z] == ActiveBoostarray[i].BoostPower)
            {
                this.SetBtn(AddBtnTrn,1);
            }
            else
            {
                if(alreadyActive)
                {
                    this.SetBtn(AddBtnTrn,2);
                }
                else
                {
                    this.SetBtn(AddBtnTrn, 0);
                }
            }
        }
    }
    
    /// <summary>
    /// Destroys every row, boost or shop, and empties all parallel lists together so their indices
    /// stay aligned.
    /// </summary>
    public virtual void DeactivateBoostArray ()
    {
        if(TempArray.Count > 0)
        {
            for ( int i = 0 ; i < TempArray.Count ; i ++  )
            {
                UnityEngine.Object.Destroy(TempArray[i].gameObject);
            }
            TempArray.Clear();
            BtnsArray.Clear();
            BtnsArray2.Clear();
            InAppBtnsArray.Clear();
            InAppEnablerArray.Clear();
        }
        // Runs even when no rows exist, so every close path forgets the edited slot.
        LastTrgSlot = 0;
    }
    
    /// <summary>
    /// Scrolling and button handling run only while rows exist, since ArrayRoot is only guaranteed
    /// to be found by then.
    /// </summary>
    public virtual void Update ()
    {
        if(TempArray.Count > 0)
        {
            UpdateBoostSlider();
            UpdateBoostArrayActivity();
        }
        UpdateSlideIndi();
        UpdateInAppConnectionCheck();
    }
    
    /// <summary>
    /// Enables only buttons inside the band |y + ArrayBounds.x| &lt;= |ArrayBounds.y|. With bounds
    /// (0.2, 1.0), a button at y 0.5 gives 0.7 and stays enabled, while one at y 1.0 gives 1.2 and
    /// is disabled; both buttons of a boost row are switched together.
    /// </summary>
    public virtual void UpdateBoostArrayActivity ()
    {
        for ( int i = 0 ; i < BtnsArray.Count ; i ++  )
        {
            if(BtnsArray[i].enabled)
            {
                if(!(Mathf.Abs(BtnsArray[i].transform.position.y + ArrayBounds.x) <= Mathf.Abs(ArrayBounds.y)))
                {
                    BtnsArray[i].enabled = false;
                    BtnsArray2[i].enabled = false;
                }
            }
            if(!BtnsArray[i].enabled)
            {
                if(!(Mathf.Abs(BtnsArray[i].transform.position.y + ArrayBounds.x) >= Mathf.Abs(ArrayBounds.y)))
                {
                    BtnsArray[i].enabled = true;
                    BtnsArray2[i].enabled = true;
                }
            }
        }
        for ( int i = 0 ; i < InAppBtnsArray.Count ; i ++  )
        {
            if(InAppBtnsArray[i].enabled)
            {
                if(!(Mathf.Abs(InAppBtnsArray[i].transform.position.y + ArrayBounds.x) <= Mathf.Abs(ArrayBounds.y)))
                {
                    InAppBtnsArray[i].enabled = false;
                }
            }
            if(!InAppBtnsArray[i].enabled)
            {
                if(!(Mathf.Abs(InAppBtnsArray[i].transform.position.y + ArrayBounds.x) >= Mathf.Abs(ArrayBounds.y)))
                {
                    InAppBtnsArray[i].enabled = true;
                }
            }
        }
    }
    
    /// <summary>
    /// The indicator appears only with more than four rows, and its local z follows the scroll
    /// fraction.
    /// </summary>
    public virtual void UpdateSlideIndi ()
    {
        if(SliderIndi)
        {
            if(ArrayRoot && TempArray.Count > 4)
            {
                if(!SliderBack.active)
                {
                    SliderBack.SetActive(true);
                }
                // The fraction is how far the root has risen from start toward the limit. With
                // start 1.0, limit 1.5 and root 1.25 it is 0.5, and Lerp then gives z -0.245.
                float progress = ((float) (ArrayRootStartPoint - ArrayRoot.position.y)) / ((float) (ArrayRootStartPoint - ArrayMaxClampP));
                float indiZ = Mathf.Lerp(-0.5f,0.01f,progress);
                Vector3 indiPos = SliderIndi.localPosition;
                indiPos.z = indiZ;
                SliderIndi.localPosition = indiPos;
            }
            else
            {
                if(SliderBack.active)
                {
                    SliderBack.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Handles drag scrolling of ArrayRoot and then processes pressed boost and shop buttons.
    /// </summary>
    public virtual void UpdateBoostSlider ()
    {
        // A drag starts only when a press hits the SlideM collider within 100 units; the root
        // height and mouse position at that moment are the reference for the drag.
        if(Input.GetButtonDown("Fire1"))
        {
            Ray TrgRay = MenuCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit TrgHit = new RaycastHit();
            if(SlideM.collider.Raycast(TrgRay,out TrgHit,100.0f))
            {
                ActiveSliding = true;
                ArrayRootActivePoint = ArrayRoot.position.y;
                StartPointSliding = ((Vector2)Input.mousePosition);
            }
        }
        if (ActiveSliding && Input.GetButtonUp("Fire1"))
        {
            ActiveSliding = false;
        }
        if (ActiveSliding)
        {
            // Dragging the mouse 100 pixels upward gives -0.185, so the target height becomes the
            // start height plus 0.185 and the rows move up.
            AnchorSlide = (StartPointSliding.y - Input.mousePosition.y) * 0.00185f;
        }
        // Moves a fraction deltaTime * 12 of the remaining distance each frame, about a fifth of
        // the gap at 60 frames per second, so the list eases toward the target.
        float slideY = Mathf.Lerp(ArrayRoot.position.y,ArrayRootActivePoint - AnchorSlide,Time.deltaTime * 12);
        Vector3 rootPos = ArrayRoot.position;
        rootPos.y = slideY;
        ArrayRoot.position = rootPos;
        // The root is kept between the top position and the scroll limit computed while building
        // rows.
        float clampedY = Mathf.Clamp(ArrayRoot.position.y,ArrayRootStartPoint,ArrayMaxClampP);
        rootPos = ArrayRoot.position;
        rootPos.y = clampedY;
        ArrayRoot.position = rootPos;
        float localY = Mathf.Clamp(ArrayRoot.position.y,0,0.001f);
        Vector3 rootLocal = ArrayRoot.localPosition;
        rootLocal.y = localY;
        ArrayRoot.localPosition = rootLocal;
        // Rounds the local x to three decimals: 0.12345 becomes 123.45, Convert.ToInt32 rounds
        // that to 123, and dividing gives 0.123.
        float roundedX = System.Convert.ToInt32(ArrayRoot.localPosition.x * 1000) / 1000f;
        rootLocal = ArrayRoot.localPosition;
        rootLocal.x = roundedX;
        ArrayRoot.localPosition = rootLocal;
        float roundedY = System.Convert.ToInt32(ArrayRoot.localPosition.y * 1000) / 1000f;
        rootLocal = ArrayRoot.localPosition;
        rootLocal.y = roundedY;
        ArrayRoot.localPosition = rootLocal;
        for ( int i = 0 ; i < BtnsArray.Count ; i ++  )
        {
            // A press on either button of a row acts once; both Active flags are cleared first so
            // the press isn't handled again next frame.
            if(BtnsArray[i].Active || BtnsArray2[i].Active)
            {
                BtnsArray[i].Active = false;
                BtnsArray2[i].Active = false;
                bool alreadyActive = false;
                for ( int slot = 0 ; slot < 4 ; slot ++  )
                {
                    if(CC.ActiveBoostPowers[slot] == ActiveBoostarray[i + 1].BoostPower)
                    {
                        alreadyActive = true;
                    }
                }

                // Pressing a boost already in the edited slot removes it and sets the button back
                // to use; an unused boost is put in the slot and all panels close; a boost used in
                // another slot changes nothing.
                if(CC.ActiveBoostPowers[LastTrgSlot] == ActiveBoostarray[i + 1].BoostPower)
                {
                    CC.ActiveBoostPowers[LastTrgSlot] = BoostPower.None;
                    this.SetBtn(BtnsArray[i].transform,0);
                }
                else
                {
                    if(!alreadyActive)
                    {
                        CC.ActiveBoostPowers[LastTrgSlot] = ActiveBoostarray[i + 1].BoostPower;
                        // DeactivateAll empties BtnsArray, so the loop ends after this row, though
                        // the build update below still runs.
                        this.DeactivateAll();
                    }
                }
                MM.UpdateBoostBuild();
            }
        }
        // Any exception thrown in this loop is caught and ignored, so it doesn't stop the rest of
        // Update.
        try
        {
             for ( int i = 0 ; i < InAppBtnsArray.Count ; i ++  )
             {
                 if(InAppBtnsArray[i].Active)
                 {
                     InAppBtnsArray[i].Active = false;
                     Debug.Log(i);
                     // The stored index maps the pressed button back to its entry in
                     // ActiveInApparray.
                     IC.BuyInApp(InAppEnablerArray[i]);
                     // With ActiveMenu still 5 this call takes the closing branch, shutting the
                     // shop after a purchase request and clearing InAppBtnsArray.
                     GetInAppMenu(Vector3.zero);
                 }
             }
        }
        catch(Exception){}

    }
    
    /// <summary>
    /// Styles a row button: 0 shows the use text and texture 0, 1 remove and texture 1, 2 active
    /// and texture 2, 4 texture 0 with text left to the caller; other values change only the label
    /// font. BtnMats must hold at least three textures.
    /// </summary>
    public virtual void SetBtn ( Transform btnTrn, int btnType )
    {
        
        TextMesh boostName = (TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(TextMesh));
        boostName.font = LocalizationController.Instance.GetLocalFont(boostName.font);
        if (btnType == 0)
        {
            ((TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(TextMesh))).text = LocalizationController.Instance.GetStr("USE_ID");
            btnTrn.renderer.material.SetTexture("_MainTex", this.BtnMats[0]);
            btnTrn.FindChild("BoostName").transform.localScale = new Vector3(0.07f, 0.2f, 0.11f);
        }
        if (btnType == 1)
        {
            ((TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(TextMesh))).text = LocalizationController.Instance.GetStr ("REMOVE_ID");
            btnTrn.renderer.material.SetTexture("_MainTex", this.BtnMats[1]);
            btnTrn.FindChild("BoostName").transform.localScale = new Vector3(0.055f, 0.174f, 0.009f);
        }
        if (btnType == 2)
        {
             boostName.text = LocalizationController.Instance.GetStr ("ACTIVE_ID");
            btnTrn.renderer.material.SetTexture("_MainTex", this.BtnMats[2]);
            btnTrn.FindChild("BoostName").transform.localScale = new Vector3(0.064f, 0.2f, 0.011f);
        }
        if (btnType == 4)
        {
            btnTrn.renderer.material.SetTexture("_MainTex", this.BtnMats[0]);
            btnTrn.FindChild("BoostName").transform.localScale = new Vector3(0.06f, 0.188f, 0.103f);
        }
    }
    
    
    /// <summary>
    /// Opens the shared base of all panels and resets scrolling to the top.
    /// </summary>
    public virtual void ActivateSubMenuBase ()
    {
        SubBaseActive = true;
        SlideM.gameObject.SetActive(true);
        Arrow = GameObject.Find("SlideM_BorderArrow").transform;
        // The start height is taken only on first activation, so later scroll positions never
        // shift the top reference.
        if(!ArrayRoot)
        {
            ArrayRoot = GameObject.Find("ArrayRoot").transform;
            ArrayRootStartPoint = ArrayRoot.position.y;
            ArrayRootActivePoint = ArrayRootStartPoint;
        }
        Vector3 rootPos = ArrayRoot.position;
        rootPos.y = ArrayRootStartPoint;
        ArrayRoot.position = rootPos;
        AnchorSlide = ArrayRootStartPoint;
        ((Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc))).TempBlock = true;
    }
    
    /// <summary>
    /// Also destroys any rows, so closing the base always empties the lists and resets LastTrgSlot.
    /// </summary>
    public virtual void DeactivateSubMenuBase ()
    {
        SubBaseActive = false;
        AnchorSlide = 0;
        SlideM.gameObject.SetActive(false);
        this.DeactivateBoostArray();
        ((Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc))).TempBlock = false;
    }
    
    /// <summary>
    /// Points the arrow at TrgPos: below the middle of the menu camera's viewport it is turned 180
    /// degrees and set at its parent's height, otherwise unrotated at the ScalePoint child's
    /// height; then it takes TrgPos's x.
    /// </summary>
    public virtual void SetArrow ( Vector3 TrgPos )
    {
        if(!(MenuCam.WorldToViewportPoint(TrgPos).y >= 0.5f))
        {
            Vector3 downAngles = Arrow.localEulerAngles;
            downAngles.y = 180;
            Arrow.localEulerAngles = downAngles;
            float parentY = Arrow.parent.position.y;
            Vector3 downPos = Arrow.position;
            downPos.y = parentY;
            Arrow.position = downPos;
        }
        else
        {
            Vector3 upAngles = Arrow.localEulerAngles;
            upAngles.y = 0;
            Arrow.localEulerAngles = upAngles;
            float scalePointY = Arrow.parent.FindChild("ScalePoint").position.y;
            Vector3 upPos = Arrow.position;
            upPos.y = scalePointY;
            Arrow.position = upPos;
        }
        Vector3 arrowPos = Arrow.position;
        arrowPos.x = TrgPos.x;
        Arrow.position = arrowPos;
        // The arrow is lowered by 0.041 unless the target's y is above 1000.
        if(!(TrgPos.y > 1000))
        {
            float loweredY = Arrow.position.y - 0.041f;
            Vector3 loweredPos = Arrow.position;
            loweredPos.y = loweredY;
            Arrow.position = loweredPos;
        }
    }
    
    public virtual void Main ()
    {
    }
}
