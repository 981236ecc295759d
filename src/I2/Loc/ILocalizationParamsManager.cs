/*
 * Maps a parameter name to its string value through one lookup.
 */
using UnityEngine;

namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string		GetParameterValue(string Param);
	}
}
