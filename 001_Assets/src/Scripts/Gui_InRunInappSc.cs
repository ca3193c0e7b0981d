/*
 * Builds and runs the pop-up purchase menu shown during a run when the player lacks souls or gems,
 * plus small reward-type classes and the serialized data for each menu row. Each Call_* entry
 * point asks the in-app controller for the product nearest the missing amount (and the next larger
 * one), or offers boost-removal actions, and wraps them as MenuOption rows. CallGui then picks the
 * InAppMenus layout whose index is the row count minus one, scales it to the camera, fills its
 * texts, materials and icons, and shows it. Update polls that layout's button flags and runs
 * ProcessBtn or closes the menu. The lookups use -100 as the "nothing found" result, and the menu
 * state lives in curMenuOptions, activeGui, menuActive and MenuLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward entry that only reports the Multiplier type and carries no value of its own.
/// </summary>
[Serializable]
public class LevelRewardMultiplier : LevelRewardObject
{
    public override LevelRewardObject.ObjectType Type
    {
        get
        {
            return LevelRewardObject.ObjectType.Multiplier;
        }
    }
}

/// <summary>
/// Reward entry that only reports the CollectedSoulValue type and carries no value of its own.
/// </summary>
[Serializable]
public class LevelRewardCollectedSoulValue : LevelRewardObject
{
    public override LevelRewardObject.ObjectType Type
    {
        get
        {
            return LevelRewardObject.ObjectType.CollectedSoulValue;
        }
    }
}

/// <summary>
/// Gem reward holding a fixed amount given at construction.
/// </summary>
[Serializable]
public class LevelRewardGems : LevelRewardObject
{
    private int mValue;

    public LevelRewardGems(int iTargetValue)
    {
        mValue = iTargetValue;
    }

    public override LevelRewardObject.ObjectType Type
    {
        get
        {
            return LevelRewardObject.ObjectType.Gems;
        }
    }

    /// <summary>
    /// Logs an error when the stored amount is zero or negative, but still returns it, so callers
    /// get e.g. -5 back unchanged.
    /// </summary>
    public virtual int Value
    {
        get
        {
            if (mValue <= 0)
            {
                Debug.LogError("Access to LevelRewardGems with 0 or less Value");
            }
            return mValue;
        }
    }
}
/// <summary>
/// Scene references for one menu layout; CallGui picks the layout by row count, so element N is
/// expected to have N+1 rows in MenuText and MenuBtn.
/// </summary>
[Serializable]
public class InAppMenu
{
    public GameObject Root;

    public TextMesh[] MenuText;

    public Menu_BtnSc[] MenuBtn;

    public Menu_BtnSc CancelBtn;

    public TextMesh HeaderText;

    /// <summary>
    /// ScaleMenu reads at least two entries: element 0 is pinned to the left screen edge and
    /// element 1 to the right.
    /// </summary>
    public Transform[] ScalebleElements;

    /// <summary>
    /// For each row, moves the text and button to fixed local x positions and puts a sprite icon
    /// under the row's parent. icoName and MenuBtn must have at least as many entries as MenuText.
    /// </summary>
    public virtual void AddInAppIcon(string[] icoName)
    {
        for (int i = 0; i < MenuText.Length; i++)
        {
            Transform parent = MenuText[i].transform.parent;
            Vector3 textPosition = MenuText[i].transform.localPosition;
            textPosition.x = 0.128f;
            MenuText[i].transform.localPosition = textPosition;
            Vector3 btnPosition = MenuBtn[i].transform.localPosition;
            btnPosition.x = -0.178f;
            MenuBtn[i].transform.localPosition = btnPosition;
            // A null name concatenates as empty, so the folder path alone is passed to
            // Resources.Load.
            Texture2D iconTexture = (Texture2D)Resources.Load("Menu/InnAppIcons/" + icoName[i]);
            // When no texture loads, the sprite stays null and the renderer below ends up with no
            // sprite, so the row shows no icon. The pivot is the texture centre.
            Sprite iconSprite = ((!(iconTexture == (Texture2D)null)) ? Sprite.Create(iconTexture, new Rect(0f, 0f, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f)) : null);
            // Reusing an existing "inAppIco" child keeps repeated openings from adding more icon
            // objects to the row.
            Transform iconTransform = parent.FindChild("inAppIco");
            GameObject iconObject = ((!(iconTransform == (Transform)null)) ? iconTransform.gameObject : new GameObject());
            iconObject.name = "inAppIco";
            SpriteRenderer spriteRenderer = (SpriteRenderer)iconObject.GetComponent(typeof(SpriteRenderer));
            if (spriteRenderer == (SpriteRenderer)null)
            {
                spriteRenderer = (SpriteRenderer)iconObject.AddComponent(typeof(SpriteRenderer));
            }
            // worldPositionStays is false, so the local rotation, scale and position set below are
            // relative to the row's parent.
            iconObject.transform.SetParent(parent, false);
            iconObject.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
            iconObject.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
            iconObject.transform.localPosition = new Vector3(0.188f, 0.081f, 0.006f);
            spriteRenderer.sprite = iconSprite;
        }
    }
}
/// <summary>
/// One row of the menu. For inApp rows typeInstruction is an index into InAppC.LoadedInAppList. For
/// func rows, 1 removes the redundant boost and 2 removes all boosts.
/// </summary>
[Serializable]
public class MenuOption
{
    public MenuOptionType Type;

    public int typeInstruction;

    public string mainDescr;

    public string subDescr;

    public string btnDescr;

    public string icoName;
}
/// <summary>
/// Behaviour driving the in-run purchase pop-up. The Call_* methods fill and open it, and Update
/// and ProcessBtn handle the player's choice.
/// </summary>
[Serializable]
public class Gui_InRunInappSc : MonoBehaviour
{
    public Camera Cam;

    private Core_InAppControlSc InAppC;

    private Menu_GuiRessurectSc guiResurect;

    public InAppMenu[] InAppMenus;

    private Menu_MainSc MC;

    private Core_CharacterControllerSc CC;

    private Core_BoostDataSc BD;

    public Material[] btnMats;

    /// <summary>
    /// When true, Update polls the buttons of InAppMenus[activeGui]. It is cleared when a choice is
    /// handled or the menu is closed.
    /// </summary>
    public bool menuActive = false;

    /// <summary>
    /// Index into InAppMenus of the layout being shown, equal to the number of options minus one.
    /// </summary>
    private int activeGui;

    /// <summary>
    /// Options of the open menu. Row i of the layout is bound to element i here in
    /// LoadOptionsString and ProcessBtn.
    /// </summary>
    private MenuOption[] curMenuOptions;

    /// <summary>
    /// Set while a menu is open and cleared only by DeactivateGui, including after a purchase wait
    /// ends.
    /// </summary>
    public bool MenuLock = false;

    /// <summary>
    /// Its collider is disabled while a menu is open so it can't be clicked underneath, and
    /// re-enabled on close.
    /// </summary>
    public BoxCollider freeGemsBtn;

    /// <summary>
    /// Template whose local x scale and local y, multiplied by the camera's orthographic size, give
    /// the menu root's scale and height.
    /// </summary>
    public Transform SourceScale;

    /// <summary>
    /// Looks up the in-app controller and resurrect window by object name only when the Inspector
    /// left them empty. Both are used by every Call_* method and by CallGui, so those must run
    /// after Start.
    /// </summary>
    public virtual void Start()
    {
        if (!InAppC)
        {
            InAppC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
        }
        if (!guiResurect)
        {
            guiResurect = (Menu_GuiRessurectSc)GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
        }
    }

    /// <summary>
    /// Builds a row's main line from the product and a style code. Styles 0 and 1 use a blue tag
    /// and 2 and 3 a pink one. Style 2 appends a localized resurrection phrase and style 0 a
    /// trailing space. Any other code leaves the tag and suffix null, which concatenate as empty.
    /// </summary>
    public virtual string ComposeInAppOptionMain(InAppEntry trgInapp, int insf, int type)
    {
        string result = null;
        // Only the second space-separated word of the description is used, so the description
        // needs at least two words or the index below throws.
        string[] descrWords = trgInapp.Description.Split(new char[1] { ' ' });
        string colorTag = null;
        if (type == 0)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if (type == 1)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if (type == 2)
        {
            colorTag = "<color=#ff81a2>";
        }
        else if (type == 3)
        {
            colorTag = "<color=#ff81a2>";
        }
        string suffix = null;
        if (type == 0)
        {
            suffix = " ";
        }
        else if (type == 1)
        {
            suffix = string.Empty;
        }
        else if (type == 2)
        {
            suffix = " " + Singleton<LocalizationController>.Instance.GetStr("TO_RESURRECT_S");
        }
        else if (type == 3)
        {
            suffix = string.Empty;
        }
        // Example: description "Pack 500 Souls" for a Souls product in style 1 gives BUY_ID text,
        // a space, then "<color=#76c0ef>500 " followed by the souls word and "</color>".
        result = Singleton<LocalizationController>.Instance.GetStr("BUY_ID") + " " + colorTag + descrWords[1] + " ";
        string currencyName = string.Empty;
        // The currency word comes from the product type. Any type other than Gems or Souls uses
        // the START_UP string.
        if (trgInapp.Type == InAppType.Gems)
        {
            currencyName = Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
        }
        else if (trgInapp.Type == InAppType.Souls)
        {
            currencyName = Singleton<LocalizationController>.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
        }
        else
        {
            currencyName = Singleton<LocalizationController>.Instance.GetStr("START_UP");
        }
        result += currencyName + "</color>" + suffix;
        return result;
    }

    /// <summary>
    /// Builds the bracketed second line stating the amount needed. Example: insf 120 with style 1
    /// gives "&lt;color=#76c0ef&gt;(" + USE_ID text + " 120 " + souls word + ")&lt;/color&gt;".
    /// Style 0 names the boost, 2 resurrection and 3 gems.
    /// </summary>
    public virtual string ComposeInAppOptionSub(InAppEntry trgInapp, int insf, int type)
    {
        string result = null;
        string colorTag = null;
        if (type == 0)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if (type == 1)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if (type == 2)
        {
            colorTag = "<color=#ff81a2>";
        }
        else if (type == 3)
        {
            colorTag = "<color=#ff81a2>";
        }
        string suffix = null;
        if (type == 0)
        {
            suffix = " " + Singleton<LocalizationController>.Instance.GetStr("ON_BOOST");
        }
        else if (type == 1)
        {
            suffix = " " + Singleton<LocalizationController>.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
        }
        else if (type == 2)
        {
            suffix = " " + Singleton<LocalizationController>.Instance.GetStr("FOR_RESURRECTION");
        }
        else if (type == 3)
        {
            suffix = " " + Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
        }
        result = colorTag + "(" + Singleton<LocalizationController>.Instance.GetStr("USE_ID") + " " + insf + suffix + ")" + "</color>";
        return result;
    }

    /// <summary>
    /// Opens the menu offered when a run can't start for lack of souls. It shows up to three rows:
    /// the souls product nearest the shortfall, removal of one redundant boost, and removal of all
    /// boosts.
    /// </summary>
    public virtual void Call_StartInApp(int insfSouls)
    {
        // The boost data, character controller and main menu are found by name on first use and
        // cached.
        if (!BD)
        {
            BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        }
        if (!CC)
        {
            CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        }
        if (!MC)
        {
            MC = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
        }
        List<MenuOption> list = new List<MenuOption>();
        MenuOption inAppOption = null;
        MenuOption redundantOption = null;
        MenuOption allOption = null;
        // -100 is the "no product" result. It is kept when the store isn't ready or not connected,
        // so the purchase row is then skipped.
        int closestToValue = -100;
        if (InAppC.InAppReady && InAppC.connectionEstablished)
        {
            closestToValue = InAppC.GetClosestToValue(insfSouls, InAppType.Souls);
        }
        if (closestToValue != -100)
        {
            inAppOption = new MenuOption();
            inAppOption.Type = MenuOptionType.inApp;
            inAppOption.typeInstruction = closestToValue;
            inAppOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[closestToValue], insfSouls, 0);
            inAppOption.btnDescr = InAppC.LoadedInAppList[closestToValue].DisplayPrice;
            inAppOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[closestToValue], insfSouls, 0);
            inAppOption.icoName = InAppC.LoadedInAppList[closestToValue].DisplayTexture;
            list.Add(inAppOption);
        }
        // -100 here means no redundant boost was found, and that row is left out.
        int redundantBoost = MC.GetRedundantBoost();
        if (redundantBoost == -100)
        {
            Debug.Log("InAppMenu: MC.CheckRedundantBoost() error return");
        }
        else
        {
            redundantOption = new MenuOption();
            redundantOption.Type = MenuOptionType.func;
            redundantOption.typeInstruction = 1;
            // redundantBoost indexes the active boost list. The boost found there, cast to int,
            // indexes BoostData to get the localization key of its name.
            redundantOption.mainDescr = Singleton<LocalizationController>.Instance.GetStr("REMOVE_ID") + " " + "<color=#ff81a2>" + Singleton<LocalizationController>.Instance.GetStr(BD.BoostData[(int)CC.ActiveBoostPowers[redundantBoost]].Name) + "</color>";
            redundantOption.btnDescr = Singleton<LocalizationController>.Instance.GetStr("CLEAR_ID");
            list.Add(redundantOption);
        }
        // The remove-all row is always added, so the list is never empty and CallGui always gets
        // at least one row.
        allOption = new MenuOption();
        allOption.Type = MenuOptionType.func;
        allOption.typeInstruction = 2;
        allOption.mainDescr = Singleton<LocalizationController>.Instance.GetStr("REMOVE_ID") + " " + Singleton<LocalizationController>.Instance.GetStr("ALL_ID");
        allOption.btnDescr = Singleton<LocalizationController>.Instance.GetStr("CLEAR_ID");
        list.Add(allOption);
        MenuOption[] options = null;
        options = list.ToArray();
        // The header is always the "not enough gems" string for this menu, because isGems is
        // passed as true.
        CallGui(options, true);
    }

    /// <summary>
    /// Offers the Souls or Gems product nearest the shortfall and, if one exists, the next larger
    /// product of that currency. Souls rows use style 1 and gem rows style 3. The header matches
    /// the currency.
    /// </summary>
    public virtual void Call_BuyCharacterSouls(int insfCurrency, CurrencyType Type)
    {
        if (!BD)
        {
            BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        }
        if (!CC)
        {
            CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        }
        if (!MC)
        {
            MC = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
        }
        int closestToValue;
        closestToValue = default(int);
        if (Type == CurrencyType.Souls)
        {
            closestToValue = InAppC.GetClosestToValue(insfCurrency, InAppType.Souls);
        }
        else if (Type == CurrencyType.Gems)
        {
            closestToValue = InAppC.GetClosestToValue(insfCurrency, InAppType.Gems);
        }
        int moreThenValue;
        moreThenValue = default(int);
        MenuOption closestOption = null;
        MenuOption moreOption = null;
        if (closestToValue == -100)
        {
            Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            closestOption = new MenuOption();
            closestOption.Type = MenuOptionType.inApp;
            closestOption.typeInstruction = closestToValue;
            if (Type == CurrencyType.Souls)
            {
                closestOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[closestToValue], insfCurrency, 1);
                closestOption.btnDescr = InAppC.LoadedInAppList[closestToValue].DisplayPrice;
                closestOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[closestToValue], insfCurrency, 1);
                closestOption.icoName = InAppC.LoadedInAppList[closestToValue].DisplayTexture;
            }
            if (Type == CurrencyType.Gems)
            {
                closestOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[closestToValue], insfCurrency, 3);
                closestOption.btnDescr = InAppC.LoadedInAppList[closestToValue].DisplayPrice;
                closestOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[closestToValue], insfCurrency, 3);
                closestOption.icoName = InAppC.LoadedInAppList[closestToValue].DisplayTexture;
            }
            if (Type == CurrencyType.Souls)
            {
                // The next product is searched from the chosen product's Value, not from the
                // shortfall, so it is strictly the bigger pack after the closest one.
                moreThenValue = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestToValue].Value, InAppType.Souls);
            }
            else if (Type == CurrencyType.Gems)
            {
                moreThenValue = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestToValue].Value, InAppType.Gems);
            }
            if (moreThenValue != -100)
            {
                moreOption = new MenuOption();
                moreOption.Type = MenuOptionType.inApp;
                moreOption.typeInstruction = moreThenValue;
                if (Type == CurrencyType.Souls)
                {
                    moreOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[moreThenValue], insfCurrency, 1);
                    moreOption.btnDescr = InAppC.LoadedInAppList[moreThenValue].DisplayPrice;
                    moreOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[moreThenValue], insfCurrency, 1);
                    moreOption.icoName = InAppC.LoadedInAppList[moreThenValue].DisplayTexture;
                }
                if (Type == CurrencyType.Gems)
                {
                    moreOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[moreThenValue], insfCurrency, 3);
                    moreOption.btnDescr = InAppC.LoadedInAppList[moreThenValue].DisplayPrice;
                    moreOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[moreThenValue], insfCurrency, 3);
                    moreOption.icoName = InAppC.LoadedInAppList[moreThenValue].DisplayTexture;
                }
            }
        }
        // With no closest product, options stays null and CallGui returns without opening
        // anything.
        MenuOption[] options = null;
        if (closestOption != null && moreOption != null)
        {
            options = new MenuOption[2];
            options[0] = closestOption;
            options[1] = moreOption;
        }
        else if (closestOption != null)
        {
            options = new MenuOption[1];
            options[0] = closestOption;
        }
        CallGui(options, Type == CurrencyType.Gems);
    }

    /// <summary>
    /// Resurrection offer: the gems product nearest trgGems and the next larger one, both in style
    /// 2. The menu opens only when at least the nearest product exists.
    /// </summary>
    public virtual void Call_RessInApp(int trgGems, int consume)
    {
        int closestToValue = InAppC.GetClosestToValue(trgGems, InAppType.Gems);
        int moreThenValue;
        moreThenValue = default(int);
        MenuOption closestOption = null;
        MenuOption moreOption = null;
        MenuOption[] value = null;
        if (closestToValue == -100)
        {
            Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            closestOption = new MenuOption();
            closestOption.Type = MenuOptionType.inApp;
            closestOption.typeInstruction = closestToValue;
            closestOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[closestToValue], trgGems, 2);
            closestOption.btnDescr = InAppC.LoadedInAppList[closestToValue].DisplayPrice;
            closestOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[closestToValue], trgGems, 2);
            closestOption.icoName = InAppC.LoadedInAppList[closestToValue].DisplayTexture;
            moreThenValue = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestToValue].Value, InAppType.Gems);
            if (moreThenValue != -100)
            {
                moreOption = new MenuOption();
                moreOption.Type = MenuOptionType.inApp;
                moreOption.typeInstruction = moreThenValue;
                moreOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[moreThenValue], trgGems, 2);
                moreOption.btnDescr = InAppC.LoadedInAppList[moreThenValue].DisplayPrice;
                moreOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[moreThenValue], trgGems, 2);
                moreOption.icoName = InAppC.LoadedInAppList[moreThenValue].DisplayTexture;
            }
        }
        if (closestOption != null && moreOption != null)
        {
            value = new MenuOption[2];
            value[0] = closestOption;
            value[1] = moreOption;
            CallGui(value, true);
        }
        else if (closestOption != null)
        {
            value = new MenuOption[1];
            value[0] = closestOption;
            CallGui(value, true);
        }
    }

    /// <summary>
    /// Same flow as Call_RessInApp, but rows use style 3, so the text speaks of gems instead of
    /// resurrection.
    /// </summary>
    public virtual void Call_BuyGems(int trgGems, int consume)
    {
        int closestToValue = InAppC.GetClosestToValue(trgGems, InAppType.Gems);
        int moreThenValue;
        moreThenValue = default(int);
        MenuOption closestOption = null;
        MenuOption moreOption = null;
        MenuOption[] value = null;
        if (closestToValue == -100)
        {
            Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            closestOption = new MenuOption();
            closestOption.Type = MenuOptionType.inApp;
            closestOption.typeInstruction = closestToValue;
            closestOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[closestToValue], trgGems, 3);
            closestOption.btnDescr = InAppC.LoadedInAppList[closestToValue].DisplayPrice;
            closestOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[closestToValue], trgGems, 3);
            closestOption.icoName = InAppC.LoadedInAppList[closestToValue].DisplayTexture;
            moreThenValue = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestToValue].Value, InAppType.Gems);
            if (moreThenValue != -100)
            {
                moreOption = new MenuOption();
                moreOption.Type = MenuOptionType.inApp;
                moreOption.typeInstruction = moreThenValue;
                moreOption.mainDescr = ComposeInAppOptionMain(InAppC.LoadedInAppList[moreThenValue], trgGems, 3);
                moreOption.btnDescr = InAppC.LoadedInAppList[moreThenValue].DisplayPrice;
                moreOption.subDescr = ComposeInAppOptionSub(InAppC.LoadedInAppList[moreThenValue], trgGems, 3);
                moreOption.icoName = InAppC.LoadedInAppList[moreThenValue].DisplayTexture;
            }
        }
        if (closestOption != null && moreOption != null)
        {
            value = new MenuOption[2];
            value[0] = closestOption;
            value[1] = moreOption;
            CallGui(value, true);
        }
        else if (closestOption != null)
        {
            value = new MenuOption[1];
            value[0] = closestOption;
            CallGui(value, true);
        }
    }

    /// <summary>
    /// Assigns btnMats[0], [1] or [2] for codes 0 to 2. Other codes leave the current material
    /// unchanged. LoadOptionsString uses 0 for purchases, 1 for removing one boost and 2 for
    /// removing all.
    /// </summary>
    public virtual void ChangeBtnMat(Menu_BtnSc trgBtn, int trgMat)
    {
        if (trgMat == 0)
        {
            trgBtn.transform.renderer.material = btnMats[0];
        }
        if (trgMat == 1)
        {
            trgBtn.transform.renderer.material = btnMats[1];
        }
        if (trgMat == 2)
        {
            trgBtn.transform.renderer.material = btnMats[2];
        }
    }

    /// <summary>
    /// Coroutine that carries out the choice on row index and then closes the menu.
    /// </summary>
    public virtual IEnumerator ProcessBtn(int index)
    {
        if (curMenuOptions[index].Type == MenuOptionType.inApp)
        {
            // menuActive is cleared right after the purchase request, so Update stops polling
            // while the coroutine waits for InAppC.InAppLock to drop.
            InAppC.BuyInApp(curMenuOptions[index].typeInstruction);
            menuActive = false;
            while (InAppC.InAppLock)
            {
                yield return null;
            }
        }
        // func rows with any code other than 1 or 2 do nothing, and the menu is still closed
        // below.
        if (curMenuOptions[index].Type == MenuOptionType.func)
        {
            if (curMenuOptions[index].typeInstruction == 1)
            {
                MC.RemoveRedundantBoost();
                menuActive = false;
            }
            if (curMenuOptions[index].typeInstruction == 2)
            {
                MC.RemoveAllBoost();
                menuActive = false;
            }
        }
        // Closing here also clears MenuLock and re-enables the free-gems button after a purchase
        // or boost removal.
        DeactivateGui();
    }

    /// <summary>
    /// Opens the layout that matches the number of options. Null returns quietly. An empty array
    /// would make menuIndex -1, but no Call_* method passes one. InAppMenus needs at least
    /// options.Length entries.
    /// </summary>
    public virtual void CallGui(MenuOption[] options, bool isGems)
    {
        if (options == null)
        {
            return;
        }
        freeGemsBtn.enabled = false;
        int menuIndex = options.Length;
        curMenuOptions = options;
        string[] icoNames = new string[options.Length];
        for (int i = 0; i < curMenuOptions.Length; i++)
        {
            // Main and sub lines go through the resurrect window's text sizing with 30 before they
            // are shown. A null sub line is skipped, as func rows set none.
            curMenuOptions[i].mainDescr = guiResurect.ResolveTextSize(curMenuOptions[i].mainDescr, 30);
            icoNames[i] = curMenuOptions[i].icoName;
            if (curMenuOptions[i].subDescr != null)
            {
                curMenuOptions[i].subDescr = guiResurect.ResolveTextSize(curMenuOptions[i].subDescr, 30);
            }
        }
        MenuLock = true;
        // Example: two options give menuIndex 1, so InAppMenus[1] is scaled, filled and shown.
        menuIndex--;
        menuActive = true;
        activeGui = menuIndex;
        ScaleMenu(InAppMenus[menuIndex].Root.transform, menuIndex);
        // curMenuOptions has to be set before this, because LoadOptionsString reads rows from it.
        LoadOptionsString(menuIndex);
        InAppMenus[menuIndex].Root.SetActive(true);
        InAppMenus[menuIndex].HeaderText.text = Singleton<LocalizationController>.Instance.GetStr((!isGems) ? "_NOT_ENOUGH_SOULS" : "_NOT_ENOUGH_GEMS");
        // Runs after LoadOptionsString, so the local x it gives each text and button replaces the
        // offset applied there. Repeated openings therefore don't keep moving the text.
        InAppMenus[menuIndex].AddInAppIcon(icoNames);
        Sound.PlayInAppMini();
    }

    /// <summary>
    /// Hides every layout, not only the active one, and resets the flags so Update stops polling.
    /// </summary>
    public virtual void DeactivateGui()
    {
        freeGemsBtn.enabled = true;
        menuActive = false;
        MenuLock = false;
        for (int i = 0; i < InAppMenus.Length; i++)
        {
            InAppMenus[i].Root.SetActive(false);
        }
    }

    /// <summary>
    /// Button presses arrive as Active flags set elsewhere. Each flag is cleared here so a press is
    /// handled once. Cancel closes the menu without acting.
    /// </summary>
    public virtual void Update()
    {
        if (menuActive)
        {
            for (int i = 0; i < InAppMenus[activeGui].MenuBtn.Length; i++)
            {
                if (InAppMenus[activeGui].MenuBtn[i].Active)
                {
                    Debug.Log("Btn " + i + " pressed");
                    InAppMenus[activeGui].MenuBtn[i].Active = false;
                    StartCoroutine(ProcessBtn(i));
                }
            }
            if (InAppMenus[activeGui].CancelBtn.Active)
            {
                Debug.Log("Cancel pressed");
                InAppMenus[activeGui].CancelBtn.Active = false;
                DeactivateGui();
            }
        }
    }

    /// <summary>
    /// Fills each row of layout index from curMenuOptions, which needs at least as many entries as
    /// the layout has rows. It also sets the text anchors and the button material for each row.
    /// </summary>
    public virtual void LoadOptionsString(int index)
    {
        for (int i = 0; i < InAppMenus[index].MenuText.Length; i++)
        {
            TextMesh mainText = InAppMenus[index].MenuText[i];
            // Each button needs a "btnText" child and each main text a "SubrText" child, each with
            // a TextMesh.
            TextMesh btnText = (TextMesh)InAppMenus[index].MenuBtn[i].transform.FindChild("btnText").GetComponent(typeof(TextMesh));
            TextMesh subText = (TextMesh)InAppMenus[index].MenuText[i].transform.FindChild("SubrText").GetComponent(typeof(TextMesh));
            Vector3 mainPosition = mainText.transform.localPosition;
            mainPosition.z = 0.001f;
            mainText.transform.localPosition = mainPosition;
            mainPosition = mainText.transform.localPosition;
            // This nudge is relative to the current local x. In CallGui it is later overwritten
            // when AddInAppIcon sets the local x.
            mainPosition.x = mainText.transform.localPosition.x - 0.01f;
            mainText.transform.localPosition = mainPosition;
            Vector3 subPosition = subText.transform.localPosition;
            subPosition.y = 0f;
            subText.transform.localPosition = subPosition;
            btnText.text = curMenuOptions[i].btnDescr;
            mainText.text = curMenuOptions[i].mainDescr;
            subText.text = curMenuOptions[i].subDescr;
            // With a sub line, the main text is bottom-anchored so it sits above the sub line,
            // which is top-anchored at y 0. Without one, the main text is centred vertically.
            if (subText.text.Length > 0)
            {
                mainText.anchor = TextAnchor.LowerLeft;
            }
            else
            {
                mainText.anchor = TextAnchor.MiddleLeft;
            }
            subText.anchor = TextAnchor.UpperLeft;
            if (curMenuOptions[i].Type == MenuOptionType.inApp)
            {
                ChangeBtnMat(InAppMenus[index].MenuBtn[i], 0);
            }
            if (curMenuOptions[i].Type == MenuOptionType.func)
            {
                if (curMenuOptions[i].typeInstruction == 1)
                {
                    ChangeBtnMat(InAppMenus[index].MenuBtn[i], 1);
                }
                if (curMenuOptions[i].typeInstruction == 2)
                {
                    ChangeBtnMat(InAppMenus[index].MenuBtn[i], 2);
                }
            }
        }
    }

    /// <summary>
    /// Fits layout index to the camera. Example: SourceScale x 0.2 with orthographic size 5 gives a
    /// uniform scale of 1. The root's y is SourceScale's local y times that size.
    /// </summary>
    public virtual void ScaleMenu(Transform trgRoot, int index)
    {
        float scale = SourceScale.localScale.x * Cam.orthographicSize;
        trgRoot.localScale = new Vector3(scale, scale, scale);
        int i;
        Vector3 rootPosition = trgRoot.localPosition;
        rootPosition.y = SourceScale.localPosition.y * Cam.orthographicSize;
        trgRoot.localPosition = rootPosition;
        // Edges are placed from the viewport's left (0) and right (1) sides, inset by a fraction
        // of the orthographic size. At size 5 the 0.055 inset is 0.275 world units. For an
        // orthographic camera the x returned doesn't depend on the z passed.
        Vector3 leftPosition = InAppMenus[index].ScalebleElements[0].position;
        leftPosition.x = Cam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x + 0.055f * Cam.orthographicSize;
        InAppMenus[index].ScalebleElements[0].position = leftPosition;
        Vector3 rightPosition = InAppMenus[index].ScalebleElements[1].position;
        rightPosition.x = Cam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x - 0.055f * Cam.orthographicSize;
        InAppMenus[index].ScalebleElements[1].position = rightPosition;
        Vector3 cancelPosition = InAppMenus[index].CancelBtn.transform.position;
        cancelPosition.x = Cam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x - 0.084f * Cam.orthographicSize;
        InAppMenus[index].CancelBtn.transform.position = cancelPosition;
        // Row texts are placed 0.08 sizes in from the left edge and buttons 0.23 sizes in from the
        // right, so rows stretch with the screen width.
        for (i = 0; i < InAppMenus[index].MenuText.Length; i++)
        {
            Vector3 textPosition = InAppMenus[index].MenuText[i].transform.position;
            textPosition.x = Cam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x + 0.08f * Cam.orthographicSize;
            InAppMenus[index].MenuText[i].transform.position = textPosition;
            Vector3 btnPosition = InAppMenus[index].MenuBtn[i].transform.position;
            btnPosition.x = Cam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x - 0.23f * Cam.orthographicSize;
            InAppMenus[index].MenuBtn[i].transform.position = btnPosition;
        }
    }
}
