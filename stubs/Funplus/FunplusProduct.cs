// Stand-in for Funplus.FunplusProduct (the publisher's billing SDK): a store product as the payment delegate reads it.
// The stand-in's store has no products, so none is ever made.
namespace Funplus
{
	public class FunplusProduct
	{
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
