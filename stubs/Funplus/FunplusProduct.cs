// Stand-in for Funplus.FunplusProduct (the publisher's billing SDK): a store product as the payment delegate reads it.
// The stand-in's store makes one for each Goods_ID of the Pay and PayReward tables, at its Pay in US dollars.
using System.Globalization;

namespace Funplus
{
	public class FunplusProduct
	{
		/// <summary>
		/// A product at a price in US dollars ("4.99"): its price in millionths and as the store shows it ("US$4.99").
		/// </summary>
		public FunplusProduct(string productId, string pay)
		{
			_productId = productId;
			_price = (long)(decimal.Parse(pay, CultureInfo.InvariantCulture) * 1000000);
			_formattedPrice = "US$" + pay;
			_priceCurrencyCode = "USD";
		}

		private string _productId;

		private long _price;

		private string _formattedPrice;

		private string _priceCurrencyCode;

		private string _title;

		private string _description;

		public string GetProductId()
		{
			return _productId;
		}

		public long GetPrice()
		{
			return _price;
		}

		public string GetFormattedPrice()
		{
			return _formattedPrice;
		}

		public string GetPriceCurrencyCode()
		{
			return _priceCurrencyCode;
		}

		public string GetTitle()
		{
			return _title;
		}

		public string GetDescription()
		{
			return _description;
		}
	}
}
