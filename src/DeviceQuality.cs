/*
 * Chooses the Unity quality level from the running platform: Windows player and editor are held at
 * level 3 whatever is asked, while other platforms map a requested tier onto level 0, 3 or 5.
 */
using UnityEngine;

public class DeviceQuality
{
	public static void AppQuality()
	{
		if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
		{
			QualitySettings.SetQualityLevel (0);
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.skinWeights = SkinWeights.FourBones;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.softVegetation = false;
			return;
		}
		QualitySettings.SetQualityLevel (3);
	}

	public static void setQualityLevel(int val)
	{
		if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
		{
			// On other platforms, 3 or above gives level 5, exactly 2 gives level 3, and 1, 0 or
			// any negative value gives level 0.
			if (val >= 3)
			{
				QualitySettings.SetQualityLevel (5);
				return;
			}
			else if (val == 2)
			{
				QualitySettings.SetQualityLevel (3);
				return;
			}
			else
			{
				QualitySettings.SetQualityLevel (0);
				return;
			}
		}
		QualitySettings.SetQualityLevel (3);
	}
}
