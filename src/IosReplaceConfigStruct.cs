/*
 * Holds one index's name replacements: getRaplaceName returns the input when no mapping exists,
 * and setRaplaceName overwrites a repeated name.
 */
using System.Collections.Generic;
public class IosReplaceConfigStruct
{
	public int index;

	public string getRaplaceName(string configName)
	{
		if (replaceDic == null)
		{
			return configName;
		}
		if (replaceDic.ContainsKey(configName))
		{
			return replaceDic[configName] as string;
		}
		return configName;
	}


	public void setRaplaceName(string configName, string rName)
	{
		replaceDic[configName] = rName;
	}
	public Dictionary<string, string> replaceDic = new Dictionary<string, string>();
}
