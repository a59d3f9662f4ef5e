// Stand-in for the in-app purchase store (the app store's billing service behind Purchaser).
// It has its own product list with prices and never takes money: every purchase is answered
// unpaid, except the one right after a test calls ApproveNextPurchaseForTest(). Nothing else sets
// that (no setting, no start option).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
	public static class BillingStore
	{
		/// <summary>Product id -> localized price.</summary>
		static readonly Dictionary<string, string> products = new Dictionary<string, string>
		{
			{ "rubi_10", "$0.99" },
			{ "rubi_60", "$4.99" },
			{ "death_ticket_5", "$0.99" },
			{ "death_ticket_12", "$1.99" },
			{ "no_ads", "$2.99" },
		};

		static bool approveNext;

		/// <summary>The product's price, or an empty string for a product not in the list.</summary>
		public static string LocalizedPrice(string productId)
		{
			string price;
			return productId != null && products.TryGetValue(productId, out price) ? price : string.Empty;
		}

		/// <summary>Answers onResult(productId, paid) at once; paid only for a listed product right
		/// after ApproveNextPurchaseForTest().</summary>
		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			bool paid = approveNext && productId != null && products.ContainsKey(productId);
			approveNext = false;
			Debug.Log("[billing] purchase " + productId + (paid ? ": paid" : ": not paid"));
			onResult(productId, paid);
		}

		/// <summary>For tests only: the next purchase of a listed product is paid.</summary>
		public static void ApproveNextPurchaseForTest()
		{
			approveNext = true;
		}
	}
}
