/// <summary>
/// Holds the details of one store product, set and read through paired accessors. Pay_ToPopup
/// divides the price by 1E+06 and uses CND_Start_time as the start second of a reward window.
/// </summary>
public class Product_Pay
{
	/// <summary>
	/// Multiplied by payShould and divided by 1E+06 in Pay_ToPopup, so it is read as micros.
	/// </summary>
	private long price;

	private int CND_Start_time;

	private string productID = string.Empty;

	private string price_amount_micros = string.Empty;

	private string price_currency_code = string.Empty;

	private string title = string.Empty;

	private string description = string.Empty;

	/// <summary>
	/// Both counts stay -1 until setCount is called.
	/// </summary>
	private int allCount = -1;

	private int dayCount = -1;

	public void setCND_Start_time(int time)
	{
		this.CND_Start_time = time;
	}

	public void setCount(int all, int day)
	{
		this.allCount = all;
		this.dayCount = day;
	}

	public void SetProductID(string value)
	{
		this.productID = value;
	}

	public void SetPrice(long value)
	{
		this.price = value;
	}

	public void SetPrice_amount_micros(string value)
	{
		this.price_amount_micros = value;
	}

	public void SetPrice_currency_code(string value)
	{
		this.price_currency_code = value;
	}

	public void SetTitle(string value)
	{
		this.title = value;
	}

	public void SetDescription(string value)
	{
		this.description = value;
	}

	public int GetCND_Start_time()
	{
		return this.CND_Start_time;
	}

	public string GetProductID()
	{
		return this.productID;
	}

	public long GetPrice()
	{
		return this.price;
	}

	public string GetPrice_amount_micros()
	{
		return this.price_amount_micros;
	}

	public string GetPrice_currency_code()
	{
		return this.price_currency_code;
	}

	public string GetTitle()
	{
		return this.title;
	}

	public string GetDescription()
	{
		return this.description;
	}

	public int GetAllCount()
	{
		return this.allCount;
	}

	public int GetDayCount()
	{
		return this.dayCount;
	}
}
