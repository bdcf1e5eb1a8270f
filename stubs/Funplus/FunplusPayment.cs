// Stand-in for Funplus.FunplusPayment (the publisher's billing SDK): the store's products are the Goods_ID of the Pay
// and PayReward tables at their Pay, and every purchase ends unpaid through OnPurchaseError. Only a test, by calling
// PayForTest itself, can report a purchase as paid.
using System.Collections.Generic;

namespace Funplus
{
	public class FunplusPayment
	{
		public interface IDelegate
		{
			void OnInitializeSuccess(List<FunplusProduct> products);

			void OnInitializeError(FunplusError error);

			void OnPurchaseSuccess(string productId, string throughCargo);

			void OnPurchaseError(FunplusError error);
		}

		private static readonly FunplusPayment _instance = new FunplusPayment();

		private IDelegate _delegate;

		public static FunplusPayment Instance
		{
			get { return _instance; }
		}

		public static FunplusPayment GetInstance()
		{
			return _instance;
		}

		public FunplusPayment SetDelegate(IDelegate paymentDelegate)
		{
			_delegate = paymentDelegate;
			return this;
		}

		/// <summary>
		/// The store answers with its products: the gold packs (Pay) and the offers (PayReward).
		/// </summary>
		public void StartHelper()
		{
			if (_delegate != null)
			{
				List<FunplusProduct> products = new List<FunplusProduct>();
				for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
				{
					ExlRow row = ExlDataMgr.Pay.GetRowByIndex(i);
					products.Add(new FunplusProduct(row.GetRowField(ExlField_Pay.Goods_ID).ToString(), row.GetRowField(ExlField_Pay.Pay).ToString()));
				}
				for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
				{
					ExlRow row = ExlDataMgr.PayReward.GetRowByIndex(i);
					products.Add(new FunplusProduct(row.GetRowField(ExlField_PayReward.Goods_ID).ToString(), row.GetRowField(ExlField_PayReward.Pay).ToString()));
				}
				_delegate.OnInitializeSuccess(products);
			}
		}

		/// <summary>
		/// No payment can be made: the purchase ends unpaid.
		/// </summary>
		public void Buy(string productId, string throughCargo)
		{
			if (_delegate != null)
			{
				_delegate.OnPurchaseError(new FunplusError(FunplusError.NotAvailable, "payment is not available: " + productId + " not paid"));
			}
		}

		/// <summary>
		/// For tests only: reports the purchase of productId as paid to the delegate, as the store would after a payment.
		/// Nothing in the game calls it.
		/// </summary>
		public static void PayForTest(string productId, string throughCargo)
		{
			if (_instance._delegate != null)
			{
				_instance._delegate.OnPurchaseSuccess(productId, throughCargo);
			}
		}
	}
}
