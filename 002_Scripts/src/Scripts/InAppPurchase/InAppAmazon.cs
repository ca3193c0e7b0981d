/*
 * A singleton component that keeps the store's product id strings and a per-product registry of
 * purchase-result callbacks. Callers register one PurchaseAction per product with
 * AddCallbackForPurchace. OnMakePurchase then hands a result either to an action passed in
 * directly or to the registered one. DefaultInAppConsume turns a successful result into a
 * GooglePurchaseTemplate and broadcasts it to the scene object named "InAppControl". A separate
 * ShowDialog callback reports dialog outcomes through ShowPopUp.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppAmazon:Singleton<InAppAmazon>
{
    public delegate void PurchaseAction(string v, bool didSucceed);

    public delegate void ShowDialog(bool didSucceed);
    private ShowDialog _showDialogCallback;

	public static string PURCHASE_s_1 = "n_soul_1"; 
	public static string PURCHASE_s_2 = "n_soul_2"; 
	public static string PURCHASE_s_3 = "n_soul_3"; 
	public static string PURCHASE_s_4 = "n_soul_4"; 
	public static string PURCHASE_s_5 = "n_soul_5"; 
	public static string PURCHASE_char_panda = "char_panda"; 
	public static string PURCHASE_char_rhino = "char_unknown"; 
	public static string PURCHASE_g_1 = "n_zgems_1"; 
	public static string PURCHASE_g_2 = "n_zgems_2"; 
	public static string PURCHASE_g_3 = "n_zgems_3"; 
	public static string PURCHASE_g_4 = "n_zgems_4"; 
	public static string PURCHASE_g_5 = "n_zgems_5"; 
	public static string PURCHASE_s_g = "starterpack"; 
	
	/// <summary>
	/// Holds all 13 product ids declared above, in declaration order.
	/// </summary>
	string[] crossProductIds = new string[] { PURCHASE_s_1, PURCHASE_s_2, PURCHASE_s_3, PURCHASE_s_4, PURCHASE_s_5, PURCHASE_char_panda, PURCHASE_char_rhino,
		PURCHASE_g_1, PURCHASE_g_2, PURCHASE_g_3, PURCHASE_g_4, PURCHASE_g_5, PURCHASE_s_g};


	public override void AfterInitInstance ()
	{
	}


    /// <summary>
    /// Shifts every character code by v, so calling it again with -v restores the text; for example
    /// "ab" with v = 1 becomes "bc", and "bc" with v = -1 becomes "ab" again.
    /// </summary>
    string EncryptOrDecrypt(string text, int v)
    {
        string outStr = string.Empty;
        for (int ii = 0; ii < text.Length; ii++)
        {
            outStr += (char)(text[ii] + v);
        }
        return outStr;
    }


    private void Awake()
    {
        // Runs in Awake, so the singleton setup happens before any Start method in the scene.
        InitInstance();
    }

    void Start()
	{

	
	}

    public void InitInApp()
    {
    }

    /// <summary>
    /// Maps a product id to a single callback, so at most one action is stored per product.
    /// </summary>
    private Dictionary<string, PurchaseAction> purchaseEvent = new Dictionary<string, PurchaseAction>();

    /// <summary>
    /// Adds a new entry, or overwrites an existing one, so a second registration for the same
    /// product replaces the first.
    /// </summary>
    public void AddCallbackForPurchace(string productId, PurchaseAction PurchaseAction)
    {
        if (!purchaseEvent.ContainsKey(productId))
        {
            purchaseEvent.Add(productId, PurchaseAction);
        }
        else
        {
            purchaseEvent[productId] = PurchaseAction;
        }
    }

    /// <summary>
    /// Ignores failed results; a success needs an active object named "InAppControl", because
    /// GameObject.Find returns null when none is found.
    /// </summary>
    private void DefaultInAppConsume(string v, bool didSucceed)
    {
        if(didSucceed)
        {
            var p = new GooglePurchaseTemplate();
            p.SKU = v;
			GameObject.Find("InAppControl").BroadcastMessage("ResivedTransaction", p);
        }
    }

    public void PurchaceConsumable(string productId, PurchaseAction purchaseAction = null, bool isShowDialog = true)
    {
    }

    /// <summary>
    /// An explicitly passed action takes precedence, and the registry is consulted only when none
    /// is given; a product with neither is silently dropped.
    /// </summary>
    private void OnMakePurchase(string productID, bool didSucceed, PurchaseAction purchaseAction = null)
    {
        if (purchaseAction == null)
        {
            if (purchaseEvent.TryGetValue(productID, out purchaseAction))
            {
                purchaseAction(productID, didSucceed);
            }
        }
        else
        {
            purchaseAction(productID, didSucceed);
        }
    }

     private void ShowPopUp(bool isRestored)
     {
         // Nothing happens unless a dialog callback has been assigned.
         if (_showDialogCallback != null)
         {
             _showDialogCallback(isRestored);
         }
     }
}
