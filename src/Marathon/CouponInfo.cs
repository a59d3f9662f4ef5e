/*
 * Data record for a coupon whose reward amount is paid in coin or rubi, depending on its type.
 */
using UnityEngine;

namespace Marathon { 
public class CouponInfo 
{
	public enum TYPE
	{
		COIN = 1,
		RUBI = 2
	}
	
	public int id;
	public TYPE type;
	public string text;
	public int reward;
}
	
}
