/*
 * Four currency kinds, implicitly numbered 0 to 3 in declaration order.
 */
using UnityEngine;

using Galletec;

namespace Galletec
{
	public enum CurrencyType
	{
		Gold,
		Crystals,
		RealMoney,
		SlotTokens
	}
}
