using System.Collections;

/// <summary>
/// Keeps the shops read by ShopRes, in load order.
/// </summary>
public class ShopManager
{
	private static ShopManager _instance;
	public ArrayList myShopList = new ArrayList();

	/// <summary>
	/// Created on first use: nothing else owns the shop list.
	/// </summary>
	public static ShopManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new ShopManager();
		}
		return _instance;
	}

	public void addShop(ShopRes.Shop_INFO info)
	{
		myShopList.Add(info);
	}
}
