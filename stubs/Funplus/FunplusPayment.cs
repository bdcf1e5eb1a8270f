// Stand-in for Funplus.FunplusPayment (the publisher's billing SDK): the store has no products and every purchase ends
// unpaid through OnPurchaseError. Only a test, by calling PayForTest itself, can report a purchase as paid.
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
		/// The store answers with an empty product list.
		/// </summary>
		public void StartHelper()
		{
			if (_delegate != null)
			{
				_delegate.OnInitializeSuccess(new List<FunplusProduct>());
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
