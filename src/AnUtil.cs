/*
 * Static helpers: thing ids join type and id with an underscore, career defaults come from
 * CommonConfig with gender unused, and SuffixOfRes returns a trailing underscore plus one
 * lowercase letter, e.g. "hero_b" gives "_b", or an empty string when there is none.
 */
using System.Text.RegularExpressions;
public class AnUtil
{
	public static string getThingId(int type,long id){
		return type+"_"+id;
	}
		
	public static string getDefaultCId(int career, int gender = 1)
	{
		return CommonConfig.getDefaultModePath (career);
	}
		
	public static string getDefaultModelId(int career, int gender = 1)
	{
		return CommonConfig.getDefaultModeId(career);
	}
		
	public static int getDefaultWeaponId(int career,int gender = 1){
		return CommonConfig.getDefaultWeapon (career);
	}
		
	public static int getPetDefaultWeaponId(){
		return CommonConfig.getPetDefaultWeapon ();
	}
		
	public static string SuffixOfRes(string prefabName) {
		Regex reg = new Regex(@"_[a-z]$");
		return reg.Match(prefabName).ToString();
	}
		
}
