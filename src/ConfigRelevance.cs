/*
 * Builds, on the first call, one shared map from config table names to the data classes used to
 * decode them. Every later call returns that same dictionary, so all callers share it and can
 * change it.
 */
using System;
using System.Collections.Generic;

public class ConfigRelevance
{
    private static Dictionary<string, Type> decodeConfig;

    public static Dictionary<string, Type> getConfig()
    {
        if (decodeConfig == null)
        {
            decodeConfig = new Dictionary<string, Type>();

            decodeConfig.Add("moduleRe", typeof(ModuleReData));
            decodeConfig.Add("first", typeof(FirstConfigData));
            decodeConfig.Add("error", typeof(ErrorCodeConfigData));
            decodeConfig.Add("sound", typeof(SoundConfigData));
            decodeConfig.Add("bus2", typeof(BusConfigData));
            decodeConfig.Add("lang", typeof(LangConfigData));
            decodeConfig.Add("role", typeof(RoleConfigData));
            // Two keys map to RoleConfigData. Every key must stay distinct, because Dictionary.Add
            // throws ArgumentException on a repeated key.
            decodeConfig.Add("roleName", typeof(RoleConfigData));
            decodeConfig.Add("bodily", typeof(BodilyConfigData));
            decodeConfig.Add("ios_replace", typeof(IosReplaceConfigData));
        }
        return decodeConfig;
    }
}
