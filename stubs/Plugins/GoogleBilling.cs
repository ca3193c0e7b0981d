// Stand-in for the Google Play billing bridge plug-in (its receiver on "InAppControl" and its product/purchase templates): products answer for the SKUs given, no purchases are owned, every purchase fails unpaid unless a test approves it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string description;
	public string price;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleBillingBridge : MonoBehaviour
{
	public static bool TestApprovesPurchases;

	private List<string> skus = new List<string>();
	private readonly List<Action> answers = new List<Action>();

	public void inBroadcast_ReciveBillingList(List<string> list)
	{
		skus = new List<string>(list);
		Debug.Log("[Billing] product list asked: " + string.Join(", ", skus));
	}

	public void inBroadcast_initBilling(string publicKey)
	{
		Debug.Log("[Billing] init billing");
		List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
		foreach (string sku in skus)
		{
			products.Add(new GoogleProductTemplate { SKU = sku, title = sku.Replace('_', ' ') + " (Spirit Run)", description = sku, price = "$0.99" });
		}
		answers.Add(delegate
		{
			Answer("ReciveList_Android", products);
			Answer("CunsumeRecivedTransactions", new List<GooglePurchaseTemplate>());
		});
	}

	public void inBroadcast_Purchase(string sku)
	{
		bool approved = TestApprovesPurchases;
		Debug.Log("[Billing] purchase asked: " + sku + (approved ? " (approved by the test)" : " (unpaid)"));
		answers.Add(delegate
		{
			if (approved)
			{
				Answer("ResivedTransaction", new GooglePurchaseTemplate { SKU = sku });
			}
			else
			{
				Answer("TransactionFaild", "unpaid");
			}
		});
	}

	public void inBroadcast_Consume(string sku)
	{
		Debug.Log("[Billing] consume: " + sku);
	}

	private void Update()
	{
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action answer in due)
		{
			answer();
		}
	}

	private void Answer(string method, object value)
	{
		GameObject target = GameObject.Find("InAppControl");
		(target != null ? target : gameObject).SendMessage(method, value);
	}
}
